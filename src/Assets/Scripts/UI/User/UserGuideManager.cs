/*
 * Tutorial state: the current group and step, the completed groups and the guide lines shown one
 * click at a time. LoadGuide must run after login to fill the completed set. CompleteGroup adds a
 * group locally and reports it, and a failed server reply takes it out again. FirstFight step 1000
 * is special. Placing an army during it brings in the commander and moves to step 10000, and
 * finishing step 1000's words allows touching the land again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

/// <summary>
/// 新手引导：当前引导组和步骤，已完成的引导组，引导文字
/// </summary>
public class UserGuideManager : Singleton<UserGuideManager>
{
    /// <summary>
    /// Group None with step -1 is the not-in-guide state. IfNotInGuide checks only the group.
    /// </summary>
    private GuideStepInfo mCurStep = new GuideStepInfo { Group = GuideGroupEnum.None, Step = -1 };
    private HashSet<GuideGroupEnum> mCompletedGroups = new HashSet<GuideGroupEnum>();
    private List<GuideWordData> mWords = new List<GuideWordData>();
    private int mWordIndex;
    private Callback mOnLoaded;

    /// <summary>
    /// Registered in the constructor, so the handlers exist from the first GetInstance until
    /// OnUninitSingleton.
    /// </summary>
    public UserGuideManager()
    {
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_guide_chapter_completed, OnGuideChapterCompleted);
        Messenger.AddListener("NOTIFY_PLACE_ARMY", OnPlaceArmy);
    }

    public override void OnUninitSingleton()
    {
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_guide_chapter_completed, OnGuideChapterCompleted);
        Messenger.RemoveListener("NOTIFY_PLACE_ARMY", OnPlaceArmy);
    }

    public GuideStepInfo GetGuideStepInfo()
    {
        return mCurStep;
    }

    /// <summary>
    /// 进入引导的某一步，通知挂了该步骤的引导箭头
    /// </summary>
    public void SetGuideStepInfo(GuideGroupEnum group, int step)
    {
        mCurStep.Group = group;
        mCurStep.Step = step;
        // Arrows listening for NOTIFY_GUIDE_AGENT get the current step with a zero position.
        Messenger.Broadcast<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT", mCurStep, Vector3.zero);
    }

    public bool GuideGroupIsCompleted(GuideGroupEnum group)
    {
        return mCompletedGroups.Contains(group);
    }

    /// <summary>
    /// 登录后向服务器要已完成的引导组，收到后调用 onLoaded
    /// </summary>
    public void LoadGuide(Callback onLoaded = null)
    {
        // Only the latest callback is kept; a second call before the reply replaces the first.
        mOnLoaded = onLoaded;
        // The handler is registered before the request is sent and removes itself when the reply
        // arrives.
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_guide_load, OnGuideLoad);
        NetController.Send((int)c2g_packet_id.packet_c2g_guide_load, new msg_c2g_guide_load { guid = PlayerManager.GetInstance().Guid });
    }

    private void OnGuideLoad(object sender, System.EventArgs e)
    {
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_guide_load, OnGuideLoad);
        // The server list replaces the set entirely. Chapters 1 and 3 give a set of exactly groups
        // 1 and 3, each uint cast to the enum.
        mCompletedGroups.Clear();
        foreach (uint chapter in ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_guide_load>().chapters)
        {
            mCompletedGroups.Add((GuideGroupEnum)chapter);
        }
        if (mOnLoaded != null) mOnLoaded();
    }

    /// <summary>
    /// 引导组完成，告诉服务器；当前步骤留到该步的文字说完（见 ShowCurWord）
    /// </summary>
    public void CompleteGroup(GuideGroupEnum group)
    {
        // HashSet.Add returns false for a group already present, so a completed group is reported
        // only once.
        if (mCompletedGroups.Add(group))
        {
            NetController.Send((int)c2g_packet_id.packet_c2g_guide_chapter_completed, new msg_c2g_guide_chapter_completed { guid = PlayerManager.GetInstance().Guid, chapter = (uint)group });
        }
    }

    private void OnGuideChapterCompleted(object sender, System.EventArgs e)
    {
        msg_g2c_guide_chapter_completed msg = ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_guide_chapter_completed>();
        if (msg.result != 0)
        {
            // A non-zero result removes the chapter, so it counts as incomplete again. Success
            // leaves the set as it is.
            mCompletedGroups.Remove((GuideGroupEnum)msg.chapter);
        }
    }

    /// <summary>
    /// 首战放下英雄后龙骑士（领主）出场，引导拖动领主技能（10000步）
    /// </summary>
    private void OnPlaceArmy()
    {
        // Any other group or step ignores NOTIFY_PLACE_ARMY.
        if (mCurStep.Group != GuideGroupEnum.FirstFight || mCurStep.Step != 1000)
        {
            return;
        }
        // Land touching stays off through step 10000. ShowCurWord turns it back on only after step
        // 1000's words.
        UserGuideWhiteList.IfCanTouchLand = false;
        FightManager fightManager = MonoSceneSingleton<FightManager>.GetInstance();
        fightManager.PlaceCommander(null, MonoSingleton<GuideCanvasController>.GetInstance().MyDragonAppearPos);
        // Takes the GetMyArmys entry at the last index of the army data list. With 3 army datas
        // that is index 2.
        fightManager.PauseArmyForGuide(fightManager.GetMyArmys()[fightManager.GetArmyDatas().Count - 1]);
        fightManager.ShowDragonAppearEffectForUserGuide();
        SetGuideStepInfo(GuideGroupEnum.FirstFight, 10000);
        Messenger.Broadcast<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", true);
        Messenger.Broadcast("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN");
        // Shows the words of the new step 10000, since mCurStep was just updated.
        CreateGuideWordCanvas(mCurStep);
    }

    public bool IfNotInGuide()
    {
        return mCurStep.Group == GuideGroupEnum.None;
    }

    /// <summary>
    /// 进入地图时是否会开始地图上的引导
    /// </summary>
    public bool IfGoingToExcuteGuideWhenIntoMap()
    {
        // True while either PVEFignt or GroupBattle is not completed.
        return !GuideGroupIsCompleted(GuideGroupEnum.PVEFignt) || !GuideGroupIsCompleted(GuideGroupEnum.GroupBattle);
    }

    public void SetCameraToggleInGuide(bool toggle)
    {
        Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", toggle);
    }

    /// <summary>
    /// 显示该步骤的引导文字，点击逐句显示，说完后通知 CLOSE_GUIDE_WORD
    /// </summary>
    public void CreateGuideWordCanvas(GuideStepInfo info)
    {
        // Replaces the word list and starts again from its first line.
        mWords = UserGuideWhiteList.GetWordsAndVoiceByGroupEnum(info);
        mWordIndex = 0;
        GameObject panel = MonoSingleton<GuideCanvasController>.GetInstance().ImagedMessagePanel;
        EventTriggerManager.SetClickHandler(panel, OnGuideWordClick);
        // Whitelisted until the last line is passed; ShowCurWord removes it then.
        EventTriggerManager.AddWhiteList(panel);    //引导中只有文字面板可点
        ShowCurWord();
    }

    private void ShowCurWord()
    {
        GuideCanvasController canvas = MonoSingleton<GuideCanvasController>.GetInstance();
        // Once the index passes the end, the alert is hidden, the panel leaves the whitelist and
        // CLOSE_GUIDE_WORD is sent. An empty list ends on the first call.
        if (mWordIndex >= mWords.Count)
        {
            canvas.HideAlertIf(false);
            EventTriggerManager.WhiteList.Remove(canvas.ImagedMessagePanel);
            Messenger.Broadcast("CLOSE_GUIDE_WORD");
            if (mCurStep.Group == GuideGroupEnum.FirstFight && mCurStep.Step == 1000)
            {
                UserGuideWhiteList.IfCanTouchLand = true;   //说完后可以放英雄
            }
            else if (GuideGroupIsCompleted(mCurStep.Group))
            {
                // The step is cleared only for a completed group. For any other group the step
                // stays for the next guide action.
                mCurStep.Clean();   //已完成引导组的最后一句说完，离开引导
            }
            return;
        }
        // Each line's text is shown with its voice clip.
        canvas.ShowAlert(mWords[mWordIndex].Words);
        MonoSingleton<AudioPlayer>.GetInstance().PlayGuideAudio(mWords[mWordIndex].Voice);
    }

    private void OnGuideWordClick(GameObject go, PointerEventData eventData)
    {
        // Each click on the panel moves to the next line.
        mWordIndex++;
        ShowCurWord();
    }
}
