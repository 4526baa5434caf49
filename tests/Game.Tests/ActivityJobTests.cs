/*
 * Tests that drive the activity features in two ways. The screen tests start TestTown, click
 * through object paths, wait some frames and then check both the text the screens show and the
 * server's TestTown.World. The server tests build Handlers on a World read from world.json, send
 * requests through TestTown.Ask with a message number, and check the replies and the world's
 * fields. Shared helpers open King's Defence, kill a wave's attackers, and deal bounty hunt
 * stages, so several tests share one setup. The xUnit "Game" collection keeps these tests from
 * running in parallel with the others in that collection.
 */
using System;
using System.IO;
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The activity area's jobs, each run the way the game runs it from the town (TestTown): the town opens the job's screen,
// the player clicks, the screen shows.
[Collection("Game")]
public class ActivityJobTests
{
    /// <summary>
    /// Gives the test the world it loads, so the test can change fields such as sign dates,
    /// attempts or money between requests. Those changes are what select the branch each later Ask
    /// checks.
    /// </summary>
    static Handlers Server(out World w)
    {
        w = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        return new Handlers(w, "127.0.0.1", 0);
    }

    /// <summary>
    /// This Click does not check for a missing object and waits no frames, so callers add Wait
    /// before reading results. Shown dereferences the found object directly, so a missing path
    /// fails the test with an exception instead of returning null.
    /// </summary>
    static void Click(string path) => PlayerInput.Click(Game.Find(path));
    static string Shown(string path) => Game.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Thirty frames by default, the usual settle time after a click that goes to the server.
    /// </summary>
    static void Wait(int frames = 30) => Game.Frames(frames);
    /// <summary>
    /// The client's gold. Tests take it before acting and compare it after, so the world file's
    /// starting amount never matters.
    /// </summary>
    static int Gold() => PlayerManager.GetInstance().GetMoney(SourceType.Gold);

    [Fact]
    public void SignInTakesTodaysCalendarRewardOnceAndTheSevenDaySignItsFirstDayOnly()
    {
        TestTown.Start("activity-tests");
        int gold = Gold();
        // This builds the calendar item for the current month's first day. For example, in March
        // it is 10000 + 300 + 1 = 10301, giving "SignInItem10301".
        string today = "SignInCanvas/ListContainer/SignInItem" + (10000 + DateTime.UtcNow.Month * 100 + 1);
        Click("MainCanvas/SignButton");
        Wait();
        Click(today);
        Wait();
        Assert.Equal("1", Shown("SignInCanvas/TextHaveSignDays"));
        Assert.True(Game.Find(today + "/ImageHaveSignFront").activeSelf);
        Assert.Equal(gold + 100, Gold());
        // Swapping the last character gives the second day's item ("SignInItem10302"). This relies
        // on the name ending in 1.
        Click(today.Substring(0, today.Length - 1) + "2");   // tomorrow's day: only its tip, no sign-in
        Wait(5);
        Assert.Equal(1u, TestTown.World.sign_day);
        // The panel is closed through UIMain rather than by a click, so the seven-day screen opens
        // on a clean canvas.
        UIMain.GetInstance().GetUiPanel(PanelName.Signin).ClosePanel();

        Click("MainCanvas/NewSignButton");
        Wait();
        Click("NewSignCanvas/gridTf/newSignItem(Clone)[0]/btnGet");
        Wait();
        Click("NewSignCanvas/gridTf/newSignItem(Clone)[1]/btnGet");   // day 2 is not reached
        Wait();
        Assert.False(Game.Find("NewSignCanvas/gridTf/newSignItem(Clone)[0]/btnGet").activeSelf);
        Assert.True(Game.Find("NewSignCanvas/gridTf/newSignItem(Clone)[1]/btnGet").activeSelf);
        Assert.Equal(1u, PlayerManager.GetInstance().NewSignDayCurDay);
        // The +200 is the calendar's 100 checked above plus another 100 from the seven-day first
        // day. The second day's claim added nothing.
        Assert.Equal(gold + 200, Gold());
    }

    [Fact]
    public void SignInTwiceADayIsRefusedAndANewMonthStartsAgain()
    {
        Handlers h = Server(out World w);
        // The first sign-in of the day succeeds. The repeat is refused with has_sighed and still
        // reports day 1.
        Assert.Equal(msg_g2c_sign_result.status.succeed, TestTown.Ask<msg_g2c_sign_result>(h, 11601, new msg_c2g_sign_result()).result);
        msg_g2c_sign_result again = TestTown.Ask<msg_g2c_sign_result>(h, 11601, new msg_c2g_sign_result());
        Assert.Equal(msg_g2c_sign_result.status.has_sighed, again.result);
        Assert.Equal(1u, again.sign_day);
        // Setting an old sign date makes the load report 0 signed days, so a new month counts from
        // the start again.
        w.sign_date = "2000-01-31";
        Assert.Equal(0u, TestTown.Ask<msg_g2c_sign_load>(h, 11600, new msg_c2g_sign_load()).sign_day);
        Assert.Equal(1u, TestTown.Ask<msg_g2c_new_signin_award>(h, 11430, new msg_c2g_new_signin_award()).sign_day);
        // The seven-day award is asked twice: the first reply's sign_day and the second reply's
        // result are both 1.
        Assert.Equal(1u, TestTown.Ask<msg_g2c_new_signin_award>(h, 11430, new msg_c2g_new_signin_award()).result);
    }

    [Fact]
    public void QuestRewardsAddGoldAndLivenessThenTheFirstLivenessBoxOpensAndTheSecondStaysShut()
    {
        TestTown.Start("activity-tests");
        int gold = Gold();
        Click("MainCanvas/TaskButton");
        Wait();
        // The first task is claimed on the first tab. BtnTask then switches the list, and the
        // first item there is claimed too.
        Click("TasksCanvas/tableViewControl/tableView/TasksCanvasItem(Clone)/goBtn");
        Wait(60);
        Click("TasksCanvas/BtnTask");
        Wait();
        Click("TasksCanvas/tableViewControl/tableView/TasksCanvasItem(Clone)/goBtn");
        Wait(60);
        // Box_1 is clicked before Box_0. Only box 1 ends up in quest_boxes, so the click on the
        // second box is not granted at this liveness.
        Click("TasksCanvas/tasksLiveness/Box_1");
        Wait(10);
        Click("TasksCanvas/tasksLiveness/Box_0");
        Wait(60);
        Assert.Equal("60", Shown("TasksCanvas/tasksLiveness/txtLiveness"));
        Assert.Equal(gold + 200, Gold());
        // The first box's icon sprite changes once it has been opened.
        Assert.Equal("goods_activitybox02", Game.Find("TasksCanvas/tasksLiveness/Box_0/imgIcon").GetComponent<Common.Tools.AtlasImage>().spriteName);
        Assert.Equal(new uint[] { 1 }, TestTown.World.quest_boxes);
    }

