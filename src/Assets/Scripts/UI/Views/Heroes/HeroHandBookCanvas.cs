/*
 * A handbook panel that lists heroes one grade tab at a time. Opening it runs RefreshItems, which
 * counts claimable rewards per grade, lights the tab red points and picks a default grade.
 * InitCanvas then clears the grid and spawns list items through a coroutine. Item clicks arrive as
 * CLICK_HAND_BOOK_ITEM broadcasts. A claimable hero sends a reward request and locks the screen
 * until reply 20209 unlocks it; any other hero opens hero details at maximum level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Common.Base;
using Common.Utils;

using NetProto;

public class HeroHandBookCanvas : UIPanel
{
    /// <summary>
    /// 五个标签Btn
    /// </summary>
    public Button[] Btns;

    /// <summary>
    /// 红点
    /// </summary>
    public GameObject[] RedPonits;

    /// <summary>
    /// 红点数字
    /// </summary>
    public Text[] RedPointNums;

    public Button CloseBtn;

    //ScrollView 的Grid对象
    public GameObject Container;

    /// <summary>
    /// This is the grade currently listed, and it also indexes Btns. 6 is the fallback when no
    /// grade has a claimable reward, and it is restored on close.
    /// </summary>
    private int mCurShowGrade = 6;

    /// <summary>
    /// The hero whose diamond request is pending; it is set in OnItemClick and marked state 2 by
    /// the reply.
    /// </summary>
    private HandBookHeroData tBookHeroData;

    //将当前显示的武将放到这个list，单向传送给 详细Panel
    private List<int> tShowList = new List<int>();

    void Start()
    {
    }

    void Update()
    {
    }

    protected override void OnOpenPanel()
    {
        // RefreshItems runs first because it sets the grade that InitCanvas shows and the tab
        // marked selected.
        RefreshItems();
        InitCanvas(mCurShowGrade);
        Btns[mCurShowGrade].GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    protected override void OnClosePanel()
    {
        mCurShowGrade = 6;
        CleanGrid();
    }

    protected override void AddEventHandlers()
    {
        Messenger.AddListener<HandBookHeroData>("CLICK_HAND_BOOK_ITEM", OnItemClick);
        // 21801 and 20209 are reply ids; the diamond request itself is sent as 10209.
        NetMsgQueue.AddHandler(21801, OnQuestReward);
        NetMsgQueue.AddHandler(20209, OnHandBookRewardResponse);
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
        for (int i = 0; i < Btns.Length; i++)
        {
            EventTriggerManager.SetClickHandler(Btns[i].gameObject, OnBtnsClick);
        }
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<HandBookHeroData>("CLICK_HAND_BOOK_ITEM", OnItemClick);
        NetMsgQueue.RemoveHandler(21801, OnQuestReward);
        NetMsgQueue.RemoveHandler(20209, OnHandBookRewardResponse);
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        for (int i = 0; i < Btns.Length; i++)
        {
            EventTriggerManager.SetClickHandler(Btns[i].gameObject, null);
        }
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        RemoveEventHandlers();
    }

    void OnBtnsClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The tab's grade is the last character of its GameObject name, e.g. Btn3 gives 3; a
        // non-digit last character makes int.Parse throw.
        InitCanvas(int.Parse(go.name[go.name.Length - 1].ToString()));
    }

    void RefreshItems()
    {
        Dictionary<int, HandBookHeroData> dictionary = ArmyHeroManager.GetInstance().GetHandBookHeroDatas();
        Dictionary<int, HandBookHeroData>.Enumerator enumerator = dictionary.GetEnumerator();
        Dictionary<int, int> grades = new Dictionary<int, int>();
        // Every grade seen gets a key, counting only state 1 entries, so a grade with nothing to
        // claim maps to 0.
        while (enumerator.MoveNext())
        {
            int grade = TableDataManager.GetInstance().heroesTable.GetInt(enumerator.Current.Value.HeroID, "grade");
            if (grades.ContainsKey(grade))
            {
                KeyValuePair<int,HandBookHeroData> cur = enumerator.Current;
                //奖励状态为 1  是可领取	
                if (cur.Value.state == 1)
                {
                    grades[grade] = grades[grade] + 1;
                }
            }
            else
            {
                if (enumerator.Current.Value.state == 1)
                {
                    grades.Add(grade, 1);
                }
                else
                {
                    grades.Add(grade, 0);
                }
            }
        }

        int maxQuality = 6;
        // Indexes ascend, so maxQuality ends at the highest grade with claims: counts {2: 1, 4: 3}
        // light tabs 2 and 4 and select 4. RedPointNums must be at least as long as RedPonits.
        for (int i = 0; i < RedPonits.Length; i++)
        {
            int count;
            if (grades.TryGetValue(i, out count) && count > 0)
            {
                RedPonits[i].gameObject.SetActive(true);
                RedPointNums[i].text = count.ToString();
                maxQuality = i;
            }
            else
            {
                RedPonits[i].gameObject.SetActive(false);
            }
        }
        mCurShowGrade = maxQuality;
    }

    /// <param name="pShowQuality"></param>
    void InitCanvas(int pShowQuality = 6)
    {
        mCurShowGrade = pShowQuality;
        GameObject heroItem = Util.LoadResource<GameObject>("Prefab/Control/HandBookHeroListItem");
        // The previous generator is stopped first so it cannot add items or ids to the newly
        // cleared grid and list. Clearing tShowList also empties the list already handed to
        // HeroInformationTopPanel, because it is the same object.
        StopAllCoroutines();
        CleanGrid();
        tShowList.Clear();
        StartCoroutine(IEGenerateItems(mCurShowGrade, heroItem));
    }

    System.Collections.IEnumerator IEGenerateItems(int pGrade, GameObject heroItem)
    {   
        // The query runs when the foreach starts; OrderBy buffers the whole dictionary at that
        // point.
        var dicSort01 = from objDic in ArmyHeroManager.GetInstance().GetHandBookHeroDatas() orderby TableDataManager.GetInstance().heroesTable.GetInt(objDic.Value.HeroID, "source") select objDic;
        // For positive ids, (-HeroID) % 10000 / 100 equals -(HeroID % 10000 / 100), e.g. 1230501
        // gives -5, so the largest such value comes first. OrderBy is stable, so ties keep
        // ascending source order.
        var dicSort = from objDic in dicSort01 orderby -objDic.Value.HeroID % 10000 / 100 select objDic;

        foreach (var item in dicSort)
        {
            int recruitType = TableDataManager.GetInstance().heroesTable.GetInt(item.Value.HeroID, "grade");
            // Only heroes whose grade column equals the tab are listed. Each listed hero yields a
            // frame, while skipped heroes do not wait.
            if(recruitType == pGrade)
            {
                GameObject bookHeroListItem = GameObject.Instantiate(heroItem) as GameObject;
                bookHeroListItem.transform.SetParent(Container.transform);
                bookHeroListItem.transform.localScale = Vector3.one;
                bookHeroListItem.transform.localRotation = Quaternion.identity;
                bookHeroListItem.transform.localPosition = Vector3.zero;
                HandBookHeroListItem tempComponent = bookHeroListItem.GetComponent<HandBookHeroListItem>();
                tempComponent.Init(item.Value);

                tShowList.Add(item.Value.HeroID);
                yield return new WaitForSeconds(0);
            }
        }

        
        yield break;
    }

    void OnItemClick(HandBookHeroData data)
    {
        if (data == null)
        {
            return;
        }

        tBookHeroData = data;
        // Input stays locked until OnHandBookRewardResponse unlocks it.
        if (data.state == 1)
        {
            //请求服务器领取钻石
            msg_c2g_heroes_get_man_award proto = new msg_c2g_heroes_get_man_award();
            proto.guid = PlayerManager.GetInstance().Guid;
            proto.heroid = (uint)data.HeroID;
            NetController.Send<msg_c2g_heroes_get_man_award>(10209, proto);

            LockCanvasManager.GetInstance().LockScreen();
        }
        else
        {
            //进到详细界面
            int maxHeroID = data.HeroID + TableDataManager.GetInstance().heroesTable.GetInt(data.HeroID, "maxlv") - 1;

            ArmyHeroData ahd = new ArmyHeroData();
            ahd.InitById(0, maxHeroID);
            ahd.talentCurrentLv = ahd.GetUpSkillLimit();                //满天赋点

            MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(PanelName.Hero).GetComponent<HerosListBasePanel>().mFrontPanel=1;

            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Hero);

            Messenger.Broadcast<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_HAND_BOOK", ahd);
            // GameObject.Find only finds active objects, so this runs after OpenPanel.
            GameObject.Find("HeroInformationTopPanel").GetComponent<HeroInformationTopPanel>().mShowList = tShowList;
        }
    }

    /// <summary>
    /// 给钻石的回复
    /// </summary>
    /// <param name="pk"></param>
    void OnHandBookRewardResponse(System.Object sender, System.EventArgs pk)
    {
        // Unlocking comes before the result check so a failed claim does not leave input blocked.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_heroes_get_man_award proto = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_heroes_get_man_award>();
        if (proto.result == msg_g2c_heroes_get_man_award.status.success)
        {
            PlayerManager.GetInstance().SetMoney(proto.money, FirebaseAnalytics.Param.achievement_task_get, 0);
            tBookHeroData.state = 2;
            Queue<GetObj> awardList = UIHellper.GetDataQueue(new object[] { proto.award });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(awardList);
        }
        // List items re-run Init on this message, and RefreshItems recounts the tab red points.
        Messenger.Broadcast("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN");
        RefreshItems();
    }

    /// <summary>
    /// 领取成就奖励
    /// </summary>
    void OnQuestReward(System.Object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_quest_reward proto = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_quest_reward>();
        int group = -1;
        if (proto.result == msg_g2c_quest_reward.status.success)
        {
            PlayerManager.GetInstance().SetMoney(proto.money, FirebaseAnalytics.Param.achievement_task_get, 0);
            // The finished achievement is replaced by proto.next when the server sends one.
            ArmyHeroManager.GetInstance().RemoveHeroAchievement((int)proto.data_id);
            if (proto.next != null)
            {
                TaskData task2 = new TaskData((int)proto.next.data_id);
                task2.State = (TaskState)(int)proto.next.state;
                task2.CurStep = proto.next.curr_step;
                task2.TotalStep = (uint)proto.next.total_step;
                ArmyHeroManager.GetInstance().AddHeroAchievement(task2);
                group = task2.Group;
            }

            Queue<GetObj> tTempQueue = UIHellper.GetDataQueue(new object[] { proto.reward_res, proto.reward_hero, proto.reward_item, proto.reward_trap_totem, proto.reward_treasure });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(tTempQueue);
        }

        Messenger.Broadcast("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN");
    }

    void CleanGrid()
    {
        // Only children carrying HandBookHeroListItem are destroyed; Destroy completes at the end
        // of the frame.
        HandBookHeroListItem[] itemTemps = Container.GetComponentsInChildren<HandBookHeroListItem>();
        for (int i = 0; i < itemTemps.Length; i++)
        {
            GameObject.Destroy(itemTemps[i].gameObject);
        }
    }
}
