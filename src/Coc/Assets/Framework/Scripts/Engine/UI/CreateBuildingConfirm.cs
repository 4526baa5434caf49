/*
 * Confirms or cancels placing the building currently selected in BuildingEditor: it registers the
 * building locally, asks the server to create it, and then matches local state to the server's
 * reply. OnOK sends traps and totems (Flag and Snare types) to ConfirmCreatePitfallOrTotem and all
 * other buildings to ConfirmCreateNormalBuilding. For normal buildings, when a network gate exists
 * and resources fall short, a diamond prompt comes first. Each request locks the screen, and its
 * reply handler unlocks it; both handlers are registered in Start and removed in
 * OnSingletonDestroy. The reply handlers read BuildingEditor's current selection again, so that
 * selection must still be the building that was sent.
 */
using UnityEngine;
using UnityEngine.UI;

using Common.Base;

using NetProto;

public class CreateBuildingConfirm : MonoSceneSingleton<CreateBuildingConfirm>
{
    /// <summary>
    /// Clicks are routed to OnOK through EventTriggerManager in Start and cleared again in
    /// OnSingletonDestroy.
    /// </summary>
    public Button CreateBuildingConfirmOkBtn;

    public CreateBuildingConfirmPanel CreateBuildingConfirmCanvasBtnPanel;
    public Button BtnCancel = null;
    public CreateBuildingConfirm()
    {

    }

    private void Start()
    {
        // Replies are dispatched by message id; both handlers end by unlocking the screen that was
        // locked when the request was sent.
        NetMsgQueue.AddHandler((int)NET_MESSAGE_TO_SERVER_SC.NMTSS_BUILD_CREATE, OnNormalBuildingCreate);
        NetMsgQueue.AddHandler((int)NET_MESSAGE_TO_SERVER_SC.NMTSS_TRAP_TOTEM_SET, OnPitfallOrTotemSet);
        EventTriggerManager.SetClickHandler(CreateBuildingConfirmOkBtn.gameObject,OnOK);
        EventTriggerManager.SetClickHandler(BtnCancel.gameObject, OnCancel);
        // Other code shows or hides this confirm UI by broadcasting a bool on this event; the
        // whole GameObject is toggled, not only the buttons.
        Messenger.AddListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
    }
    void OnChangeScenseHandler(bool show)
    {
        gameObject.SetActive(show);
    }

    private void Update()
    {
        
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Undoes every registration made in Start, so NetMsgQueue, EventTriggerManager and Messenger
    /// keep no handlers that point at this destroyed instance.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        NetMsgQueue.RemoveHandler((int)NET_MESSAGE_TO_SERVER_SC.NMTSS_BUILD_CREATE, OnNormalBuildingCreate);
        NetMsgQueue.RemoveHandler((int)NET_MESSAGE_TO_SERVER_SC.NMTSS_TRAP_TOTEM_SET, OnPitfallOrTotemSet);
        EventTriggerManager.SetClickHandler(CreateBuildingConfirmOkBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnCancel.gameObject, null);
        Messenger.RemoveListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
    }

