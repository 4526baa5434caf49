/*
 * Shows a reward slot with an icon, a quality frame and a count, plus a tooltip while it is held
 * down. Init fills in the visuals and stores the tip text and parent. A press creates the tip
 * prefab with that text and starts a coroutine that waits one frame for layout, then places the
 * tip just above the item and keeps it inside the right screen edge. Releasing the press destroys
 * the tip.
 */
using Common.Base;
using UnityEngine;
using System.Collections;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PamilyPVPRewardItem : MonoBehaviour {

    public AtlasImage mFream;
    public AtlasImage mIcon;
    public Text mNum;

    public Transform TipParent;
    /// <summary>
    /// Holds the tip created by the latest press; each new press replaces this reference.
    /// </summary>
    GameObject mTip;

    string mTipName;
    string mTipDescribe;

	// Use this for initialization
	void Start () {
        EventTriggerManager.SetDownHandler(this.gameObject, OnDownHandler);
        EventTriggerManager.SetUpHandler(this.gameObject, OnUpHandler);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetDownHandler(this.gameObject, null);
        EventTriggerManager.SetUpHandler(this.gameObject, null);
    }

    public void Init(string icon, Atlas atlas, int quity, int num, Transform tipParent, string tipName, string tipDescribe)
    {
        mNum.text = UIHellper.ConvertInt(num);
        // A negative quality falls back to the white frame, and any other value is cast straight
        // to QualityEnum.
        if (quity < 0)
            mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.WHITE_QUALITY);
        else
            mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quity);
        mIcon.atlas = atlas;
        mIcon.spriteName = icon;

        // Overwrites any TipParent assigned in the inspector.
        TipParent = tipParent;
        mTipName = tipName;
        mTipDescribe = tipDescribe;
    }

    void OnUpHandler(GameObject go, PointerEventData eventData)
    {
        // Removes the tip created by the matching press.
        GameObject.Destroy(mTip);
    }

    void OnDownHandler(GameObject go, PointerEventData eventData)
    {
        mTip = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/PamilyPVPRewardItemTip"));
        mTip.transform.FindChild("NameText").GetComponent<Text>().text = mTipName;
        mTip.transform.FindChild("Describe").GetComponent<Text>().text = mTipDescribe;

        StartCoroutine(IESetTipPos());
    }

    IEnumerator IESetTipPos()
    {
        // Waits one frame so the instantiated tip's RectTransform has its laid-out size before it
        // is read.
        yield return null;

        // Converts the item's position to a viewport fraction, then to pixels centred on the
        // screen, scaled by the expand factor. For example, viewport x 0.75 on a 1280-wide screen
        // with factor 1 gives 960 - 640 = 320.
        Vector3 pos = MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToViewportPoint(gameObject.transform.position);
        pos.x = (Screen.width * pos.x - Screen.width / 2) * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
        pos.y = (Screen.height * pos.y - Screen.height / 2) * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
        pos.z = 0;

        float myWidth = gameObject.GetComponent<RectTransform>().rect.width;
        float myHeight = gameObject.GetComponent<RectTransform>().rect.height;
        float tipWidth = mTip.GetComponent<RectTransform>().rect.width;
        float tipHeight = mTip.GetComponent<RectTransform>().rect.height;
        // When the check passes, the tip's left edge is aligned with the item's left edge.
        // Otherwise the tip's right edge is pinned to the right screen edge. In both cases the
        // tip's bottom meets the item's top.
        if ((pos.x - myWidth + tipWidth) < (Screen.width/2 * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor()))
        {
            pos.x = pos.x - myWidth / 2;
            pos.x = pos.x + tipWidth / 2;
            pos.y = pos.y + myHeight / 2;
            pos.y = pos.y + tipHeight / 2;
        }
        else
        {
            pos.x = Screen.width / 2 * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor() - tipWidth / 2;
            pos.y = pos.y + myHeight / 2;
            pos.y = pos.y + tipHeight / 2;
        }

        // The computed pos is applied as a local position, so it is measured in TipParent's space.
        mTip.transform.SetParent(TipParent);
        mTip.transform.localScale = Vector3.one;
        mTip.transform.localRotation = Quaternion.identity;
        mTip.transform.localPosition = pos;

        yield return null;
    }
}
