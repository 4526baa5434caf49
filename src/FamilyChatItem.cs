/*
 * Shows one family chat message in a table row and, for build or debris help requests, lets the
 * player answer them. Init fills the texts from a FamilyChatItemVo and decides whether the help
 * button shows. A click sends a build or treasure respond message, registers a handler for the
 * reply and locks the screen. The reply handler removes itself and unlocks the screen. It then
 * copies the server's count and status into the manager's assist entry and the row's vo, and calls
 * Init again to redraw.
 */
using System;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>A row of the family chat list: who wrote, when, and the message (with the count of a help request, and its help button).</summary>
public class FamilyChatItem : TableViewCell
{
    public Text TextName;
    public Text TextTime;
    public Text TextMsg;
    public GameObject ButtonHelp;       //帮助：另一成员的请求，尚未出力

    /// <summary>
    /// Kept from Init so the click and reply handlers know which request to answer and can redraw
    /// the same row.
    /// </summary>
    private FamilyChatItemVo mVo;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonHelp, OnHelpClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonHelp, null);
        // Also removed here so that a reply arriving after the row is destroyed does not reach it.
        NetMsgQueue.RemoveHandler(22365, OnBuildRespond);
        NetMsgQueue.RemoveHandler(22362, OnTreaRespond);
    }

    public override void Init(object obj)
    {
        FamilyChatItemVo vo = (FamilyChatItemVo)obj;
        mVo = vo;
        TextName.text = vo.UserName;
        TextTime.text = vo.ShowTime;
        // Only these two chat types count as help requests.
        bool help = vo.ChatType == FamilyChatType.HELP_BUILD || vo.ChatType == FamilyChatType.HELP_DEBRIS;
        // Help requests append progress: with CurNum 2 and MaxNum 5 the text reads "Msg 2/5".
        TextMsg.text = help ? string.Format("{0} {1}/{2}", vo.Msg, vo.CurNum, vo.MaxNum) : vo.Msg;
        // The button shows only for another member's request that is still open (Status 0) and not
        // yet full. For example, CurNum 5 of MaxNum 5 hides it.
        ButtonHelp.SetActive(help && vo.UserGuid != PlayerManager.GetInstance().Guid && vo.Status == 0 && vo.CurNum < vo.MaxNum);
    }

    private void OnHelpClick(GameObject go, PointerEventData eventData)
    {
        // Any chat type other than HELP_BUILD takes the treasure path, which also sends the item
        // id.
        if (mVo.ChatType == FamilyChatType.HELP_BUILD)
        {
            msg_c2g_coc_ass_build_respond msg = new msg_c2g_coc_ass_build_respond();
            msg.guid = PlayerManager.GetInstance().Guid;
            msg.assist_id = mVo.AssistID;
            // The handler is added just before sending so the reply is caught; each reply handler
            // removes itself, so it runs once per click.
            NetMsgQueue.AddHandler(22365, OnBuildRespond);
            NetController.Send(12365, msg, true);
        }
        else
        {
            msg_c2g_coc_ass_trea_respond msg = new msg_c2g_coc_ass_trea_respond();
            msg.guid = PlayerManager.GetInstance().Guid;
            msg.assist_id = mVo.AssistID;
            msg.item_id = mVo.ItemId;
            NetMsgQueue.AddHandler(22362, OnTreaRespond);
            NetController.Send(12362, msg, true);
        }
        // The screen stays locked until one of the reply handlers unlocks it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void OnBuildRespond(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler(22365, OnBuildRespond);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_ass_build_respond msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_ass_build_respond>();
        if (msg.build_item != null)
        {
            // The shared assist entry is updated only when the manager already holds it.
            if (FamilyManager.GetInstance().GetAssBuildDatasDic().ContainsKey(msg.build_item.assist_id))
                FamilyManager.GetInstance().GetAssBuildDatasDic()[msg.build_item.assist_id].Init(msg.build_item);
            mVo.CurNum = msg.build_item.get_count;
            mVo.Status = msg.build_item.is_deal;
        }
        // Init runs even when build_item is null, and then redraws with the old counts.
        Init(mVo);
    }

    private void OnTreaRespond(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler(22362, OnTreaRespond);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_ass_trea_respond msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_ass_trea_respond>();
        // Not enough items: show an alert and return without redrawing; the screen was already
        // unlocked above.
        if (msg.result == msg_g2c_coc_ass_trea_respond.status.item_unenough)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(212806), MessageAlertType.CENTRE);
            return;
        }
        if (msg.result == msg_g2c_coc_ass_trea_respond.status.succeed)
        {
            // Only on success are the spent items removed and the money set locally, both tagged
            // "family_assist".
            Singleton<ItemManager>.GetInstance().RomoveItems(msg.del_item, "family_assist");
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, "family_assist");
        }
        if (msg.trea_item != null)
        {
            if (FamilyManager.GetInstance().GetAssTreaDatasDic().ContainsKey(msg.trea_item.assist_id))
                FamilyManager.GetInstance().GetAssTreaDatasDic()[msg.trea_item.assist_id].Init(msg.trea_item);
            mVo.CurNum = msg.trea_item.get_count;
            mVo.Status = msg.trea_item.is_deal;
        }
        Init(mVo);
    }
}
