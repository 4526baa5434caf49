/*
 * Runs the mail, rankings, peerage, friends, friend chat and world and family chat screens the way
 * a player uses them. TestTown.Start logs in against the "social-tests" world, and an optional
 * callback edits that world first. The Click helpers tap and then run frames so replies can
 * arrive. Each test then checks both the shown Text components and W, the server-side world the
 * handlers change. PushMoney sends a server push directly, to drive the peerage popup without any
 * click.
 */
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The social jobs (mail, rankings and peerage, friends, friend chat, world and family chat), each run the way the game
// runs it: the player logs in to the server stand-in, the town opens the job's screen, the player clicks.
[Collection("Game")]
public class SocialJobTests
{
    /// <summary>
    /// Shortcut to the server-side world; assertions on it check what the server stored, not what
    /// the client shows.
    /// </summary>
    static World W => TestTown.World;

    static void Click(GameObject go, int frames = 10)
    {
        PlayerInput.Click(go);
        Game.Frames(frames);
    }

    /// <summary>
    /// Throws an XunitException naming the path when nothing is found, so the failure names the
    /// missing object.
    /// </summary>
    static void Click(string path, int frames = 10) => Click(Game.Find(path) ?? throw new Xunit.Sdk.XunitException("not shown: " + path), frames);

    /// <summary>
    /// Collects the text of every Text under root whose object has the given name, in hierarchy
    /// order, so lists can be compared in the order shown.
    /// </summary>
    static string[] Texts(Component root, string name) =>
        root.GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();

    /// <summary>
    /// Returns null once the server's mailbox no longer holds the id, which the tests use to
    /// confirm a deletion.
    /// </summary>
    static msg_mail Mail(uint id) => W.mails.FirstOrDefault(m => m.mailid == id);

    /// <summary>
    /// Finds the mail list item by its shown title; First throws when no item has that title.
    /// </summary>
    static void OpenMail(MailCanvas canvas, string title) =>
        Click(canvas.tfGrid.GetComponentsInChildren<MailCanvasItem>().First(i => i.txtDesc.text == title).gameObject);