    // The HUD's task (TaskShortcut) shows the main line's (group 1001: Upgrade the Castle, done); a tap claims it (11801)
    // and, with no post task, the HUD's task goes.
    [Fact]
    public void HudTaskShowsTheMainLinesDoneTaskAndClaimsIt()
    {
        TestTown.Start("activity-tests");
        int gold = Gold();
        Assert.Equal("Upgrade the Castle to Lv.2.", Shown("MainCanvas/TaskShortcut/txtDesc"));
        Assert.Equal("Task done: tap to claim your reward.", Shown("MainCanvas/TaskShortcut/txtTips"));
        Assert.Equal("image_duihao01", Game.Find("MainCanvas/TaskShortcut/imgMark").GetComponent<Common.Tools.AtlasImage>().spriteName);
        Click("MainCanvas/TaskShortcut");
        Wait();
        // After the HUD tap, the server holds quest 1 in state 3.
        Assert.Equal(3u, TestTown.World.quests.Single(q => q.data_id == 1).state);
        Assert.Equal(gold + 100, Gold());
        Assert.False(Game.Find("MainCanvas/TaskShortcut").activeSelf);
    }

    [Fact]
    public void QuestRewardNeedsADoneQuestOnceAndItsPostQuestFollows()
    {
        Handlers h = Server(out World w);
        // Quest 1 is set back to state 1, so its reward request fails. Box 1 also fails, because
        // no liveness has been earned yet.
        w.quests[0].state = 1;
        Assert.Equal(msg_g2c_quest_reward.status.fail, TestTown.Ask<msg_g2c_quest_reward>(h, 11801, new msg_c2g_quest_reward { data_id = 1 }).result);
        Assert.Equal(msg_g2c_quest_reward_act.status.fail, TestTown.Ask<msg_g2c_quest_reward_act>(h, 11802, new msg_c2g_quest_reward_act { act_id = 1 }).result);
        // Claiming quest 2 gives no next quest. Claiming it again is refused as already taken.
        Assert.Null(TestTown.Ask<msg_g2c_quest_reward>(h, 11801, new msg_c2g_quest_reward { data_id = 2 }).next);
        Assert.Equal(msg_g2c_quest_reward.status.err_getted, TestTown.Ask<msg_g2c_quest_reward>(h, 11801, new msg_c2g_quest_reward { data_id = 2 }).result);
        // The 60 liveness from quest 2 is what lets box 1 succeed next, while box 2 still fails.
        Assert.Equal(60u, w.player.money[(int)SourceType.LIVENESS]);
        Assert.Equal(msg_g2c_quest_reward_act.status.success, TestTown.Ask<msg_g2c_quest_reward_act>(h, 11802, new msg_c2g_quest_reward_act { act_id = 1 }).result);
        Assert.Equal(msg_g2c_quest_reward_act.status.fail, TestTown.Ask<msg_g2c_quest_reward_act>(h, 11802, new msg_c2g_quest_reward_act { act_id = 2 }).result);
    }

    [Fact]
    public void SevenDaysGivesTheFirstDaysGoalAndTheHalfwayBoxWhileDayTwoStaysLocked()
    {
        TestTown.Start("activity-tests");
        int gold = Gold();
        Click("MainCanvas/SevenDaysButton");
        Wait();
        // The completion text reads 50% before anything is claimed, which is why the halfway box
        // can be taken later in this test.
        Assert.Equal("Completion: 50%", Shown("SevenDaysCanvas/CompletionDegreeText"));
        Click("SevenDaysCanvas/mGrid/SevenDaysItem(Clone)/mGrtBtn");
        Wait(40);
        // The day-2 tab is picked and its get button pressed. The gold check at the end shows it
        // added nothing.
        Click("SevenDaysCanvas/mDayGrid/SevenDaysTab(Clone)[1]");
        Wait(5);
        Click("SevenDaysCanvas/mGetBtn");
        Wait(10);
        Click("SevenDaysCanvas/mCompletionDegreePanel/mGrid/CompletionDegreeItem(Clone)/mGrtBtn");
        Wait(40);
        Assert.Equal("Day 1 goal", Shown("SevenDaysCanvas/mGrid/SevenDaysItem(Clone)/mName"));
        Assert.Equal("Claimed", Shown("SevenDaysCanvas/mGrid/SevenDaysItem(Clone)/mGetLabel"));
        // Each completion item shows its claimed label if it is active, otherwise its other text.
        // This gives the first box as claimed and the second as not reached.
        Assert.Equal(new[] { "Claimed", "Not reached" }, Game.Find("SevenDaysCanvas/mCompletionDegreePanel/mGrid").GetComponentsInChildren<CompletionDegreeItem>()
            .Select(i => i.mGetLabel.gameObject.activeSelf ? i.mGetLabel.text : i.mGetText.text));
        Assert.Equal(gold + 200, Gold());
    }

    [Fact]
    public void SevenDayGoalsOpenDayByDayAndBoxesNeedTheirShareOfGoalsReached()
    {
        Handlers h = Server(out World w);
        // Before any change, goal 2 and box 2 are both refused.
        Assert.Equal(msg_g2c_new_task_reward.status.fail, TestTown.Ask<msg_g2c_new_task_reward>(h, 11811, new msg_c2g_new_task_reward { data_id = 2 }).result);
        Assert.Equal(msg_g2c_new_task_reward_act.status.fail, TestTown.Ask<msg_g2c_new_task_reward_act>(h, 11812, new msg_c2g_new_task_reward_act { act_id = 2 }).result);
        // Goal 2 is marked state 2 and the seven-day start is moved back 86400 s, one day. The
        // load then reports day 2 with 2 goals done.
        w.new_tasks[1].state = 2;
        w.new_task_start -= 86400;
        msg_g2c_new_task_load load = TestTown.Ask<msg_g2c_new_task_load>(h, 11810, new msg_c2g_new_task_load());
        Assert.Equal((2u, 2u), (load.now_day_num, load.done_n));
        Assert.Equal(msg_g2c_new_task_reward.status.success, TestTown.Ask<msg_g2c_new_task_reward>(h, 11811, new msg_c2g_new_task_reward { data_id = 2 }).result);
        Assert.Equal(msg_g2c_new_task_reward_act.status.success, TestTown.Ask<msg_g2c_new_task_reward_act>(h, 11812, new msg_c2g_new_task_reward_act { act_id = 2 }).result);
        // The box granted just before is refused with err_getted on a second claim.
        Assert.Equal(msg_g2c_new_task_reward_act.status.err_getted, TestTown.Ask<msg_g2c_new_task_reward_act>(h, 11812, new msg_c2g_new_task_reward_act { act_id = 2 }).result);
    }

