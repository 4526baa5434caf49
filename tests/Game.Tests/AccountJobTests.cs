using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The account area's jobs (settings, feedback, gift code, guide, GM console), each run the way the game runs it: the
// player logs in to the server stand-in (TestTown), the town opens the job's screen, the player clicks and types, the
// screen shows what the game computed.
[Collection("Game")]
public class AccountJobTests
{
    static void Click(string path)
    {
        GameObject go = Game.Find(path);
        Assert.True(go != null, "not found: " + path);
        PlayerInput.Click(go);
        Game.Frames(3);
    }

    static void Type(string path, string text) => PlayerInput.Type(Game.Find(path), text);

    static string Shown(string path) => Game.Find(path)?.GetComponent<Text>().text;

    static void Settle() => Game.Frames(30);

    [Fact]
    public void Settings_RenamesTwiceForDiamondsIgnoresAnEmptyNameAndChangesThePhoto()
    {
        TestTown.Start("account-tests");
        Click("MainCanvas/SetButton");
        Assert.Equal(TestTown.World.player.name, Shown("SetCanvas/TextName"));
        Assert.False(Game.Find("SetCanvas/MChangNamePanel").activeSelf || Game.Find("SetCanvas/MGiftBagForPanel").activeSelf);   // until their buttons
        Assert.Equal("Customer service: " + TestTown.World.custom_service.n_kefu, Shown("SetCanvas/TextNPhone"));   // the contacts of 20018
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
        Assert.Equal("300 300", TestTown.World.player.money[0] + " " + PlayerManager.GetInstance().GetMoney(SourceType.Diamond));
        Click("SetCanvas/ButtonChangePhoto");
        Click("SetCanvas/MChangePhotoPanel");   // a tap on the box's backdrop closes it; its heads still work when it opens again
        Click("SetCanvas/ButtonChangePhoto");
        PlayerInput.Click(Game.Find("SetCanvas/MChangePhotoPanel/Container").transform.GetChild(2).gameObject);
        Settle();
        Assert.Equal(2u, TestTown.World.player.photo_id);
        Assert.Equal("head_2", Game.Find("SetCanvas/ImagePlayerPhoto").GetComponent<Common.Tools.AtlasImage>().spriteName);
        Assert.False(Game.Find("SetCanvas/MChangePhotoPanel").activeSelf);
    }

    // The customer-service screen, opened from the town's heart tree by its help bar's ConnectButton (HandleButtonControl.OnConnect):
    // the questions wait for replies; once they are read, the reply customer service pushes (20051) lights the tree's tip.
    [Fact]
    public void Feedback_FromTheHeartTreeSendsTwoQuestionsRefusesAnEmptyOneAndTheReplyLightsTheTreesTip()
    {
        TestTown.Start("account-tests");
        GameObject tip = Game.Find("BuildingTipCanvas").transform.Cast<Transform>().SelectMany(c => c.gameObject.GetComponents<ShowCanClickTip>()).Single(t => t.MType == ShowCanClickType.HEART_TREE).gameObject;
        Click("HeartTree");
        Click("BuildingTipCanvas/OneButtonHelp/ConnectButton");
        Assert.Equal("Up to 250 letters", Shown("FeedBackCanvas/TextQuestionLetters"));
        Click("FeedBackCanvas/ButtonSummit");
        Assert.Empty(TestTown.World.feedbacks);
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
        Click("FeedBackCanvas/ButtonClose1");
        Click("FeedBackCanvas/ButtonClose0");
        Click("HeartTree");
        Assert.False(tip.activeSelf || Game.Find("BuildingTipCanvas/OneButtonHelp").activeSelf);
        Assert.True(Game.Until(() => tip.activeSelf, 400));
        Assert.Equal(TestTown.World.feedback_respond, FeedBackManager.GetInstance().GetFeedBackDatas()[1].respond);
    }

    [Fact]
    public void GiftCode_GrantsEachCodeOnceAndShowsTheGrantedItems()
    {
        TestTown.Start("account-tests", w => w.gift_codes["TWIN"] = new msg_g2c_use_gift_code { treasure = { new msg_treasure { uniqueid = 9001, treasureid = 30010100 }, new msg_treasure { uniqueid = 9002, treasureid = 30010100 } } });
        Click("MainCanvas/SetButton");
        Click("SetCanvas/BtGiftBagFor");
        Type("SetCanvas/MGiftBagForPanel/MInputField", "twin");   // two of one treasure: shown once, two of it
        Click("SetCanvas/MGiftBagForPanel/BtOk");
        Game.Frames(60);
        Assert.Equal(("2", 1), (Shown("GeneralGetObjsCanvas/Container/Pos0/test0/TextObjNum"), Game.Find("GeneralGetObjsCanvas/Container").transform.childCount));
        Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel");   // tapped away, the gift panel closes
        Settle();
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
        Assert.Equal(new[] { "TWIN", "WELCOME", "GOLD2026" }, TestTown.World.used_gift_codes);
    }