    /// <summary>
    /// Sends the placement of a trap or totem under the player's guid; the grid's XIndex and ZIndex
    /// become pos_x and pos_y. The screen stays locked until OnPitfallOrTotemSet handles the reply.
    /// </summary>
    public static void NetSetPitfallOrTotemPos(int id ,GridIndex index)
    {
        msg_c2g_trap_totem_set SetPitfallOrTotemInfo = new msg_c2g_trap_totem_set();
        SetPitfallOrTotemInfo.guid = PlayerManager.GetInstance().Guid;
        SetPitfallOrTotemInfo.id = (uint)id;
        SetPitfallOrTotemInfo.pos_x = (uint)index.XIndex;
        SetPitfallOrTotemInfo.pos_y = (uint)index.ZIndex;
        NetController.Send((int)NET_MESSAGE_TO_SERVER_CS.NMTSC_TRAP_TOTEM_SET, SetPitfallOrTotemInfo, true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    /// <summary>
    /// 网络建造普通建筑
    /// </summary>
    /// <param name="TempBuildingID"> 建筑Data表ID</param>
    /// <param name="TempGI">建筑索引</param>
    private void NetCreateNormalBuilding(int TempBuildingID, GridIndex TempGI, int TempSerialNum)
    {
        // In the map editor nothing is sent, so the screen is not locked either and no reply is
        // left pending.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }

        msg_c2g_create_build CreateBuildingInfo = new msg_c2g_create_build();
        CreateBuildingInfo.guid = PlayerManager.GetInstance().Guid;
        CreateBuildingInfo.dataid = (uint)TempBuildingID;
        CreateBuildingInfo.posx = TempGI.XIndex;
        CreateBuildingInfo.posy = TempGI.ZIndex;
        // The building data's serial number is sent as well, next to its table id and grid
        // position.
        CreateBuildingInfo.serialNum = (uint)TempSerialNum;
        NetController.Send((int)NET_MESSAGE_TO_SERVER_CS.NMTSC_BUILD_CREATE, CreateBuildingInfo, true);
        LockCanvasManager.GetInstance().LockScreen( );

    }

    /// <summary>
    /// 建筑创建所需要的钻石数量
    /// </summary>
    /// <param name="TempBuildingID"></param>
    public static int NeedDiamondNum(int TempBuildingID)
    {
        //资源类型和数量
        int diamondNum = 0;
        int[] UpgradeCostType = null;
        int[] UpgradeConsumption = null;
        // The cost types and cost amounts are read as two parallel rows of the buildings table for
        // this data id.
        UpgradeCostType = TableDataManager.GetInstance().buildingsTable.GetIntArray(TempBuildingID, "upgradecosttype");
        UpgradeConsumption = TableDataManager.GetInstance().buildingsTable.GetIntArray(TempBuildingID, "upgradecostnumber");

        // The rows are indexed together, so upgradecostnumber needs at least as many entries as
        // upgradecosttype. Example: types [A, -1], amounts [500, 0], and the player holds 300 of
        // A. Then 300 - 500 = -200, the diamond price of 200 A is added, and the -1 slot is
        // skipped. A result of 0 means resources alone cover the cost.
        for (int i = 0; i < UpgradeCostType.Length; i++)
        {
            // Negative type entries are skipped and add no cost.
            if (UpgradeCostType[i] < 0)
            {
                continue;
            }
            int CurSourceNumTemp = PlayerManager.GetInstance().GetMoney((SourceType)UpgradeCostType[i]);
            int NeedSourceTemp = CurSourceNumTemp - UpgradeConsumption[i];
            if (NeedSourceTemp < 0)
            {
                // Only the shortfall, made positive, is priced for each resource; a surplus in one
                // resource does not offset a shortfall in another.
                diamondNum += DiamondManeger.GetInstance().GetNeedDiamondOneSource(NeedSourceTemp * -1, (SourceType)UpgradeCostType[i]);
            }
        }
        return diamondNum;
    }

    void ConfirmCreatePitfallOrTotem()
    {
        // The canvas is closed first, but the placed object stays selected in BuildingEditor for
        // the reply handler to find.
        BuildingEditor.GetInstance().CloseCreateBuildingConfirmCanvas();
        GameObject TempGameObject = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        Building TempBuilding = TempGameObject.GetComponent<Building>();
        // Stays -1 when the object has neither a Pitfall nor a Totem component, and that -1 is
        // then passed to BuildingAdd and to the server.
        int creatBuildingId = -1;

        //添加数据和模型管理
        Pitfall pitfall = TempGameObject.GetComponent<Pitfall>();
        if (pitfall != null)
        {
            creatBuildingId = pitfall.GetPitfallBuilding().OnlyId;
        }
        else
        {
            Totem totem = TempGameObject.GetComponent<Totem>();
            if (totem != null)
            {
                creatBuildingId = totem.GetTotemBuilding().OnlyId;
            }    
        }

        MonoSceneSingleton<BuildingManager>.GetInstance().BuildingAdd(creatBuildingId, TempGameObject, TempBuilding.GetBuildingData().type);

        // Flag data is added to the pitfall list and Snare data to the totem list; each as-cast
        // expects the data object to be a PitfallBuilding or a TotemBuilding.
        if (TempBuilding.GetBuildingData().type == MapBuildingType.Flag)
        {
            PlayerData.GetInstance().AddPitfallBuilding(TempBuilding.GetBuildingData() as PitfallBuilding, null);
        }
        else if (TempBuilding.GetBuildingData().type == MapBuildingType.Snare)
        {
            PlayerData.GetInstance().AddTotemBuilding(TempBuilding.GetBuildingData() as TotemBuilding, null);
        }

        // Without a network gate the trap or totem is kept locally only, and no reply will arrive
        // for it.
        if (!NetController.GetInstance().NetworkGateIsNull())
        {
            NetSetPitfallOrTotemPos(creatBuildingId, TempBuilding.GetBuildingData().GridPosIndexForPlace);        
        }

        // Turns on the object's attached UI right away, before any server reply.
        TempGameObject.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);

        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    void ConfirmCreateNormalBuilding()
    {
        BuildingEditor.GetInstance().CloseCreateBuildingConfirmCanvas();
        GameObject TempGameObject = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        Building TempBuilding = TempGameObject.GetComponent<Building>();

        // Army-placement buildings and camera-focus special buildings are not added to
        // BuildingManager or PlayerData here; for them only the server request below is sent.
        if (BuildingEditor.IsPlaceArmyBuilding(TempBuilding.GetBuildingData().dataId)
         || BuildingEditor.IsSpecialBuildingForCameraFocus(TempBuilding.GetBuildingData().dataId))
        {
        }
        else
        {
            //添加数据和模型管理
            MonoSceneSingleton<BuildingManager>.GetInstance().BuildingAdd(TempBuilding.GetBuildingData().id, TempGameObject, TempBuilding.GetBuildingData().type);
            PlayerData.GetInstance().AddPlayertBuildingData(TempBuilding.GetBuildingData());
        }
        if (!NetController.GetInstance().NetworkGateIsNull())
        {
            NetCreateNormalBuilding(TempBuilding.GetBuildingData().dataId, TempBuilding.GetBuildingData().GridPosIndexForPlace, TempBuilding.GetBuildingData().SerialNum);
        }
    }

    /// <summary>
    /// Callback for the diamond prompt opened in OnOK. False means the player declined, and the
    /// building is then neither registered nor sent. The selection and the shortfall are read again
    /// when the player answers, not taken from when the box opened.
    /// </summary>
    void OnUseDiamondCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }
        if (BuildingEditor.GetInstance().GetCurSelectedBuilding() == null)
        {
            return;
        }
        MapBuilding TempBuildingData = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        int NeedDiamondNum_ = NeedDiamondNum(TempBuildingData.dataId);

        //是否有足够钻石  显示充值
        if (NeedDiamondNum_ > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            // If the diamond balance cannot cover the shortfall, a buy-diamonds box is shown and
            // the building is neither registered nor sent.
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            // The type check is kept here as well, although OnOK only opens this prompt for
            // buildings that are not Flag or Snare.
            if (TempBuildingData.type == MapBuildingType.Flag || TempBuildingData.type == MapBuildingType.Snare)
            {
                ConfirmCreatePitfallOrTotem();
            }
            else
            {
                ConfirmCreateNormalBuilding();
            }
            
        }
        
    }

