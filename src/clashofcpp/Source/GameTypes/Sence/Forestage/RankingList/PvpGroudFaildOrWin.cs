/*
 * Fills in one battle log entry for a throne fight. It shows the enemy's name, level, score, head
 * and country flag, and up to eight heroes, each with a quality frame, head, stars and dead
 * soldiers. It also sets a title and icon that depend on whether the throne was defended or
 * raided, plus one lost resource amount. Init stores the msg_LogInfos and fills the view, and the
 * check and replay buttons are wired only while the component is enabled. Check asks the server
 * for the enemy's data and loads the rank-detect map scene on success; replay sends a request for
 * the fight video.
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

    public class PvpGroudFaildOrWin : MonoBehaviour
    {
        public GameObject mCheckBtn;
        public GameObject RePlayBtn;
        public Text mTitle;
        public AtlasImage mHeadIcon;
        public Text mLevelText;
        public Text mNameText;
        public AtlasImage mCupIcon;
        public Text mCupNum;
        public AtlasImage[] mFreams;
        public AtlasImage[] mIcons;
        public Text[] mTroopsNum;
        public StarsItem[] MStarsItems;
        public Text mLossResNum;
        public Text mLossTitle;
        public AtlasImage mIcon;
        public AtlasImage imgFlag;
        /// <summary>
        /// Set by Init and read by both button handlers, so Init must run before any click.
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
            // Handlers are attached here and cleared in OnDisable, so a disabled entry does not
            // react to clicks.
            EventTriggerManager.SetClickHandler(this.mCheckBtn, new VoidPointerDataDelegate(this.OnCheckBtnClick));
            EventTriggerManager.SetClickHandler(this.RePlayBtn, new VoidPointerDataDelegate(this.OnReplayBtnClick));
        }

        private void OnDisable()
        {
            EventTriggerManager.SetClickHandler(this.mCheckBtn, null);
            EventTriggerManager.SetClickHandler(this.RePlayBtn, null);
        }

        private void OnReplayBtnClick(GameObject go, PointerEventData eventData)
        {
            this.SendFight_video(this.mData.video_id);
        }

        private void SendFight_video(uint video_id)
        {
            msg_c2g_map_fight_video msg_c2g_map_fight_video = new msg_c2g_map_fight_video();
            msg_c2g_map_fight_video.guid = PlayerManager.GetInstance().Guid;
            msg_c2g_map_fight_video.video_id = video_id;
            NetController.Send<msg_c2g_map_fight_video>(10631, msg_c2g_map_fight_video, true);
        }

        private void OnCheckBtnClick(GameObject go, PointerEventData eventData)
        {
            // The lock taken here is released at the top of OnRankCheckPlayerResponse.
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            msg_c2g_check_other_by_guid tData = new msg_c2g_check_other_by_guid();
            tData.guid = PlayerManager.GetInstance().Guid;
            tData.check_guid = this.mData.enemy_guid;
            // The response handler is registered before the request is sent and removes itself
            // when called, so each click is paired with one reply.
            NetMsgQueue.AddHandler(20010, new EventHandler(this.OnRankCheckPlayerResponse));
            NetController.Send<msg_c2g_check_other_by_guid>(10010, tData, true);
        }

        private void OnRankCheckPlayerResponse(object sender, EventArgs pk)
        {
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            NetMsgQueue.RemoveHandler(20010, new EventHandler(this.OnRankCheckPlayerResponse));
            msg_g2c_check_other_by_guid protoData = ((EventArgsNetPackage) pk).package.GetProtoData<msg_g2c_check_other_by_guid>();
            if (protoData.result == 0)
            {
                // On success, the map data manager is filled with the rank-detect entry mode, a
                // deep copy of the enemy's player info and its building info. The server time is
                // then synced before the scene named by the manager is loaded.
                MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0, false);
                MonoSingleton<MapDataManager>.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy<msg_PlayerInfo>(protoData.check_player));
                MonoSingleton<MapDataManager>.GetInstance().SetTargetPlayerBuildingInfoForRanking(protoData.check_player_build);
                Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
                Singleton<GSceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
            }
            else
            {
                // On a nonzero result only the server time is updated, and the player stays on
                // this screen.
                Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
                Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            }
        }

        public void Init(msg_LogInfos data)
        {
            this.mData = data;
            this.UpdataPlayerInfo();
            this.UpdataRes();
        }

        public void UpdataPlayerInfo()
        {
            this.mNameText.text = this.mData.enemy_name;
            this.mLevelText.text = string.Format("Lv.{0}", this.mData.enemy_lev);
            this.mCupNum.text = this.mData.enemy_score.ToString();
            this.mHeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
            this.mHeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int) this.mData.enemy_ph, "icon");
            this.imgFlag.spriteName = Util.GetPlayerContryIcon(this.mData.enemy_guid);
            // Exactly eight slots are walked, so mFreams, mIcons, mTroopsNum and MStarsItems need
            // at least eight entries. Heroes past the eighth are not shown, and slots past the
            // hero count are hidden.
            for (int i = 0; i < 8; i++)
            {
                if (i >= this.mData.hero_arr.Count)
                {
                    this.mFreams[i].gameObject.SetActive(false);
                    continue;
                }
                this.mFreams[i].gameObject.SetActive(true);
                // The quality is the hundreds digit of hero_id. For 12345: 12345 % 1000 = 345 and
                // 345 / 100 = 3, which picks the frame and is also used as the star count.
                int index = (((int) this.mData.hero_arr[i].hero_id) % 0x3e8) / 100;
                this.mFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) index);
                this.mIcons[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                // The head is read from the heroes table row whose last two digits are replaced by
                // 01, e.g. 12345 / 100 * 100 + 1 = 12301.
                this.mIcons[i].spriteName = TableDataManager.GetInstance().heroesTable.GetString((((int) this.mData.hero_arr[i].hero_id) / 100) * 100 + 1, "fighthead");
                this.mTroopsNum[i].text = this.mData.hero_arr[i].soldier_die.ToString();
                this.MStarsItems[i].MStar = index;
            }
            // Results other than throne_defended and throne_raided leave the title, loss title and
            // icon as they were.
            if (this.mData.result == msg_LogInfos.status.throne_defended)
            {
                this.mTitle.text = Lang.GetUIString(13505);
                this.mLossTitle.text = Lang.GetUIString(13513);
                this.mIcon.spriteName = "event_jieguoshijian01";
            }
            else if (this.mData.result == msg_LogInfos.status.throne_raided)
            {
                this.mTitle.text = Lang.GetUIString(13503);
                this.mLossTitle.text = Lang.GetUIString(13512);
                this.mIcon.spriteName = "event_miewangshijian01";
            }
        }

        public void UpdataRes()
        {
            // Only lost_money entry 10 is shown, so the list must hold at least eleven entries.
            this.mLossResNum.text = ((int) this.mData.lost_money[10]).ToString();
        }
    }
}
