/*
 * One row of a family search list: InitFamilySearchItem copies a FamilySimpleData summary into the
 * labels and keeps the family id and a callback. Clicking the row asks the server for that
 * family's full data. A successful reply builds a FamilyData, makes it the shown family with the
 * Top10Fml open type, broadcasts "UpdateFmlBasePanel" and then runs the stored callback.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using System;
using UnityEngine.UI;

public class FamilySearchItem : MonoBehaviour
{
    public FmlFlagItem MFmlFlagItem;
    public Text TextFamilyLevel;
    public Text TextFamilyName;
    public Text TextFamilyJoinType;
    public Text TextMemberNumPerLimit;
    public Text TextAllHonor;

    Callback mItemClickCallback;
    uint mFamilyID;
    void Start ()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnThisItemClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
    }

    public void InitFamilySearchItem(FamilySimpleData msgCoc,Callback pItemClickCallBack)
    {
        // With null input nothing is set, so mFamilyID keeps 0 and no callback is stored.
        if (msgCoc != null)
        {
            MFmlFlagItem.Init(msgCoc.photo_id);   
            mFamilyID = msgCoc.coc_id;

            TextFamilyLevel.text = "Lv."+msgCoc.lv.ToString();

            TextFamilyName.text = msgCoc.name;

            // There is no default case, so an unlisted join type leaves whatever text the label
            // already had.
            switch ((FamilyJoinType)msgCoc.join_type)
            {
                case FamilyJoinType.AllOk:
                    TextFamilyJoinType.text = Lang.GetUIString(18101);
                    break;
                case FamilyJoinType.NeedAgree:
                    TextFamilyJoinType.text = Lang.GetUIString(18102);
                    break;
                case FamilyJoinType.Close:
                    TextFamilyJoinType.text = Lang.GetUIString(18103);
                    break;

            }

            // The member cap comes from the familyTable row for the family's level.
            int iPeopleNumLimit = TableDataManager.Instance.familyTable.GetInt((int)msgCoc.lv, "family_people");
            TextMemberNumPerLimit.text = string.Format("{0}/{1}", msgCoc.mem_n, iPeopleNumLimit);

            TextAllHonor.text = msgCoc.cup.ToString();

            mItemClickCallback = pItemClickCallBack;
        }
    }

    void OnThisItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Locked before sending; the response unlocks whatever the result.
        LockCanvasManager.Instance.LockScreen();
        msg_c2g_coc_search_by_id msg = new msg_c2g_coc_search_by_id();
        msg.guid = PlayerManager.Instance.Guid;
        msg.coc_id = mFamilyID;
        NetMsgQueue.AddHandler((int)msg_g2c.g2c_coc_search_by_id, OnThisItemClickResponse);
        NetController.Send<msg_c2g_coc_search_by_id>((int)msg_c2g.c2g_coc_search_by_id, msg, true);
    }

    void OnThisItemClickResponse(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)msg_g2c.g2c_coc_search_by_id, OnThisItemClickResponse);
        LockCanvasManager.Instance.UnlockScreen();
        msg_g2c_coc_search_by_id rep = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_search_by_id>();
        if (rep.result == 0)
        {
            FamilyData msgCoc = new FamilyData();
            // The reply's base info fills a new FamilyData instead of changing any existing one.
            msgCoc.Init(rep.base_info, false);
            FamilyCanvas.SetShowFamily((int)FamilyOpenFromType.Top10Fml, msgCoc);
            Messenger.Broadcast("UpdateFmlBasePanel");
            if (mItemClickCallback != null)
            {
                // Runs only after the new family has been set and announced.
                mItemClickCallback();
            }
        }
    }
}
