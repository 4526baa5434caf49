/*
 * Shows a small castle point on the big map and, if allowed, opens a SmallCastleTip for its cloud
 * when tapped. Init sets the icon from the boss point table and stores the cloud ID and the tip
 * flag. Start attaches the click handler to CanClickArea only when that area is assigned, and
 * OnDestroy clears it under the same check. OnClick skips drags and points with tips disabled.
 * ShowTip then instantiates the prefab, initialises it with the cloud ID, and positions it on the
 * map UI from the tip's and this point's rect sizes.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;

public class Map_SmallCastlePoint : MonoBehaviour
{
    public AtlasImage PointIcon;
    public GameObject CanClickArea;
    private int mCloudID;
    private bool mCanShowTipWhenClick;

    // Use this for initialization
    void Start()
    {
        if (CanClickArea != null)
        {
            EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int cloudID, int bossPointID, bool canShowTipWhenClick)
    {
        mCloudID = cloudID;
        PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString(bossPointID, "pointimag");
        mCanShowTipWhenClick = canShowTipWhenClick;
    }

    void OnDestroy()
    {
        if (CanClickArea != null)
        {
            EventTriggerManager.SetClickHandler(CanClickArea, null);
        }
    }

    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        // Points initialised with canShowTipWhenClick false swallow every tap.
        if (!mCanShowTipWhenClick)
        {
            return;
        }

        ShowTip();
    }

    private void ShowTip()
    {
        GameObject gameObjectTip = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/SmallCastleTip"));

        gameObjectTip.GetComponent<HoldedSmallCastlePointTip>().Init(mCloudID);

        if (gameObjectTip != null)
        {
            float tipWidth, tipHeight, initWidth, initHeight;
            tipWidth = gameObjectTip.GetComponent<RectTransform>().rect.width;
            tipHeight = gameObjectTip.GetComponent<RectTransform>().rect.height;
            initWidth = gameObject.GetComponent<RectTransform>().rect.width;
            initHeight = gameObject.GetComponent<RectTransform>().rect.height;
            Util.SetStrongholdPos(gameObjectTip, Camera.main.WorldToViewportPoint(gameObject.transform.position),
                tipWidth, tipHeight, initWidth, initHeight, MonoSceneSingleton<UIMap>.GetInstance().transform, BigMap.mExpandFactor);
        }
    }
}