    [Fact]
    public void TheSevenDragonShardsBuyTheCaptainBeforeTheDeadlineOnlyOnce()
    {
        // The event is set to have begun an hour ago. With the left-time text starting at 22:59:,
        // the deadline is 24 h after the start: 24 h − 1 h = 23 h, a few seconds gone.
        TestTown.Start("activity-tests", w => w.dragon_began = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600);
        Click("MainCanvas/SaveDragonButton");
        Wait(10);
        Assert.Equal("7/7", Shown("SaveDragonCanvas/TextProgressValue"));
        Assert.StartsWith("22:59:", Shown("SaveDragonCanvas/TextLeftTime"));
        Assert.False(CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(201).ifHave);
        Click("SaveDragonCanvas/ButtonGet");
        Wait(20);
        // The second click after the captain is given must send nothing. The checks below see
        // status 1, captain 201 owned and shard 100501 gone.
        Click("SaveDragonCanvas/ButtonGet");   // taken: nothing more is asked
        Wait(20);
        Assert.Equal(1, PlayerManager.GetInstance().SaveDragonStatus);
        Assert.True(CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(201).ifHave);
        Assert.Equal(0, ItemManager.GetInstance().GetSpecialItemNumber(100501));
        Assert.True(TestTown.World.dragon_taken);
    }

    [Fact]
    public void TheDragonNeedsEveryShardAndIsGivenOnce()
    {
        Handlers h = Server(out World w);
        // Without shard 100507 the request is refused.
        w.bag.RemoveAll(i => i.itemid == 100507);
        Assert.Equal(msg_result_type.REFUSED, TestTown.Ask<msg_g2c_get_deadline_reward>(h, 10011, new msg_c2g_get_deadline_reward()).result);
        w.bag.Add(new msg_item { itemid = 100507, count = 1 });
        // With all seven shards back, the grant removes seven items.
        Assert.Equal(7, TestTown.Ask<msg_g2c_get_deadline_reward>(h, 10011, new msg_c2g_get_deadline_reward()).del_item.Count);
        // Range(1, 7) adds shards 100501..100507 again. A second grant is still refused, because
        // the dragon was already given.
        w.bag.AddRange(Enumerable.Range(1, 7).Select(i => new msg_item { itemid = 100500 + i, count = 1 }));
        Assert.Equal(msg_result_type.REFUSED, TestTown.Ask<msg_g2c_get_deadline_reward>(h, 10011, new msg_c2g_get_deadline_reward()).result);
    }

    [Fact]
    public void TheOnlineChestOpensAfterItsTimeAndTheNextCountsDownFromThen()
    {
        TestTown.Start("activity-tests");
        int gold = Gold();
        // ol_since is in milliseconds: now − 300000 ms puts the player five minutes online, so the
        // first chest is ready.
        TestTown.World.ol_since = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 300000;   // five minutes online
        Click("MainCanvas/PromotionButton");
        Wait(40);
        Click("PromotionCanvas/tabsTogGrid/panel_100/tog");
        Wait();
        Click("PromotionCanvas/viewTrans/PromotionView_9(Clone)/mBoxImg");
        Wait(40);
        Click("PromotionCanvas/viewTrans/PromotionView_9(Clone)/mBoxImg");   // the next chest is not ready
        Wait(20);
        // The countdown reads 00:09: right after the claim, and both the client and the server
        // have moved on to chest 2.
        Assert.StartsWith("00:09:", Shown("PromotionCanvas/viewTrans/PromotionView_9(Clone)/mBoxTime"));
        Assert.Equal(2, OnLineRewardManager.GetInstance().mRewardID);
        Assert.Equal(2, TestTown.World.ol_reward_id);
        Assert.Equal(gold + 100, Gold());
    }

    [Fact]
    public void TheOnlineChestIsRefusedBeforeItsTimeAndAfterTheLastOne()
    {
        Handlers h = Server(out World w);
        // Ten seconds online is too little for the first chest: tm_unenough.
        w.ol_since = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 10000;
        Assert.Equal(msg_g2c_olreward_reward.status.tm_unenough, TestTown.Ask<msg_g2c_olreward_reward>(h, 11428, new msg_c2g_olreward_reward()).result);
        // Ten more minutes (600000 ms) online and chest 2 current: that chest is granted with
        // reward_id 0 in the reply, and a further ask gets no_award.
        w.ol_since -= 600000;
        w.ol_reward_id = 2;
        Assert.Equal(0, TestTown.Ask<msg_g2c_olreward_reward>(h, 11428, new msg_c2g_olreward_reward()).reward_id);
        Assert.Equal(msg_g2c_olreward_reward.status.no_award, TestTown.Ask<msg_g2c_olreward_reward>(h, 11428, new msg_c2g_olreward_reward()).result);
    }