    [Fact]
    public void MailReadDeletedTakenAndClearedChangesTheServersMailboxAndGoldPastTheStoreAsksFirst()
    {
        TestTown.Start("social-tests", w =>
        {
            // Mail 4 carries one packed attachment, large enough that taking it would pass the
            // Gold store limit, as the confirmation box later says.
            w.mails.Add(new msg_mail { mailid = 4, send_tm = 1765360800000, context = "102#", sender = "Treasury",
                title = "Hoard", type = 1, attachments = { 1ul << 48 | 9000000ul << 16 } });
            w.mails.First(m => m.mailid == 3).attachments.Add(104ul << 48 | 201ul << 16 | 1);   // and the captain 201
        });
        Click("MainCanvas/MailButton");
        MailCanvas canvas = Object.FindObjectOfType<MailCanvas>();
        // The list fills after the server's reply, so this waits up to 100 frames for all four
        // titles.
        Assert.True(Game.Until(() => Texts(canvas.tfGrid, "txtDesc").Length == 4, 100));
        Assert.Equal(new[] { "Welcome", "Walls", "Weekly reward", "Hoard" }, Texts(canvas.tfGrid, "txtDesc"));
        // Status 1 is the server's read mark, set because the first mail opens as soon as the list
        // is shown.
        Assert.Equal(1u, Mail(1).status);   // the first opens as the list shows: read on the server
        Assert.Equal("Welcome to the realm, Player10001! Your town awaits.", canvas.mailOpenView.txtContent.text);
        OpenMail(canvas, "Walls");
        // A read mail without attachments offers Delete, and its button removes the mail from the
        // server's mailbox.
        Assert.Equal((1u, "Delete"), (Mail(2).status, canvas.mailOpenView.txtBtnName.text));
        Click(canvas.mailOpenView.goGet);
        Assert.Null(Mail(2));
        OpenMail(canvas, "Weekly reward");
        // Gold is read before taking the mail, so the 5000 it adds can be checked on both the
        // server and the client.
        uint gold = W.player.money[(int)SourceType.Gold];
        Assert.Equal("Take All", canvas.mailOpenView.txtBtnName.text);
        Click(canvas.mailOpenView.goGet);
        Assert.Null(Mail(3));
        Assert.True(CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(201).ifHave);
        Assert.Equal(gold + 5000, W.player.money[(int)SourceType.Gold]);
        Assert.Equal((int)gold + 5000, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel", 5);
        Assert.Equal(new[] { "Welcome", "Hoard" }, Texts(canvas.tfGrid, "txtDesc"));
        OpenMail(canvas, "Hoard");
        // Waits only 3 frames: taking this mail first asks for confirmation, and cancelling leaves
        // mail 4 on the server.
        Click(canvas.mailOpenView.goGet, 3);
        GameObject box = Game.Find("MessageBoxSelectCanvas(Clone)");
        Assert.Equal("Taking this would pass your Gold store limit. Take it anyway?", box.GetComponent<MessageBoxCanvasController>().ContextText.text);
        Click(box.GetComponent<MessageBoxCanvasController>().btnCancel.gameObject, 3);
        Assert.NotNull(Mail(4));
        // The clear removes only the read mails with nothing to take, so Welcome goes and Hoard,
        // still holding its attachment, stays.
        Click(canvas.goAllClear);   // clears the read mails with nothing left to take
        Assert.Equal(new[] { "Hoard" }, Texts(canvas.tfGrid, "txtDesc"));
        Assert.Equal(new uint[] { 4 }, W.mails.Select(m => m.mailid));
        canvas.ClosePanel();
    }

    [Fact]
    public void RankingsListTheServersPlayersAndFamiliesByCupsThePeerageOfTheCupsAndARankedPlayersBase()
    {
        // 700 cups fall in the Baron band, whose ceiling of 1000 is shown as "700/1000".
        TestTown.Start("social-tests", w => w.player.money[(int)SourceType.Resource_Medal] = 700);
        Click("MainCanvas/RankButton", 20);
        RankCanvas canvas = Object.FindObjectOfType<RankCanvas>();
        Assert.Equal(("Baron", "700/1000"), (canvas.mPeeragePanel.mPeerageName.text, canvas.mPeeragePanel.mJiangbeiNum.text));
        Click("RankCanvas/togSingle");
        // Players are listed by cups and the logged-in player is third, matching "My rank: 3".
        Assert.Equal(new[] { "Cedric", "Aldric", "Player10001", "Brenna", "Dagny" }, Texts(canvas.tfGrid, "txtUserName"));
        Assert.Equal("My rank: 3", canvas.txtMyRank.text);
        Click("RankCanvas/goLeft");   // there is no page before the first
        Assert.Equal("1/10", canvas.mPageNum.text);
        Assert.Equal(5, Texts(canvas.tfGrid, "txtUserName").Length);
        Click("RankCanvas/togFamily");
        Assert.Equal(new[] { "Iron Wolves", "Red Banners", "Stone Guard", "Iron Shut" }, canvas.tfGrid.GetComponentsInChildren<FamilyRankItem>().Select(f => f.TextName.text));
        Click("RankCanvas/togSingle");
        // The "(Clone)(Clone)" name is the one the ranking rows carry in the scene.
        Click("RankCanvas/tfGrid/RankCanvasItem(Clone)(Clone)[0]/mGo", 3);
        Click("MessageBoxCanvas(Clone)/btnOK", 0);   // visits Cedric's base
        // Loading the other player's base can take long, so this waits up to 400 frames for the
        // info panel and the b201 building.
        Assert.True(Game.Until(() => Game.Find("UIFight/RankLookPlayerInfo") is GameObject g && g.activeInHierarchy && Game.Find("b201(Clone)") != null, 400));
        RankLookPlayerInfo look = Game.Find("UIFight/RankLookPlayerInfo").GetComponent<RankLookPlayerInfo>();
        Assert.Equal(("15", "Cedric", "2100"), (look.txtLevel.text, look.txtName.text, look.txtNum.text));
        Click(look.goClose, 0);   // back in the town at the ranking it was left from
        // Returning succeeds once the town's UIMain exists again, the RankCanvas is shown and
        // OpenTheRankPanelDataList has been cleared to null.
        Assert.True(Game.Until(() => UIMain.GetInstance() != null && Object.FindObjectOfType<RankCanvas>() is RankCanvas back && back.IsShow
            && MapDataManager.GetInstance().OpenTheRankPanelDataList == null, 400));
    }

    /// <summary>
    /// Copies the server's whole money array into a sync push, so the client receives every
    /// currency as the server holds it.
    /// </summary>
    static void PushMoney()
    {
        msg_g2c_money_data_sync_push sync = new msg_g2c_money_data_sync_push();
        sync.money.AddRange(W.player.money);
        TestTown.Push((int)g2c_packet_id.packet_g2c_money_data_sync_push, sync);
    }

    // The HUD shows a change of peerage once, as the pushed cups move the player out of the title's band.
    [Fact]
    public void APeerageChangePlaysItsPromotionOrDemotionWithTheNewTitleOnce()
    {
        TestTown.Start("social-tests", w => w.player.money[(int)SourceType.Resource_Medal] = 700);
        Assert.Null(Game.Find("BanneretChangedBackground"));   // the title the player came in with
        // 1200 cups lie above the Baron band and give Count with the promotion text, while 100
        // gives Knight with the demotion text.
        foreach (var (cups, title, text) in new[] { (1200u, "Count", "UpgradeText"), (100u, "Knight", "DegradeText") })
        {
            W.player.money[(int)SourceType.Resource_Medal] = cups;
            PushMoney();
            // The popup is looked up before any frame runs, so the push must show it at once.
            BanneretChangedBackground shown = Game.Find("BanneretChangedBackground").GetComponent<BanneretChangedBackground>();
            Game.Frames(30);
            Assert.Equal((title, true), (shown.BanneretName.text, Game.Find("BanneretChangedBackground/" + text).activeSelf));
            Assert.True(Game.Until(() => !shown.gameObject.activeSelf, 100));
            // A second push with unchanged cups must not show the popup again, which keeps the
            // change shown only once.
            PushMoney();
            Assert.False(shown.gameObject.activeSelf);
        }
    }

    [Fact]
    public void PeerageIsTheRankWhoseCupBandHoldsTheCupsAndTheLastHasNoCeiling()
    {
        PeerageManager peerage = PeerageManager.GetInstance();
        // 0 falls in the lowest band, 999 in the band below 1000, and 50000 in the last band,
        // which has no ceiling.
        Assert.Equal("Knight", peerage.GetPeerageDataByCup(0).name);
        Assert.Equal("Baron", peerage.GetPeerageDataByCup(999).name);
        Assert.Equal("Count", peerage.GetPeerageDataByCup(50000).name);
    }

    /// <summary>
    /// Finds a friend's list item by guid; First throws when that guid is not listed.
    /// </summary>
    static FriendListItem Friend(FriendCanvas canvas, ulong guid) => canvas.FrdContainerGrid.GetComponentsInChildren<FriendListItem>().First(f => f.ReturnGuid() == guid);

    [Fact]
    public void FriendsAgreeingDeletingAndSearchingChangeTheServersFriendsAndAFriendlyBattleOpensOnTheFriendsBase()
    {
        TestTown.Start("social-tests");
        Click("MainCanvas/FrdButton", 20);
        FriendCanvas canvas = Object.FindObjectOfType<FriendCanvas>();
        Assert.Equal(new[] { "Aldric" }, Texts(canvas.FrdContainerGrid, "TextFrdName"));
        Click(canvas.ButtonFriendRequest.gameObject);
        // Agreeing to 10003's request adds it to the server's friends after 10002.
        Click(Friend(canvas, 10003).ButtonAgree.gameObject);
        Assert.Equal(new ulong[] { 10002, 10003 }, W.friends);
        Click(canvas.ButtonFriendAll.gameObject);
        // The names are sorted because only which friends are listed is checked, not their order.
        Assert.Equal(new[] { "Aldric", "Brenna" }, Texts(canvas.FrdContainerGrid, "TextFrdName").OrderBy(n => n));
        Click(canvas.gameObject, 3);   // a tap on an empty spot; a friend's box still opens after it
        Click(Friend(canvas, 10003).gameObject, 3);
        Click(canvas.ButtonDeleteFriend.gameObject);
        Assert.Equal(new ulong[] { 10002 }, W.friends);
        Assert.Equal(new[] { "Aldric" }, Texts(canvas.FrdContainerGrid, "TextFrdName"));
        // One friend remains, out of a limit of 50.
        Assert.Equal("1/50", canvas.TextFriendNum.text);
        Click(canvas.ButtonFriendSearch.gameObject);   // nothing to look for yet
        Assert.Equal(new[] { "Aldric" }, Texts(canvas.FrdContainerGrid, "TextFrdName"));
        PlayerInput.Type(canvas.InputFieldFriendName.gameObject, "Dagny");
        Click(canvas.ButtonFriendSearch.gameObject);
        // A search for a typed name lists only the player found, replacing the friends list.
        Assert.Equal(new[] { "Dagny" }, Texts(canvas.FrdContainerGrid, "TextFrdName"));
        Click(canvas.ButtonFriendAll.gameObject);
        Click(Friend(canvas, 10002).gameObject, 3);
        Click(canvas.ButtonFightFriend.gameObject);
        // Attacks with no extra frames, then waits up to 400 frames for the battle UI and the
        // friend's b201 building.
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack", 0);
        Assert.True(Game.Until(() => Game.Find("UIFight/herosContainer/ArmyButton1") != null && Game.Find("b201(Clone)") != null, 400));
        Assert.Equal(EnterMapModle.FRIENDS_BATTLE, MapDataManager.GetInstance().GetEnterMapModle());
    }

    [Fact]
    public void FriendChatShowsTheFriendsWaitingLineAndTheSentOnesAndSkipsAnEmptyOne()
    {
        TestTown.Start("social-tests");
        Click("MainCanvas/FrdButton", 20);
        FriendCanvas canvas = Object.FindObjectOfType<FriendCanvas>();
        // The server holds no lines from the player yet, and Aldric's waiting line is checked in
        // the chat panel below.
        Assert.Empty(W.friend_lines);
        Click(canvas.FrdContainerGrid.GetComponentInChildren<FriendListItem>().ButtonChat.gameObject);
        FriendChatsPanel chat = canvas.mFriendChatsPanel;
        Assert.Equal("Chat with Aldric", chat.TextFrdChatTitle.text);
        Assert.Contains("The walls held. Thanks for the help!", chat.ChatsContainer.GetComponentsInChildren<ChatFrdListItem>().Select(c => c.TextChatContent.text));
        int mine = chat.ChatsContainer.GetComponentsInChildren<ChatSeltListItem>().Length;   // the game keeps the lines of earlier runs
        // The input is still empty, so this send adds no line.
        Click(chat.ButtonSendChat.gameObject);
        Assert.Equal(mine, chat.ChatsContainer.GetComponentsInChildren<ChatSeltListItem>().Length);
        foreach (string line in new[] { "Hello Aldric", "Raid at dusk?" })
        {
            PlayerInput.Type(chat.InputFieldChat.gameObject, line);
            Click(chat.ButtonSendChat.gameObject, 25);
        }
        // Skip(mine) leaves out the lines from earlier runs, so only this run's two lines are
        // compared, in the order sent.
        Assert.Equal(new[] { "Hello Aldric", "Raid at dusk?" }, chat.ChatsContainer.GetComponentsInChildren<ChatSeltListItem>().Skip(mine).Select(c => c.TextChatContent.text));
        chat.ClosePanel();
        canvas.ClosePanel();
    }

    [Fact]
    public void WorldChatShowsTheSentLineAsTheServerHandsItBackAndFamilyChatAsTheFamilyPushesIt()
    {
        TestTown.Start("social-tests", w =>
        {
            // Puts the player into family 7 on the server, both as its coc id and as a member with
            // post 3.
            w.my_coc_id = 7;
            w.families.First(f => f.base_info.coc_id == 7).members.Add(new msg_coc_member { guid = w.guid, name = w.player.name, lv = w.player.level, post = 3 });
        });
        // Waits until the client learns it is in a family, so the family chat can be used.
        Assert.True(Game.Until(() => FamilyManager.GetInstance().GetFamilyData().ifInFamily, 100));
        Click("MainCanvas/ChatButton");
        WorldChatCanvas canvas = Object.FindObjectOfType<WorldChatCanvas>();
        Click(canvas.ButtonSendChat.gameObject);   // an empty line is not sent
        // The world chat already held one line, and the empty send left the count at one.
        Assert.Single(W.world_chat);
        PlayerInput.Type(canvas.InputFieldChat.gameObject, "Hello realm");
        Click(canvas.ButtonSendChat.gameObject);
        Assert.Equal("", canvas.InputFieldChat.text);
        Assert.Equal("Hello realm", W.world_chat.Last().msg);
        Game.Frames(70);   // the town asks the server for new chat every few seconds
        // The sent line comes first, above the line that was already there, once the periodic chat
        // fetch has run.
        Assert.Equal(new[] { "Hello realm", "Anyone up for a raid?" }, Texts(canvas.tableViewController, "TextChatContent").Take(2));
        Click(canvas.ButtonFamily.gameObject);
        foreach (string line in new[] { "Hold the gate", "Archers to the wall" })
        {
            PlayerInput.Type(canvas.InputFieldChat.gameObject, line);
            Click(canvas.ButtonSendChat.gameObject);
        }
        // Lines are sorted by message because the comparison is about which lines are shown, not
        // their order, and messages containing "/" are filtered out.
        Assert.Equal(new[] { ("Player10001", "Archers to the wall"), ("Player10001", "Hold the gate") }, canvas.tableViewController.GetComponentsInChildren<FamilyChatItem>()
            .Where(i => !i.TextMsg.text.Contains("/")).Select(i => (i.TextName.text, i.TextMsg.text)).OrderBy(x => x.Item2));   // beside the family's help requests
        canvas.ClosePanel();
    }
}
