/*
 * Shows a newly obtained captain. InitCaptainData fills in the name, level and full icon, marks
 * the captain as read and broadcasts NOTIFY_OPEN_GET_CAPTAIN. Any click on the panel hides it and
 * broadcasts NOTIFY_CLOSE_GET_CAPTAIN, so listeners get the open and close messages as a pair.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 新的统帅获得面板
/// </summary>
public class GetCaptainPanel : UIPanel
{
    public Text CaptainLvTxt;
    public Text CaptainNameTxt;
    public AtlasImage CaptainIcon;

    CommanderHeroData mCaptainData;
    void Start()
    {

    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    void OnClick(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
        Messenger.Broadcast("NOTIFY_CLOSE_GET_CAPTAIN");
    }

    public void InitCaptainData(CommanderHeroData data)
    {
        mCaptainData = data;
        CaptainNameTxt.text = mCaptainData.name;
        CaptainLvTxt.text = string.Format("LV.{0}", mCaptainData.heroID % 100);
        // heroID / 100 drops the two level digits, so 1207 passes 12.
        Singleton<CommanderHeroManager>.GetInstance().SetCommanderRead(mCaptainData.heroID / 100);
        CaptainIcon.spriteName = mCaptainData.fullIcon;
        Messenger.Broadcast("NOTIFY_OPEN_GET_CAPTAIN");
    }
}
