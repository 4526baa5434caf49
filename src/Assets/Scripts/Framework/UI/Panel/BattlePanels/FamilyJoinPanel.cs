/*
 * Shows a list of families the player can apply to join, with one FamilySearchItem row in
 * MemberGrid for each entry. On open, the panel reuses the random family list cached in
 * FamilyManager. Only when that cache is empty does it ask the server, locking the screen until
 * the reply arrives. The reply handler is registered in Start and removed in OnDestroy; it stores
 * the list in FamilyManager and then builds the grid. Clicking any row closes the panel, and the
 * first built row (or null when none exist) goes to the task guide.
 */
using UnityEngine;
using Common;
using Common.Base;
using System;
using System.Collections.Generic;
using Common.Utils;
using LitJson;

public class FamilyJoinPanel : UIPanel
{
    public Transform MemberGrid;

    void Start()
    {
        //RandomList
        NetMsgQueue.AddHandler(22315, OnSendRandomListMsgResponse);
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(22315, OnSendRandomListMsgResponse);
    }

    protected override void OnOpenPanel()
    {
        // Clears rows left from an earlier opening, so reopening does not stack duplicate entries
        // on top of the new ones.
        CleanUI();

        if (Singleton<FamilyManager>.GetInstance().GetRandomFamilyDatasDic().Count>0)
        {
             InitMembersGrids(Singleton<FamilyManager>.GetInstance().GetRandomFamilyDatasDic());
        }
        else
        {
            SendRandomListMsgToServer();
        }
    }

    protected override void OnClosePanel()
    {
        CleanUI();
    }

    void SendRandomListMsgToServer()
    {
        NetProto.msg_c2g_coc_rand_list kMsg = new NetProto.msg_c2g_coc_rand_list();
        kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<NetProto.msg_c2g_coc_rand_list>(12315, kMsg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    void OnSendRandomListMsgResponse(object sender, EventArgs pk)
    {
        // Unlocks before checking the result, so the screen is freed even when the request fails
        // and nothing else happens.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetProto.msg_g2c_coc_rand_list kMsg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_rand_list>();

        if (kMsg.result == (int)NetProto.SCRESULT.SC_SUCCESS)
        {
            // A successful but empty list only shows an alert and leaves the cache empty, so the
            // next opening sends the request again.
            if (kMsg.coc_arr.Count > 0)
            {
                Singleton<FamilyManager>.GetInstance().OnSendRandomListMsgResponse(kMsg);
                InitMembersGrids(Singleton<FamilyManager>.GetInstance().GetRandomFamilyDatasDic());
            }
            else
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217820), MessageAlertType.CENTRE);//暂时没有可申请加入的战队。
            }
        }
    }

    void InitMembersGrids(Dictionary<ulong, FamilySimpleData> mFamilySimpleDatasDic)
    {
        FamilySearchItem kFamilySearchItem = Util.LoadResource<FamilySearchItem>("Prefab/Control/FamilySearchItem");
        var kEnumerator = mFamilySimpleDatasDic.GetEnumerator();
        int index = 0;
        while (kEnumerator.MoveNext())
        {
            FamilySearchItem go = GameObject.Instantiate<FamilySearchItem>(kFamilySearchItem);
            go.transform.SetParent(MemberGrid);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            go.InitFamilySearchItem(kEnumerator.Current.Value, OnItemClick);

            index++;
            // Only the first row is handed to the task guide, and it goes through a timer rather
            // than at once.
            if (index == 1)
                TimerManager.AddTimer(100, 0, OnTaskGuide,go.transform);
        }

        // With no rows built, the guide step is still checked, passing a null target.
        if(index == 0)
        {
            OnTaskGuide(null);
        }
    }

    private void OnTaskGuide(Transform tf)
    {
        Messenger.Broadcast<TaskGuideType,Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Family, tf);
    }

    void OnItemClick()
    {
        ClosePanel();
    }

    void CleanUI()
    {
        // Only children carrying FamilySearchItem are destroyed; any other children of MemberGrid
        // stay.
        FamilySearchItem[] kFamilySearchItem = MemberGrid.GetComponentsInChildren<FamilySearchItem>();
        System.Array.ForEach(kFamilySearchItem, (obj) => { GameObject.Destroy(obj.gameObject); });
    }
}
