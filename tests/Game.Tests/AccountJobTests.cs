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

// The account area's jobs (settings, feedback, gift code, guide, GM console), each run the way the game runs it: the
// player logs in to the server stand-in (its Handlers and World on a loopback port of the test's own), the town opens
// the job's screen, the player clicks and types, the screen shows what the game computed.
[Collection("Game")]
public class AccountJobTests
{
    static World world;

    static void StartInTown(System.Action<World> seed = null)
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-account-prefs.json");
        File.WriteAllText(PlayerLoop.PrefsFile, "{\"language\":\"ENGLISH\"}");
        Game.Start();
        Assert.True(Game.Until(() => Application.loadedLevelName != "init", 600));
        NetController.GetInstance().CloseAll();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        world = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        seed?.Invoke(world);
        var handlers = new Handlers(world, "127.0.0.1", port);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (SocketException) { return; }
                new Thread(() => Program.Serve("gate", client, handlers)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        GlobalConfig.GetInstance().LoginServerIpv4 = "127.0.0.1";
        GlobalConfig.GetInstance().LoginServerPort = port;
        PlayerManager.GetInstance().Uid = "account-tests";
        bool inGame = false;
        Callback onIn = () => inGame = true;
        Messenger.AddListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => inGame, 200));
        Messenger.RemoveListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        string town = GlobalConfig.GetInstance().MainSceneName;
        UIMain before = UIMain.GetInstance();
        if (Object.FindObjectOfType<UILogin>() == null) Singleton<GSceneManager>.GetInstance().LoadScene(town);
        Assert.True(Game.Until(() => Application.loadedLevelName == town && UIMain.GetInstance() != null && UIMain.GetInstance() != before, 300));
        Game.Frames(5);
    }

    static void Click(string path)
    {
        GameObject go = Game.Find(path);
        Assert.True(go != null, "not found: " + path);
        PlayerInput.Click(go);
        Game.Frames(3);
    }

    static void Type(string path, string text) => PlayerInput.Type(Game.Find(path), text);

    static string Shown(string path) => Game.Find(path).GetComponent<Text>().text;

    static void Settle() => Game.Frames(30);

    [Fact]
    public void Settings_RenamesTwiceForDiamondsIgnoresAnEmptyNameAndChangesThePhoto()
    {
        StartInTown();
        Click("MainCanvas/SetButton");
        Assert.Equal(world.player.name, Shown("SetCanvas/TextName"));
        Click("SetCanvas/ButtonNameChange");
        Click("SetCanvas/MChangNamePanel/BtChangeName");
        Assert.Null(Game.Find("MessageBoxSelectCanvas(Clone)"));
        foreach (string name in new[] { "Aria", "Brand" })
        {
            Type("SetCanvas/MChangNamePanel/MInputField", name);
            Click("SetCanvas/MChangNamePanel/BtChangeName");
            Click("MessageBoxSelectCanvas(Clone)/btnOK");
            Settle();
            Assert.Equal(name, Shown("SetCanvas/TextName"));
            Click("SetCanvas/ButtonNameChange");
        }
        Assert.Equal("300 300", world.player.money[0] + " " + PlayerManager.GetInstance().GetMoney(SourceType.Diamond));
        Click("SetCanvas/ButtonChangePhoto");
        PlayerInput.Click(Game.Find("SetCanvas/MChangePhotoPanel/Container").transform.GetChild(0).gameObject);
        Settle();
        Assert.Equal(3u, world.player.photo_id);
        Assert.Equal("head_3", Game.Find("SetCanvas/ImagePlayerPhoto").GetComponent<Common.Tools.AtlasImage>().spriteName);
    }

    // The customer-service screen (opened by the heart tree's help button: HandleButtonControl.OnConnect).
    [Fact]
    public void Feedback_SendsTwoQuestionsRefusesAnEmptyOneAndListsThemAwaitingReplies()
    {
        StartInTown();
        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.FeedBack, null, null);
        Game.Frames(3);
        Assert.Equal("Up to 250 letters", Shown("FeedBackCanvas/TextQuestionLetters"));
        Click("FeedBackCanvas/ButtonSummit");
        Assert.Empty(world.feedbacks);
        foreach (string question in new[] { "Where is my hero?", "Gold vanished" })
        {
            Type("FeedBackCanvas/InputFieldQuestion", question);
            Click("FeedBackCanvas/ButtonSummit");
            Settle();
        }
        Assert.Equal(new uint[] { 1, 2 }, FeedBackManager.GetInstance().GetFeedBackDatas().Keys);
        Click("FeedBackCanvas/ButtonAnswers");
        var items = Game.Find("FeedBackCanvas/Grids").GetComponentsInChildren<FeedBackItem>();
        Assert.Equal(new[] { "Where is my hero?|No reply yet.", "Gold vanished|No reply yet." },
            items.Select(i => i.TextPlayerQuestion.text + "|" + i.TextGMAnswer.text));
    }

    [Fact]
    public void GiftCode_GrantsEachCodeOnceAndShowsTheGrantedItems()
    {
        StartInTown();
        Click("MainCanvas/SetButton");
        Click("SetCanvas/BtGiftBagFor");
        int potions = ItemManager.GetInstance().GetSpecialItemNumber(100101), pouches = ItemManager.GetInstance().GetSpecialItemNumber(100301);
        foreach (string code in new[] { "welcome", "GOLD2026", "WELCOME" })
        {
            Type("SetCanvas/MGiftBagForPanel/MInputField", code);
            Click("SetCanvas/MGiftBagForPanel/BtOk");
            Settle();
        }
        Assert.Equal(potions + 6, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        Assert.Equal(pouches + 2, ItemManager.GetInstance().GetSpecialItemNumber(100301));
        Assert.Equal(new[] { "WELCOME", "GOLD2026" }, world.used_gift_codes);
    }

    // The guide's state comes from the server at login (10700) and goes back when a group is done (10701); its words
    // are shown step by step as the guide's first battle shows them (FightManager: step 1000, then CLOSE_GUIDE_WORD).
    [Fact]
    public void Guide_LoadsCompletedGroupsShowsTheStepWordsClickByClickAndReportsACompletedGroup()
    {
        StartInTown();
        UserGuideManager guide = UserGuideManager.GetInstance();
        Assert.False(guide.GuideGroupIsCompleted(GuideGroupEnum.FirstFight));
        int closed = 0;
        Callback onClose = () => closed++;
        Messenger.AddListener("CLOSE_GUIDE_WORD", onClose);
        guide.SetGuideStepInfo(GuideGroupEnum.FirstFight, 1000);
        guide.CreateGuideWordCanvas(guide.GetGuideStepInfo());
        GuideCanvasController canvas = MonoSingleton<GuideCanvasController>.GetInstance();
        Assert.Equal("Commander! The enemy is at our gates!", canvas.WordText.text);
        PlayerInput.Click(canvas.ImagedMessagePanel);
        Assert.Equal("Tap a hero to send him into battle.", canvas.WordText.text);
        PlayerInput.Click(canvas.ImagedMessagePanel);
        Messenger.RemoveListener("CLOSE_GUIDE_WORD", onClose);
        Assert.Equal(1, closed);
        Assert.False(canvas.ImagedMessagePanel.activeSelf);
        guide.CompleteGroup(GuideGroupEnum.FirstFight);
        Assert.True(Game.Until(() => world.guide_chapters.Contains(1u), 100));
        World before = world;
        StartInTown();
        Assert.False(guide.GuideGroupIsCompleted(GuideGroupEnum.FirstFight));
        world.guide_chapters.AddRange(before.guide_chapters);
        guide.LoadGuide();
        Assert.True(Game.Until(() => guide.GuideGroupIsCompleted(GuideGroupEnum.FirstFight), 100));
    }

    // The GM console as its prefab joins it: the toggle shows the command line, the button sends the typed command.
    [Fact]
    public void GmConsole_ShowsOnToggleAndRunsTypedCommandsOnTheServer()
    {
        StartInTown();
        CmdToggle cmd = PlayerLoop.Placeholder("GMCanvas").AddComponent<CmdToggle>();
        cmd.MToggle.onValueChanged.AddListener(on => cmd.OnToggleClick());
        cmd.MButton.onClick.AddListener(cmd.OnSendClick);
        Game.Frames(2);
        PlayerInput.Click(cmd.MToggle.gameObject);
        Assert.True(cmd.MInputField.gameObject.activeSelf && cmd.MButton.gameObject.activeSelf);
        foreach (string line in new[] { "money 0 999", "level 7", "money 99 1" })
        {
            PlayerInput.Type(cmd.MInputField.gameObject, line);
            PlayerInput.Click(cmd.MButton.gameObject);
            Settle();
        }
        Assert.Equal(999u, world.player.money[0]);
        Assert.Equal(7u, world.player.level);
        PlayerInput.Click(cmd.MToggle.gameObject);
        Assert.False(cmd.MInputField.gameObject.activeSelf || cmd.MButton.gameObject.activeSelf);
        Object.Destroy(cmd.gameObject);
    }

    // The heart tree's red dot: on once a reply changed what the player last read, off again once read.
    [Fact]
    public void FeedbackRedDot_ShowsWhenARepliedFeedbackChangedSinceLastRead()
    {
        Game.Start();
        FeedBackManager feedback = FeedBackManager.GetInstance();
        msg_g2c_user_feedback_push push = new msg_g2c_user_feedback_push();
        push.msg.Add(new msg_feedback { id = 70, feedback = "Lost my gold", respond = "" });
        feedback.On_user_feedback_push(push);
        feedback.SetIfHaveReadToLocal();
        Assert.False(feedback.CheckIfHaveNewUnReadFeedBack());
        push.msg[0].respond = "Refunded, commander.";
        feedback.On_user_feedback_push(push);
        Assert.True(feedback.CheckIfHaveNewUnReadFeedBack());
        feedback.SetIfHaveReadToLocal();
        Assert.False(feedback.CheckIfHaveNewUnReadFeedBack());
    }

    // A player still named by the server ('#') is made to choose a name on opening Settings, for free, and may not leave
    // the naming panel without one.
    [Fact]
    public void Settings_AFirstNameIsAskedForAtOnceAndCostsNothing()
    {
        StartInTown(w => w.player.name = "Guest#10001");
        Click("MainCanvas/SetButton");
        Assert.True(Game.Find("SetCanvas/MChangNamePanel").activeSelf);
        Click("SetCanvas/MChangNamePanel");
        Assert.True(Game.Find("SetCanvas/MChangNamePanel").activeSelf);
        Type("SetCanvas/MChangNamePanel/MInputField", "Aria");
        Click("SetCanvas/MChangNamePanel/BtChangeName");
        Settle();
        Assert.Null(Game.Find("MessageBoxSelectCanvas(Clone)"));
        Assert.Equal("Aria", Shown("SetCanvas/TextName"));
        Assert.False(Game.Find("SetCanvas/MChangNamePanel").activeSelf);
        Assert.Equal(500u, world.player.money[0]);
    }
}
