/*
 * When the player is in a family, edits its declaration, join type, minimum cup count and flag;
 * otherwise creates a new family, which also takes a name. InitCreateFamilyPanel must be called
 * first: it stores the done callback and fills the fields from FamilyManager. The OK button then
 * sends either a change-base or a create request and locks the screen. The reply handlers unlock
 * the screen, pass the reply to FamilyManager and, on success, run the callback and close the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

/// <summary>
/// 家族管理：编辑家族宣言、加入方式和加入分数（不在家族时为创建家族）
/// </summary>
public class FamilyEditFamilyPartPanel : UIPanel
{
    public InputField InputName;
    public InputField InputDeclaration;
    public InputField InputJoinCup;
    public Toggle ToggleNeedAgree;      //加入需要审批
    public GameObject BtnOk;
    public GameObject BtnClose;
    public GameObject BtnFlag;          //旗帜：打开换旗面板
    public ChangeFlagColorPanel MChangeFlagColorPanel;

    private Callback mDoneCallback;
    /// <summary>
    /// This value is sent as the flag when the flag panel is never opened.
    /// </summary>
    private uint mPhotoId = 10201;      //选中的旗帜（换旗面板的初始旗帜）

    protected override void OnOpenPanel()
    {
        EventTriggerManager.SetClickHandler(BtnOk, OnOkClick);
        EventTriggerManager.SetClickHandler(BtnClose, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnFlag, OnFlagClick);
    }

    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler(22301, OnCreateResponse);
        NetMsgQueue.AddHandler(22310, OnEditResponse);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(22301, OnCreateResponse);
        NetMsgQueue.RemoveHandler(22310, OnEditResponse);
    }

    public void InitCreateFamilyPanel(Callback doneCallback)
    {
        mDoneCallback = doneCallback;
        FamilyData data = Singleton<FamilyManager>.GetInstance().GetFamilyData();
        // The name field only shows when creating a family; the edit request carries no name.
        InputName.gameObject.SetActive(!data.ifInFamily);
        mPhotoId = data.ifInFamily ? data.photo_id : 10201;
        // The fields are only filled from an existing family; when creating, they keep whatever
        // they already hold.
        if (data.ifInFamily)
        {
            InputDeclaration.text = data.declaration;
            InputJoinCup.text = data.join_cup.ToString();
            ToggleNeedAgree.isOn = data.join_type == (uint)FamilyJoinType.NeedAgree;
        }
    }

    private void OnOkClick(GameObject go, PointerEventData eventData)
    {
        uint joinCup;
        // Blank, non-numeric or negative text makes TryParse fail and leaves joinCup at 0, which
        // is sent as is.
        uint.TryParse(InputJoinCup.text, out joinCup);
        FamilyData data = Singleton<FamilyManager>.GetInstance().GetFamilyData();
        // ifInFamily is read again at send time, so the request type follows the current state,
        // not the state at init.
        if (data.ifInFamily)
        {
            msg_c2g_coc_change_base msg = new msg_c2g_coc_change_base();
            msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            msg.photo_id = mPhotoId;
            msg.join_type = (uint)(ToggleNeedAgree.isOn ? FamilyJoinType.NeedAgree : FamilyJoinType.AllOk);
            msg.declaration = InputDeclaration.text;
            msg.join_cup = joinCup;
            NetController.Send(12310, msg, true);
        }
        else
        {
            msg_c2g_coc_create msg = new msg_c2g_coc_create();
            msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
            msg.name = InputName.text;
            msg.photo_id = mPhotoId;
            msg.join_type = (uint)(ToggleNeedAgree.isOn ? FamilyJoinType.NeedAgree : FamilyJoinType.AllOk);
            msg.declaration = InputDeclaration.text;
            msg.join_cup = joinCup;
            NetController.Send(12301, msg, true);
        }
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void OnFlagClick(GameObject go, PointerEventData eventData)
    {
        MChangeFlagColorPanel.OpenPanel(null);
        // OnFlagChange only stores the chosen id; it is sent with the next OK, not right away.
        MChangeFlagColorPanel.InitCallBack(OnFlagChange);
    }

    private void OnFlagChange(uint photoId)
    {
        mPhotoId = photoId;
    }

    private void OnCreateResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_create msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_create>();
        Singleton<FamilyManager>.GetInstance().LoadCreateFamilyResponse(msg);
        // A failed reply leaves the panel open with the screen unlocked; FamilyManager has already
        // been given the reply either way.
        if (msg.result == msg_g2c_coc_create.status.succeed)
        {
            Done();
            // After a successful create, the family canvas switches to the new family's data and
            // the base panel is told to refresh.
            FamilyCanvas.SetShowFamily(0, Singleton<FamilyManager>.GetInstance().GetFamilyData());
            Messenger.Broadcast(EventName.UpdateFmlBasePanel);
        }
    }

    private void OnEditResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_change_base msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_change_base>();
        Singleton<FamilyManager>.GetInstance().LoadEditFamilyResponse(msg);
        if (msg.result == msg_g2c_coc_change_base.status.succeed)
        {
            Done();
        }
    }

    private void Done()
    {
        // Runs the caller's callback before the panel closes.
        if (mDoneCallback != null)
        {
            mDoneCallback();
        }
        ClosePanel();
    }
}
