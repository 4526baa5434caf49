/*
 * Scene-wide battle clock. Start subscribes to guide pause notices and initialises the grid plane
 * and A* open list, even in the map editor. It then sets the round time and a readiness countdown,
 * which is zero in the three defense modes. Each FixedUpdate counts down readiness before the
 * battle starts, and round time after it. UI updates and start/end decisions run at most once per
 * mUpdateInterval seconds. A timeout ends the game as success in DEFENSE and as failure elsewhere,
 * except in the king defense modes. SetBattlePause, SetBattleStart and ResetTimeCount let other
 * code drive the phase and clock.
 */
using System;
using Common.Base;
using UnityEngine;

public class FightSceneController : MonoSceneSingleton<FightSceneController>
{
    /// <summary>
    /// The default of 10 is replaced in Start everywhere except the map editor.
    /// </summary>
    float m_TimeReadiness = 10f;
    float m_TimeCount;
    float mUpdateInterval = 1.0f;
    /// <summary>
    /// False means the readiness phase. SetBattlePause sets it back, so readiness resumes counting
    /// down from wherever it stopped.
    /// </summary>
    private Boolean IsBattleStarted = false;
    private UIFight mUIFight;
    private float mLastUpdateTime;
    private bool bPauseForGuide = false;
    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<bool>("NOTIFY_PAUSE", OnPauseForGuide);

        //初始化战斗场景布阵平面网格信息
        MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneGridPlane().InitGridPlane();
        AStar.InitOpenList();

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }

        m_TimeCount = Singleton<GlobalConfig>.GetInstance().FightTimePerRound;
        bool isNoBattleReadyTime = (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE);
        // A readiness time of 0 lets the first throttled FixedUpdate start the battle immediately.
        if (isNoBattleReadyTime)
        {
            m_TimeReadiness = 0;
        }
        else
        {
            m_TimeReadiness = Singleton<GlobalConfig>.GetInstance().PreStartGameTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnPauseForGuide(bool bPause)
    {
        bPauseForGuide = bPause;
    }

    public Boolean BattleIsStarted()
    {
        return IsBattleStarted;
    }

    public void SetBattlePause()
    {
        IsBattleStarted = false;
    }

    public void SetBattleStart()
    {
        // Repeated calls do nothing, so the recording start time and fight begin time are set only
        // once per start.
        if (IsBattleStarted)
        {
            return;
        }
        IsBattleStarted = true;

        MonoSceneSingleton<FightManager>.GetInstance().SetStartRecordVideoTime();
        MonoSceneSingleton<FightManager>.GetInstance().SetFightBeginTime();
    }

    void FixedUpdate()
    {
        if (bPauseForGuide)
        {
            return;
        }

        if (MonoSingleton<MapDataManager>.GetInstance() == null)
        {
            return;
        }

        // The map editor, scene type 0 and every detect mode run no clock at all.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor || (int)MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == 0 ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            return;
        }

        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
        {
            return;
        }

        // Counting happens every fixed step, but the checks below are throttled. The battle can
        // therefore start up to about one interval after readiness reaches zero.
        if (!IsBattleStarted)
        {
            m_TimeReadiness -= Time.deltaTime;
        }
        else
        {
            m_TimeCount -= Time.deltaTime;
        }

        // mLastUpdateTime starts at 0, so the first check runs as soon as Time.time reaches the
        // interval.
        if (Time.time - mLastUpdateTime < mUpdateInterval)
        {
            return;
        }

        mLastUpdateTime = Time.time;
        
        if (!IsBattleStarted)
        {
            if (m_TimeReadiness <= 0)
            {
                SetBattleStart();
                // Returning skips the UI refresh on the tick that starts the battle.
                return;
            }

            // The UIFight object is found lazily by name and stays null until a GameObject named
            // UIFight exists.
            if (mUIFight == null)
            {
                InitUIFight();
            }

            if (mUIFight != null)
            {
                mUIFight.SetFightTime(m_TimeReadiness);
            }
        }
        else if (m_TimeCount <= 0)
        {
            // In king defense modes the timer running out ends nothing. m_TimeCount stays at or
            // below 0, so this branch repeats each interval.
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                return;
            }

            // Running out of time counts as success in DEFENSE and as failure in every other mode
            // that reaches here.
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE)
            {
                MonoSceneSingleton<FightManager>.GetInstance().GameOver(EFightResult.Succese);
            }
            else
            {
                MonoSceneSingleton<FightManager>.GetInstance().GameOver(EFightResult.Fail);
            }
        }
        else
        {
            if (mUIFight == null)
            {
                InitUIFight();
            }

            if (mUIFight != null)
            {
                mUIFight.SetFightTime(m_TimeCount);
            }
        }
    }

    void InitUIFight()
    {
        // Once found, the UI is never searched for again.
        if (mUIFight != null)
        {
            return;
        }

        GameObject obj = GameObject.Find("UIFight");

        if (obj != null)
        {
            mUIFight = obj.GetComponent<UIFight>();
        }
    }

    public float GetFightRemainTime()
    {
        return m_TimeCount;
    }

    public void ResetTimeCount()
    {
        // Restores the full round time without changing whether the battle has started.
        m_TimeCount = Singleton<GlobalConfig>.GetInstance().FightTimePerRound;
    }

    /// <summary>
    /// Unsubscribes the pause listener added in Start.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener<bool>("NOTIFY_PAUSE", OnPauseForGuide);
    }
}
