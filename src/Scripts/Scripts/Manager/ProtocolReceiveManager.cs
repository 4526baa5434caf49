/*
 * Receives server pushes and replies and applies them to the client's game state. Start subscribes
 * handlers to NetMsgQueue message numbers and Messenger events, and OnDestroy unsubscribes them.
 * Each handler decodes its protobuf package, usually acts only when result is success or 0, writes
 * the data into the matching manager (PlayerData, PlayerManager, FamilyManager, FriendsManager and
 * others), then broadcasts a Messenger event so views can refresh. The purchase flow runs in a
 * fixed order: PAY_HANDLER, order reply, SDK payment, PAY_CALLBACK_HANDLER, purchase result,
 * IOS_BUY_COMPLETE. Its progress is shared through mCurRechargeData and mPayCallbackRun. A family
 * "data valid" push starts a batch of family load requests.
 */
using Common.Tools;
using UnityEngine;
using System.Collections.Generic;
using System;
using Common.Base;
using NetProto;
using LitJson;

/// <summary>
/// Handlers are attached only when Unity calls Start on this component, so this class does not
/// handle packages dispatched before that.
/// </summary>
public class ProtocolReceiveManager : MonoSingleton<ProtocolReceiveManager>
{
    /// <summary>
    /// Set to true by OnTimeOutSyncPush and exposed through IsTimeOut; nothing in this class sets
    /// it back to false.
    /// </summary>
    private bool mTimeOut = false;
    /// <summary>
    /// Product of the purchase in progress. OnPayHandler sets it and OnBuyComplete clears it. The
    /// order reply, the receipt sender (which falls back to type 101 when it is null) and the
    /// purchase result handler all read it.
    /// </summary>
    private RechargeData mCurRechargeData = null;
    /// <summary>
    /// Guard so OnPayCallbackHandler sends at most one receipt per purchase. OnPayHandler and
    /// OnInAppPurchases clear it, and OnPayCallbackHandler sets it.
    /// </summary>
    private bool mPayCallbackRun = false;

