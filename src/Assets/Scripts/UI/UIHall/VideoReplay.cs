/*
 * Runs the on-screen controls and countdown for a recorded fight replay. Start and FixedUpdate
 * both return early unless the entered map mode is one of the four replay modes and the scene is
 * not the map editor. Start wires the replay button, loads the round time into the countdown and
 * starts the command player. FixedUpdate then counts down and ends the fight when time runs out.
 * OnReplay hands building data to the command player and reloads the fight scene. OnBack ends the
 * replay and picks a return scene by mode and family state.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using NetProto;
using System.Collections.Generic;

public class VideoReplay : MonoBehaviour
{
    public Text TimeText;
    public Text ReplaySpeed;
    public GameObject TimeFrame;
    public GameObject ReplayButton;
    public GameObject ChangeSpeedButton;
    public GameObject BackButton;

    /// <summary>
    /// Seconds left in the replay, reduced every fixed step and shown as MM:SS.
    /// </summary>
    float mTimeCount;
    /// <summary>
    /// Time.time of the last label refresh, used with mUpdateInterval to limit the label update and
    /// timeout check to one per interval.
    /// </summary>
    float mLastUpdateTime;
    /// <summary>
    /// The speed multiple (1, 2 or 4) currently applied to Time.timeScale; SetPlaySpeed divides by
    /// it to remove the old factor.
    /// </summary>
    int mCurrentPlaySpeedMultiple = 1;
    float mUpdateInterval = 1f;

    void Start()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType()
            == SceneType.MapEditor)
            return;

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FIGHT_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY)
            return;


        EventTriggerManager.SetClickHandler(ReplayButton,
            OnReplayBtnClick);

        ChangeSpeedButton.SetActive(false);

        // The countdown starts from the configured fight time per round.
        mTimeCount = Singleton<GlobalConfig>.GetInstance().FightTimePerRound;

        // Hides the replay and speed buttons until PlayEnd shows the replay button again.
        BeginShow();

        OnPlay();
    }
    /// <summary>
    /// Unregisters itself first, so further clicks on the replay button do nothing while OnReplay
    /// reloads the scene.
    /// </summary>
    private void OnReplayBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        EventTriggerManager.SetClickHandler(ReplayButton,
            null);

        OnReplay();
    }
    void Update()
    {
    }

    void DestroyBuildings()
    {

    }

    public void OnPlay()
    {
        SetPlaySpeed(1);

        MonoSingleton<FightCommandPlayer>.GetInstance().StartReplay();
    }

    /// <summary>
    /// Gives the command player the building layout for the mode, then reloads the fight scene.
    /// </summary>
    public void OnReplay()
    {

        EnterMapModle modle = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
		// PvP replays take both buildings and trap/totem data from the stored video; every other
		// replay mode sets only the ranking-check player's buildings.
		if (modle == EnterMapModle.FIGHT_VIDEO_REPLAY || modle == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY)
		{
			List<MapBuilding> buildingList = MonoSingleton<MapDataManager>.GetInstance().GetVieoBuildingInforPVP();
            List<msg_PlayerTrapTotem> trapTotemInfo = MonoSingleton<MapDataManager>.GetInstance().GetVieoTrapTotemInfoPVP();
            MonoSingleton<FightCommandPlayer>.GetInstance().SetBuildingInfo(buildingList);
            MonoSingleton<FightCommandPlayer>.GetInstance().SetFightTrapAndTotemInfo(trapTotemInfo);
		}
		else
		{
			List<MapBuilding> buildingList = MonoSingleton<MapDataManager>.GetInstance().GetRankingCheckPlayerBuilding();
			MonoSingleton<FightCommandPlayer>.GetInstance().SetBuildingInfo(buildingList);
		}



        // Family PvE replays load the scene named in the family_pveguankaTable row for the current
        // checkpoint; other modes reload the stored enter scene.
        if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY) {
            int id = MonoSingleton<MapDataManager>.GetInstance().GetCheckpointIDForFamilyPVE();
            var guankaname = Common.Base.Singleton<TableDataManager>.GetInstance().family_pveguankaTable.GetString(id, "scene");
            Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(guankaname);
        } else {
            Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        }
    }

    /// <summary>
    /// Stops the command player and broadcasts GAMEOVER before choosing where to go.
    /// </summary>
    public void OnBack()
    {
        MonoSingleton<FightCommandPlayer>.GetInstance().EndReplay();
        Messenger.Broadcast("GAMEOVER");

        if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY) {
            // EndTime is multiplied by 1000 to compare in the same units as the server time.
            if(Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily
                && Common.Base.Singleton<FamilyPveManager>.GetInstance().EndTime * 1000 > Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime()) {
                // 是家族成员且没有过期
                Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
            } else {
                // 不是家族成员或过期则进入主城
                Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName);
            }
        } else if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY) {
            // For family PvP, returning to the family map requires the PvP stage to still be
            // FIGHT.
            if(Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily
                && UIFamilyPVPEntryCanvas.GetPVPCurStage() == FamilyPVPStage.FIGHT) {
                // 是家族成员且没有过期
                Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
            } else {
                // 不是家族成员或过期则进入主城
                Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName);
            }
        } else {
            // Other replays go back to the main scene if the player came from it, otherwise to the
            // map scene.
            if(MonoSingleton<MapDataManager>.GetInstance().PreviousSceneIsMain()) {
                Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName);
            } else {
                Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene("map");
            }
        }

    }

    /// <summary>
    /// Scales Time.timeScale by new/current, replacing the old speed factor while keeping any other
    /// scaling. For example, at multiple 2 with timeScale 2, going to 4 gives 2 * 4/2 = 4. The
    /// division reads the old multiple, so callers update mCurrentPlaySpeedMultiple after calling.
    /// </summary>
    void SetPlaySpeed(int speedMultiple)
    {
        Time.timeScale *= speedMultiple * 1f / mCurrentPlaySpeedMultiple;
    }

    public void OnChangePlaySpeed(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Cycles 1, 2, 4, then back to 1; any other stored value leaves the speed unchanged.
        switch (mCurrentPlaySpeedMultiple)
        {
            case 1:
                SetPlaySpeed(2);
                mCurrentPlaySpeedMultiple = 2;
                break;
            case 2:
                SetPlaySpeed(4);
                mCurrentPlaySpeedMultiple = 4;
                break;
            case 4:
                SetPlaySpeed(1);
                mCurrentPlaySpeedMultiple = 1;
                break;
        }
    }

    public void BeginShow()
    {
        ReplayButton.SetActive(false);
        ChangeSpeedButton.SetActive(false);
        BackButton.SetActive(true);
    }

    /// <summary>
    /// The back button stays as BeginShow left it.
    /// </summary>
    public void PlayEnd()
    {
        ReplayButton.SetActive(true);
        ChangeSpeedButton.SetActive(false);
    }

    void FixedUpdate()
    {
        // Checks run every fixed step because the component can exist in scenes with no replay,
        // including the loading scene.
        if (MonoSingleton<MapDataManager>.GetInstance() == null)
            return;

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType()
            == SceneType.MapEditor)
            return;

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FIGHT_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY
            || MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor
            || MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Loading)
            return;

        // Counting stops once the fight is over or about to be.
        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver()
            || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
            return;

        mTimeCount -= Time.deltaTime;

        // The countdown drops every step, but the timeout is checked only once per interval, so
        // GameOver can come up to about one interval after the count reaches zero.
        if (Time.time - mLastUpdateTime < mUpdateInterval)
            return;

        mLastUpdateTime = Time.time;

        if (mTimeCount <= 0)
        {
            // Time ran out, so the fight ends with no result.
            MonoSceneSingleton<FightManager>.GetInstance().GameOver(EFightResult.NONE);
        }
        else
        {
            TimeText.text = Util.FormatTimeMMSS(mTimeCount);
        }
    }
}