    public void OnOK(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        GameObject obj = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        if (obj == null)
        {
            return;
        }
        Building TempBuilding = obj.GetComponent<Building>();

        // In the map editor, or with no network gate, the building is confirmed at once without
        // any diamond check. This path returns before the RED_POINT_BUILD_CHANGE broadcast at the
        // end.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor
            || NetController.GetInstance().NetworkGateIsNull())
        {
            if (TempBuilding.GetBuildingData().type == MapBuildingType.Flag || TempBuilding.GetBuildingData().type == MapBuildingType.Snare)
            {
                ConfirmCreatePitfallOrTotem();
            }
            else
            {
                ConfirmCreateNormalBuilding();
            }
            return;
        }
        else
        {
            // Traps and totems skip the diamond check and are confirmed directly.
            if (TempBuilding.GetBuildingData().type == MapBuildingType.Flag || TempBuilding.GetBuildingData().type == MapBuildingType.Snare)
            {
                ConfirmCreatePitfallOrTotem();
            }
            else
            {
                // Example: a shortfall of 0 confirms at once. A shortfall of 12 is formatted into
                // the prompt text, and creation then waits for OnUseDiamondCheck.
                int diamondNum = NeedDiamondNum(TempBuilding.GetBuildingData().dataId);//有钻石为0
                if (diamondNum > 0)
                {
                    string str = string.Format(Lang.GetUIString(214104), diamondNum);
                    MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(str, OnUseDiamondCheck, SourceType.Diamond, diamondNum);
                }
                else
                {
                    ConfirmCreateNormalBuilding();
                }
            }
        }

