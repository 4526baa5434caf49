/*
 * Shows the member list of the family that FamilyCanvas is currently showing. Opening the panel
 * sends a member-list request and locks the screen until the reply arrives. For the player's own
 * family, the reply goes into FamilyManager and the list is drawn from its members, plus its
 * applicants when the player's post may approve them. For another family, the reply's members are
 * drawn directly, with no applicants. Clicking a member shows a kick button beside them when the
 * player may kick them, and the kick reply updates FamilyManager and redraws. Member and applicant
 * push messages also redraw the own-family list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>家族成员列表：成员与申请人，官员可审批、任命、踢人</summary>
public class FamilyMemberPartPanel : UIPanel
{
    public Transform MemberGrid;
    public Button ButtonKick;
    private FamilyMemberData mClickedMember;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonKick.gameObject, OnButtonKickClick);
        // Listeners are added in Start rather than on open, so push messages can arrive while the
        // panel is hidden; ShowMyFamily ignores them then.
        Messenger.AddListener<FamilyMemberData, Vector3>("FamilyClickMemberItem", OnMemberItemClick);
        Messenger.AddListener("Coc_member_sync_push", ShowMyFamily);
        Messenger.AddListener("Coc_reqer_sync_push", ShowMyFamily);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonKick.gameObject, null);
        Messenger.RemoveListener<FamilyMemberData, Vector3>("FamilyClickMemberItem", OnMemberItemClick);
        Messenger.RemoveListener("Coc_member_sync_push", ShowMyFamily);
        Messenger.RemoveListener("Coc_reqer_sync_push", ShowMyFamily);
    }

    protected override void OnOpenPanel()
    {
        ButtonKick.gameObject.SetActive(false);
        NetProto.msg_c2g_coc_member_list msg = new NetProto.msg_c2g_coc_member_list();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.coc_id = FamilyCanvas.GetCurShowFamilyData().coc_id;
        // The reply handler is registered just for this request and removed when its reply
        // arrives.
        NetMsgQueue.AddHandler(22308, OnMemberListResponse);
        NetController.Send(12308, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void OnMemberListResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22308, OnMemberListResponse);
        NetProto.msg_g2c_coc_member_list msg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_member_list>();
        if (FamilyCanvas.GetOpenFromType() == FamilyOpenFromType.MyFamily)
        {
            Singleton<FamilyManager>.GetInstance().On_coc_member_list(msg);
            ShowMyFamily();
            return;
        }
        // Another family's members are built from the reply without touching FamilyManager, and no
        // applicants are shown.
        ShowList(msg.member.Select(m => { FamilyMemberData d = new FamilyMemberData(); d.Init(m); return d; }), new FamilyRequesterData[0]);
    }

    // 有审批权限的才看到申请人
    private void ShowMyFamily()
    {
        if (!gameObject.activeSelf || FamilyCanvas.GetOpenFromType() != FamilyOpenFromType.MyFamily)
            return;
        // Reads the manage_join column of the player's post row in family_peopleTable; only the
        // value 1 reveals applicants.
        bool exam = TableDataManager.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_join") == 1;
        ShowList(Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas().Values,
            exam ? Singleton<FamilyManager>.GetInstance().GetFamilyRequesterDatas().Values : (IEnumerable<FamilyRequesterData>)new FamilyRequesterData[0]);
    }

    // 申请人在前，成员按职位、贡献排列
    private void ShowList(IEnumerable<FamilyMemberData> members, IEnumerable<FamilyRequesterData> reqers)
    {
        for (int i = MemberGrid.childCount - 1; i >= 0; i--)
            GameObject.DestroyImmediate(MemberGrid.GetChild(i).gameObject);
        FamilyMemberItem prefab = Util.LoadResource<FamilyMemberItem>("Prefab/Control/FamilyMemberItem");
        foreach (FamilyRequesterData reqer in reqers)
            NewItem(prefab).InitFamilyRequesterData(reqer);
        int index = 0;
        // Lower post numbers come first, then higher contribution within a post: posts 2, 1, 2
        // with contributions 50, 0, 80 list as 1/0, 2/80, 2/50. The index counts members from 1,
        // with applicants not counted.
        foreach (FamilyMemberData member in members.OrderBy(m => m.post).ThenByDescending(m => m.contribution))
            NewItem(prefab).InitMemberData(member, ++index);
    }

    private FamilyMemberItem NewItem(FamilyMemberItem prefab)
    {
        FamilyMemberItem item = GameObject.Instantiate<FamilyMemberItem>(prefab);
        item.transform.SetParent(MemberGrid);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    private void OnMemberItemClick(FamilyMemberData member, Vector3 pos)
    {
        int myPost = FamilyManager.GetInstance().GetMyPostInFamily();
        // Kicking needs manage_people equal to 1 for the player's post and a member whose post
        // number is greater: post 2 can kick post 3 but not post 1 or 2.
        bool canKick = TableDataManager.GetInstance().family_peopleTable.GetInt(myPost, "manage_people") == 1 && member.post > myPost;
        // A click that cannot kick clears the stored member and hides the button.
        mClickedMember = canKick ? member : null;
        ButtonKick.gameObject.SetActive(canKick);
        if (canKick)
            ButtonKick.transform.position = pos;
    }

    private void OnButtonKickClick(GameObject go, PointerEventData eventData)
    {
        // Guards against a click on the button with no member stored.
        if (mClickedMember == null)
            return;
        NetProto.msg_c2g_coc_kick_member msg = new NetProto.msg_c2g_coc_kick_member();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.tar_guid = mClickedMember.guid;
        NetMsgQueue.AddHandler(22309, OnKickResponse);
        NetController.Send(12309, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void OnKickResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22309, OnKickResponse);
        NetProto.msg_g2c_coc_kick_member msg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_kick_member>();
        // The button is hidden and the stored member cleared whatever the result.
        ButtonKick.gameObject.SetActive(false);
        mClickedMember = null;
        // Any non-zero result shows an alert and leaves the local member data unchanged.
        if (msg.result != 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217806), MessageAlertType.CENTRE);
            return;
        }
        Singleton<FamilyManager>.GetInstance().OnKickMemResponse(msg);
        ShowMyFamily();
    }
}
