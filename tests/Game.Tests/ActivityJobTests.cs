using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The activity area's jobs, each run the way the game runs it: the player logs in to the server stand-in (its Handlers
// and World on a loopback port of the test's own), the town opens the job's screen, the player clicks, the screen shows.
[Collection("Game")]
public class ActivityJobTests
{
    static World world;
    static Handlers server;
    static NetworkStream gate;   // the game's connection, for the server's pushes

    static void StartInTown()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        Game.Start();
        NetController.GetInstance().CloseAll();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        world = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        var handlers = server = new Handlers(world, "127.0.0.1", port);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (SocketException) { return; }
                new Thread(() => Serve(client, handlers)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        Assert.True(Game.Until(() => Game.Find("InitSceneCanvas") == null, 300));
        if (Application.loadedLevelName != "login") MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(false);
        Assert.True(Game.Until(() => Application.loadedLevelName == "login" && Game.Find("LoginCanvas") != null, 400));
        GlobalConfig.GetInstance().LoginServerIpv4 = "127.0.0.1";   // after the log-out, which reads the settings again
        GlobalConfig.GetInstance().LoginServerPort = port;
        PlayerManager.GetInstance().Uid = "activity-tests";
        bool inGame = false;
        Callback onIn = () => inGame = true;
        Messenger.AddListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => inGame, 200));
        Messenger.RemoveListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600));
        Game.Frames(5);
    }

    static void Serve(TcpClient client, Handlers handlers)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            gate = stream;
            try
            {
                NetPackage request;
                while ((request = NetController.ReadFrame(stream)) != null)
                {
                    object reply = handlers.Answer(request);
                    if (reply == null) continue;
                    byte[] frame = NetController.Pack(request.dataId + 10000, reply);
                    lock (stream) stream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException) { }
        }
    }

    // A push of the server (no request), as the gateway sends it.
    static void Push(int id, object msg)
    {
        byte[] frame = NetController.Pack(id, msg);
        lock (gate) gate.Write(frame, 0, frame.Length);
        Game.Frames(5);
    }

    // Asks the server stand-in directly (for the rules of its replies).
    static T Ask<T>(Handlers h, int id, object req)
    {
        using (var ms = new MemoryStream())
        {
            ProtoBuf.Serializer.NonGeneric.Serialize(ms, req);
            return (T)h.Answer(new NetPackage(id, ms.ToArray()));
        }
    }

    static Handlers Server(out World w)
    {
        w = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        return new Handlers(w, "127.0.0.1", 0);
    }

    static void Click(string path) => PlayerInput.Click(Game.Find(path));
    static string Shown(string path) => Game.Find(path).GetComponent<Text>().text;
    static void Wait(int frames = 30) => Game.Frames(frames);

    [Fact]
    public void SignInTakesTodaysCalendarRewardOnceAndTheSevenDaySignItsFirstDayOnly()
    {
        StartInTown();
        string today = "SignInCanvas/ListContainer/SignInItem" + (10000 + DateTime.UtcNow.Month * 100 + 1);
        Click("MainCanvas/SignButton");
        Wait();
        Click(today);
        Wait();
        Assert.Equal("1", Shown("SignInCanvas/TextHaveSignDays"));
        Assert.True(Game.Find(today + "/ImageHaveSignFront").activeSelf);
        Assert.Equal(20100, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        Click(today.Substring(0, today.Length - 1) + "2");   // tomorrow's day: only its tip, no sign-in
        Wait(5);
        Assert.Equal(1u, world.sign_day);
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
        Assert.Equal(20200, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
    }

    [Fact]
    public void SignInTwiceADayIsRefusedAndANewMonthStartsAgain()
    {
        Handlers h = Server(out World w);
        Assert.Equal(msg_g2c_sign_result.status.succeed, Ask<msg_g2c_sign_result>(h, 11601, new msg_c2g_sign_result()).result);
        msg_g2c_sign_result again = Ask<msg_g2c_sign_result>(h, 11601, new msg_c2g_sign_result());
        Assert.Equal(msg_g2c_sign_result.status.has_sighed, again.result);
        Assert.Equal(1u, again.sign_day);
        w.sign_date = "2000-01-31";
        Assert.Equal(0u, Ask<msg_g2c_sign_load>(h, 11600, new msg_c2g_sign_load()).sign_day);
        Assert.Equal(1u, Ask<msg_g2c_new_signin_award>(h, 11430, new msg_c2g_new_signin_award()).sign_day);
        Assert.Equal(1u, Ask<msg_g2c_new_signin_award>(h, 11430, new msg_c2g_new_signin_award()).result);
    }

    [Fact]
    public void QuestRewardsAddGoldAndLivenessThenTheFirstLivenessBoxOpensAndTheSecondStaysShut()
    {
        StartInTown();
        Click("MainCanvas/TaskButton");
        Wait();
        Click("TasksCanvas/tableViewControl/tableView/TasksCanvasItem(Clone)/goBtn");
        Wait(60);
        Click("TasksCanvas/BtnTask");
        Wait();
        Click("TasksCanvas/tableViewControl/tableView/TasksCanvasItem(Clone)/goBtn");
        Wait(60);
        Click("TasksCanvas/tasksLiveness/Box_1");
        Wait(10);
        Click("TasksCanvas/tasksLiveness/Box_0");
        Wait(60);
        Assert.Equal("60", Shown("TasksCanvas/tasksLiveness/txtLiveness"));
        Assert.Equal(20200, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        Assert.Equal("goods_activitybox02", Game.Find("TasksCanvas/tasksLiveness/Box_0/imgIcon").GetComponent<Common.Tools.AtlasImage>().spriteName);
        Assert.Equal(new uint[] { 1 }, world.quest_boxes);
    }

    [Fact]
    public void QuestRewardNeedsADoneQuestOnceAndItsPostQuestFollows()
    {
        Handlers h = Server(out World w);
        w.quests[0].state = 1;
        Assert.Equal(msg_g2c_quest_reward.status.fail, Ask<msg_g2c_quest_reward>(h, 11801, new msg_c2g_quest_reward { data_id = 1 }).result);
        Assert.Equal(msg_g2c_quest_reward_act.status.fail, Ask<msg_g2c_quest_reward_act>(h, 11802, new msg_c2g_quest_reward_act { act_id = 1 }).result);
        Assert.Null(Ask<msg_g2c_quest_reward>(h, 11801, new msg_c2g_quest_reward { data_id = 2 }).next);
        Assert.Equal(msg_g2c_quest_reward.status.err_getted, Ask<msg_g2c_quest_reward>(h, 11801, new msg_c2g_quest_reward { data_id = 2 }).result);
        Assert.Equal(60u, w.player.money[(int)SourceType.LIVENESS]);
        Assert.Equal(msg_g2c_quest_reward_act.status.success, Ask<msg_g2c_quest_reward_act>(h, 11802, new msg_c2g_quest_reward_act { act_id = 1 }).result);
        Assert.Equal(msg_g2c_quest_reward_act.status.fail, Ask<msg_g2c_quest_reward_act>(h, 11802, new msg_c2g_quest_reward_act { act_id = 2 }).result);
    }

    [Fact]
    public void SevenDaysGivesTheFirstDaysGoalAndTheHalfwayBoxWhileDayTwoStaysLocked()
    {
        StartInTown();
        Click("MainCanvas/SevenDaysButton");
        Wait();
        Assert.Equal("Completion: 50%", Shown("SevenDaysCanvas/CompletionDegreeText"));
        Click("SevenDaysCanvas/mGrid/SevenDaysItem(Clone)/mGrtBtn");
        Wait(40);
        Click("SevenDaysCanvas/mDayGrid/SevenDaysTab(Clone)[1]");
        Wait(5);
        Click("SevenDaysCanvas/mGetBtn");
        Wait(10);
        Click("SevenDaysCanvas/mCompletionDegreePanel/mGrid/CompletionDegreeItem(Clone)/mGrtBtn");
        Wait(40);
        Assert.Equal("Day 1 goal", Shown("SevenDaysCanvas/mGrid/SevenDaysItem(Clone)/mName"));
        Assert.Equal("Claimed", Shown("SevenDaysCanvas/mGrid/SevenDaysItem(Clone)/mGetLabel"));
        Assert.Equal(new[] { "Claimed", "Not reached" }, Game.Find("SevenDaysCanvas/mCompletionDegreePanel/mGrid").GetComponentsInChildren<CompletionDegreeItem>()
            .Select(i => i.mGetLabel.gameObject.activeSelf ? i.mGetLabel.text : i.mGetText.text));
        Assert.Equal(20200, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
    }

    [Fact]
    public void SevenDayGoalsOpenDayByDayAndBoxesNeedTheirShareOfGoalsReached()
    {
        Handlers h = Server(out World w);
        Assert.Equal(msg_g2c_new_task_reward.status.fail, Ask<msg_g2c_new_task_reward>(h, 11811, new msg_c2g_new_task_reward { data_id = 2 }).result);
        Assert.Equal(msg_g2c_new_task_reward_act.status.fail, Ask<msg_g2c_new_task_reward_act>(h, 11812, new msg_c2g_new_task_reward_act { act_id = 2 }).result);
        w.new_tasks[1].state = 2;
        w.new_task_start -= 86400;
        msg_g2c_new_task_load load = Ask<msg_g2c_new_task_load>(h, 11810, new msg_c2g_new_task_load());
        Assert.Equal((2u, 2u), (load.now_day_num, load.done_n));
        Assert.Equal(msg_g2c_new_task_reward.status.success, Ask<msg_g2c_new_task_reward>(h, 11811, new msg_c2g_new_task_reward { data_id = 2 }).result);
        Assert.Equal(msg_g2c_new_task_reward_act.status.success, Ask<msg_g2c_new_task_reward_act>(h, 11812, new msg_c2g_new_task_reward_act { act_id = 2 }).result);
        Assert.Equal(msg_g2c_new_task_reward_act.status.err_getted, Ask<msg_g2c_new_task_reward_act>(h, 11812, new msg_c2g_new_task_reward_act { act_id = 2 }).result);
    }

    [Fact]
    public void TheSevenDragonShardsBuyTheCaptainBeforeTheDeadlineOnlyOnce()
    {
        StartInTown();
        ulong began = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600;
        Push(NetMsgNo.msg_g2c_deadline_reward_load, new msg_g2c_deadline_reward_load { deadline_status = (uint)began });
        Push(NetMsgNo.msg_g2c_items_sync_info, Ask<msg_g2c_items_sync_info>(server, (int)c2g_packet_id.packet_c2g_items_request_info, new msg_c2g_items_request_info()));
        Click("MainCanvas/SaveDragonButton");
        Wait(10);
        Assert.Equal("7/7", Shown("SaveDragonCanvas/TextProgressValue"));
        Assert.StartsWith("22:59:", Shown("SaveDragonCanvas/TextLeftTime"));
        Assert.False(CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(201).ifHave);
        Click("SaveDragonCanvas/ButtonGet");
        Wait(20);
        Click("SaveDragonCanvas/ButtonGet");   // taken: nothing more is asked
        Wait(20);
        Assert.Equal(1, PlayerManager.GetInstance().SaveDragonStatus);
        Assert.True(CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(201).ifHave);
        Assert.Equal(0, ItemManager.GetInstance().GetSpecialItemNumber(100501));
        Assert.True(world.dragon_taken);
    }

    [Fact]
    public void TheDragonNeedsEveryShardAndIsGivenOnce()
    {
        Handlers h = Server(out World w);
        w.bag.RemoveAll(i => i.itemid == 100507);
        Assert.Equal(msg_result_type.REFUSED, Ask<msg_g2c_get_deadline_reward>(h, 10011, new msg_c2g_get_deadline_reward()).result);
        w.bag.Add(new msg_item { itemid = 100507, count = 1 });
        Assert.Equal(7, Ask<msg_g2c_get_deadline_reward>(h, 10011, new msg_c2g_get_deadline_reward()).del_item.Count);
        w.bag.AddRange(Enumerable.Range(1, 7).Select(i => new msg_item { itemid = 100500 + i, count = 1 }));
        Assert.Equal(msg_result_type.REFUSED, Ask<msg_g2c_get_deadline_reward>(h, 10011, new msg_c2g_get_deadline_reward()).result);
    }

    [Fact]
    public void TheOnlineChestOpensAfterItsTimeAndTheNextCountsDownFromThen()
    {
        StartInTown();
        world.ol_since = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 300000;   // five minutes online
        Click("MainCanvas/PromotionButton");
        Wait(40);
        Click("PromotionCanvas/tabsTogGrid/panel_100/tog");
        Wait();
        Click("PromotionCanvas/viewTrans/PromotionView_9(Clone)/mBoxImg");
        Wait(40);
        Click("PromotionCanvas/viewTrans/PromotionView_9(Clone)/mBoxImg");   // the next chest is not ready
        Wait(20);
        Assert.StartsWith("00:09:", Shown("PromotionCanvas/viewTrans/PromotionView_9(Clone)/mBoxTime"));
        Assert.Equal(2, OnLineRewardManager.GetInstance().mRewardID);
        Assert.Equal(2, world.ol_reward_id);
        Assert.Equal(20100, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
    }

    [Fact]
    public void TheOnlineChestIsRefusedBeforeItsTimeAndAfterTheLastOne()
    {
        Handlers h = Server(out World w);
        w.ol_since = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 10000;
        Assert.Equal(msg_g2c_olreward_reward.status.tm_unenough, Ask<msg_g2c_olreward_reward>(h, 11428, new msg_c2g_olreward_reward()).result);
        w.ol_since -= 600000;
        w.ol_reward_id = 2;
        Assert.Equal(0, Ask<msg_g2c_olreward_reward>(h, 11428, new msg_c2g_olreward_reward()).reward_id);
        Assert.Equal(msg_g2c_olreward_reward.status.no_award, Ask<msg_g2c_olreward_reward>(h, 11428, new msg_c2g_olreward_reward()).result);
    }

    [Fact]
    public void PromotionTabsShowTheOpenEventsAndTheMonthlyCardIsBoughtThroughTheRechargeScreen()
    {
        StartInTown();
        Click("MainCanvas/PromotionButton");
        Wait(40);
        Assert.Equal(new[] { "Events", "Online Chest" }, Game.Find("PromotionCanvas/tabsTogGrid").GetComponentsInChildren<PromontionTabTog>()
            .Select(t => t.transform.Find("txtName").GetComponent<Text>().text));
        Assert.Equal("Buy", Shown("PromotionCanvas/viewTrans/PromotionView_1(Clone)/txtBtnName"));
        Click("PromotionCanvas/viewTrans/PromotionView_1(Clone)/goGet");
        Wait(20);
        Assert.NotNull(Game.Find("RechargeCanvas(Clone)"));
        Assert.Equal(0u, PlayerManager.GetInstance().RemainMonCardDay);
    }

    [Fact]
    public void AnEventTaskAwardNeedsItsConditionReachedInsideTheEventsTimeAndIsGivenOnce()
    {
        Handlers h = Server(out World w);
        Assert.Equal((AWARD_RESULT)1, Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1002 }).result);
        msg_g2c_act_get_award got = Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1001 });
        Assert.Equal((AWARD_RESULT.AWARD_OK, 20500u), (got.result, got.money[(int)SourceType.Gold]));
        Assert.Equal((AWARD_RESULT)1, Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1001 }).result);
        w.act_tasks[1].state = 2;
        w.acts[0].process = 5;
        w.acts[0].end_tm = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1;
        Assert.Equal((AWARD_RESULT)1, Ask<msg_g2c_act_get_award>(h, 12602, new msg_c2g_act_get_award { task_id = 1002 }).result);
        Assert.Equal(new[] { 100u }, Ask<msg_g2c_act_load_base>(h, 12600, new msg_c2g_act_load_base { act_type = 100 }).open_task_act.Skip(1));
    }

    [Fact]
    public void TheActivityHubListsItsThreeModesWithTheServersAdventureAttemptsAndKeepsThemShutBelowTheirLevel()
    {
        StartInTown();
        Click("MainCanvas/ActivityButton");
        Wait();
        ActivityCanvasItem[] items = Game.Find("ActivityCanvas/trans").GetComponentsInChildren<ActivityCanvasItem>();
        Assert.Equal(3, items.Length);
        Assert.StartsWith("Adventure:", items[2].txtItemDesc.text);
        Assert.Contains(">3</color>", items[2].txtCanRest.text);
        PlayerInput.Click(items[2].gameObject);   // the castle is below level 5
        Wait(5);
        Assert.False(Game.Find("ActivityCanvas/adventureView").activeSelf);
        Assert.True(items[2].goLock.activeSelf);
    }

    void BuyKingDefenseAttempt()
    {
        Click("KingDefensePanel/mAddNumBtn");
        Wait(5);
        UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
        Wait(10);
    }

    [Fact]
    public void KingsDefenseAttemptsAreBoughtWithDiamondsAtARisingPriceUntilTheDiamondsRunShort()
    {
        StartInTown();
        UIMain.GetInstance().OpenPanel(PanelName.KingDefense);   // as the town's defense flag opens it
        Wait(10);
        Assert.Equal("Attempts left: 0", Shown("KingDefensePanel/mAttNum"));
        BuyKingDefenseAttempt();
        BuyKingDefenseAttempt();
        Assert.Equal("Attempts left: 2", Shown("KingDefensePanel/mAttNum"));
        Assert.Equal(460, PlayerManager.GetInstance().GetMoney(SourceType.Diamond));
        PlayerManager.GetInstance().SetMoney(Enumerable.Range(0, 18).Select(i => i == 0 ? 30u : (uint)PlayerManager.GetInstance().GetMoney((SourceType)i)).ToList(), "test");
        BuyKingDefenseAttempt();   // the third costs 40
        Assert.Equal(2u, world.king_remain_times);
        Assert.Equal("Attempts left: 2", Shown("KingDefensePanel/mAttNum"));
    }

    [Fact]
    public void KingsDefenseAttemptsCostMoreEachTimeAndNeedTheDiamonds()
    {
        Handlers h = Server(out World w);
        foreach (uint left in new uint[] { 480, 460, 420, 360 })
            Assert.Equal(left, Ask<msg_g2c_kingdefence_buy_times>(h, 11418, new msg_c2g_kingdefence_buy_times()).money[0]);
        w.player.money[0] = 79;
        msg_g2c_kingdefence_buy_times refused = Ask<msg_g2c_kingdefence_buy_times>(h, 11418, new msg_c2g_kingdefence_buy_times());
        Assert.Equal(((EC)1, 4u, 79u), (refused.result, refused.remain_times, w.player.money[0]));
    }
}
