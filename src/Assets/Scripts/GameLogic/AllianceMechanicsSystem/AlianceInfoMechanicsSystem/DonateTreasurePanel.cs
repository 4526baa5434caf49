/*
 * Builds a list of the player's treasures that have a nonzero equipid, lets the player pick one
 * and sends a donation request for it to the server. A click on an item reaches OnItemClick
 * through the "FmlMyWishItemClick" message, which stores the id and echoes it back so the items
 * can mark the selection. The confirm button sends the request, registers the response handler and
 * locks the screen. The response unlocks the screen, unregisters the handler and, on success,
 * records the donation and runs the close callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class DonateTrearsurePanel : UIPanel
{
    public Button ButtonClose;

    public Transform DonateGrid;

    public Button ButtonSure;

    private Callback mCallback;

    /// <summary>
    /// Holds -1 while nothing is picked; the confirm button checks for -1 before sending anything.
    /// </summary>
    private int curSelectTreasure = -1;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonSure.gameObject, OnButtonSureClick);

        // The listener is added in Start and removed in OnDestroy, so it stays active while the
        // panel is closed.
        Messenger.AddListener<int>("FmlMyWishItemClick", OnItemClick);
    }

    void OnItemClick(int arg1)
    {
        curSelectTreasure = arg1;
        Messenger.Broadcast<int>("FmlMyWishItemClickForSure", curSelectTreasure);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSure.gameObject, null);

        Messenger.RemoveListener<int>("FmlMyWishItemClick", OnItemClick);
    }
    protected override void OnOpenPanel()
    {
        CleanGrid();
    }
    protected override void OnClosePanel()
    {
        CleanGrid();
        // Resetting the selection means a reopened panel needs a fresh pick before confirming.
        curSelectTreasure = -1;
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the old items are still children until then.
    /// </summary>
    void CleanGrid()
    {
        FamilyMyWishItem[] tmpMyWishItems = DonateGrid.GetComponentsInChildren<FamilyMyWishItem>();
        for (int i = 0; i < tmpMyWishItems.Length; i++)
        {
            GameObject.Destroy(tmpMyWishItems[i].gameObject);
        }
    }
    /// <summary>
    /// OnOpenPanel clears the grid, so items built here before the panel opens would be removed;
    /// call this after opening.
    /// </summary>
    public void InitDonateTreasurePanel(Callback closeCallback)
    {
        mCallback = closeCallback;
        GameObject pMyWishItem = Util.LoadResource<GameObject>("Prefab/Control/FamilyMyWishItem");

        Dictionary<int, TreasureData>.Enumerator itor = TreasureManager.GetInstance().GetTreasureDic().GetEnumerator();
        while (itor.MoveNext())
        {
            // Treasures with equipid 0 get no item and cannot be picked.
            if (itor.Current.Value.equipid != 0)
            {
                GameObject tmpObj = GameObject.Instantiate<GameObject>(pMyWishItem);
                tmpObj.transform.SetParent(DonateGrid);
                tmpObj.transform.localScale = Vector3.one;
                tmpObj.transform.localPosition = Vector3.zero;
                tmpObj.GetComponent<FamilyMyWishItem>().InitMyWishItem(itor.Current.Value);
            }
        }
    }
    void OnButtonSureClick(GameObject go, PointerEventData eventData)
    {
        if (curSelectTreasure != -1)
        {
            Sendcoc_ass_trea_requestMsg();
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(18321), MessageAlertType.CENTRE);
        }
    }
    void Sendcoc_ass_trea_requestMsg()
    {
        msg_c2g_coc_ass_trea_request request = new msg_c2g_coc_ass_trea_request();
        request.guid = PlayerManager.GetInstance().Guid;
        request.trea_id = (uint)curSelectTreasure;
        NetController.Send((int)Opcode.MSG_C2G_COC_ASS_TREA_REQUEST, request, true);
        // The response handler is added per request and removed in the response, so repeated
        // confirms do not stack handlers.
        NetMsgQueue.AddHandler((int)Opcode.MSG_G2C_COC_ASS_TREA_REQUEST, Sendcoc_ass_trea_resquestResponse);
        LockCanvasManager.GetInstance().LockScreen();
    }

    void Sendcoc_ass_trea_resquestResponse(System.Object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        NetMsgQueue.RemoveHandler((int)Opcode.MSG_G2C_COC_ASS_TREA_REQUEST, Sendcoc_ass_trea_resquestResponse);
        msg_g2c_coc_ass_trea_request response = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_ass_trea_request>();
        // A nonzero result only unlocks the screen and removes the handler; the panel stays open
        // and the selection is kept.
        if ((int)response.result == 0)
        {
            FamilyManager.GetInstance().AddATreaDonateDataToDic(response.trea_item);
            if (mCallback!=null)
            {
                mCallback();
            }
        }
    }
}