    void Start()
    {
        // Each registration binds a server message number to a handler that gets the raw package
        // as EventArgsNetPackage. The matching removal in OnDestroy can use a fresh delegate
        // because delegates to the same method on the same instance compare equal.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_user_fighted_push, new EventHandler(this.OnUserFightedPush));
        //参战
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_idel_tm_out_sync_push, new EventHandler(this.OnTimeOutSyncPush));
        //被踢了
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_building_levelup_completed, new EventHandler(this.OnG2CNormalBuildingLeveUPCompleted));
        // This message number gets a second handler, Oncoc_ass_build_push, further down. One push
        // therefore runs both: this one records the assist speed-up and the other shows the alert
        // and sets nowHaveAssBuild.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_build_push, new EventHandler(this.OnConsortiaAssistBuilding));
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_trap_totem_lvup_com, new EventHandler(this.OnTrapTotemLevelUpComplete));
        //时间到，陷阱和图腾完成升级了
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_quest_completed, new EventHandler(this.OnQuestComleted));
        //老的任务开启
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_new_task_completed, new EventHandler(this.OnSevenDsysComleted));

        //7日目标
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_friend_req_add_push, new EventHandler(this.OnFriendReqAddPushCome));
        //推送别人发来的好友请求协议
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_friend_deal_req_push, new EventHandler(this.OnFriendDealReqPushCome));
        //别人同意了你的好友请求时、、
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_friend_delete_push, new EventHandler(this.OnFriendDeletePushCome));
        //别人把你删除的好友时
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_friend_chat_push, new EventHandler(this.OnFriendSendChatPushCome));
        //别人给你发送聊天时
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_friend_send_power_push, new EventHandler(this.OnFriendSendPowerPushCome));
        //别人给你发送体力时
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_friend_update_info_push, new EventHandler(this.OnFriendDataChange));
        //某个好友的数据变化时（杯数 统一数量 统一旗帜ID。。。。）
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_map_res_levelup_completed, new EventHandler(this.OnRsBuildingSlowUpLevelDone));
        //龙穴升级
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_net_err_push, new EventHandler(this.OnNetGetErrPush));
        //玩家被顶号
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_deadline_reward_load, new EventHandler(this.OnDeadLineRewardLoad));


        // Entry of the purchase flow: a RechargeData broadcast on PAY_HANDLER starts an order
        // request through OnPayHandler.
        Messenger.AddListener<RechargeData>("PAY_HANDLER", OnPayHandler);
        // Removing before adding keeps this instance from being subscribed twice to the SDK
        // receipt event, which would make it handle one receipt twice.
        Messenger.RemoveListener<JsonData>("PAY_CALLBACK_HANDLER", OnPayCallbackHandler);
        Messenger.AddListener<JsonData>("PAY_CALLBACK_HANDLER", OnPayCallbackHandler);
        //充值
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_in_app_purchases, new EventHandler(this.OnInAppPurchases));
        //充值返回
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_base_info_push, new EventHandler(this.Oncoc_base_info_push));
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_kicked_push, new EventHandler(this.Oncoc_kicked_push));
        //被踢
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_reqer_sync_push, new EventHandler(this.Oncoc_reqer_sync_push));
        //同步请求者列表的推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_member_sync_push, new EventHandler(this.Oncoc_member_sync_push));
        //家族成员列表改变
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_on_data_valid, new EventHandler(this.Oncoc_data_valid));
        //进入家族时
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_member_list, new EventHandler(this.SendLoadMemMsgResponse));
        //家族成员列表
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_load_base, new EventHandler(this.SendLoadMyFamilyInfoMsgResponse));
        //家族基础信息
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_trea_sync_push, new EventHandler(this.Oncoc_ass_trea_sync_push));
        //家族科技帮助请求 同步
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_build_sync_push, new EventHandler(this.Oncoc_ass_build_sync_push));
        //家族建筑升级 同步
        Messenger.AddListener<bool>("IOS_BUY_COMPLETE", OnBuyComplete);
        //充值在支付完了之后
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_chat_sync_push, new EventHandler(this.OnFamilyChatSyncPush));
        //家族聊天推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_chat_load, new EventHandler(this.OnFamilyChatLoad));
        //家族聊天返回
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_trea_push, new EventHandler(this.Oncoc_ass_trea_push));
        //家族科技协助推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_build_push, new EventHandler(this.Oncoc_ass_build_push));
        //家族建筑协助推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_mail_unread_num, new EventHandler(this.OnMail_load_unread_num));
        // The handlers below cover heroes, items, money, feedback, world chat and activity pushes.
        // Each follows the same decode, check result, store and broadcast pattern.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_heroes_man_open_push, new EventHandler(this.Onheroes_man_open_push));
        //解锁英雄推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_heroes_love_attr_open_push, new EventHandler(this.Onheroes_love_attr_open_push));
        //解锁公会本能推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_tech_list, new EventHandler(this.Oncoc_tech_list));
        //家族科技列表


        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_heroes_sync_push, new EventHandler(this.Onheroes_sync_push));
        //英雄数据同步推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_items_sync_info, new EventHandler(this.Onitems_sync_info));
        //道具数据同步推送
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_money_data_sync_push, new EventHandler(this.Onmoney_data_sync_push));
        //钱数据同步推送
        //建议反馈
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_user_feedback_push, new EventHandler(this.On_user_feedback_push));
        // On_load_custom_service has no result check; it passes every decoded message straight to
        // FeedBackManager.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_load_custom_service, new EventHandler(this.On_load_custom_service));
        //建议反馈被看过了
        //得到世界消息
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_chat_world_request, new EventHandler(this.OnLoadingChatsResponse));
        //活动
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_act_limit_push, new EventHandler(this.OnAct_limit_push));
        // Onload_module_flag turns positions of a server flag array into PlayerManager feature
        // switches.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_load_module_flag, new EventHandler(this.Onload_module_flag));
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_act_open_push, new EventHandler(this.Onmsg_g2c_act_open_push));
        // The accumulated-charge activity push reuses the promotion broadcasts also sent by the
        // activity-open push.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_act_acc_charge_push, new EventHandler(this.Onmsg_g2c_act_acc_push));
    }

    /// <summary>
    /// Undoes the Start registrations so a destroyed instance no longer receives packages or
    /// Messenger events. The one-shot handlers added during a request (order reply, assist list
    /// loads) are not listed here because each removes itself when its reply arrives.
    /// </summary>
    void OnDestroy()
    {
        // Each RemoveHandler must use the same message number and method as its AddHandler in
        // Start, or the stale subscription stays attached.
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_user_fighted_push, new EventHandler(this.OnUserFightedPush));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_idel_tm_out_sync_push, new EventHandler(this.OnTimeOutSyncPush));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_building_levelup_completed, new EventHandler(this.OnG2CNormalBuildingLeveUPCompleted));

        // This number is removed twice, once for each handler bound to it in Start.
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_build_push, new EventHandler(this.OnConsortiaAssistBuilding));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_trap_totem_lvup_com, new EventHandler(this.OnTrapTotemLevelUpComplete));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_quest_completed, new EventHandler(this.OnQuestComleted));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_new_task_completed, new EventHandler(this.OnSevenDsysComleted));

        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_friend_req_add_push, new EventHandler(this.OnFriendReqAddPushCome));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_friend_deal_req_push, new EventHandler(this.OnFriendDealReqPushCome));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_friend_delete_push, new EventHandler(this.OnFriendDeletePushCome));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_friend_chat_push, new EventHandler(this.OnFriendSendChatPushCome));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_friend_send_power_push, new EventHandler(this.OnFriendSendPowerPushCome));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_friend_update_info_push, new EventHandler(this.OnFriendDataChange));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_map_res_levelup_completed, new EventHandler(this.OnRsBuildingSlowUpLevelDone));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_net_err_push, new EventHandler(this.OnNetGetErrPush));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_deadline_reward_load, new EventHandler(this.OnDeadLineRewardLoad));


        // Of the Messenger listeners added in Start, only PAY_HANDLER, PAY_CALLBACK_HANDLER and
        // IOS_BUY_COMPLETE are removed here.
        Messenger.RemoveListener<RechargeData>("PAY_HANDLER", OnPayHandler);
        Messenger.RemoveListener<JsonData>("PAY_CALLBACK_HANDLER", OnPayCallbackHandler);
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_in_app_purchases, new EventHandler(this.OnInAppPurchases));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_base_info_push, new EventHandler(this.Oncoc_base_info_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_kicked_push, new EventHandler(this.Oncoc_kicked_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_reqer_sync_push, new EventHandler(this.Oncoc_reqer_sync_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_member_sync_push, new EventHandler(this.Oncoc_member_sync_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_on_data_valid, new EventHandler(this.Oncoc_data_valid));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_member_list, new EventHandler(this.SendLoadMemMsgResponse));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_trea_sync_push, new EventHandler(this.Oncoc_ass_trea_sync_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_build_sync_push, new EventHandler(this.Oncoc_ass_build_sync_push));
        Messenger.RemoveListener<bool>("IOS_BUY_COMPLETE", OnBuyComplete);
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_chat_sync_push, new EventHandler(this.OnFamilyChatSyncPush));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_chat_load, new EventHandler(this.OnFamilyChatLoad));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_trea_push, new EventHandler(this.Oncoc_ass_trea_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_build_push, new EventHandler(this.Oncoc_ass_build_push));
        // The order here differs from Start; removal order does not matter because each call
        // targets its own delegate.
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_load_base, new EventHandler(this.SendLoadMyFamilyInfoMsgResponse));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_mail_unread_num, new EventHandler(this.OnMail_load_unread_num));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_heroes_man_open_push, new EventHandler(this.Onheroes_man_open_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_heroes_love_attr_open_push, new EventHandler(this.Onheroes_love_attr_open_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_tech_list, new EventHandler(this.Oncoc_tech_list));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_heroes_sync_push, new EventHandler(this.Onheroes_sync_push));

        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_items_sync_info, new EventHandler(this.Onitems_sync_info));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_money_data_sync_push, new EventHandler(this.Onmoney_data_sync_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_user_feedback_push, new EventHandler(this.On_user_feedback_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_load_custom_service, new EventHandler(this.On_load_custom_service));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_chat_world_request, new EventHandler(this.OnLoadingChatsResponse));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_act_limit_push, new EventHandler(this.OnAct_limit_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_load_module_flag, new EventHandler(this.Onload_module_flag));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_act_open_push, new EventHandler(this.Onmsg_g2c_act_open_push));
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_act_acc_charge_push, new EventHandler(this.Onmsg_g2c_act_acc_push));
    }

    /// <summary>
    /// Applies a finished build or upgrade of the building keyed TempID. It decides between first
    /// creation and level-up from the stored record. In the main scene it also updates the scene
    /// object, then refreshes the player stats tied to special building types. A level-up swaps the
    /// record for one built from the next table row (dataId + 1).
    /// </summary>
    public void NormalBuildingLevelUPCompleted(int TempID)
    {
        // playerBuildings is the live dictionary from PlayerData, so the LevelUPTime write further
        // down changes the stored record directly.
        Dictionary<int, MapBuilding> playerBuildings = PlayerData.GetInstance().GetNormalBuildingDatas();

        // An unknown id returns before any state change, broadcast or completion sound.
        if (playerBuildings.ContainsKey(TempID) == false)
        {
            return;
        }

        // A record whose CreateTime equals a positive LevelUPTime is treated as a first build. Any
        // other record is treated as an upgrade of an existing level.
        if (playerBuildings[TempID].CreateTime == playerBuildings[TempID].LevelUPTime && playerBuildings[TempID].LevelUPTime > 0)
        {
            //首次创建
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
            {
                // In the main scene the construction is finished through the scene object's
                // AttachmentRender. Only in other scenes is LevelUPTime cleared here directly.
                if (BuildingManager.GetInstance().GetNormalBuildings().ContainsKey(TempID))
                {
                    AttachmentRender att = BuildingManager.GetInstance().GetNormalBuildings()[TempID].GetAttachmentRenderComponent();
                    if (att != null)
                    {
                        att.MarkBuildingCreateCompleted();

                        // The construction model is destroyed after the building is marked
                        // complete, in that order.
                        att.DestroyBuildingModel();

                    }
                }
            }
            else
            {
                playerBuildings[TempID].LevelUPTime = 0;
            }

            // The building category comes from the buildtype column of the buildings table row for
            // dataId. Only the categories below change PlayerData; the others only get the
            // broadcasts.
            MapBuildingCreateableType buildingType = (MapBuildingCreateableType)TableDataManager.GetInstance().buildingsTable.GetInt(playerBuildings[TempID].dataId, "buildtype");
            if (buildingType == MapBuildingCreateableType.HuiTuShi)
            {
                int radarLevel = TableDataManager.GetInstance().buildingsTable.GetInt(playerBuildings[TempID].dataId, "level");
                PlayerData.GetInstance().SetRadarLevel(radarLevel);
            }
            else if (buildingType == MapBuildingCreateableType.TanXianXueHui)
            {
                int diggerLevel = TableDataManager.GetInstance().buildingsTable.GetInt(playerBuildings[TempID].dataId, "level");
                PlayerData.GetInstance().SetDiggerLevel(diggerLevel);
            }
            else if (buildingType == MapBuildingCreateableType.NeiZhengDaTing)
            {
                //说明内政大厅建成
                int temLevel = TableDataManager.GetInstance().buildingsTable.GetInt(playerBuildings[TempID].dataId, "level");
                PlayerData.GetInstance().SetHomeHallLevel(temLevel);
                // BUILDING_CREATE is broadcast only for NeiZhengDaTing and TieJiangPu, with the
                // table row id as payload.
                Messenger.Broadcast<int>("BUILDING_CREATE", playerBuildings[TempID].dataId);
            }
            else if (buildingType == MapBuildingCreateableType.XueShiTa)
            {    //说明当前建造的是学士塔
                PlayerData.GetInstance().SetBachelorTowerID(playerBuildings[TempID].dataId);
            }
            else if (buildingType == MapBuildingCreateableType.QiShiDaTing)
            {
                PlayerData.GetInstance().SetKnightsHallID(playerBuildings[TempID].dataId);
            }
            else if (buildingType == MapBuildingCreateableType.TieJiangPu)
            {
                PlayerData.GetInstance().SetTieJiangPuBuildingID(playerBuildings[TempID].dataId);
                Messenger.Broadcast<int>("BUILDING_CREATE", playerBuildings[TempID].dataId);
            }
            // Sent for every first build, whatever its category.
            Messenger.Broadcast<MapBuildingCreateableType>("NOTIFY_CREATE_BUILDING_DONE", buildingType);
            // Clears the assisted-building id that Oncoc_ass_build_push sets, so no building is
            // marked as assisted after completion.
            FamilyManager.GetInstance().nowHaveAssBuild = -1;
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main &&
                BuildingManager.GetInstance().GetNormalBuildings().ContainsKey(TempID))
            {
                // The experience-point effect needs the scene GameObject, so it fires only in the
                // main scene and only when BuildingManager still holds an object for TempID.
                Messenger.Broadcast<MapBuildingCreateableType, GameObject>("FlYING_EXP_POINT_CREATE", buildingType, BuildingManager.GetInstance().GetNormalBuildings()[TempID].gameObject);
            }
        }
        else
        {
            //说明是升级
            bool toReselect = false;
            // Upgrade path. In the main scene the old object is torn down first, because a new
            // object is created from the upgraded record below.
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
            {
                Dictionary<int, WorldObject> normalBuildings = BuildingManager.GetInstance().GetNormalBuildings();
                if (normalBuildings.ContainsKey(TempID))
                {
                    // The key can exist with a null object. In that case only the BuildingManager
                    // entry is removed, without UI cleanup or selection check.
                    if (normalBuildings[TempID] != null)
                    {
                        normalBuildings[TempID].GetAttachmentRenderComponent().SetAttachmentUIActive(false);

                        normalBuildings[TempID].GetAttachmentRenderComponent().DestroyRemainTimeProgress();
                        //判断是否需要重新显示选中框
                        if (normalBuildings[TempID].gameObject == BuildingEditor.GetInstance().GetCurSelectedBuilding())
                        {
                            toReselect = true;
                        }
                        // Unity destroys the object at the end of the frame, and BuildingRemove
                        // drops the manager entry right away.
                        MonoBehaviour.Destroy(normalBuildings[TempID].gameObject);
                    }
                    BuildingManager.GetInstance().BuildingRemove(TempID, false);
                }
            }
            if (playerBuildings.ContainsKey(TempID))
            {
                // The upgraded record is built from table row dataId + 1 at the same grid cell.
                // For example, a building at row 1005 becomes row 1005 + 1 = 1006 with unchanged
                // XIndex and ZIndex.
                MapBuilding building = MapParser.InitMapBuildingData(TempID, playerBuildings[TempID].dataId + 1, playerBuildings[TempID].GridPosIndexForPlace.XIndex, playerBuildings[TempID].GridPosIndexForPlace.ZIndex);
                // With LevelUPTime 0 the positive-LevelUPTime part of the first-build test above
                // cannot match this new record.
                building.CreateTime = ServerTimer.GetInstance().GetServerTime();
                building.LevelUPTime = 0;

                GameObject buildingObject = null;
                if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
                {
                    // A scene object is created only in the main scene; elsewhere buildingObject
                    // stays null and only data is updated.
                    buildingObject = BuildingFactory.GetInstance().createBuilding(building, 0);
                    if (toReselect)
                    {
                        //说明原来的建筑选中了
                        BuildingEditor.GetInstance().SetCurSelectedBuilding(buildingObject);
                        // SetCurSelectedBuilding runs even when creation returned null; the null
                        // check guards only the UI activation.
                        if (buildingObject != null)
                        {
                            buildingObject.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);
                        }
                    }

                    BuildingManager.GetInstance().BuildingAdd(TempID, buildingObject, building.type);


                }
                // The record is replaced by removing and then adding, so PlayerData holds the new
                // dataId under the same TempID.
                PlayerData.GetInstance().RemovePlayertBuildingData(TempID);
                PlayerData.GetInstance().AddPlayertBuildingData(building);

                // Base is checked first, so a base building updates only the base data id and none
                // of the category-specific stats below.
                if (building.type == MapBuildingType.Base)
                {
                    PlayerData.GetInstance().SetBaseBuildingDataID(building.dataId);
                }
                else if (building.CreateableType == MapBuildingCreateableType.HuiTuShi)
                {
                    int radarLevel = TableDataManager.GetInstance().buildingsTable.GetInt(building.dataId, "level");
                    PlayerData.GetInstance().SetRadarLevel(radarLevel);
                }
                else if (building.CreateableType == MapBuildingCreateableType.TanXianXueHui)
                {
                    int diggerLevel = TableDataManager.GetInstance().buildingsTable.GetInt(building.dataId, "level");
                    PlayerData.GetInstance().SetDiggerLevel(diggerLevel);
                }
                else if (building.CreateableType == MapBuildingCreateableType.NeiZhengDaTing)
                {    //说明内政大厅建成
                    int temLevel = TableDataManager.GetInstance().buildingsTable.GetInt(building.dataId, "level");
                    PlayerData.GetInstance().SetHomeHallLevel(temLevel);
                }
                else if (building.CreateableType == MapBuildingCreateableType.XueShiTa)
                {    //说明当前建造的是学士塔
                    PlayerData.GetInstance().SetBachelorTowerID(building.dataId);
                }
                else if (building.CreateableType == MapBuildingCreateableType.QiShiDaTing)
                {
                    PlayerData.GetInstance().SetKnightsHallID(building.dataId);
                }
                else if (building.CreateableType == MapBuildingCreateableType.TieJiangPu)
                {
                    PlayerData.GetInstance().SetTieJiangPuBuildingID(building.dataId);
                }
                // Upgrades broadcast NOTIFY_UPLEVEL_BUILDING_DONE and first builds broadcast
                // NOTIFY_CREATE_BUILDING_DONE, both with the building category.
                Messenger.Broadcast<MapBuildingCreateableType>("NOTIFY_UPLEVEL_BUILDING_DONE", building.CreateableType);
                FamilyManager.GetInstance().nowHaveAssBuild = -1;
                // Checks the same condition as the first-build branch. After BuildingAdd the key
                // points at the new object, so the effect starts from the upgraded building.
                if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main &&
                    BuildingManager.GetInstance().GetNormalBuildings().ContainsKey(TempID))
                {
                    Messenger.Broadcast<MapBuildingCreateableType, GameObject>("FlYING_EXP_POINT_CREATE", building.CreateableType, BuildingManager.GetInstance().GetNormalBuildings()[TempID].gameObject);
                }
            }
        }
        // Both paths play the completion sound, but only in the main scene.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_end");
        }
    }

    /// <summary>
    /// Server answer to a building level-up completion. On success it hands out the worker and
    /// money changes and calls NormalBuildingLevelUPCompleted. On failure it only marks the scene
    /// building.
    /// </summary>
    private void OnG2CNormalBuildingLeveUPCompleted(object sender, EventArgs pk)
    {
        // The instance made with new is replaced at once by the decoded package; every handler
        // below uses this two-step decode pattern.
        msg_g2c_building_levelup_completed msgRet = new msg_g2c_building_levelup_completed();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_building_levelup_completed>();
        Dictionary<int, MapBuilding> playerBuildings = PlayerData.GetInstance().GetNormalBuildingDatas();

        // An id that is not among the player's buildings skips both branches, but the server time
        // update and queue refresh still run.
        if (playerBuildings.ContainsKey((int)msgRet.buildId))
        {
            if (msgRet.result == 0)
            {
                // The worker is freed and any family assist entry removed before the building data
                // changes, then money, money cap and player level are taken from the reply.
                PlayerData.GetInstance().AddIdleWorkerCount();
                PlayerData.GetInstance().RemoveConsortiaAssistBuilding((int)msgRet.buildId);
                NormalBuildingLevelUPCompleted((int)msgRet.buildId);
                PlayerManager.GetInstance().SetMoney(msgRet.money, FirebaseAnalytics.Param.building_lvup_complete, (int)msgRet.buildId);
                PlayerManager.GetInstance().SetMoneyMax(msgRet.money_bound);
                PlayerManager.GetInstance().SetPlayerLevel((int)msgRet.user_level);
            }
            else
            {
                // Any non-zero result only flags the scene object as failed; the building data is
                // left unchanged.
                if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
                {
                    if (BuildingManager.GetInstance().GetNormalBuildings().ContainsKey((int)msgRet.buildId))
                    {
                        AttachmentRender att = BuildingManager.GetInstance().GetNormalBuildings()[(int)msgRet.buildId].GetAttachmentRenderComponent();
                        if (att != null)
                        {
                            att.MarkBuildingLevelUpCompletedFaild();
                        }
                    }
                }
            }
        }
        // Runs for every reply, so the server clock and the building queue view are updated even
        // for failures and unknown ids.
        ServerTimer.GetInstance().UpdateTime(msgRet.server_timestamps);
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
    }

    /// <summary>
    /// Family chat push. Unlike OnFamilyChatLoad it updates the server clock, and it does so before
    /// checking the result.
    /// </summary>
    private void OnFamilyChatSyncPush(object sender, EventArgs pk)
    {
        msg_g2c_coc_chat_sync_push msgRet = new msg_g2c_coc_chat_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_chat_sync_push>();

        ServerTimer.GetInstance().UpdateTime(msgRet.server_timestampms);
        if (msgRet.result == 0)
        {
            WorldChatsManager.GetInstance().SetFamilyData(msgRet.chat_msg_info);
            Messenger.Broadcast("FAMILY_CHAT_INFO_PUSH");
        }
    }

    /// <summary>
    /// Reply to SendCocChatListMsg. It stores the chat list and raises the same
    /// FAMILY_CHAT_INFO_PUSH event as the live push, so one view can serve both.
    /// </summary>
    private void OnFamilyChatLoad(object sender, EventArgs pk)
    {
        msg_g2c_coc_chat_load msgRet = new msg_g2c_coc_chat_load();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_chat_load>();

        if (msgRet.result == 0)
        {
            WorldChatsManager.GetInstance().SetFamilyData(msgRet.chat_msg_info);
            Messenger.Broadcast("FAMILY_CHAT_INFO_PUSH");
        }
    }


    /// <summary>
    /// True after an idle timeout push has closed the connection.
    /// </summary>
    public bool IsTimeOut()
    {
        return mTimeOut;
    }

    /// <summary>
    /// Shows a centre alert naming the other player: optype 1 uses UI string 213111 and optype 2
    /// uses 213112. Any other optype only updates the server clock.
    /// </summary>
    void OnUserFightedPush(object Sender, EventArgs Pack)
    {
        msg_g2c_user_fighted_push msgRet = new msg_g2c_user_fighted_push();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_user_fighted_push>();
        ServerTimer.GetInstance().UpdateTime(msgRet.server_timestamps);

        if (msgRet.optype == 1)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(213111), msgRet.name), MessageAlertType.CENTRE);
        }
        else if (msgRet.optype == 2)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(213112), msgRet.name), MessageAlertType.CENTRE);
        }
    }

    /// <summary>
    /// Idle timeout. It sets the timeout flag, closes every connection, and replaces any open
    /// message box with one whose answer goes to OnSyncTimeOut.
    /// </summary>
    void OnTimeOutSyncPush(object Sender, EventArgs Pack)
    {
        msg_g2c_idel_tm_out_sync_push msgRet = new msg_g2c_idel_tm_out_sync_push();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_idel_tm_out_sync_push>();

        mTimeOut = true;

        NetController.GetInstance().CloseAll();

        MessageBoxManager.GetInstance().CloseMessageBox();
        MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(210060), OnSyncTimeOut, Lang.GetUIString(210061), null, true);
        // The server clock is still updated from the package after the connections are closed.
        ServerTimer.GetInstance().UpdateTime(msgRet.server_timestamps);
    }

    /// <summary>
    /// Only a true answer calls ZhuXiaoHandler(true); a false answer does nothing here.
    /// </summary>
    public static void OnSyncTimeOut(bool b)
    {
        if (b)
        {
            MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(true);
        }
    }

    /// <summary>
    /// Stores the assist speed time for a building in PlayerData. The building completion handler
    /// removes that entry again on success.
    /// </summary>
    void OnConsortiaAssistBuilding(object Sender, EventArgs Pack)
    {
        msg_g2c_coc_ass_build_push msgRet = new msg_g2c_coc_ass_build_push();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_build_push>();
        if (msgRet.result == 0)
        {
            PlayerData.GetInstance().AddConsortiaAssistBuilding((int)msgRet.buildingId, (int)msgRet.speed_tm);
        }
        ServerTimer.GetInstance().UpdateTime(msgRet.server_timestampms);
    }

    /// <summary>
    /// Final step of every purchase attempt, success or not. It re-enables buying and clears the
    /// current product, so later pay steps see mCurRechargeData as null.
    /// </summary>
    void OnBuyComplete(bool result)
    {
        PlayerManager.GetInstance().CanBuyrPoduct = true;
        mCurRechargeData = null;
    }

    /// <summary>
    /// Starts a purchase. It records the product, clears the receipt guard, locks the screen and
    /// asks the server for an order id. A null product is ignored without locking the screen.
    /// </summary>
    void OnPayHandler(RechargeData data)
    {
        if (data == null)
        {
            return;
        }
        mCurRechargeData = data;
        mPayCallbackRun = false;
        Debug.Log(string.Format("start buy id:{0}   payload:{1}", mCurRechargeData.SdKId, PlayerManager.GetInstance().Guid));

        // CanBuyrPoduct is set back to true before this method returns, so it is false only while
        // the order request is being built and sent.
        PlayerManager.GetInstance().CanBuyrPoduct = false;
        LockCanvasManager.GetInstance().LockScreen();

        msg_c2g_new_my_purchases_order msg = new msg_c2g_new_my_purchases_order();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.type = mCurRechargeData.BuyType;

        // The one-shot reply handler is added before sending, so the reply cannot arrive with no
        // handler attached. OnGetNewMyPurchaseOrder removes it when it runs.
        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_new_my_purchases_order, new EventHandler(this.OnGetNewMyPurchaseOrder));
        NetController.Send(NetMsgNo.msg_c2g_new_my_purchases_order, msg, true);

        PlayerManager.GetInstance().CanBuyrPoduct = true;
    }

    /// <summary>
    /// Order-id reply. On success it starts the SDK payment with that id. Both branches then
    /// broadcast IOS_BUY_COMPLETE and unlock the screen.
    /// </summary>
    void OnGetNewMyPurchaseOrder(object Sender, EventArgs Pack)
    {
        // Removing itself first keeps one order request to one handled reply.
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_new_my_purchases_order, new EventHandler(this.OnGetNewMyPurchaseOrder));

        msg_g2c_new_my_purchases_order msgRet = new msg_g2c_new_my_purchases_order();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_new_my_purchases_order>();
        // The whole reply is logged as JSON only when debug logging is on.
        if (GLogger.EnableDebug)
        {
            string str = JsonMapper.ToJson(msgRet);
            Debug.Log(string.Format("pay get order msg:{0}", str));
        }

        if (msgRet.result == 0)
        {
            PlayerManager playerManager = PlayerManager.GetInstance();
            // The SDK gets a positional string array: "1", role id, Uid without its first three
            // characters, product description, Front, SDK id, server order id, and SDK id again.
            // For example a Uid of "abc123" is passed as "123".
            SDKFactory.GetInterface.Pay(new string[] { "1", playerManager.RoleID.ToString(), playerManager.Uid.Substring(3), mCurRechargeData.NoSymbolDesc, mCurRechargeData.Front, mCurRechargeData.SdKId, msgRet.my_order, mCurRechargeData.SdKId });
            // Broadcast right after Pay returns. Because OnBuyComplete clears mCurRechargeData, a
            // receipt arriving later finds no current product and the receipt and result handlers
            // take their null paths.
            Messenger.Broadcast<bool>("IOS_BUY_COMPLETE", true);
            LockCanvasManager.GetInstance().UnlockScreen();
        }
        else
        {
            Messenger.Broadcast<bool>("IOS_BUY_COMPLETE", true);
            LockCanvasManager.GetInstance().UnlockScreen();
        }
    }

    /// <summary>
    /// SDK receipt callback. It forwards the receipt and signature to the server for checking and
    /// locks the screen until OnInAppPurchases answers. Repeat callbacks are dropped until
    /// OnPayHandler or OnInAppPurchases clears mPayCallbackRun.
    /// </summary>
    void OnPayCallbackHandler(JsonData data)
    {
        if (mPayCallbackRun)
        {
            return;
        }
        mPayCallbackRun = true;

        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_in_app_purchases msg = new msg_c2g_in_app_purchases();
        msg.guid = PlayerManager.GetInstance().Guid;

        // With no current product, for example after IOS_BUY_COMPLETE has already cleared it, the
        // purchase type defaults to 101.
        msg.type = mCurRechargeData == null ? 101 : mCurRechargeData.BuyType;
        msg.receipt = data["receipt"].ToString();
        // An empty signature is sent as string.Empty; otherwise the JSON value's text is sent.
        msg.signature = !string.IsNullOrEmpty(data["signature"].ToString()) ? data["signature"].ToString() : string.Empty;
        NetController.Send(NetMsgNo.msg_c2g_in_app_purchases, msg, true);
        if (GLogger.EnableDebug)
        {
            string str = JsonMapper.ToJson(msg);
            Debug.Log(string.Format("pay msg:{0}", str));
        }
    }

    /// <summary>
    /// Server verdict on a receipt. The guard and screen lock are cleared and the SDK order
    /// finished before the package is read, so these run whatever the result.
    /// </summary>
    private void OnInAppPurchases(object Sender, EventArgs Pack)
    {
        mPayCallbackRun = false;
        LockCanvasManager.GetInstance().UnlockScreen();
      
 
        if (SDKFactory.GetInterface != null)
        {
            SDKFactory.GetInterface.OnFinishCurOrder();
        }
        MessageBoxManager.GetInstance().CloseMessageBox();
        msg_g2c_in_app_purchases msgRet = new msg_g2c_in_app_purchases();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_in_app_purchases>();
        if (GLogger.EnableDebug)
        {
            Debug.Log(JsonMapper.ToJson(msgRet).ToString());
        }
        // Only the succeed status counts as success; every other status shows the failure alert.
        bool result = msgRet.result == msg_g2c_in_app_purchases.status.succeed;
        if (result)
        {
            PlayerManager playerManager = PlayerManager.GetInstance();
            // The old list object is emptied and then the reference is replaced with the server's
            // list of bought ids.
            playerManager.HaveFristbuyIds.Clear();
            playerManager.HaveFristbuyIds = msgRet.have_buy_ids;

            playerManager.MonTodayIsSign = msgRet.mon_today_is_sign;
            playerManager.RemainMonCardDay = msgRet.remain_mon_card_day;
            //活动相关
            if (mCurRechargeData != null)
            {
                // Updates the offer state of the product just bought: QUOTA_PRE_DAY_FIRST becomes
                // QUOTA_YET, and any other state becomes NON.
                if (mCurRechargeData.CurOfferType == RechargeOfferType.QUOTA_PRE_DAY_FIRST)
                {
                    mCurRechargeData.CurOfferType = RechargeOfferType.QUOTA_YET;
                }
                else
                {
                    mCurRechargeData.CurOfferType = RechargeOfferType.NON;
                }
            }

            // Collects what the purchase granted, for the reward panel.
            List<GetObj> itemsList = new List<GetObj>();
            if (msgRet.add_item != null && msgRet.add_item.Count > 0)
            {
                TableInfo itemTable = TableDataManager.GetInstance().itemsTable;
                // Name, icon and quality of each item come from the items table row for its
                // itemid, and each item uses the Goods atlas.
                for (int i = 0; i < msgRet.add_item.Count; i++)
                {
                    GetObj item = new GetObj();
                    item.num = (int)msgRet.add_item[i].count;
                    item.dataID = msgRet.add_item[i].itemid;
                    item.name = itemTable.GetString(item.dataID, "name");
                    item.Icon = itemTable.GetString(item.dataID, "icon");
                    item.grade = itemTable.GetInt(item.dataID, "quality");
                    item.CurAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    itemsList.Add(item);
                }
                // The item inventory is updated from the same list after the display entries are
                // built.
                ItemManager.GetInstance().SetItemsFormServer(msgRet.add_item, true, string.Empty);
            }
            // money[0] is taken as the new diamond total, and the gain is that total minus the
            // current diamond count. For example 420 minus 120 shows 300. The subtraction must run
            // before SetMoney below, or the gain would read 0.
            if (msgRet.money != null)
            {
                TableInfo resourceTable = TableDataManager.GetInstance().resource;
                int reMoneyNum = (int)msgRet.money[0] - playerManager.GetMoney(SourceType.Diamond);
                GetObj item = new GetObj();
                // Name and icon come from resource table row 0, and grade -1 marks the entry as
                // currency for display.
                int dataId = 0;
                item.num = reMoneyNum;
                item.name = resourceTable.GetString(dataId, "name");
                item.Icon = resourceTable.GetString(dataId, "icon_bg");
                item.grade = -1;
                item.CurAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                itemsList.Add(item);
                playerManager.SetMoney(msgRet.money, FirebaseAnalytics.Param.payment, 0);
            }
            // The panel opens only when something was added. A non-null money list always adds an
            // entry, even when the gain is 0.
            if (itemsList.Count > 0)
            {
                // 加载充值获得的物品面板
                RechargeGetItemCanvas rechargeGetItemWindow = Util.LoadResource<RechargeGetItemCanvas>("Prefab/Control/RechargeGetItemCanvas");
                RechargeGetItemCanvas instanceWindow = GameObject.Instantiate<RechargeGetItemCanvas>(rechargeGetItemWindow);
                instanceWindow.transform.localPosition = Vector3.zero;
                instanceWindow.transform.localScale = Vector3.one;
                instanceWindow.transform.localRotation = Quaternion.identity;
                // The panel is opened with an empty close callback and the reward list.
                instanceWindow.OpenPanel(new DialogData(CloseRechargeItemCanvasCallback, itemsList));
                rechargeGetItemWindow = null;
            }
            // The product is passed as-is and may be null when IOS_BUY_COMPLETE already cleared
            // it.
            Messenger.Broadcast<RechargeData>("REFRESH_RECHARGE_VIEW", mCurRechargeData);
        }
        else
        {
            MyAlert.Instance.Show(Lang.GetUIString(10826), MessageAlertType.CENTRE);
        }
        // Sent for success and failure alike; OnBuyComplete ignores the value and only resets the
        // purchase state.
        Messenger.Broadcast("IOS_BUY_COMPLETE", result);
    }

    /// <summary>
    /// Close callback for the reward panel; nothing needs to happen when it closes.
    /// </summary>
    private void CloseRechargeItemCanvasCallback(object go)
    {

    }

    /// <summary>
    /// Server-side disconnect. It picks a message by status, closes all connections and shows a box
    /// whose answer goes to OnDisconnectAlert.
    /// </summary>
    private void OnNetGetErrPush(object Sender, EventArgs Pack)
    {
        msg_g2c_net_err_push msgRet = new msg_g2c_net_err_push();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_net_err_push>();
        string text = string.Empty;
        string leftTxt = string.Empty;
        string righttxt = string.Empty;
        try
        {
            // other_login uses string 10120 and gm_operate uses 10121. Any other status leaves the
            // message text empty.
            if (msgRet.result == msg_g2c_net_err_push.status.other_login)
            {
                text = Lang.GetUIString(10120);
            }
            else if (msgRet.result == msg_g2c_net_err_push.status.gm_operate)
            {
                text = Lang.GetUIString(10121);
            }
            leftTxt = Lang.GetUIString(14503);
            righttxt = null;
        }
        catch
        {
            text = Common.Base.Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(14513, "helpremarks");
            leftTxt = Common.Base.Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(10003, "helpremarks");
            righttxt = null;
        }
        NetController.GetInstance().CloseAll();
        MessageBoxManager.GetInstance().CloseMessageBox();
        // The right button text is null and the last argument is true, as in the timeout box.
        MessageBoxManager.GetInstance().ShowMessageBox(text, OnDisconnectAlert, leftTxt, righttxt,true);
    }

    /// <summary>
    /// A true answer calls the same ZhuXiaoHandler(true) as the idle timeout; a false answer runs
    /// the quit handler.
    /// </summary>
    public void OnDisconnectAlert(bool ret)
    {
        if (ret)
        {
            VersionManager.GetInstance().ZhuXiaoHandler(true);
        }
        else
        {
            VersionManager.GetInstance().DoQuitGameHandler(null);
        }
    }

    /// <summary>
    /// 任务完成推送
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnQuestComleted(object Sender, EventArgs Pack)
    {
        // The completed quest goes into TaskManager and the resulting TaskData is broadcast with
        // the flag false.
        msg_g2c_quest_completed msgRet = new msg_g2c_quest_completed();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_quest_completed>();

        if (msgRet.result == 0)
        {
            TaskData newData = TaskManager.GetInstance().AddTask(msgRet.completed);
            Messenger.Broadcast<TaskData, bool>("TASK_UPDATA_DATA", newData, false);
        }
    }

    /// <summary>
    /// Sets the done count first and then the new target data, then refreshes the red dot. A failed
    /// result changes nothing.
    /// </summary>
    private void OnSevenDsysComleted(object Sender, EventArgs Pack)
    {
        msg_g2c_new_task_completed msgRet = new msg_g2c_new_task_completed();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_new_task_completed>();

        if (msgRet.result == 0)
        {
            SevenDaysManager.GetInstance().SetDoneNum((int)msgRet.done_n);
            SevenDaysManager.GetInstance().SetNewtargetData(msgRet.completed);
            Messenger.Broadcast("RED_SEVENT_DAYS_CHANGE");
        }
    }

    /// <summary>
    /// Trap or totem level-up completion. Success applies the upgrade, money and player level. A
    /// "time not arrived" error queues a timer task from the stored upgrade timing. Other errors
    /// only update the clock.
    /// </summary>
    void OnTrapTotemLevelUpComplete(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_lvup_com msgRet = new msg_g2c_trap_totem_lvup_com();
        msgRet = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_lvup_com>();

        ServerTimer.GetInstance().UpdateTime(msgRet.server_timestamps);
        if (msgRet.result == 0)
        {
            UITechupgradeCanvas.TrapTotemLevelUpComplete((int)msgRet.id);
            PlayerManager.GetInstance().SetMoney(msgRet.money, FirebaseAnalytics.Param.trap_totem_lvup, (int)msgRet.id);
            PlayerManager.GetInstance().SetPlayerLevel((int)msgRet.user_level);
        }
        else if (msgRet.result == msg_g2c_trap_totem_lvup_com.status.err_time_not_arrive)
        {
            // The id is looked up among pitfalls first; the totem dictionary is checked only when
            // the id is not a pitfall.
            if (PlayerData.GetInstance().GetMyAllPitfall().ContainsKey((int)msgRet.id))
            {
                // A task is queued only when LevelUPTime is positive. It is built from the stored
                // NeedTimeForLevelUP, LevelUPTime and the id.
                if (PlayerData.GetInstance().GetMyAllPitfall()[(int)msgRet.id].LevelUPTime > 0)
                {
                    TrapTotemLevelUPTimeTask timeTask = new TrapTotemLevelUPTimeTask(PlayerData.GetInstance().GetMyAllPitfall()[(int)msgRet.id].NeedTimeForLevelUP,
                        PlayerData.GetInstance().GetMyAllPitfall()[(int)msgRet.id].LevelUPTime, (int)msgRet.id);

                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(timeTask);
                }
            }
            else
            {
                if (PlayerData.GetInstance().GetMyAllTotem().ContainsKey((int)msgRet.id))
                {
                    if (PlayerData.GetInstance().GetMyAllTotem()[(int)msgRet.id].LevelUPTime > 0)
                    {
                        TrapTotemLevelUPTimeTask timeTask = new TrapTotemLevelUPTimeTask(PlayerData.GetInstance().GetMyAllTotem()[(int)msgRet.id].NeedTimeForLevelUP,
                        PlayerData.GetInstance().GetMyAllTotem()[(int)msgRet.id].LevelUPTime, (int)msgRet.id);
                        MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(timeTask);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Incoming friend request. A new guid is added to the request dictionary with state Request
    /// and broadcast. A guid already there is dropped without a broadcast.
    /// </summary>
    private void OnFriendReqAddPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_req_add_push msgRet = new msg_g2c_friend_req_add_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_req_add_push>();
        if (msgRet.result == 0)
        {
            FriendData reqPerson = new FriendData();
            reqPerson.InitFriendDataFromServer(msgRet.data, FriendState.Request);
            Dictionary<ulong, FriendData> reqPersonDic = FriendsManager.GetInstance().GetRequestFrdDic();

            if (!reqPersonDic.ContainsKey(reqPerson.guid))
            {
                reqPersonDic[reqPerson.guid] = reqPerson;

                Messenger.Broadcast<ulong>("FRIEND_REQ_ADD_PUSH_COME", reqPerson.guid);
            }
        }
        // The red-point refresh runs for every push, including failed and duplicate ones.
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
    }

    /// <summary>
    /// Another player accepted a request. The guid leaves the request dictionary and joins the
    /// friends dictionary. The broadcast fires only when the friend was not already listed.
    /// </summary>
    private void OnFriendDealReqPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_deal_req_push msgRet = new msg_g2c_friend_deal_req_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_deal_req_push>();

        if (msgRet.result == 0)
        {
            FriendData frdPerson = new FriendData();
            Dictionary<ulong, FriendData> frdPersonDic = FriendsManager.GetInstance().GetFriendsDic();
            frdPerson.InitFriendDataFromServer(msgRet.data, FriendState.Friend);

            // The request entry is removed even when the guid is already a friend.
            if (FriendsManager.GetInstance().GetRequestFrdDic().ContainsKey(frdPerson.guid))
            {
                FriendsManager.GetInstance().GetRequestFrdDic().Remove(frdPerson.guid);
            }

            if (!frdPersonDic.ContainsKey(frdPerson.guid))
            {
                frdPersonDic[frdPerson.guid] = frdPerson;

                Messenger.Broadcast<ulong>("FRIEND_DEAL_REQ_PUSH_COME", frdPerson.guid);
            }
        }
    }

    /// <summary>
    /// A friend removed this player. Stored chats are cleared before the entry is dropped, and an
    /// unknown guid is ignored.
    /// </summary>
    private void OnFriendDeletePushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_delete_push msgRet = new msg_g2c_friend_delete_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_delete_push>();

        if (msgRet.result == 0)
        {
            Dictionary<ulong, FriendData> frdPersonDic = FriendsManager.GetInstance().GetFriendsDic();

            if (frdPersonDic.ContainsKey(msgRet.tar_guid))
            {
                frdPersonDic[msgRet.tar_guid].CleanAllChats();
                frdPersonDic.Remove(msgRet.tar_guid);

                Messenger.Broadcast<ulong>("FRIEND_DELETE_ME_PUSH_COME", msgRet.tar_guid);
            }
        }
    }

    /// <summary>
    /// Incoming friend chat. A batch adds every message from a known friend, then sorts and saves
    /// the chats of all friends. A single message is added and saved alone. Messages from
    /// non-friends are dropped and an empty list does nothing.
    /// </summary>
    private void OnFriendSendChatPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_chat_push msgRet = new msg_g2c_friend_chat_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_chat_push>();

        Dictionary<ulong, FriendData> frdPersonDic = FriendsManager.GetInstance().GetFriendsDic();

        if (msgRet.result == 0)
        {
            if (msgRet.chat_msg.Count > 1)
            {
                foreach (var item in msgRet.chat_msg)
                {

                    if (frdPersonDic.ContainsKey(item.guid))
                    {
                        FrdChatData frdChatData = new FrdChatData();
                        // The local chat ID is nine digits cut from the server time starting at
                        // index 3. For example 1234567890123 gives 456789012. Messages handled in
                        // the same call can share an ID if the server time has not moved.
                        ulong cahtID = ServerTimer.GetInstance().GetServerTime();
                        cahtID = ulong.Parse(cahtID.ToString().Substring(3, 9));
                        frdChatData.ID = cahtID;
                        frdChatData.ChatState = FrdChatState.Success;
                        frdChatData.speekFrom = FrdChatFrom.Friend;
                        frdChatData.sentence = item.chat_msg;
                        frdChatData.speekTime = item.send_tm;

                        frdPersonDic[item.guid].AddAChat(frdChatData);
                        frdPersonDic[item.guid].ifHaveNotReadChat = true;
                        Messenger.Broadcast<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", item.guid, frdChatData);
                    }
                }

                // The loop covers every friend, not only those who sent messages, so each batch
                // rewrites all stored chats.
                foreach (var item in frdPersonDic)
                {
                    item.Value.SortAllChats();
                    item.Value.SaveAllChatsToLocal();
                }
            }
            else if (msgRet.chat_msg.Count == 1)
            {
                if (frdPersonDic.ContainsKey(msgRet.chat_msg[0].guid))
                {
                    FrdChatData frdChatData = new FrdChatData();
                    ulong cahtID = ServerTimer.GetInstance().GetServerTime();
                    cahtID = ulong.Parse(cahtID.ToString().Substring(3, 9));
                    frdChatData.ID = cahtID;
                    frdChatData.ChatState = FrdChatState.Success;
                    frdChatData.speekFrom = FrdChatFrom.Friend;
                    frdChatData.sentence = msgRet.chat_msg[0].chat_msg;
                    frdChatData.speekTime = msgRet.chat_msg[0].send_tm;

                    frdPersonDic[msgRet.chat_msg[0].guid].AddAChat(frdChatData);
                    // The single-message path saves just this chat and does not sort.
                    frdPersonDic[msgRet.chat_msg[0].guid].SaveOneChatToLocal(frdChatData);
                    frdPersonDic[msgRet.chat_msg[0].guid].ifHaveNotReadChat = true;

                    Messenger.Broadcast<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", msgRet.chat_msg[0].guid, frdChatData);

                }

            }
        }
        // The red-point refresh runs for every push, whatever the result.
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
    }

    /// <summary>
    /// A friend sent power. The received count is overwritten from the server even for an unknown
    /// sender. Money and the friend flag change only for a known friend, and the broadcast fires on
    /// any success.
    /// </summary>
    private void OnFriendSendPowerPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_send_power_push msgRet = new msg_g2c_friend_send_power_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_send_power_push>();

        if (msgRet.result == 0)
        {
            Dictionary<ulong, FriendData> frdPersonDic = FriendsManager.GetInstance().GetFriendsDic();

            FriendsManager.GetInstance().HaveGiveMePowerNum = (int)msgRet.recv_times;

            if (frdPersonDic.ContainsKey(msgRet.tar_guid))
            {

                frdPersonDic[msgRet.tar_guid].ifGiveMePower = true;
                PlayerManager.GetInstance().SetMoney(SourceType.POWER, msgRet.power, "Friend");
            }

            Messenger.Broadcast<ulong>("FRIEND_SEND_POWER_PUSH_COME", msgRet.tar_guid);
        }
    }

    /// <summary>
    /// Copies every field of the pushed friend record onto the stored entry; friends not in the
    /// dictionary are ignored.
    /// </summary>
    private void OnFriendDataChange(object sender, EventArgs pk)
    {
        msg_g2c_friend_update_info_push msgRet = new msg_g2c_friend_update_info_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_update_info_push>();

        if (msgRet.result == 0)
        {
            Dictionary<ulong, FriendData> frdPersonDic = FriendsManager.GetInstance().GetFriendsDic();
            if (frdPersonDic.ContainsKey(msgRet.data.guid))
            {
                frdPersonDic[msgRet.data.guid].guid = msgRet.data.guid;
                frdPersonDic[msgRet.data.guid].name = msgRet.data.name;
                frdPersonDic[msgRet.data.guid].headID = (int)msgRet.data.photo_id;
                frdPersonDic[msgRet.data.guid].unionID = msgRet.data.partyid;
                frdPersonDic[msgRet.data.guid].level = (int)msgRet.data.user_lv;
                frdPersonDic[msgRet.data.guid].unionName = msgRet.data.party_name;
                frdPersonDic[msgRet.data.guid].honorNum = (int)msgRet.data.cup_num;
                frdPersonDic[msgRet.data.guid].unionFlagID = msgRet.data.party_ph;
                frdPersonDic[msgRet.data.guid].ifGiveMePower = msgRet.data.is_recv;
                frdPersonDic[msgRet.data.guid].ifIGivePower = msgRet.data.is_send;
                Messenger.Broadcast<ulong>("FRIEND_FRD_DATA_CHANGE_PUSH", msgRet.data.guid);
            }
        }
    }


    /// <summary>
    /// g2c 龙穴升级 20621
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    public void OnRsBuildingSlowUpLevelDone(object sender, EventArgs pk)
    {
        // Reply order matters: SendMapData, ReSetResourceBuildingData, then
        // ReGetResourceBuildingData run before money and level are updated.
        msg_g2c_map_res_levelup_completed msgRet = new msg_g2c_map_res_levelup_completed();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_map_res_levelup_completed>();

        if (msgRet.result == 0)
        {
            ResourceBuildingManager.GetInstance().SendMapData(msgRet.res_info);

            ResourceBuildingManager.GetInstance().ReSetResourceBuildingData(msgRet.res_info);
            ResourceBuildingManager.GetInstance().ReGetResourceBuildingData();
            PlayerManager.GetInstance().SetMoney(msgRet.money, FirebaseAnalytics.Param.map_res_lvup, 0);

            PlayerManager.GetInstance().SetMoneyMax(msgRet.money_bound);
            PlayerManager.GetInstance().SetPlayerLevel((int)msgRet.user_level);

            // The whole resource upgrade queue is cleared, not just this building's entry.
            ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue().Clear();

            // The broadcast uses the reply's boss_id as the building id.
            Messenger.Broadcast<int>("RSBUILDING_UPLEVEL_TIME_OVER", (int)msgRet.res_info.boss_id);
            Messenger.Broadcast<ShowCanClickType>("ShowTipChange", ShowCanClickType.RsBuilding);
        }
        else
        {
            Debug.Log("");
        }
        // The interior queue is refreshed for success and failure alike.
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.INTERIOR_QUEUE);
    }

    /// <summary>
    /// Maps deadline_status to two PlayerManager fields. 0 gives status 0 and begin 0, and 1 gives
    /// status 0 and begin 1. Any larger value gives status 2 with the value itself as begin, for
    /// example 5000 gives status 2 and begin 5000.
    /// </summary>
    void OnDeadLineRewardLoad(object sender, EventArgs pk)
    {
        msg_g2c_deadline_reward_load msgRet = new msg_g2c_deadline_reward_load();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_deadline_reward_load>();

        if (msgRet.result == 0)
        {
            if (msgRet.deadline_status == 0) //默认状态表示可以领取奖励
            {
                PlayerManager.GetInstance().SaveDragonStatus = 0;
                PlayerManager.GetInstance().SaveDragonBeginTime = 0;
            }
            if (msgRet.deadline_status == 1)
            {
                PlayerManager.GetInstance().SaveDragonStatus = 0;
                PlayerManager.GetInstance().SaveDragonBeginTime = 1;
            }
            if (msgRet.deadline_status > 1) //领取时间
            {
                PlayerManager.GetInstance().SaveDragonStatus = 2;
                PlayerManager.GetInstance().SaveDragonBeginTime = msgRet.deadline_status;
            }

            Messenger.Broadcast("Save_Dragon_Change");
        }
    }

    /// <summary>
    /// Family base info push. FamilyManager stores it, then views get Coc_base_info_push.
    /// </summary>
    private void Oncoc_base_info_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_base_info_push msgRet = new msg_g2c_coc_base_info_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_base_info_push>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_base_info_push(msgRet);
            Messenger.Broadcast("Coc_base_info_push");
        }
    }

    /// <summary>
    /// Removal from the family. Family data is updated and the cached family chat is cleared before
    /// views are told.
    /// </summary>
    private void Oncoc_kicked_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_kicked_push msgRet = new msg_g2c_coc_kicked_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_kicked_push>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_kicked_push(msgRet);
            WorldChatsManager.GetInstance().ClearFamilyChatData();
            Messenger.Broadcast("Coc_kicked_push");
        }
    }

    /// <summary>
    /// Join-request list sync. It also raises the family tip, since new requests can need
    /// attention.
    /// </summary>
    private void Oncoc_reqer_sync_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_reqer_sync_push msgRet = new msg_g2c_coc_reqer_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_reqer_sync_push>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_reqer_sync_push(msgRet);
            Messenger.Broadcast("Coc_reqer_sync_push");
            Messenger.Broadcast<ShowCanClickType>("ShowTipChange", ShowCanClickType.Family);
        }
    }

    /// <summary>
    /// Member list sync. FamilyManager applies it, then views refresh.
    /// </summary>
    private void Oncoc_member_sync_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_member_sync_push msgRet = new msg_g2c_coc_member_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_member_sync_push>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_member_sync_push(msgRet);
            Messenger.Broadcast("Coc_member_sync_push");
        }
    }

    /// <summary>
    /// Family data is ready on the server. It sends the member list, tech assist, building assist,
    /// base info and chat list requests in one burst, without waiting for replies.
    /// </summary>
    private void Oncoc_data_valid(object sender, EventArgs pk)
    {
        msg_g2c_coc_on_data_valid msgRet = new msg_g2c_coc_on_data_valid();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_on_data_valid>();

        if (msgRet.result == 0)
        {
            SendCocMemberListMsg();
            Sendcoc_ass_trea_loadMsg();
            Sendcoc_ass_build_loadMsg();
            SendLoadMyFamilyInfoMsg();
            SendCocChatListMsg();
        }
    }


    /// <summary>
    /// 取自己的FamilyInfo
    /// </summary>
    private void SendLoadMyFamilyInfoMsg()
    {
        // Asks for this player's family base info and locks the screen;
        // SendLoadMyFamilyInfoMsgResponse unlocks it.
        msg_c2g_coc_load_base msg = new msg_c2g_coc_load_base();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send(NetMsgNo.msg_c2g_coc_load_base, msg,true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void SendLoadMyFamilyInfoMsgResponse(object sender, EventArgs pk)
    {
        // The screen is unlocked before decoding, so a failed reply does not leave the screen
        // locked.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_coc_load_base msgRet = new msg_g2c_coc_load_base();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_load_base>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().LoadFamilyBaseFromServer(msgRet);

            Messenger.Broadcast<ShowCanClickType>("ShowTipChange", ShowCanClickType.Family);
        }
    }

    /// <summary>
    /// 自己的成员列表
    /// </summary>
    private void SendCocMemberListMsg()
    {
        // Uses the coc_id currently held by FamilyManager, so family data must be set before this
        // is sent.
        msg_c2g_coc_member_list msg = new msg_c2g_coc_member_list();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.coc_id = FamilyManager.GetInstance().GetFamilyData().coc_id;
        NetController.Send(NetMsgNo.msg_c2g_coc_member_list, msg,true);
    }

    private void SendLoadMemMsgResponse(object sender, EventArgs pk)
    {
        msg_g2c_coc_member_list msgRet = new msg_g2c_coc_member_list();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_member_list>();

        if (msgRet.result == 0)
        {
            // The list is applied only if the player is still in a family when the reply arrives.
            if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
            {
                FamilyManager.GetInstance().On_coc_member_list(msgRet);
            }
        }
    }
    /// <summary>
    /// 获取科技帮助列表
    /// </summary>
    private void Sendcoc_ass_trea_loadMsg()
    {
        // Tech assist load. Its reply handler is added just before sending and removes itself, so
        // each request gets one handled reply.
        msg_c2g_coc_ass_trea_load msg = new msg_c2g_coc_ass_trea_load();
        msg.guid = PlayerManager.GetInstance().Guid;

        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_trea_load, new EventHandler(this.Sendcoc_ass_trea_loadResponse));
        NetController.Send(NetMsgNo.msg_c2g_coc_ass_trea_load, msg, true);
    }

    private void Sendcoc_ass_trea_loadResponse(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_trea_load, new EventHandler(this.Sendcoc_ass_trea_loadResponse));
        msg_g2c_coc_ass_trea_load msgRet = new msg_g2c_coc_ass_trea_load();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_trea_load>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Sendcoc_ass_trea_loadResponse(msgRet);
            // Tech assists fill the first argument and pass null for building assists; the
            // building reply does the reverse.
            WorldChatsManager.GetInstance().SetBuildAndTreaData(msgRet.assist_arr, null);
        }
    }
    /// <summary>
    /// 获取建筑帮助列表
    /// </summary>
    private void Sendcoc_ass_build_loadMsg()
    {
        // Building assist load, with the same one-shot handler pattern as the tech assist load.
        msg_c2g_coc_ass_build_load msg = new msg_c2g_coc_ass_build_load();
        msg.guid = PlayerManager.GetInstance().Guid;

        NetMsgQueue.AddHandler((int)NetMsgNo.msg_g2c_coc_ass_build_load, new EventHandler(this.Sendcoc_ass_build_loadResponse));
        NetController.Send(NetMsgNo.msg_c2g_coc_ass_build_load, msg, true);
    }

    private void Sendcoc_ass_build_loadResponse(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)NetMsgNo.msg_g2c_coc_ass_build_load, new EventHandler(this.Sendcoc_ass_build_loadResponse));
        msg_g2c_coc_ass_build_load msgRet = new msg_g2c_coc_ass_build_load();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_build_load>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Sendcoc_ass_build_loadResponse(msgRet);
            // Building assists go in the second argument, with null for the tech half.
            WorldChatsManager.GetInstance().SetBuildAndTreaData(null, msgRet.assist_arr);
        }
    }


    /// <summary>
    /// Building assist sync. After FamilyManager and chat data are updated, pending entries from
    /// other members are added to unKnowUnDealAss for the world chat red point.
    /// </summary>
    private void Oncoc_ass_build_sync_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_ass_build_sync_push msgRet = new msg_g2c_coc_ass_build_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_build_sync_push>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_ass_build_sync_push(msgRet);
            WorldChatsManager.GetInstance().SetBuildSyncPushInfo(msgRet);
            Messenger.Broadcast("Coc_ass_build_sync_push");
            {
                // unKnowUnDealAss is only added to here. Each sync push adds the current count of
                // other members' undealt entries, so an entry still undealt on a later push is
                // counted again.
                Dictionary<uint, FamilyAssBuildData>.Enumerator em = FamilyManager.GetInstance().GetAssBuildDatasDic().GetEnumerator();
                while (em.MoveNext())
                {
                    var item = em.Current;
                    if (item.Value.guid != PlayerManager.GetInstance().Guid)
                    {
                        if (em.Current.Value.is_deal == false)
                        {
                            WorldChatsManager.GetInstance().unKnowUnDealAss++;
                        }
                    }
                }
            }
            Messenger.Broadcast("RED_POINT_WORLD_CHAT_CHANGE");
        }
    }

    /// <summary>
    /// Tech assist sync, with the same counting rule as the building sync.
    /// </summary>
    private void Oncoc_ass_trea_sync_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_ass_trea_sync_push msgRet = new msg_g2c_coc_ass_trea_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_trea_sync_push>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_ass_trea_sync_push(msgRet);
            WorldChatsManager.GetInstance().SetTreaSyncPushInfo(msgRet);
            Messenger.Broadcast("Coc_ass_trea_sync_push");
            {
                // Walks the tech assist dictionary, counting entries from other members whose
                // is_deal is false.
                Dictionary<uint, FamilyAssTreaData>.Enumerator em = FamilyManager.GetInstance().GetAssTreaDatasDic().GetEnumerator();
                while (em.MoveNext())
                {
                    var item = em.Current;
                    if (item.Value.guid != PlayerManager.GetInstance().Guid)
                    {
                        if (em.Current.Value.is_deal == false)
                        {
                            WorldChatsManager.GetInstance().unKnowUnDealAss++;
                        }
                    }
                }
            }
            Messenger.Broadcast("RED_POINT_WORLD_CHAT_CHANGE");
        }
    }

    /// <summary>
    /// 家族聊天列表
    /// </summary>
    private void SendCocChatListMsg()
    {
        // Family chat list request. Its reply arrives through the permanent OnFamilyChatLoad
        // handler.
        msg_c2g_coc_chat_load msg = new msg_c2g_coc_chat_load();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send(NetMsgNo.msg_c2g_coc_chat_load, msg,true);
    }
    /// <summary>
    /// A member helped with tech. The alert shows only when the helper is in the member dictionary,
    /// with name and item name filled into UI string 217855.
    /// </summary>
    void Oncoc_ass_trea_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_ass_trea_push msgRet = new msg_g2c_coc_ass_trea_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_trea_push>();
        if (msgRet.result == 0)
        {
            Dictionary<ulong, FamilyMemberData> familyMemberDic = FamilyManager.GetInstance().GetFamilyMemberDatas();
            if (familyMemberDic.ContainsKey(msgRet.op_user_guid))
            {
                string name = familyMemberDic[msgRet.op_user_guid].name;
                string item_name = ItemManager.GetInstance().GetSpecialItem((int)msgRet.itemid).name;
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(217855), name, item_name), MessageAlertType.CENTRE);
            }
        }

    }

    /// <summary>
    /// A member helped with a building. The alert needs is_need_show 1, a known member and a known
    /// building. nowHaveAssBuild is set on any success and cleared again when a building finishes.
    /// </summary>
    void Oncoc_ass_build_push(object sender, EventArgs pk)
    {
        msg_g2c_coc_ass_build_push msgRet = new msg_g2c_coc_ass_build_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_build_push>();
        if (msgRet.result == 0)
        {
            if (msgRet.is_need_show == 1)
            {
                Dictionary<ulong, FamilyMemberData> familyMemberDic = FamilyManager.GetInstance().GetFamilyMemberDatas();
                if (familyMemberDic.ContainsKey(msgRet.op_user_guid))
                {
                    string name = familyMemberDic[msgRet.op_user_guid].name;
                    // Building names come from GetBuildingDatas, not from the normal-building
                    // dictionary used elsewhere in this class.
                    Dictionary<int, MapBuilding> buildDic = PlayerData.GetInstance().GetBuildingDatas();
                    if (buildDic.ContainsKey(msgRet.buildingId))
                    {
                        string build_name = buildDic[msgRet.buildingId].Name;
                        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(217856), name, build_name), MessageAlertType.CENTRE);
                    }
                }
            }
            FamilyManager.GetInstance().nowHaveAssBuild = msgRet.buildingId;
        }

    }

    /// <summary>
    /// Stores the unread mail count and refreshes the mail red point.
    /// </summary>
    void OnMail_load_unread_num(object sender, EventArgs pk)
    {
        msg_g2c_mail_unread_num msgRet = new msg_g2c_mail_unread_num();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_mail_unread_num>();
        if (msgRet.result == 0)
        {
            PlayerData.GetInstance().unGetUnReadNum = (int)msgRet.unread_num;
            Messenger.Broadcast("RED_POINT_MAIL_CHANGE");
        }
    }


    /// <summary>
    /// Hero unlock push, applied only on the success status.
    /// </summary>
    private void Onheroes_man_open_push(object sender, EventArgs pk)
    {
        msg_g2c_heroes_man_open_push msgRet = new msg_g2c_heroes_man_open_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_heroes_man_open_push>();
        if (msgRet.result == msg_g2c_heroes_man_open_push.status.success)
        {
            ArmyHeroManager.GetInstance().Onheroes_man_open_push(msgRet);

            Messenger.Broadcast("heroes_man_open_push");
        }
    }

    /// <summary>
    /// Affinity attribute unlock push, applied only on the success status.
    /// </summary>
    private void Onheroes_love_attr_open_push(object sender, EventArgs pk)
    {
        msg_g2c_heroes_love_attr_open_push msgRet = new msg_g2c_heroes_love_attr_open_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_heroes_love_attr_open_push>();
        if (msgRet.result == msg_g2c_heroes_love_attr_open_push.status.success)
        {
            ArmyHeroManager.GetInstance().Onheroes_love_attr_open_push(msgRet);
            Messenger.Broadcast("heroes_love_attr_open_push");
        }
    }

    /// <summary>
    /// Family tech list. It is stored without any broadcast.
    /// </summary>
    private void Oncoc_tech_list(object sender, EventArgs pk)
    {
        msg_g2c_coc_tech_list msgRet = new msg_g2c_coc_tech_list();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_tech_list>();

        if (msgRet.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_tech_list(msgRet);
        }
    }

    /// <summary>
    /// Adds the pushed hero on success, with no broadcast from this class.
    /// </summary>
    void Onheroes_sync_push(object sender, EventArgs pk)
    {
        msg_g2c_heroes_sync_push msgRet = new msg_g2c_heroes_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_heroes_sync_push>();
        if (msgRet.result == msg_g2c_heroes_sync_push.status.success)
        {
            ArmyHeroManager.GetInstance().AddHero(msgRet.add_hero, "指引中赠送");
        }
    }

    /// <summary>
    /// Item counts are applied only in the main scene and only while the UpHeroCompose guide group
    /// is incomplete; otherwise the push changes nothing.
    /// </summary>
    private void Onitems_sync_info(object sender, EventArgs pk)
    {
        msg_g2c_items_sync_info msgRet = new msg_g2c_items_sync_info();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_items_sync_info>();
        if (msgRet.result == msg_g2c_items_sync_info.status.success)
        {
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
            {
                if (!UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.UpHeroCompose))
                {
                    for (int i = 0; i < msgRet.items.Count; i++)
                    {
                        ItemManager.GetInstance().GetSpecialItem(msgRet.items[i].itemid).SetItemCount((int)msgRet.items[i].count);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing to release here; handlers are removed in OnDestroy.
    /// </summary>
    public override void OnUninitSingleton()
    {
    }

    /// <summary>
    /// Replaces money values from the server list with no reason tag.
    /// </summary>
    private void Onmoney_data_sync_push(object sender, EventArgs pk)
    {
        msg_g2c_money_data_sync_push msgRet = new msg_g2c_money_data_sync_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_money_data_sync_push>();
        if (msgRet.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(msgRet.money);
        }
    }

    /// <summary>
    /// Feedback reply. FeedBackManager stores it and the HEART_TREE tip is raised.
    /// </summary>
    private void On_user_feedback_push(object sender, EventArgs pk)
    {
        msg_g2c_user_feedback_push msgRet = new msg_g2c_user_feedback_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_user_feedback_push>();
        if (msgRet.result == 0)
        {
            FeedBackManager.GetInstance().On_user_feedback_push(msgRet);
            Messenger.Broadcast<ShowCanClickType>("ShowTipChange", ShowCanClickType.HEART_TREE);
        }
    }

    /// <summary>
    /// Decodes and forwards without a result check; FeedBackManager gets every reply.
    /// </summary>
    private void On_load_custom_service(object sender, EventArgs pk)
    {
        FeedBackManager.GetInstance().Load_custom_service((pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_load_custom_service>());
    }

    /// <summary>
    /// 世界消息以及建议树消息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    private void OnLoadingChatsResponse(object sender, EventArgs pk)
    {
        // World chat load. The cache is replaced, then views get the scroll refresh event.
        msg_g2c_chat_world_request msgRet = new msg_g2c_chat_world_request();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_chat_world_request>();

        if (msgRet.result == 0)
        {
            //刷新世界聊天缓存信息
            WorldChatsManager.GetInstance().SetWorldData(msgRet.data);

            //通知其他界面刷新数据 ,刷新聊天框
            Messenger.Broadcast("ChangeWorldChatScrollDirection");
        }
    }


    /// <summary>
    /// Limited-time activity push. TimeLimitActivityManager applies it before views are told.
    /// </summary>
    void OnAct_limit_push(object sender, EventArgs pk)
    {
        msg_g2c_act_limit_push msgRet = new msg_g2c_act_limit_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_limit_push>();

        if (msgRet.result == 0)
        {
            Debug.Log("限时活动推送");
            TimeLimitActivityManager.GetInstance().OnAct_limit_push(msgRet);
            Messenger.Broadcast("OnAct_limit_push");
        }
    }

    /// <summary>
    /// Each switch reads one array position and is true only when that value is 1; a missing
    /// position gives false. Position 1 is not read. For example [1,0,0,1] gives exchange true,
    /// Facebook false, live true and share false.
    /// </summary>
    void Onload_module_flag(object sender, EventArgs pk)
    {
        msg_g2c_load_module_flag msgRet = new msg_g2c_load_module_flag();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_load_module_flag>();

        if (msgRet.result == 0)
        {
            Debug.Log("限时活动推送");
            if (msgRet.flag_array.Count > 0)
            {
                PlayerManager.GetInstance().ifShowExchangePanel = msgRet.flag_array[0] == 1 ? true : false;
            }
            else
            {
                PlayerManager.GetInstance().ifShowExchangePanel = false;
            }
            if (msgRet.flag_array.Count > 2)
            {
                PlayerManager.GetInstance().ifGALRINEXFaceBookShow = msgRet.flag_array[2] == 1 ? true : false;
            }
            else
            {
                PlayerManager.GetInstance().ifGALRINEXFaceBookShow = false;
            }
            if (msgRet.flag_array.Count > 3)
            {
                PlayerManager.GetInstance().ifEYOULIVE = msgRet.flag_array[3] == 1 ? true : false;
            }
            else
            {
                PlayerManager.GetInstance().ifEYOULIVE = false;
            }
            if (msgRet.flag_array.Count > 4)
            {
                PlayerManager.GetInstance().ifEYOUSHARE = msgRet.flag_array[4] == 1 ? true : false;
            }
            else
            {
                PlayerManager.GetInstance().ifEYOUSHARE = false;
            }
        }
    }

    /// <summary>
    /// Activity opened. It flags new content and refreshes the promotion and first-charge tips.
    /// </summary>
    void Onmsg_g2c_act_open_push(object sender, EventArgs pk)
    {
        msg_g2c_act_open_push msgRet = new msg_g2c_act_open_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_open_push>();
        if (msgRet.result == 0)
        {
            PromontionManager.GetInstance().IfHaveNewCom = true;
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
            Messenger.Broadcast("UPDATA_FRIST_PUNCH");
        }
    }


    /// <summary>
    /// Accumulated-charge update. PromontionManager applies it, the two tips refresh, and
    /// CloseChargeOver is broadcast.
    /// </summary>
    void Onmsg_g2c_act_acc_push(object sender, EventArgs pk)
    {
        msg_g2c_act_acc_charge_push msgRet = new msg_g2c_act_acc_charge_push();
        msgRet = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_acc_charge_push>();

        if (msgRet.result == 0)
        {
            PromontionManager.GetInstance().Onmsg_g2c_act_acc_push(msgRet);
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
            Messenger.Broadcast("UPDATA_FRIST_PUNCH");
            Messenger.Broadcast("CloseChargeOver");
        }
    }

}
