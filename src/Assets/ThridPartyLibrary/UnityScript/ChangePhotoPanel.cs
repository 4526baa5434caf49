/*
 * Presents unlocked avatars and sends the player's choice to the server. On open, InitPhotos
 * builds one head per unlocked photo id, wired to ChoosePhotoById, and pads the grid to fifteen
 * slots with empty heads. Clean destroys them all on close so the next open does not duplicate
 * them. A choice sends request 10009 under a screen lock. Response 20009 unlocks, stores the photo
 * on success, closes the panel whatever the result and updates the server clock.
 */
using Common.Base;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ChangePhotoPanel : UIPanel
{

    #region Public variable
    public Transform Container;
    #endregion

    #region Private variable
    #endregion


    #region Accessor
    #endregion

    #region Public
    #endregion

    #region Unity lifecycle
    void Start()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, CLoseUI);
        NetMsgQueue.AddHandler(20009, OnChangePhotoResponse);
    }

    private void CLoseUI(GameObject go, PointerEventData eventData)
    {
        // While PhotoID is 0, a background click does nothing, so the panel stays open until a
        // photo is chosen.
        if (PlayerManager.GetInstance().PhotoID == 0)
        {
            return;
        }
        this.ClosePanel(null, null);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        NetMsgQueue.RemoveHandler(20009, OnChangePhotoResponse);
    }

    protected override void OnOpenPanel()
    {
        InitPhotos();
        Messenger.Broadcast("NOTIFY_OPEN_CHANGE_PHOTO_PANEL");

    }
    protected override void OnClosePanel()
    {
        Messenger.Broadcast("NOTIFY_CLOSE_CHANGE_PHOTO_PANEL");
        Clean();
    }

    void Clean()
    {
        // Collects heads from the panel's whole hierarchy, not only from Container.
        PlayerHeadIconPrefab[] objs =this.transform.GetComponentsInChildren<PlayerHeadIconPrefab>();
        foreach (PlayerHeadIconPrefab PlayerHeadIcon in objs)
        {
            GameObject.Destroy(PlayerHeadIcon.gameObject);
        }
    }
    void InitPhotos()
    {
        List<int> ids = PlayerManager.GetInstance().UnLockPhotoIDs;
        GameObject basePlayerHeadIconPrefab  =Util.LoadResource<GameObject>("Prefab/Control/PlayerHeadBg");
        for (int i = 0; i < ids.Count; i++)
        {
            GameObject PlayerHeadIconPrefab = GameObject.Instantiate<GameObject>(basePlayerHeadIconPrefab);
            PlayerHeadIconPrefab.transform.SetParent(Container);
            PlayerHeadIconPrefab.GetComponent<PlayerHeadIconPrefab>().InitPlayerHead(ids[i], ChoosePhotoById);
            // SetParent keeps world position by default, so local position and scale are reset
            // afterwards.
            PlayerHeadIconPrefab.transform.localPosition = Vector3.zero;
            PlayerHeadIconPrefab.transform.localScale = Vector3.one;
        }
        // Pads to fifteen slots; 12 unlocked ids add 3 empty heads, and 15 or more add none.
        for (int i = 0; i < 15 - ids.Count; i++)
        {
            GameObject PlayerHeadIconPrefab = GameObject.Instantiate<GameObject>(basePlayerHeadIconPrefab);
            PlayerHeadIconPrefab.transform.SetParent(Container);
            // An id of -1 hides the icon and has no callback, so clicks on these slots are
            // ignored.
            PlayerHeadIconPrefab.GetComponent<PlayerHeadIconPrefab>().InitPlayerHead(-1);
            PlayerHeadIconPrefab.transform.localPosition = Vector3.zero;
            PlayerHeadIconPrefab.transform.localScale = Vector3.one;
        }
    }

    private void ChoosePhotoById(int photoId)
    {
        msg_c2g_change_photo msg = new msg_c2g_change_photo();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.photo = (uint)photoId;
        LockCanvasManager.GetInstance().LockScreen();
        NetController.Send(10009, msg);
    }

    private void OnChangePhotoResponse(System.Object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_change_photo msg_from_server = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_change_photo>();
        if (msg_from_server.result == msg_result_type.OK)
        {
            PlayerManager.GetInstance().PhotoID = (int)msg_from_server.photo;
        }
        // Closes on any result, which runs Clean and broadcasts the close notice.
        ClosePanel(null, null);
        ServerTimer.GetInstance().UpdateTime(msg_from_server.server_timestamps);
    }
    #endregion
}