    [Fact]
    public void PromotionsCountDownTheLimitedShopSellItsGoodsForDiamondsAndSendTheMonthlyCardToTheUnpaidRecharge()
    {
        uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The shop ends 7230 s from now, which is 2 h 0 m 30 s and shows as "2h 0m". The event
        // ends 60 days plus the same 7230 s later, which shows as "60d 2h".
        TestTown.Start("activity-tests", w => { w.limit_shop_tm[1] = now + 7230; w.acts[1].end_tm = now + 60 * 86400 + 7230; });
        Click("MainCanvas/PromotionButton");
        Wait(40);
        Assert.Equal(new[] { "Events", "Recharge Rebate", "Online Chest", "Limited Shop" }, Game.Find("PromotionCanvas/tabsTogGrid").GetComponentsInChildren<PromontionTabTog>()
            .Select(t => t.transform.Find("txtName").GetComponent<Text>().text));
        Click("PromotionCanvas/tabsTogGrid/panel_3/tog");
        Wait(40);
        Assert.Equal("Ends in 60d 2h", Shown("PromotionCanvas/viewTrans/PromotionView_2(Clone)/mResidualTime"));   // its close time in s, the server's clock in ms
        Click("PromotionCanvas/tabsTogGrid/panel_300/tog");
        Wait(40);
        const string shop = "PromotionCanvas/viewTrans/PromotionView_6(Clone)/";
        Assert.Equal("Ends in: 2h 0m", Shown(shop + "mText"));
        int books = (int)TestTown.World.bag.Single(i => i.itemid == 100201).count, diamonds = PlayerManager.GetInstance().GetMoney(SourceType.Diamond);
        // Each tuple is (goods index, amount). At 2 the add button is pressed once, at 1 nothing
        // is pressed, and at 0 the delete button is pressed before buying.
        foreach (var (goods, count) in new[] { (0, 2), (1, 1), (0, 0) })   // the last: none, which the server refuses
        {
            Click(shop + "mGrid/XSGMItem(Clone)[" + goods + "]/mOkBtn");
            Wait(5);
            if (count != 1) Click(shop + (count == 2 ? "mBuyPanel/mAddBtn" : "mBuyPanel/mDelBtn"));
            Click(shop + "mBuyPanel/mBuyBtn");
            Wait(40);
            // After each buy, the granted-items panel is tapped away so the next item's button is
            // reachable.
            Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel");
            Wait(5);
        }
        Assert.Equal(new[] { "Left: 1", "Left: 0" }, Game.Find(shop + "mGrid").GetComponentsInChildren<XSGMItem>().Select(i => i.mNum.text));
        // Diamonds fall by 40 for the two of goods 0 and by 30 for the one of goods 1. The
        // zero-amount buy costs nothing.
        Assert.Equal(diamonds - 40 - 30, PlayerManager.GetInstance().GetMoney(SourceType.Diamond));
        Assert.Equal(books + 2, (int)TestTown.World.bag.Single(i => i.itemid == 100201).count);   // (the game's count may also take a shop left open before a log-out: its handler stays)
        Click("PromotionCanvas/tabsTogGrid/panel_1/tog");
        Wait(40);
        Click("PromotionCanvas/viewTrans/PromotionView_1(Clone)/goGet");
        Wait(20);
        // The third recharge item is ordered. The world keeps one open order with no card days,
        // and the client shows none.
        Click("RechargeCanvas(Clone)/mGridTf/RechargeCanvasItem(Clone)[2]/btnRecharge");   // the monthly card: ordered, the store leaves it unpaid
        Wait(60);
        Assert.Equal((1, 0u, 0u), (TestTown.World.open_orders.Count, TestTown.World.mon_card_days, PlayerManager.GetInstance().RemainMonCardDay));
    }

