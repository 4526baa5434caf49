/*
 * Fills in one battle log entry for a lost point fight and offers check, replay and fight-back
 * actions. Init stores the msg_LogInfos, then fills the enemy and hero rows, four lost resource
 * amounts and the fight-back button look. The three button handlers are attached in OnEnable and
 * cleared in OnDisable. Check asks the server for the enemy's data and loads the rank-detect map
 * scene on success. Replay requests the fight video, and fight back hands the entry to the map
 * data manager and sends a request whose reply that manager handles.
 */
namespace Battle
{
    using Common.Base;
    using Common.Tools;
    using NetProto;
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PvpPointFaild : MonoBehaviour
    {
        public GameObject mCheckBtn;
        public GameObject mReplayBtn;
        public GameObject mFCBtn;
        public AtlasImage mHeadIcon;
        public Text mLevelText;
        public Text mNameText;
        public AtlasImage mCupIcon;
        public Text mCupNum;
        public AtlasImage[] mFreams;
        public AtlasImage[] mIcons;
        public Text[] mTroopsNum;
        public StarsItem[] mStarsItem;
        public GameObject[] mResBg;
        public AtlasImage[] mResIcon;
        public Text[] mResName;
        public Text[] mNum;
        public AtlasImage imgFlag;
        /// <summary>
        /// Set by Init; every handler and Updata method reads it, so Init must come first.
        /// </summary>
        private msg_LogInfos mData;

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void OnEnable()
        {
            EventTriggerManager.SetClickHandler(this.mCheckBtn, new VoidPointerDataDelegate(this.OnCheckBtnClick));
            EventTriggerManager.SetClickHandler(this.mReplayBtn, new VoidPointerDataDelegate(this.OnReplayBtnClick));
            EventTriggerManager.SetClickHandler(this.mFCBtn, new VoidPointerDataDelegate(this.SendFightBack));
        }

        private void OnDisable()
        {
            EventTriggerManager.SetClickHandler(this.mCheckBtn, null);
            EventTriggerManager.SetClickHandler(this.mReplayBtn, null);
            EventTriggerManager.SetClickHandler(this.mFCBtn, null);
        }

        private void OnCheckBtnClick(GameObject go, PointerEventData eventData)
        {
            // Released at the top of OnRankCheckPlayerResponse.
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            msg_c2g_check_other_by_guid tData = new msg_c2g_check_other_by_guid();
            tData.guid = PlayerManager.GetInstance().Guid;
            tData.check_guid = this.mData.enemy_guid;
            // Registered just before the send and removed by the handler itself, so each check
            // click waits on one reply.
            NetMsgQueue.AddHandler(20010, new EventHandler(this.OnRankCheckPlayerResponse));
            NetController.Send<msg_c2g_check_other_by_guid>(10010, tData, true);
        }

        private void OnReplayBtnClick(GameObject go, PointerEventData eventData)
        {
            this.SendFight_video(this.mData.video_id);
        }

        private void OnRankCheckPlayerResponse(object sender, EventArgs pk)
        {
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            NetMsgQueue.RemoveHandler(20010, new EventHandler(this.OnRankCheckPlayerResponse));
            msg_g2c_check_other_by_guid protoData = ((EventArgsNetPackage) pk).package.GetProtoData<msg_g2c_check_other_by_guid>();
            if (protoData.result == 0)
            {
                // On success, the map data manager gets the rank-detect entry mode, a deep copy of
                // the enemy's player info and its buildings. The server time is synced, and the
                // scene named by the manager is then loaded.
                MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0, false);
                MonoSingleton<MapDataManager>.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy<msg_PlayerInfo>(protoData.check_player));
                MonoSingleton<MapDataManager>.GetInstance().SetTargetPlayerBuildingInfoForRanking(protoData.check_player_build);
                Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
                Singleton<GSceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
            }
            else
            {
                // A failed check just syncs the server time and leaves the player on this panel.
                Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
                Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            }
        }

        public void SendFightBack(GameObject go, PointerEventData eventData)
        {
            // Only entries with is_fight_back at zero or below send a request. For others the tap
            // does nothing, which matches the gray button set by UpdataFightBack.
            if (this.mData.is_fight_back <= 0)
            {
                msg_c2g_map_log_fight_back tData = new msg_c2g_map_log_fight_back();
                tData.guid = PlayerManager.GetInstance().Guid;
                tData.log_id = this.mData.log_id;
                // The log ID is stored as the target for FIGHT_BACK_PVP mode, and the log entry
                // itself goes into BackOtherInfo, before the request is sent.
                MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(0, (int) tData.log_id, EnterMapModle.FIGHT_BACK_PVP, 0, false);
                // The reply handler belongs to the map data manager and is not removed in this
                // class.
                NetMsgQueue.AddHandler(20634, new EventHandler(MonoSingleton<MapDataManager>.GetInstance().OnFightBackResponse));
                MonoSingleton<MapDataManager>.GetInstance().BackOtherInfo = this.mData;
                NetController.Send<msg_c2g_map_log_fight_back>(10634, tData, true);
            }
        }

        private void SendFight_video(uint video_id)
        {
            msg_c2g_map_fight_video msg_c2g_map_fight_video = new msg_c2g_map_fight_video();
            msg_c2g_map_fight_video.guid = PlayerManager.GetInstance().Guid;
            msg_c2g_map_fight_video.video_id = video_id;
            NetController.Send<msg_c2g_map_fight_video>(10631, msg_c2g_map_fight_video, true);
        }

        public void Init(msg_LogInfos data)
        {
            this.mData = data;
            this.UpdataPlayerInfo();
            this.UpdataRes();
            this.UpdataFightBack();
        }

        public void UpdataPlayerInfo()
        {
            this.mNameText.text = this.mData.enemy_name;
            this.mLevelText.text = string.Format("Lv.{0}", this.mData.enemy_lev);
            this.mCupNum.text = this.mData.enemy_cups.ToString();
            this.mHeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
            this.mHeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int) this.mData.enemy_ph, "icon");
            this.imgFlag.spriteName = Util.GetPlayerContryIcon(this.mData.enemy_guid);
            // Eight slots are always walked, so the slot arrays need at least eight entries. Extra
            // heroes are dropped and empty slots are hidden.
            for (int i = 0; i < 8; i++)
            {
                if (i >= this.mData.hero_arr.Count)
                {
                    this.mFreams[i].gameObject.SetActive(false);
                    continue;
                }
                this.mFreams[i].gameObject.SetActive(true);
                // The hundreds digit of hero_id, e.g. 12345 gives 345 / 100 = 3, serves as both
                // the frame quality and the star count.
                int index = (((int) this.mData.hero_arr[i].hero_id) % 0x3e8) / 100;
                this.mFreams[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                this.mFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) index);
                this.mIcons[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                // The head row is hero_id with its last two digits set to 01, e.g. 12345 gives
                // 12301.
                this.mIcons[i].spriteName = TableDataManager.GetInstance().heroesTable.GetString((((int) this.mData.hero_arr[i].hero_id) / 100) * 100 + 1, "fighthead");
                this.mTroopsNum[i].text = this.mData.hero_arr[i].soldier_die.ToString();
                this.mStarsItem[i].MStar = index;
            }
        }

        public void UpdataRes()
        {
            // Slots are filled with resource IDs 1, 3, 2 and 4 in that order. Each amount is read
            // from lost_money at the same ID, so lost_money needs at least five entries.
            this.mResIcon[0].spriteName = TableDataManager.GetInstance().resource.GetString(1, "icon");
            this.mResName[0].text = TableDataManager.GetInstance().resource.GetString(1, "name");
            this.mNum[0].text = this.mData.lost_money[1].ToString();
            this.mResIcon[1].spriteName = TableDataManager.GetInstance().resource.GetString(3, "icon");
            this.mResName[1].text = TableDataManager.GetInstance().resource.GetString(3, "name");
            this.mNum[1].text = this.mData.lost_money[3].ToString();
            this.mResIcon[2].spriteName = TableDataManager.GetInstance().resource.GetString(2, "icon");
            this.mResName[2].text = TableDataManager.GetInstance().resource.GetString(2, "name");
            this.mNum[2].text = this.mData.lost_money[2].ToString();
            this.mResIcon[3].spriteName = TableDataManager.GetInstance().resource.GetString(4, "icon");
            this.mResName[3].text = TableDataManager.GetInstance().resource.GetString(4, "name");
            this.mNum[3].text = this.mData.lost_money[4].ToString();
        }

        public void UpdataFightBack()
        {
            if (this.mData.is_fight_back > 0)
            {
                // A gray material marks an entry that has already been fought back; assigning null
                // restores the Image's default material.
                this.mFCBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            }
            else
            {
                this.mFCBtn.GetComponent<Image>().material = null;
            }
        }
    }
}
