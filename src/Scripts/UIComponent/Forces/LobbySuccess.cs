/*
 * Popup that reports a successful lobby. It builds three localized lines from the prince name, a
 * count and the relationship for the friendship value, and shows a resource icon and amount. The
 * OK handler exists only while the object is active. OK hides the popup and broadcasts
 * NOTIFY_Close_ClanForcesRankList.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class LobbySuccessPanel : MonoBehaviour {

    public Text mInfoText1;
    public Text mInfoText2;
    public Text mInfoText3;
    public GameObject mOkBtn;
    public AtlasImage mIcon;
    public Text mRexNum;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Paired with OnDisable and OnDestroy, so the handler is cleared whenever the popup is hidden.
    /// </summary>
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, OnOkBtnClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, null);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, null);
    }

    public void Init(string name, int num, int friendly, int restype, int resnum)
    {
        mInfoText1.text = string.Format(Lang.GetUIString(218511), name, num);
        mInfoText2.text = string.Format(Lang.GetUIString(218512), UIHellper.GetRelationship(friendly));
        mInfoText3.text = string.Format(Lang.GetUIString(218513), name);
        // restype is a row id in the resource table, and its icon_bg column names the sprite.
        mIcon.spriteName = TableDataManager.GetInstance().resource.GetString(restype, "icon_bg");
        mRexNum.text = resnum.ToString();
    }

    void OnOkBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        gameObject.SetActive(false);
        Messenger.Broadcast("NOTIFY_Close_ClanForcesRankList");
    }
}