    [Fact]
    public void AnEventTaskAwardNeedsItsConditionReachedInsideTheEventsTimeAndIsGivenOnce()
    {
        Handlers h = Server(out World w);
        // Task 1002 is not reached yet, so its award request returns result 1.
        Assert.Equal((AWARD_RESULT)1, TestTown.Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1002 }).result);
        msg_g2c_act_get_award got = TestTown.Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1001 });
        // Task 1001 gives AWARD_OK, with the player's gold after the award at 20500. Asking for it
        // again returns 1.
        Assert.Equal((AWARD_RESULT.AWARD_OK, 20500u), (got.result, got.money[(int)SourceType.Gold]));
        Assert.Equal((AWARD_RESULT)1, TestTown.Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1001 }).result);
        // Task 1002 is now marked reached with the event's progress at 5, but the event's end time
        // is one second ago. The award is still refused.
        w.act_tasks[1].state = 2;
        w.acts[0].process = 5;
        w.acts[0].end_tm = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1;
        Assert.Equal((AWARD_RESULT)1, TestTown.Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1002 }).result);
        // After the first entry, the load's open task list holds only 100.
        Assert.Equal(new[] { 100u }, TestTown.Ask<msg_g2c_act_load_base>(h, 12600, new msg_c2g_act_load_base { act_type = 100 }).open_task_act.Skip(1));
    }

    [Fact]
    public void TheActivityHubListsItsThreeModesWithTheServersAdventureAttemptsAndKeepsThemShutBelowTheirLevel()
    {
        TestTown.Start("activity-tests");
        Click("MainCanvas/ActivityButton");
        Wait();
        ActivityCanvasItem[] items = Game.Find("ActivityCanvas/trans").GetComponentsInChildren<ActivityCanvasItem>();
        Assert.Equal(3, items.Length);
        Assert.StartsWith("Adventure:", items[2].txtItemDesc.text);
        // The adventure item shows the server's 3 attempts inside its colour tag.
        Assert.Contains(">3</color>", items[2].txtCanRest.text);
        // At the world's castle level, the adventure item stays locked and its view does not open.
        PlayerInput.Click(items[2].gameObject);   // the castle is below level 5
        Wait(5);
        Assert.False(Game.Find("ActivityCanvas/adventureView").activeSelf);
        Assert.True(items[2].goLock.activeSelf);
    }

    [Fact]
    public void TheHubsDefenceShowsTheServersAttemptsAndEachDifficultysWavesAndKeepsTheOneAboveTheCastleShut()
    {
        // The castle building 10101 is turned into 10103, which the file's comments treat as
        // castle Lv.3. The world is also given 2 attempts.
        TestTown.Start("activity-tests", w => { w.buildings.First(b => b.data_id == 10101).data_id = 10103; w.king_remain_times = 2; });
        Click("MainCanvas/ActivityButton");
        Wait();
        PlayerInput.Click(Game.Find("ActivityCanvas/trans").GetComponentsInChildren<ActivityCanvasItem>()[1].gameObject);
        Wait(10);
        const string view = "ActivityCanvas/kingdefenceView/";
        // The first difficulty is selected by default: the times text carries the world's 2 and
        // the wave text carries 1.
        Assert.Equal(("剩余防守次数：2", "进攻波数：1波"), (Shown(view + "txtTimes"), Shown(view + "txtWave")));
        Click(view + "tfGrid/KingdefenceViewItem(Clone)[1]/tog");
        Assert.Equal(("Wave 2", "进攻波数：2波", "进行防守"), (Shown(view + "txtInfoTitel"), Shown(view + "txtWave"), Shown(view + "txtGuard")));
        Click(view + "tfGrid/KingdefenceViewItem(Clone)[2]/tog");   // needs castle level 4
        // The third difficulty shows its 3 waves and the castle-level-4 text in place of the guard
        // label, and its guard button cannot be pressed.
        Assert.Equal(("进攻波数：3波", "主基地达到4级开启"), (Shown(view + "txtWave"), Shown(view + "txtGuard")));
        Assert.False(Game.Find(view + "btnGuard").GetComponent<Button>().interactable);
        Click(view + "goHelp");
        Assert.Equal("King's Defense help: defend every wave to win its reward.", Shown("ActivityCanvas/activityHelpView/txt"));
    }

    [Fact]
    public void TheHubsGuardTakesAnAttemptAndTheSquadToTheKingsDefenseBoardOfTheWavePicked()
    {
        TestTown.Start("activity-tests", w => { w.buildings.First(b => b.data_id == 10101).data_id = 10103; w.king_remain_times = 1; });
        Click("MainCanvas/ActivityButton");
        Wait();
        PlayerInput.Click(Game.Find("ActivityCanvas/trans").GetComponentsInChildren<ActivityCanvasItem>()[1].gameObject);
        Wait(10);
        const string view = "ActivityCanvas/kingdefenceView/";
        Click(view + "tfGrid/KingdefenceViewItem(Clone)[2]/tog");   // wave 3 needs castle level 4: its guard does nothing
        Click(view + "btnGuard");
        Wait(5);
        // An empty attack name shows the squad canvas was never filled, so the guard on a locked
        // difficulty stopped before calling it.
        Assert.Equal("", Shown("SquadBridge/SquadCanvas/ShowNowSettingPnl/TextAttackName"));   // the squad was not called
        Click(view + "tfGrid/KingdefenceViewItem(Clone)[1]/tog");
        Click(view + "btnGuard");
        Wait(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Game.Find("UIFight/ActivityKingDefenseUI/mStarDefBtn") is GameObject b && b.activeInHierarchy, 400));
        // The second difficulty's guard enters King's Defence with fight id 2, and the world's
        // single attempt is spent.
        Assert.Equal((EnterMapModle.ACTIVITY_KING_DEFENSE, 2), (MapDataManager.GetInstance().GetEnterMapModle(), MapDataManager.GetInstance().GetDefenseFightID()));
        Assert.Equal(0u, TestTown.World.king_remain_times);
        const string ui = "UIFight/ActivityKingDefenseUI/";
        Assert.Equal("Wave 1/15", Shown(ui + "ActivityKingDefenseAttackLevel"));
        Wait(5);
        Click(ui + "mBattleSettingsBtn");   // the battle settings: the squad's commander and treasures, confirmed
        Wait(10);
        // Inside the fight, the settings reuse the squad canvas with its button labelled Confirm,
        // and pressing it hides that panel.
        Assert.Equal("Confirm", Shown(ui + "SquadCanvas/ShowNowSettingPnl/TextAttackName"));
        Click(ui + "SquadCanvas/ShowNowSettingPnl/BtAttack");
        Wait(5);
        Assert.False(Game.Find(ui + "SquadCanvas/ShowNowSettingPnl").activeInHierarchy);
        Click(ui + "mStarDefBtn");
        Assert.True(Game.Until(() => ActivityKingDefenseFightScriptManager.GetInstance().IsCurLevelGenerateArmyEnd(), 400));   // the wave's attackers came
        Click("UIFight/BtnExit");   // the fight's exit: back to the town
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600));
    }

    [Fact]
    public void TheKingsDefenseGuardNeedsAnAttemptLeft()
    {
        Handlers h = Server(out World w);
        w.king_remain_times = 1;
        // With one attempt, the first fight request succeeds. The next request, for the run's
        // following wave, also succeeds and brings 3 magic ids.
        Assert.Equal(0u, TestTown.Ask<msg_g2c_kingdefence_fight>(h, 11407, new msg_c2g_kingdefence_fight()).result);
        var next = TestTown.Ask<msg_g2c_kingdefence_fight>(h, 11407, new msg_c2g_kingdefence_fight());   // the run's next wave
        Assert.Equal((0u, 3), (next.result, next.magic_ids.Count));
        TestTown.Ask<msg_g2c_kingdefence_result>(h, 11408, new msg_c2g_kingdefence_result());
        // Once the result has ended the run, a new fight request returns 1 and no attempts remain.
        Assert.Equal(1u, TestTown.Ask<msg_g2c_kingdefence_fight>(h, 11407, new msg_c2g_kingdefence_fight()).result);
        Assert.Equal(0u, w.king_remain_times);
    }

    [Fact]
    public void KingsDefenseOpensFromTheTownsFlagAndBuysAttemptsWithDiamondsUntilTheyRunShort()
    {
        // 60 diamonds and no attempts. Buys cost 20, then 20, then 40, so 60 − 20 − 20 leaves 20,
        // too little for the third.
        TestTown.Start("activity-tests", w => { w.buildings.First(b => b.data_id == 10101).data_id = 10103; w.player.money[0] = 60; });   // the flag answers from castle level 3
        Click("Flag");
        Wait(5);
        Click("BuildingTipCanvas/OneButtonKingDef/InfoButton");
        Wait(10);
        Assert.Equal("Attempts left: 0", Shown("KingDefensePanel/mAttNum"));
        for (int i = 0; i < 3; i++)   // the third costs 40 of the 20 left: the game asks to buy diamonds instead
        {
            Click("KingDefensePanel/mAddNumBtn");
            Wait(5);
            Click("MessageBoxSelectAddIconCanvas(Clone)/OkBtn");
            Wait(10);
        }
        Assert.Equal("Attempts left: 2", Shown("KingDefensePanel/mAttNum"));
        Assert.Equal((20, 2u), (PlayerManager.GetInstance().GetMoney(SourceType.Diamond), TestTown.World.king_remain_times));
    }

    [Fact]
    public void AKingsDefenseDifficultyStartedFromTheFlagRunsItsWavesToTheResult()
    {
        TestTown.Start("activity-tests", w => { w.buildings.First(b => b.data_id == 10101).data_id = 10103; w.king_remain_times = 1; });
        Click("Flag");
        Wait(5);
        Click("BuildingTipCanvas/OneButtonKingDef/InfoButton");
        Wait(10);
        // The third difficulty button is refused at castle Lv.3, and the attempt count stays at 1.
        Click("KingDefensePanel/mDefenseBtn_2");   // difficulty 3 needs castle level 4
        Wait(10);
        Assert.Equal(1u, TestTown.World.king_remain_times);
        Click("KingDefensePanel/mDefenseBtn_1");
        Assert.True(Game.Until(() => Game.Find("UIFight/ActivityKingDefenseUI/mStarDefBtn") is GameObject b && b.activeInHierarchy, 400));
        const string ui = "UIFight/ActivityKingDefenseUI/";
        // The attacking side's name reads "Wave 2", while the progress reads the first of 15
        // waves.
        Assert.Equal(("Wave 2", "Wave 1/15"), (Shown(ui + "mAttackingSideInfoPanel/mName"), Shown(ui + "ActivityKingDefenseAttackLevel")));
        Click(ui + "RewardBtn");   // the difficulty's reward list: each wave and its gains
        Wait(10);
        var waves = Game.Find(ui + "DefenseRewardPanel/mGrid").GetComponentsInChildren<DefenseRewardItem>();
        // All 15 reward rows show 100 and 1 in their two number fields.
        Assert.Equal(Enumerable.Range(1, 15).Select(i => ("Wave " + i, "100", "1")), waves.Select(i => (i.Title.text, i.mNum[0].text, i.mNum[1].text)));
        Assert.Equal(1f, Game.Find(ui + "DefenseRewardPanel").GetComponent<ScrollRect>().verticalScrollbar.value);   // scrolled to wave 1
        Click(ui + "DefenseRewardPanel/mCloseBtn");
        Assert.False(Game.Find(ui + "DefenseRewardPanel").activeSelf);
        Wait(5);
        Click(ui + "mStarDefBtn");
        Assert.True(Game.Until(() => ActivityKingDefenseFightScriptManager.GetInstance().IsCurLevelGenerateArmyEnd(), 400));
        KillAttackers();   // the towers' work, at once
        // Once every attacker is dead the wave is held, and the start button shows again for wave
        // 2.
        Assert.True(Game.Until(() => Game.Find(ui + "mStarDefBtn").activeInHierarchy, 400));   // wave 2, asked of the server
        Assert.Equal("Wave 2/15", Shown(ui + "ActivityKingDefenseAttackLevel"));
        Wait(5);
        Click(ui + "mStarDefBtn");
        Wait(20);
        // A 100000 magic hit on the castle b101 brings it down during wave 2.
        Game.Find("b101(Clone)").GetComponent<Attackable>().Attack(new DamageData { baseDamage = 100000, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL });
        // The run is over when the world's king_defenc_id is back to 0 and the settlement has
        // filled its count.
        Assert.True(Game.Until(() => TestTown.World.king_defenc_id == 0 && Game.Find(ui + "mSettlemenPanel/mDefNum") is GameObject n && n.GetComponent<Text>().text != "", 400));
        Assert.Equal((true, false, "1"), (Game.Find(ui + "mSettlemenPanel").activeSelf, Game.Find(ui + "mSettlemenFaildPanel").activeSelf,
            Shown(ui + "mSettlemenPanel/mDefNum")));   // the castle fell in wave 2: one wave held
        Assert.Equal(0u, TestTown.World.king_remain_times);
        Wait(5);
        Click(ui + "mSettlemenPanel/mOkBtn");   // the settlement's OK: back to the town
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600));
    }

    [Fact]
    public void AKingsDefenseWaveEndsByItselfWhenItsEnemiesTakeTheCastleAndShowsTheLostSettlement()
    {
        StartKingsDefense();
        const string ui = "UIFight/ActivityKingDefenseUI/";
        // At 1 HP, the first enemy blow ends the castle.
        Game.Find("b101(Clone)").GetComponent<Attackable>().SetHp(1);   // a worn castle: the enemies' first blow takes it
        // Up to 6000 frames are allowed, since the attackers must walk and fight on their own.
        Assert.True(Game.Until(() => TestTown.World.king_defenc_id == 0, 6000));   // no one touches the fight: the attackers march, fight the towers and strike
        Assert.True(Game.Until(() => Game.Find(ui + "mSettlemenPanel/mDefNum") is GameObject n && n.GetComponent<Text>().text != "", 200));
        Assert.Equal("0", Shown(ui + "mSettlemenPanel/mDefNum"));   // the first wave lost: none held
        // The fight result is Fail and the attempt is spent.
        Assert.Equal((EFightResult.Fail, 0u), (FightManager.GetInstance().GetFightResult(), TestTown.World.king_remain_times));
    }

    // No one touches wave 1: it is held. Wave 2 starts on the path grid wave 1 started on: the commander, placed at the
    // castle's centre, walks out and the attackers reach him; the towers' work takes the rest and wave 3 is next.
    [Fact]
    public void KingsDefensesSecondWaveEnds()
    {
        StartKingsDefense();
        const string ui = "UIFight/ActivityKingDefenseUI/";
        // Up to 4000 frames pass with no input. The start button showing again means wave 1 was
        // held by the towers alone.
        Assert.True(Game.Until(() => Game.Find(ui + "mStarDefBtn").activeInHierarchy, 4000));
        Assert.Equal("Wave 2/15", Shown(ui + "ActivityKingDefenseAttackLevel"));
        Wait(5);
        Click(ui + "mStarDefBtn");
        Wait(5);
        // The commander is the hero of the first defending army that has one.
        GameObject commander = FightManager.GetInstance().GetDefendArmys().Values.First(a => a.GetHero() != null).GetHero();
        // The test waits until the commander has lost HP, which shows the attackers reached him.
        Assert.True(Game.Until(() => commander.GetComponent<Attackable>().GetHp() < commander.GetComponent<Attackable>().GetHpMax(), 3000));
        // More than 1050 units from the castle's position, so he has walked out from where he was
        // placed.
        Assert.True(Vector3.Distance(commander.transform.position, Game.Find("b101(Clone)").transform.position) > 1050);
        KillAttackers();
        Assert.True(Game.Until(() => Shown(ui + "ActivityKingDefenseAttackLevel") == "Wave 3/15", 400));
    }

    [Fact]
    public void AKingsDefenseDifficultyOpensWithItsCastleLevelTakesAnAttemptAndOnlyAWinGivesItsReward()
    {
        Handlers h = Server(out World w);
        msg_g2c_kingdefence_start Start(uint diff) => TestTown.Ask<msg_g2c_kingdefence_start>(h, 11406, new msg_c2g_kingdefence_start { diff_lv = diff });
        msg_g2c_kingdefence_result End(bool win) => TestTown.Ask<msg_g2c_kingdefence_result>(h, 11408, new msg_c2g_kingdefence_result { is_win = win });
        w.king_remain_times = 2;
        // At the world's castle level only difficulty 1 is open.
        Assert.Equal(1u, TestTown.Ask<msg_g2c_kingdefence_load>(h, 11405, new msg_c2g_kingdefence_load()).open_diff);   // castle level 1
        // Starting difficulty 2 is refused with result 1 and takes no attempt.
        Assert.Equal(((EC)1, 2u), (Start(2).result, w.king_remain_times));
        // Ending a run that was never started returns no_challenge.
        Assert.Equal(msg_g2c_kingdefence_result.status.no_challenge, End(true).result);
        uint gold = w.player.money[1];
        Assert.Equal((1u, 3), (Start(1).defenc_id, TestTown.Ask<msg_g2c_kingdefence_fight>(h, 11407, new msg_c2g_kingdefence_fight()).magic_ids.Count));
        // A lost run gives no reward resources.
        Assert.Empty(End(false).reward_res);
        Start(1);
        // A won run adds 100 gold. The two starts have used both attempts.
        Assert.Equal((gold + 100, 0u), (End(true).money[1], w.king_remain_times));
        // With no attempt left, a start returns result 1.
        Assert.Equal((EC)1, Start(1).result);   // no attempt left
    }

    // King's Defence's first difficulty from the flag (castle Lv.3, one attempt), its first wave started.
    static void StartKingsDefense()
    {
        TestTown.Start("activity-tests", w => { w.buildings.First(b => b.data_id == 10101).data_id = 10103; w.king_remain_times = 1; });
        Click("Flag");
        Wait(5);
        Click("BuildingTipCanvas/OneButtonKingDef/InfoButton");
        Wait(10);
        Click("KingDefensePanel/mDefenseBtn_1");
        // The helper waits for the start button and then clicks it. It returns at once, so callers
        // wait for the wave's events themselves.
        Assert.True(Game.Until(() => Game.Find("UIFight/ActivityKingDefenseUI/mStarDefBtn") is GameObject b && b.activeInHierarchy, 400));
        Wait(5);
        Click("UIFight/ActivityKingDefenseUI/mStarDefBtn");
    }

    static void KillAttackers()
    {
        // Heroes can be null, so they are filtered out. The pawns are collected into a list before
        // any is hit, so the loop does not enumerate the armies while the hits run.
        foreach (GameObject pawn in FightManager.GetInstance().GetAttackArmys().Values.SelectMany(a => a.GetSoldiers().Append(a.GetHero())).Where(p => p != null).ToList())
            pawn.GetComponent<Attackable>().Attack(new DamageData { baseDamage = 100000, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL });
    }

    // From the town to the map's bounty hunt point, its stages dealt anew for diamonds.
    static void DealBountyHuntStages()
    {
        Click("MainCanvas/MapButton");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Wait(20);
        // The bounty hunt point is the map's Map_ActPoint clone.
        Click("MapRoot/MapPlane/Map/Map_ActPoint(Clone)");
        Wait(5);
        // Refresh, then confirm: the stages are dealt anew. This costs 5 diamonds, as the
        // 35-diamond test below shows.
        Click("UIMapCanvas/PveActivityPanel/mRefreshBtn");
        Click("UIMapCanvas/PveActivityPanel/mOkRefreshBtn");
        Wait(20);
    }

    [Fact]
    public void TheBountyHuntPointOnTheMapDealsStagesForDiamondsAndSellsAttemptsUntilTheDiamondsRunShort()
    {
        // 35 diamonds: 5 for the refresh, then 10 and 20 for two attempts, leaves 0. The third buy
        // at 40 is refused.
        TestTown.Start("activity-tests", w => w.player.money[0] = 35);
        const string pve = "UIMapCanvas/PveActivityPanel/";
        DealBountyHuntStages();
        Click(pve + "mListGrid/ActivityItem(Clone)[1]");
        // The second listed stage is Goblin Camp 3, shown as stage 2.
        Assert.Equal(("Goblin Camp 3", "Stage 2"), (Shown(pve + "mShowNameText"), Shown(pve + "mShowInfoText")));
        for (int i = 0; i < 3; i++)   // 10, 20, then 40 of the 0 left: refused
        {
            Click(pve + "mAddNumBtn");
            Click(pve + "mBuyNumOkBtn");
            Wait(10);
        }
        Assert.Equal(new[] { "Goblin Camp 2", "Goblin Camp 3" }, Game.Find(pve + "mListGrid").GetComponentsInChildren<ActivityItem>().Select(i => i.mName.text));
        Assert.Equal("Attacks num: 2", Shown(pve + "mAttacksNumText"));
        // No diamonds left and two attempts bought.
        Assert.Equal((0, 2u), (PlayerManager.GetInstance().GetMoney(SourceType.Diamond), TestTown.World.pve_remain_times));
    }

    [Fact]
    public void ABountyHuntStageIsFoughtOnItsMapForAnAttemptAndItsEndPaysTheMapsGoldAndItem()
    {
        // The first-fight guide group is counted as done, and two attempts are given.
        TestTown.Start("activity-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.pve_remain_times = 2; });
        int books = ItemManager.GetInstance().GetSpecialItemNumber(100101), gold = Gold();
        const string pve = "UIMapCanvas/PveActivityPanel/";
        DealBountyHuntStages();
        Click(pve + "mListGrid/ActivityItem(Clone)[1]");   // stage 2: Goblin Camp 3
        Click(pve + "mStartFughtBtn");
        Wait(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 400));
        Game.Frames(40);
        // Stage 2 enters the PVE activity on map 1000002.
        Assert.Equal((EnterMapModle.ACTIVITY_ATTACK_PVE, 1000002), (MapDataManager.GetInstance().GetEnterMapModle(), MapDataManager.GetInstance().GetEnterMapID()));
        FightJobTests.PlaceAll();
        Game.Frames(20);
        // Here the player attacks, so bringing down b101 wins the fight.
        Game.Find("b101(Clone)").GetComponent<Attackable>().Attack(new DamageData { baseDamage = 100000, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL });
        Assert.True(Game.Until(() => Game.Find("UIFight/SuccessCanves/ReturnBtn") != null, 400));
        Assert.Equal((EFightResult.Succese, 0u), (FightManager.GetInstance().GetFightResult(), TestTown.World.pve_fighting));
        Assert.Equal((gold + 100, books + 1), (Gold(), ItemManager.GetInstance().GetSpecialItemNumber(100101)));   // the map's gold and item
        // The win took one attempt, 2 → 1, on both the server and the client. The server no longer
        // marks a fight in progress.
        Assert.Equal((1u, 1), (TestTown.World.pve_remain_times, PveActivityManager.GetInstance().GetAttNum()));   // the win took an attempt
    }

    [Fact]
    public void TheGroupStageListsTheGroupByScoreAndAWonFightOnTheMemberAboveAddsItsScore()
    {
        TestTown.Start("activity-tests", w => w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight));
        Click("MainCanvas/MapButton");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Wait(20);
        // The group stage point is the Map_ActPoint whose type is FEN_ZU_SAI.
        PlayerInput.Click(Game.Find("MapRoot/MapPlane/Map").GetComponentsInChildren<Map_ActPoint>().Single(p => p.type == ActPointTypt.FEN_ZU_SAI).gameObject);
        Wait(10);
        const string panel = "UIMapCanvas/PvpGroupPanel/";
        // The list is sorted by score: the player sits between the two other members.
        Assert.Equal(new[] { "Countess Ilse", TestTown.World.player.name, "Sir Oswin" }, Game.Find(panel + "mListGrid").GetComponentsInChildren<PvpGroupInfoItem>().Select(i => i.mNameText.text));
        Assert.Equal(2, Game.Find(panel + "mRewardGrid").GetComponentsInChildren<GroupRewarItem>().Length);
        Click(panel + "mStartBtn");
        Wait(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainBaseDefenseFigntSceneName && FightManager.GetInstance() != null, 400));
        Wait(40);
        // The fight targets member 20002, the one listed above the player, with throne_power 1.
        Assert.Equal((EnterMapModle.ACTIVITY_ATTACK_PVP, 20002u, 1u), (MapDataManager.GetInstance().GetEnterMapModle(), TestTown.World.throne_target, TestTown.World.throne_power));
        Game.Find("b101(Clone)").GetComponent<Attackable>().Attack(new DamageData { baseDamage = 100000, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL });
        // The server clears the target once the won fight's result arrives.
        Assert.True(Game.Until(() => TestTown.World.throne_target == 0, 400));
        Wait(10);
        Assert.Equal(new[] { 160, 150, 80 }, PvpGroupManager.GetInstance().GetSortList().Select(u => u.integralnum));   // the player's 100 and the win's 60
    }

    [Fact]
    public void AGroupStageRaidOnTheThroneShowsInTheMapsLogWithTheRaiderAndTheScoreLost()
    {
        TestTown.Start("activity-tests", w =>
        {
            msg_LogInfos log = new msg_LogInfos { log_id = 9, result = msg_LogInfos.status.throne_raided, enemy_name = "Lady Maren", enemy_lev = 7, enemy_score = 1250, enemy_ph = 1, enemy_guid = 20003,
                event_time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600 };
            // Eleven lost-money entries, only the last being 30. The panel's lost-resources number
            // shows that 30.
            log.lost_money.AddRange(Enumerable.Range(0, 11).Select(i => i == 10 ? 30u : 0u));
            // A single hero with 3 dead soldiers fills Hero0, and Hero1 stays hidden.
            log.hero_arr.Add(new msg_LogHero { hero_id = 10010001, soldier_die = 3 });
            w.map_logs.Add(log);
        });
        Click("MainCanvas/MapButton");
        // The test waits on the map scene and on log 9 being present in the client's map logs
        // before opening the log panel.
        Assert.True(Game.Until(() => Application.loadedLevelName == "map" && MapDataManager.GetInstance().GetMapLogs().Exists(l => l.MapLogInfo?.log_id == 9), 400));
        Wait(5);
        Click("UIMapCanvas/BtLog");
        Wait(5);
        // The entry is picked by its "Defense log" label, not by position.
        PlayerInput.Click(Game.Find("UIMapCanvas/LogPanel/MapLogContainer").transform.Cast<Transform>().First(l => l.Find("LogName").GetComponent<Text>().text == "Defense log").gameObject);
        Wait(3);
        const string panel = "UIMapCanvas/LogPanel/mPvpGroudFaildOrWinPanel/";
        Assert.Equal(("Raided", "Lady Maren", "Lv.7", "1250", "30", "3"), (Shown(panel + "mTitle"), Shown(panel + "mNameText"), Shown(panel + "mLevelText"),
            Shown(panel + "mCupNum"), Shown(panel + "mLossResNum"), Shown(panel + "Hero0/Num")));
        Assert.False(Game.Find(panel + "Hero1").activeSelf);
    }

    [Fact]
    public void ABountyHuntRefreshDealsTheNextStagesTheLevelOpensAndNeedsItsDiamonds()
    {
        Handlers h = Server(out World w);
        uint[] Refresh() => TestTown.Ask<msg_g2c_pveact_refresh>(h, 11414, new msg_c2g_pveact_refresh()).level_ids.ToArray();
        // The first refresh deals stages 1 and 2.
        Assert.Equal(new uint[] { 1, 2 }, Refresh());
        // The second deals 3, then 1 again, because stage 4 is above the player's level.
        Assert.Equal(new uint[] { 3, 1 }, Refresh());   // stage 4 needs level 5
        // 4 diamonds are under the refresh's 5: money_unenough, and the dealt stages are left as
        // they were.
        w.player.money[0] = 4;
        Assert.Equal(msg_g2c_pveact_refresh.status.money_unenough, TestTown.Ask<msg_g2c_pveact_refresh>(h, 11414, new msg_c2g_pveact_refresh()).result);
        Assert.Equal(new uint[] { 3, 1 }, w.pve_level_ids);
    }

    [Fact]
    public void KingsDefenseAttemptsCostMoreEachTimeAndNeedTheDiamonds()
    {
        Handlers h = Server(out World w);
        // Each buy returns the diamonds left: 500 → 480 → 460 → 420 → 360, costing 20, 20, 40 and
        // 60.
        foreach (uint left in new uint[] { 480, 460, 420, 360 })
            Assert.Equal(left, TestTown.Ask<msg_g2c_kingdefence_buy_times>(h, 11418, new msg_c2g_kingdefence_buy_times()).money[0]);
        w.player.money[0] = 79;
        // At 79 diamonds the fifth buy is refused with result 1. The four attempts stay, and so do
        // the 79 diamonds.
        msg_g2c_kingdefence_buy_times refused = TestTown.Ask<msg_g2c_kingdefence_buy_times>(h, 11418, new msg_c2g_kingdefence_buy_times());
        Assert.Equal(((EC)1, 4u, 79u), (refused.result, refused.remain_times, w.player.money[0]));
    }
}