        // This also runs while a diamond prompt is still open and nothing has been created yet.
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    /// <summary>
    /// Drops the pending placement: it closes the canvas, destroys the preview object held by
    /// BuildingEditor, hides the scene grid plane and brings back the main UI when a UIMain exists.
    /// </summary>
    public void OnCancel(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        BuildingEditor.GetInstance().CloseCreateBuildingConfirmCanvas();
        Object.Destroy(BuildingEditor.GetInstance().GetCurSelectedBuilding());
        MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneGridPlane().gameObject.SetActive(false);
        
        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(true);
        }
    }

    /// <summary>
    /// A result of 0 means success. Building state changes only when the selected object's building
    /// id equals the reply's id and its data is not yet set. Otherwise only the common tail runs:
    /// unlock, server time update, red-point broadcast and main UI.
    /// </summary>
    private void OnPitfallOrTotemSet(object Sender, System.EventArgs Pack)
    {
        msg_g2c_trap_totem_set GetMsgPack = new msg_g2c_trap_totem_set();
        GetMsgPack = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_trap_totem_set>();
        
        GameObject TempGameObject = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        Building TempBuilding = null;
        
        if (TempGameObject != null)
        {
            TempBuilding = TempGameObject.GetComponent<Building>(); 
        }

        bool isGetAward = false;

        //设置成功
        if (GetMsgPack.result == 0)
        {
            if (TempBuilding != null && TempBuilding.GetBuildingData().id == GetMsgPack.id)
            {
                if (TempBuilding.GetBuildingData().type == MapBuildingType.Flag || TempBuilding.GetBuildingData().type == MapBuildingType.Snare)
                {
                    if (!(TempBuilding.GetBuildingData() as TrapAndStatueBase).IsSet)
                    {
                        // The creation time uses the server time as it was before this reply's
                        // timestamp is applied below.
                        PlayerData.GetInstance().InitPitfallOrTotemCreateTime((int)GetMsgPack.id, TempBuilding.GetBuildingData().dataId, ServerTimer.GetInstance().GetServerTime());
                        isGetAward = true;
                    }
                }
            }

        }
        //设置失败
        else
        {
            if (TempGameObject != null && TempBuilding != null && TempBuilding.GetBuildingData().id == GetMsgPack.id)
            {
                if (TempBuilding.GetBuildingData().type == MapBuildingType.Flag || TempBuilding.GetBuildingData().type == MapBuildingType.Snare)
                {
                    if (!(TempBuilding.GetBuildingData() as TrapAndStatueBase).IsSet)
                    {
                        // On failure the unset trap or totem is removed from BuildingManager, its
                        // attached UI and time progress are torn down, and its object is
                        // destroyed. The PlayerData entry added in ConfirmCreatePitfallOrTotem is
                        // not touched here.
                        MonoSceneSingleton<BuildingManager>.GetInstance().BuildingRemove((int)GetMsgPack.id, true);
                        AttachmentRender TempAttachmentRender = TempGameObject.GetComponent<AttachmentRender>();
                        if (TempAttachmentRender != null)
                        {
                            TempAttachmentRender.SetAttachmentUIActive(false);
                            TempAttachmentRender.DestroyRemainTimeProgress();
                        }
                        Object.Destroy(TempGameObject);
                    }
                }
            }
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        //重新设置服务器时间
        ServerTimer.GetInstance().UpdateTime(GetMsgPack.server_timestamps);

        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(true);
        }
    }

    /// <summary>
    /// Reply to NetCreateNormalBuilding. Server time is updated before the result branch, so
    /// InitNormalBuildingCreateTime reads the calibrated time.
    /// </summary>
    private void OnNormalBuildingCreate(object Sender, System.EventArgs Pack)
    {
        msg_g2c_create_build GetMsgPack = new msg_g2c_create_build();
        GetMsgPack = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_create_build>();
        //校准服务器时间
        ServerTimer.GetInstance().UpdateTime(GetMsgPack.server_timestamps);

        GameObject TempGameObject = BuildingEditor.GetInstance().GetCurSelectedBuilding();

        if (GetMsgPack.result == 0)
        {
            //可以建造减少空闲工人 在自己基地发来的用
            if (PlayerData.GetInstance().GetNormalBuildingDatas().ContainsKey((int)GetMsgPack.buildId))
            {
                // Only a buildId that is already in PlayerData's normal buildings uses up an idle
                // worker and raises NOTIFY_BUILDING_CREATE with that building's data id.
                PlayerData.GetInstance().SubIdleWorkerCount();
                int nBuildId = PlayerData.GetInstance().GetNormalBuildingDatas()[(int)GetMsgPack.buildId].dataId;
                int nBuildType = TableDataManager.GetInstance().buildingsTable.GetInt(nBuildId, "buildtype");
                Messenger.Broadcast<int>("NOTIFY_BUILDING_CREATE", nBuildId);
            }

            // The creation time is set for any successful buildId, including ones not found in the
            // check above.
            PlayerData.GetInstance().InitNormalBuildingCreateTime((int)GetMsgPack.buildId, ServerTimer.GetInstance().GetServerTime());

            if (TempGameObject != null)
            {
                AttachmentRender TempAttachmentRender = TempGameObject.GetComponent<AttachmentRender>();
                if (TempAttachmentRender != null)
                {
                    TempAttachmentRender.SetAttachmentUIActive(true);
                    if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
                    {
                        // The on-building model is generated everywhere except the map editor; the
                        // attachment UI is turned on in both cases.
                        TempAttachmentRender.GenerateOnBuildingModel();
                    }
                }
            }

            // The reply's money value goes to SetMoney together with an analytics parameter and
            // the building id.
            PlayerManager.GetInstance().SetMoney(GetMsgPack.money, FirebaseAnalytics.Param.building_creat, (int)GetMsgPack.buildId);

            //下一座建筑
            PlayerData.GetInstance().SetNextBuildingID(GetMsgPack.nextBuildId);  
			MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_start");
        }
        else
        {
            if (TempGameObject != null)
            {
                // The failure path removes the building by the id on the selected object, not by
                // the reply's buildId, and also deletes its PlayerData entry.
                int BuildingID = TempGameObject.GetComponent<Building>().GetBuildingData().id;
                MonoSceneSingleton<BuildingManager>.GetInstance().BuildingRemove(BuildingID,false);
                AttachmentRender TempAttachmentRender = TempGameObject.GetComponent<AttachmentRender>();
                if (TempAttachmentRender != null)
                {
                    TempAttachmentRender.SetAttachmentUIActive(false);
                    TempAttachmentRender.DestroyRemainTimeProgress( );
                }
                Object.Destroy(TempGameObject);
                PlayerData.GetInstance().RemovePlayertBuildingData(BuildingID);
            }
        }
        // The common tail runs on success and on failure: unlock, building-queue refresh, main UI,
        // red-point broadcast.
        LockCanvasManager.GetInstance().UnlockScreen();
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
        //关闭顶层ui显示
        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(true);
        }
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }
}