    // A new player (no guide group done) goes from the login into the guide's first fight (guanka_guide1) with the guide's
    // heroes: the intro text, the words of each step click by click (a click elsewhere is ignored), the enemy comes, the
    // guide's hero is sent, the dragon comes with the hand pointing at his skill, the skill dragged lets the fight run to
    // its closing words, no exception logged; 10016 takes the player to the town with the chapter kept, and the next
    // login goes to the town.
    [Fact]
    public void Guide_ANewPlayerIsLedThroughTheFirstFightWordByWordToTheTownOnce()
    {
        void LogInAgain() => TestTown.LogInAgain("account-tests");
        TestTown.Start("account-tests");
        TestTown.World.guide_chapters.Clear();
        System.IO.TextWriter stderr = System.Console.Error, log = new System.IO.StringWriter();
        System.Console.SetError(log);   // the game's log in the fight
        LogInAgain();
        Assert.True(Game.Until(() => Shown("MonoSingleton/ImagedMessagePanel/WordText") == "My lord! The raiders have found our camp.", 800));
        Assert.Equal("fight", Application.loadedLevelName);
        Assert.Equal("The old kingdom has fallen.\nRaiders burn the borderlands...", Shown("UIFight/GuideText"));
        Click("UIFight/FightSpeedUpButton");
        Assert.Equal("My lord! The raiders have found our camp.", Shown("MonoSingleton/ImagedMessagePanel/WordText"));
        Click("MonoSingleton/ImagedMessagePanel");
        Assert.Equal("Hold the walls until our heroes arrive!", Shown("MonoSingleton/ImagedMessagePanel/WordText"));
        Click("MonoSingleton/ImagedMessagePanel");
        Assert.True(Game.Until(() => Shown("MonoSingleton/ImagedMessagePanel/WordText") == "Commander! The enemy is at our gates!", 200));
        Assert.NotEmpty(Game.Roots().Where(r => r.name == "m2001(Clone)"));
        Click("MonoSingleton/ImagedMessagePanel");
        Click("MonoSingleton/ImagedMessagePanel");
        Assert.False(Game.Find("MonoSingleton/ImagedMessagePanel").activeSelf);
        Assert.True(Game.Find("UIFight/goArmyHeroButtonAreas").activeSelf);
        Assert.Equal("hero_1", Game.Find("UIFight/herosContainer/ArmyButton0/ImageHeroIcon").GetComponent<Common.Tools.AtlasImage>().spriteName);
        PlayerInput.Click(Game.Roots().First(r => r.name == "PlaceArmyAreaUpRight(Clone)"));   // the hero dropped: the dragon comes
        Game.Frames(3);
        Assert.Equal("Our dragon is here! Drag his fire onto the raiders.", Shown("MonoSingleton/ImagedMessagePanel/WordText"));
        GameObject hand = Game.Find("BuildingTipCanvas/guide_hand(Clone)");
        Assert.True(hand.activeSelf);
        Click("MonoSingleton/ImagedMessagePanel");
        GameObject image = Game.Find("m3001(Clone)/CaptainSkillImage(Clone)");
        Vector3 raider = Game.Roots().First(r => r.name == "m2001(Clone)").transform.position;
        Game.Frames(300);   // the guide's pause: nothing moves before the fire
        Assert.Equal(raider, Game.Roots().First(r => r.name == "m2001(Clone)").transform.position);
        Vector2 from = Camera.main.WorldToScreenPoint(image.transform.position);
        PlayerInput.Drag(image, 640 - from.x, 360 - from.y);   // onto the castle
        Assert.False(hand.activeSelf);
        Assert.True(Game.Until(() => FightManager.GetInstance().IsGameOver(), 3000));
        System.Console.SetError(stderr);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal("Victory! Now lead us home.", Shown("MonoSingleton/ImagedMessagePanel/WordText"));
        Click("MonoSingleton/ImagedMessagePanel");   // 10016: back to the town, the chapter done
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600));
        Assert.Equal(new uint[] { 1 }, TestTown.World.guide_chapters);
        Assert.True(UserGuideManager.GetInstance().IfNotInGuide());
        Assert.Empty(EventTriggerManager.WhiteList);
        LogInAgain();
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600));
    }

    // A group done goes to the server (10701) and comes back with the guide's state at the next login (10700).
    [Fact]
    public void Guide_ACompletedGroupIsKeptByTheServerForTheNextLogin()
    {
        TestTown.Start("account-tests");
        Assert.False(UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.UpHeroLevel));
        UserGuideManager.GetInstance().CompleteGroup(GuideGroupEnum.UpHeroLevel);
        Assert.True(Game.Until(() => TestTown.World.guide_chapters.Contains((uint)GuideGroupEnum.UpHeroLevel), 100));
        var done = TestTown.World.guide_chapters;
        TestTown.Start("account-tests", w => w.guide_chapters = done);
        Assert.True(UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.UpHeroLevel));
    }

    // The town's GM console (GMCanvas: CmdToggle with its toggle and button calls): the toggle shows the command line, the
    // button sends the typed command, the server runs it on its world; a command it does not know changes nothing.
    [Fact]
    public void GmConsole_ShowsOnToggleAndRunsTypedCommandsOnTheServer()
    {
        TestTown.Start("account-tests");
        Assert.False(Game.Find("GMCanvas/MInputField").activeSelf);
        Click("GMCanvas/MToggle");
        Assert.True(Game.Find("GMCanvas/MInputField").activeSelf && Game.Find("GMCanvas/MButton").activeSelf);
        foreach (string line in new[] { "money 0 999", "money 99 1" })
        {
            Type("GMCanvas/MInputField", line);
            Click("GMCanvas/MButton");
            Settle();
        }
        Assert.Equal("999", Shown("MainCanvas/ResourceBar/TextDiamond"));
        Click("GMCanvas/MToggle");
        Assert.False(Game.Find("GMCanvas/MInputField").activeSelf || Game.Find("GMCanvas/MButton").activeSelf);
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
        TestTown.Start("account-tests", w => w.player.name = "Guest#10001");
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
        Assert.Equal(500u, TestTown.World.player.money[0]);
    }
}
