/*
 * Runs the defeat screen shown after a lost battle. Start plays the defeat music and wires the
 * return button, and it also wires the replay button unless the battle was entered in LEGEND mode.
 * InitPanel hands the fallen-hero list to the FightDeaths component and fills the lower panel with
 * cooldown text and the commander's portrait, level and experience. After 0.1 s it broadcasts that
 * the fight result is showing. Both button handlers branch on the enter-map mode held by
 * MapDataManager: ReturnMain picks the scene to go back to and then resets that mode to NONE.
 * ReplayClick loads the recorded fight and building data into FightCommandPlayer, switches to a
 * matching replay mode and reloads the battle scene.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using NetProto;
using Common.Tools;

public class FightFailed : UIPanel 
{
    /// <summary>
    /// Child object whose FightDeaths component receives the hero list passed to InitPanel.
    /// </summary>
    public GameObject FightDeaths;
    /// <summary>
    /// StrengthenPanel and PunishContainer are toggled as a pair: DEFENSE mode shows only
    /// PunishContainer, and every other mode shows only StrengthenPanel.
    /// </summary>
    public GameObject StrengthenPanel;
    public GameObject PunishContainer;
    public Text StrengthenText;
    public Text mCommanderLevelText;
    public Text mCommanderExpText;
    public Slider mCommanderExpSlider;
    /// <summary>
    /// Shown in place of the level text and experience slider when no commander info can be
    /// resolved.
    /// </summary>
    public Text UnCaptainLabel;
    public GameObject mCaptainFight;
    /// <summary>
    /// Shown, with the portrait greyed out, when the resolved commander's recover_tm is above zero.
    /// </summary>
    public GameObject IsDeathText;

    public AtlasImage mCaptainHeadImg;
    
    public Button ReturnBtn;
    public Button ReplayBtn;
    /// <summary>
    /// Holds either the ready message or the remaining fight cooldown, written by
    /// SetStrengthenPanel.
    /// </summary>
    public Text mCDText;
    void Start()
    {
        SetMaskPanelEnable();

        Common.Base.MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_battle_defeat");

        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, ReturnMain);

        // In LEGEND mode the replay button gets no click handler here, so clicking it does
        // nothing.
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.LEGEND)
        {
            EventTriggerManager.SetClickHandler(ReplayBtn.gameObject, ReplayClick);
        }
    }

    void OnDestroy()
    {
        // Clears both click handlers when the panel is destroyed, so the buttons stop calling into
        // this object.
        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(ReplayBtn.gameObject, null);
    }

	// Update is called once per frame
	void Update () 
    {
        
	}

   /// <summary>
   /// Chooses the scene to return to. A main previous scene takes priority over every mode check.
   /// Family PVE goes back to family_map only while the player is still in a family and the event
   /// has not ended. Family PVP goes back there only during the FIGHT stage. Any other case loads
   /// "map" and announces the return.
   /// </summary>
   public void ReturnMain(GameObject go, PointerEventData eventData)
   {
       // Restores LEGEND battle data before the scene choice below and independently of it.
       if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND)
       {
           ShowNowSettingPnl.BattleDataRecoverForLegend();
       }
        
       if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().PreviousSceneIsMain())
       {
           Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName);
       }
       else if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK)
       {
           // EndTime is multiplied by 1000 to match the server time scale, e.g. EndTime 1000
           // becomes 1000000, which must be greater than the server time for family_map to load.
           if (Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily && Common.Base.Singleton<FamilyPveManager>.GetInstance().EndTime * 1000 > Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime())
           {
               Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
           }
           else
           {
               Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName);
           }
       }
       else if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK)
       {
           FamilyPVPStage nowStage = UIFamilyPVPEntryCanvas.GetPVPCurStage();
           if (Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily && nowStage == FamilyPVPStage.FIGHT)
           {
               // Stores the PVP fight map type before the load call, so it is already set when
               // family_map is entered.
               Common.Base.MonoSingleton<FamilyMapDataManager>.GetInstance().SetFamilyMapType(FamilyMapType.Family_PVP_Fight);
               Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
           }
           else
           {
               Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName);
           }
       }
       else
       {
           Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene("map");
           
           // The broadcast is sent after the LoadScene call has been made for "map".
           Messenger.Broadcast("NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE");
       }
       
       // Runs after every branch, so each return leaves the mode at NONE; every GetEnterMapModle
       // read above must happen before this reset.
       Common.Base.MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
   }

    /// <summary>
    /// Reads the mode once up front, because the switch below overwrites it with a replay mode
    /// while the scene choice at the end still needs the original value.
    /// </summary>
    public void ReplayClick(GameObject go, PointerEventData eventData)
    {
        EnterMapModle modle = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();

        // The recorded fight commands are handed to FightCommandPlayer for every mode before any
        // mode-specific setup.
        msg_FightVideoInfo fightInfo = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetPveVideoInfo();

        Common.Base.MonoSingleton<FightCommandPlayer>.GetInstance().SetFightVideoCmd(fightInfo);

        switch (modle)
        {
            // PVP-style modes replay against the saved video building list and trap/totem list.
            case EnterMapModle.ATTACK_PVP:
            case EnterMapModle.FAMILY_PVP_ATTACK:
            case EnterMapModle.ACTIVITY_ATTACK_PVP:
            case EnterMapModle.FIGHT_BACK_PVP:
            case EnterMapModle.FRIENDS_BATTLE:
            case EnterMapModle.ATTACK_SELF:
            {
                List<MapBuilding> buildingList = new List<MapBuilding>();

                // ATTACK_SELF first copies the player's own main-building info into the target
                // data, before the video building list is read.
                if (modle == EnterMapModle.ATTACK_SELF)
                {
                    Common.Base.MonoSingleton<MapDataManager>.GetInstance()
                        .SetTargetPlayerNormalBuildingInfoForMainBuilding();
                }
                buildingList = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetVieoBuildingInforPVP();
                List<msg_PlayerTrapTotem> mTrapTotemList = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetVieoTrapTotemInfoPVP();
                Common.Base.MonoSingleton<FightCommandPlayer>.GetInstance().SetBuildingInfo(buildingList);
                Common.Base.MonoSingleton<FightCommandPlayer>.GetInstance().SetFightTrapAndTotemInfo(mTrapTotemList);
                // Family PVP gets its own replay mode; the other five PVP-style modes all use
                // FIGHT_VIDEO_REPLAY.
                if (modle == EnterMapModle.FAMILY_PVP_ATTACK)
                {
                    Common.Base.MonoSingleton<MapDataManager>.GetInstance()
                        .SetEnterMapInfo(EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY);
                }
                else
                {
                    Common.Base.MonoSingleton<MapDataManager>.GetInstance()
                        .SetEnterMapInfo(EnterMapModle.FIGHT_VIDEO_REPLAY);
                }
            }
                break;
            // Every other mode, PVE included, takes buildings from the ranking-check player data
            // and sets no trap or totem info.
            default:
            {
                List<MapBuilding> buildingList =
                    Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetRankingCheckPlayerBuilding();
                Common.Base.MonoSingleton<FightCommandPlayer>.GetInstance().SetBuildingInfo(buildingList);
                if (modle == EnterMapModle.FAMILY_PVE_ATTACK)
                {
                    Common.Base.MonoSingleton<MapDataManager>.GetInstance()
                        .SetEnterMapInfo(EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY);
                }
                else
                {
                    Common.Base.MonoSingleton<MapDataManager>.GetInstance()
                        .SetEnterMapInfo(EnterMapModle.FIGHT_PVE_VIDEO_REPLAY);
                }
            }
                break;
        }
        
        // Family PVE loads the "scene" column of its checkpoint row in family_pveguankaTable.
        if (modle == EnterMapModle.FAMILY_PVE_ATTACK)
        {
            int id = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetCheckpointIDForFamilyPVE();
            string sceneName = Common.Base.Singleton<TableDataManager>.GetInstance().family_pveguankaTable.GetString(id, "scene");
            Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(sceneName);
        }
        else if (modle == EnterMapModle.FAMILY_PVP_ATTACK)
        {
            // Family PVP stores the base-defense fight scene as the enter scene before loading it;
            // every other mode reloads the enter scene name MapDataManager kept for the battle.
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().SetEnterSceneName(Common.Base.Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
            Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
        }
        else
        {
            Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        }
    }

    /// <summary>
    /// Entry point, called with the heroes of the lost fight. The result broadcast is delayed 0.1 s
    /// through Invoke, which finds Delay01 by its name string, so renaming Delay01 means it is no
    /// longer called.
    /// </summary>
    public void InitPanel(List<msg_MapFightHeroes> fightHeroList)
    {
        FightDeaths.GetComponent<FightDeaths>().InitPanel(fightHeroList);
        SetStrengthenPanel();

        Invoke("Delay01", 0.1f);
    }

    private void Delay01()
    {
        // Announces the result screen with false as the payload.
        Messenger.Broadcast<bool>("NOTIFY_FIGHT_RESULT_SHOW", false);
    }
    /// <summary>
    /// Fills the lower half of the screen in three steps: it toggles the strengthen and punish
    /// panels by mode, writes the cooldown text, then resolves which commander to show and whether
    /// they are dead.
    /// </summary>
    private void SetStrengthenPanel()
    {
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE)
        {
            StrengthenPanel.SetActive(false);
            PunishContainer.SetActive(true);
            SetPunishInfo();
        }
        else
        {
            StrengthenPanel.SetActive(true);
            PunishContainer.SetActive(false);
        }

        int nowTime = Common.Base.Singleton<PlayerData>.GetInstance().GetCurFightCDTime();
        // A cooldown of 0, or any ACTIVITY_ATTACK_PVP battle, shows ready string 13703. Otherwise
        // string 13704 is formatted with the remaining time, multiplied by 1000 for
        // GetNeedTimeStr, e.g. 90 becomes 90000.
        if (nowTime == 0 || Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
        {
            mCDText.text = Common.Base.Lang.GetUIString(13703);
        }
        else
        {
            mCDText.text = string.Format(Common.Base.Lang.GetUIString(13704),Util.GetNeedTimeStr((ulong) nowTime*1000));
        }
        // The captain info from MapDataManager is the default; three modes replace it below.
        msg_Captain captainInfo = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetCaptainInfo();
        // In FRIENDS_BATTLE, LEGEND and ATTACK_SELF the attending commander is used instead. If
        // that is null, a msg_Captain is built from the commander CommanderHeroManager marks as in
        // battle. If neither exists, captainInfo stays null.
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FRIENDS_BATTLE || Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND || Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF)
        {
            captainInfo = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo();
            if (captainInfo != null &&
                Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetCaptainInfoWhenFightEnd().alive == 0)//战死修处理，设定 recover_tm 为1，判断后面用recover_tm
            {
                captainInfo.recover_tm = 1;
            }

            if (captainInfo == null)
            {
                CommanderHeroData iBC = Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetIsBattleCommander();
                if (iBC != null)
                {
                    captainInfo = new msg_Captain();
                    captainInfo.dataid = (uint) iBC.heroID;
                    captainInfo.skill_step = (uint)iBC.curSkill;
                    captainInfo.exp = (uint)iBC.curExp;
                    captainInfo.recover_tm = (ulong)iBC.diedTime;
                    // state is 1 when iBC.ifBattle is true, otherwise 0.
                    captainInfo.state = (uint)(iBC.ifBattle ? 1:0);
                }
            }
        }

        if (captainInfo != null)
        {
            CommanderHeroData data =
                Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetSpecialCaptainByDataId((int) (captainInfo.dataid));

            mCaptainHeadImg.spriteName = data.headIcon;
            // Clearing the material removes any grey material left by an earlier call; the
            // dead-commander check below may set it grey again.
            mCaptainHeadImg.material = null;

            // Experience within the current level is total exp minus the table's accumulateexp for
            // this dataid, e.g. exp 1500 with accumulateexp 1200 and requiredexp 600 gives 300/600
            // = 0.5 on the slider.
            int realExp = (int)captainInfo.exp - Common.Base.Singleton<TableDataManager>.GetInstance().captainTable.GetInt((int)(captainInfo.dataid), "accumulateexp");
            // The level shown is heroID modulo 100, e.g. heroID 10305 shows Lv.5.
            mCommanderLevelText.text = string.Format("Lv.{0}", data.heroID%100);
            mCommanderExpSlider.value = 1.0f*realExp / data.requiredexp;
            
            UnCaptainLabel.gameObject.SetActive(false);
            mCommanderLevelText.gameObject.SetActive(true);
            mCommanderExpSlider.gameObject.SetActive(true);
        }
        else
        {
            // With no commander, the portrait is greyed, level and experience are hidden and
            // UnCaptainLabel is shown instead.
            mCaptainHeadImg.material = Util.LoadResource<Material>("Materials/ImageGray");

            mCommanderLevelText.gameObject.SetActive(false);
            mCommanderExpSlider.gameObject.SetActive(false);
            UnCaptainLabel.gameObject.SetActive(true);
        }

        // Any recover_tm above zero marks the commander dead and greys the portrait, overriding
        // the material cleared above. This includes the value 1 set earlier for a commander who
        // died in this fight.
        if (captainInfo != null && captainInfo.recover_tm > 0)
        {
            IsDeathText.gameObject.SetActive(true);
            mCaptainHeadImg.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            IsDeathText.gameObject.SetActive(false);
        }
    }

    private void SetPunishInfo()
    {

    }
}
