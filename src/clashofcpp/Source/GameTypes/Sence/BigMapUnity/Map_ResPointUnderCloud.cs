/*
 * Shows an under-cloud resource point on the big map and opens a details tip when it is tapped.
 * Init stores the msg_ResPoint and sets the icon from the boss point table by boss_id. Start
 * subscribes to NOTIFY_OPEN_CLOUD and attaches the click handler, and OnDestroy removes both. The
 * object destroys itself when a cloud opens for its point.
 */
using NetProto;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine;
using Common.Base;
using Common.Tools;

public class Map_ResPointUnderCloud : MonoBehaviour
{
    public AtlasImage PointIcon;
    public GameObject TipBaseReference;

    private msg_ResPoint mResPoint;

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<int, int>("NOTIFY_OPEN_CLOUD", OnOpenCloud);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int>("NOTIFY_OPEN_CLOUD", OnOpenCloud);
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    void OnOpenCloud(int cloudID, int pointID)
    {
        // Only pointID is compared with boss_id, and cloudID is ignored, so Init must have run
        // before any broadcast arrives.
        if (pointID != mResPoint.boss_id)
        {
            return;
        }

        Destroy(gameObject);
    }

    public void Init(msg_ResPoint point)
    {
        mResPoint = point;
        PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString((int)mResPoint.boss_id, "pointimag");
    }

    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        // A tap that ended a camera drag does not open the tip.
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        UnderCloudResourcePointTip tip = GameObject.Instantiate(Util.LoadResource<UnderCloudResourcePointTip>("Prefab/Control/UnderCloudResourcePointTip"));
        tip.gameObject.transform.SetParent(MonoSceneSingleton<UIMap>.GetInstance().transform);
        tip.gameObject.transform.localScale = Vector3.one;
        // The tip is parented to the map UI, then placed from the viewport position of
        // TipBaseReference and the tip's own height.
        tip.gameObject.transform.localPosition = BigMap.GetTipPanelLocalPos(Camera.main.WorldToViewportPoint(TipBaseReference.transform.position), tip.GetComponent<RectTransform>().rect.height);

        tip.Init(mResPoint);
    }
}
