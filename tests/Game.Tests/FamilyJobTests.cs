/*
 * Plays the family features through the game's own screens and checks both what the screens show
 * and what the server's World then holds. FamilyJobTests starts the town with TestTown.Start,
 * often seeding the World through In. It then clicks paths found by Game.Find and steps frames,
 * waiting on FamilyManager state for server replies that arrive frames later. FamilyRulesTests
 * skips the game and sends requests straight to a fresh Handlers through TestTown.Ask, checking
 * each status in turn. At shifts the server's clock to a weekday so that each war stage can be
 * reached.
 */
using System;
using System.IO;
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The family jobs, each from the town the way the player does them: the family button, the family screen's tabs and
// functions, the family map; the server stand-in's world holds the families.
[Collection("Game")]
public class FamilyJobTests
{
    /// <summary>
    /// Path prefixes under FamilyCanvas, joined to child names by plain concatenation, so each
    /// keeps its trailing slash.
    /// </summary>
    const string Info = "FamilyCanvas/FamilyInfoPartPanel/", Search = "FamilyCanvas/FamilySearchPartPanel/";
    /// <summary>
    /// Read through the property on each use, so a helper always sees the current FamilyManager
    /// instance.
    /// </summary>
    static FamilyManager Families => Singleton<FamilyManager>.GetInstance();

    static string Text(string path) => Game.Find(path)?.GetComponent<Text>()?.text;
    /// <summary>
    /// Fails at once with the missing path and the loaded scene instead of clicking null. The
    /// frames after the click (20 by default) give the screen time to answer; callers pass fewer
    /// when only a panel opens.
    /// </summary>
    static void Click(string path, int frames = 20)
    {
        PlayerInput.Click(Game.Find(path) ?? throw new InvalidOperationException("not found: " + path + " in " + Application.loadedLevelName));
        Game.Frames(frames);
    }
    /// <summary>
    /// Only active children count, so hidden grid items are not listed; the texts are joined with
    /// '|', and some tests split them again to compare.
    /// </summary>
    static string Names(string grid, string text) => string.Join("|", Game.Find(grid).transform.Cast<Transform>()
        .Where(t => t.gameObject.activeInHierarchy).Select(t => t.Find(text).GetComponent<Text>().text));
    // A join, leave or create: waits for the server's reply (late under load), then lets the screen show it.
    static void ClickUntilIn(string path, bool inFamily)
    {
        // Steps five frames after the click, then waits up to 200 frames for ifInFamily to reach
        // the wanted value, failing with the path if it never does; five more frames let the
        // screen redraw.
        Click(path, 5);
        Assert.True(Game.Until(() => Families.GetFamilyData().ifInFamily == inFamily, 200), "no reply to " + path);
        Game.Frames(5);
    }
    static void Gains() => Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel", 5);   // the gains shown, tapped away
    /// <summary>
    /// Clicks the SonFuncGrids child whose index is the enum's number, so the enum order has to
    /// match the children's order.
    /// </summary>
    static void Function(FmlSonFucnEmum f, int frames = 20)
    {
        PlayerInput.Click(Game.Find(Info + "SonFuncGrids").transform.GetChild((int)f).gameObject);
        Game.Frames(frames);
    }

    // The player in the Iron Wolves at a post (0 leader: Aldric steps down to elder), the family at a level.
    static Action<World> In(uint post, uint lv = 3) => w =>
    {
        // In returns a seed for TestTown.Start and does not change a World itself. In(2) adds the
        // player at post 2 to a level 3 family; In(0, 5) adds him at post 0 to a level 5 family
        // and sets the first member's post to 1. First throws if the World has no family with
        // coc_id 7.
        Family f = w.families.First(x => x.base_info.coc_id == 7);
        w.my_coc_id = 7;
        f.base_info.lv = lv;
        if (post == 0) f.members[0].post = 1;
        // The new member copies guid, name, level and photo from the World's player, so the family
        // lists the same player the game signed in as.
        f.members.Add(new msg_coc_member { guid = w.guid, name = w.player.name, lv = w.player.level, photo_id = w.player.photo_id, post = post });
    };

    // Starts in the town (in the family when seeded so: the server's login pushes tell the game) and opens the family screen.
    static void OpenFamily(Action<World> seed = null)
    {
        // TestTown.World is the World the server answers from; the tests read it and change it
        // directly, as the war test does with the clock.
        TestTown.Start("family-tests", seed);
        // With a seed the player starts in a family, so this waits up to 200 frames for both the
        // in-family flag and a non-empty member list; without a seed there is nothing to wait for.
        if (seed != null) Assert.True(Game.Until(() => Families.GetFamilyData().ifInFamily && Families.GetFamilyMemberDatas().Count > 0, 200), "no family pushes");
        // Opens the family screen and steps 40 frames before the test's first click.
        Click("MainCanvas/FamilyButton", 40);
    }

    [Fact]
    public void FamilyFindJoinLeave_SearchesViewsJoinsAndLeavesAFamily()
    {
        OpenFamily();
        // Sorted before comparing, because only which families appear is checked, not their order.
        Assert.Equal(new[] { "Iron Wolves", "Red Banners", "Stone Guard" }, Names("FamilyCanvas/FamilyJoinPanel/MemberGrid", "TextFamilyName").Split('|').OrderBy(n => n));
        Click("FamilyCanvas/BtnFamilyResearch", 2);
        PlayerInput.Type(Game.Find(Search + "InputFieldFriendName"), "Stone");   // asks 500 cups: not one the player can join
        Click(Search + "ButtonFriendSearch");
        // The result count reads 0 for the family the player cannot join.
        Assert.Equal("0", Text("FamilyCanvas/FamilySearchResultPartPanel/TextsearchResult"));
        // The result panel's own search button leads back to the search field for the second
        // search.
        Click("FamilyCanvas/FamilySearchResultPartPanel/ButtonFriendSearch", 2);
        PlayerInput.Type(Game.Find(Search + "InputFieldFriendName"), "Wolves");
        Click(Search + "ButtonFriendSearch");
        Assert.Equal("Iron Wolves", Names("FamilyCanvas/FamilySearchResultPartPanel/MemberGrid", "TextFamilyName"));
        // Tapping the single result opens that family's info, with 2 of 35 members before the
        // player joins.
        Click("FamilyCanvas/FamilySearchResultPartPanel/MemberGrid/FamilySearchItem(Clone)");
        Assert.Equal("Iron Wolves 2/35", Text(Info + "TextFamilyName") + " " + Text(Info + "TextMemberNumValue"));
        ClickUntilIn(Info + "ButtonJoinFamilyDown", true);
        // The count goes from 2 to 3 on the reply, while the member list itself waits for the
        // server's push.
        Assert.Equal("Iron Wolves 3/35", Text(Info + "TextFamilyName") + " " + Text(Info + "TextMemberNumValue"));
        Assert.True(Game.Until(() => Families.GetFamilyMemberDatas().Count == 3, 100));   // the server's "family data valid" push: the game loads the members
        Click(Info + "ButtonExitFamily", 2);
        // Leaving asks for confirmation; OK sends it, and the helper waits for ifInFamily to turn
        // false.
        ClickUntilIn("MessageBoxCanvas(Clone)/btnOK", false);
        // The World is back to two members, so the leave reached the server and not only the
        // screen.
        Assert.Equal(2, TestTown.World.families.First(f => f.base_info.coc_id == 7).members.Count);
    }

    // A player in no family creates one: no name is refused; a name alone makes the family, led by him, shown at once
    // with the flag the flag panel starts at (the flag is picked as in the leader's edit).
    [Fact]
    public void FamilyFindJoinLeave_CreatesAFamilyWithANameOnly()
    {
        const string create = "FamilyCanvas/FamilyEditFamilyPartPanel/";
        OpenFamily();
        Click("FamilyCanvas/BtnCreateFamily", 2);
        // An OK while the name is empty leaves the player outside any family.
        Click(create + "BtnOk");
        Assert.False(Families.GetFamilyData().ifInFamily);
        PlayerInput.Type(Game.Find(create + "InputName"), "Silver Hawks");
        ClickUntilIn(create + "BtnOk", true);
        // The new family shows one member of 25 places and the flag item with id 10201.
        Assert.Equal("Silver Hawks 1/25 10201", Text(Info + "TextFamilyName") + " " + Text(Info + "TextMemberNumValue") + " " + Game.Find(Info + "MFmlFlagItem").GetComponent<FmlFlagItem>().mFlagID);
        // Single fails unless exactly one family has the name and the player is in it exactly
        // once; post 0 is the leader's.
        Assert.Equal(0u, TestTown.World.families.Single(f => f.base_info.name == "Silver Hawks").members.Single(m => m.guid == TestTown.World.guid).post);
    }

    [Fact]
    public void FamilySigninDonate_SignsInOpensTheBoxAndDonates()
    {
        OpenFamily(In(2));
        // The seeded family has 29 of 30 signed, and the player's sign-in makes 30, which the box
        // button below needs.
        Assert.Equal("29/30", Text(Info + "TextFamilySignNumPerNeed"));
        Click(Info + "ButtonFamilySign");
        Assert.Equal("30/30", Text(Info + "TextFamilySignNumPerNeed"));
        // The gains shown after signing are tapped away before the box button.
        Gains();
        Click(Info + "ButtonGetBox");
        // is_sign_award set shows that the box was taken.
        Assert.True(Families.is_sign_award);
        Gains();
        Click(Info + "ButtonNormalDonate", 2);
        // ButtonSure confirms the normal donation opened just before.
        Click(Info + "MFamilyContributePanel/ButtonSure");
        Assert.Equal("Donations: 1/1000", Text(Info + "MFamilyContributePanel/TextContributeNum"));
        // One donation gives the player 10 Coc_Donate, which the shop and science tests then
        // spend.
        Assert.Equal(10, Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate));
    }

    [Fact]
    public void FamilyMembersAdmin_TheLeaderAcceptsPromotesAndKicks()
    {
        const string list = "FamilyCanvas/FamilyMemberPartPanel/";
        OpenFamily(In(0));
        Click("FamilyCanvas/BtnFamilyMemberList", 20);
        FamilyMemberItem Item(string name) => Game.Find(list + "MemberGrid").GetComponentsInChildren<FamilyMemberItem>().SingleOrDefault(i => i.TextMemberName.text.StartsWith(name));   // names shown cut to 5 letters
        Assert.Equal(5, Game.Find(list + "MemberGrid").GetComponentsInChildren<FamilyMemberItem>().Length);   // 2 asking, 3 members
        PlayerInput.Click(Item("Brenn").ButtonAgree.gameObject);
        // Agreeing is done once Brenna's row gets an index text, which comes with the server's
        // member push; the game then holds 4 members.
        Assert.True(Game.Until(() => Item("Brenn")?.TextMemberIndex.text is string t && t != "", 100));   // now a member (the server's member push)
        Assert.Equal(4, Families.GetFamilyMemberDatas().Count);
        Game.Frames(2);

        // Member -> Elder: the arrow opens the post list (open until a tap outside it); a pick asks first: cancelled, then confirmed.
        FamilyMemberItem cedric = Item("Cedri");
        // Posts reopens the dropdown on each call and asserts that it opened; it returns the
        // list's items, which Unity's Dropdown names by index and text.
        GameObject[] Posts() { PlayerInput.Click(cedric.ImageArrow.gameObject); Game.Frames(2); Assert.True(cedric.DropdownJobSelects.gameObject.activeSelf);
            return cedric.DropdownJobSelects.transform.Find("Dropdown List").Cast<Transform>().Select(t => t.gameObject).ToArray(); }
        GameObject[] posts = Posts();
        Assert.Equal(new[] { "Item 0: Elder", "Item 1: Member", "Item 2: " + Lang.GetUIString(18034) }, posts.Select(p => p.name));   // the last hands over the lead
        // Picking Elder asks first, and cancelling leaves the row at Member.
        PlayerInput.Click(posts[0]);
        Click("MessageBoxCanvas(Clone)/btnCancel", 5);
        Assert.Equal("Member", cedric.TextMemberJob.text);
        PlayerInput.Click(Posts()[0]);
        // Confirming sends the change: Cedric's post becomes 1 in the World, and his row reads
        // Elder.
        Click("MessageBoxCanvas(Clone)/btnOK", 20);
        Assert.Equal(1u, TestTown.World.families.First(f => f.base_info.coc_id == 7).members.Single(m => m.name == "Cedric").post);
        Assert.Equal("Elder", Item("Cedri").TextMemberJob.text);

        // Tapping the row's left background selects Brenna, so the kick button acts on her.
        PlayerInput.Click(Item("Brenn").ImageLeftBg.gameObject);
        Click(list + "ButtonKick", 20);
        // Her row is gone from the grid, and she is gone from the family in the World.
        Assert.Null(Item("Brenn"));
        Assert.DoesNotContain(TestTown.World.families.First(f => f.base_info.coc_id == 7).members, m => m.name == "Brenna");

        Click("FamilyCanvas/BtnFamilyInfo", 30);                                  // the leader edits the family: joining needs approval, a new notice
        Click(Info + "ButtonEditFamily", 5);
        PlayerInput.Type(Game.Find(Info + "MFamilyEditFamilyPartPanel/InputDeclaration"), "Wolves only.");
        // Toggling ToggleNeedAgree turns approval on; only one frame is stepped before OK.
        Click(Info + "MFamilyEditFamilyPartPanel/ToggleNeedAgree", 1);
        Click(Info + "MFamilyEditFamilyPartPanel/BtnOk");
        // The new notice and the join type both show on the info panel after the edit.
        Assert.Equal("Wolves only. Needs approval", Text(Info + "TextFamilyNoticeOrNews") + " " + Text(Info + "TextFamilyTypeValue"));
    }

    // The leader's edit opens the flag panel: an icon picked (the seeded flag's colours kept), confirmed and sent with
    // the edit; a second edit changes the front colour (taking the other one off the back colour).
    [Fact]
    public void FamilyMembersAdmin_TheLeaderChangesTheFlagOnTwoEdits()
    {
        const string edit = Info + "MFamilyEditFamilyPartPanel/", flag = edit + "MChangeFlagColorPanel/";
        OpenFamily(In(0));
        // Edit runs one whole edit: open, flag panel, the given picks, confirm and OK. It checks
        // the flag the screen shows against the game's photo_id and returns the server's photo_id,
        // so each edit is checked on both sides.
        uint Edit(params string[] picks)
        {
            Click(Info + "ButtonEditFamily", 5);
            Click(edit + "BtnFlag", 5);
            foreach (string pick in picks) Click(flag + pick, 2);
            Click(flag + "ButtonConFirm", 2);
            Click(edit + "BtnOk");
            Assert.Equal(Families.GetFamilyData().photo_id, Game.Find(Info + "MFmlFlagItem").GetComponent<FmlFlagItem>().mFlagID);
            return TestTown.World.families.First(f => f.base_info.coc_id == 7).base_info.photo_id;
        }
        // The first edit picks the second icon and the second edit the second front colour; each
        // is compared as the number the server stored.
        Assert.Equal(20201u, Edit("ColorChooseIconGrid/FmlIconChooseItem(Clone)[1]"));
        Assert.Equal(20102u, Edit("ColorChooseRectFront/ColorChooseItem(Clone)[1]"));
    }

    [Fact]
    public void FamilyAssistRequests_AsksHelpForABuildingAndATreasureAndHelpsOthers()
    {
        // Adds membership at post 2 and sets building 2's lvup_tm to the current time in
        // milliseconds, so the building counts as upgrading.
        TestTown.Start("family-tests", w => { In(2)(w); w.buildings.First(b => b.id == 2).lvup_tm = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); });
        // One building request is already in the family before the player asks.
        Assert.True(Game.Until(() => Families.GetFamilyData().ifInFamily && Families.GetAssBuildDatasDic().Count == 1, 200));
        RemainTime remain = null;
        // Waits up to 100 frames for a RemainTime in the scene, the progress bar of the upgrading
        // building; remain keeps the one found.
        Assert.True(Game.Until(() => (remain = UnityEngine.Object.FindObjectOfType<RemainTime>()) != null, 100), "no building progress bar");
        Assert.True(remain.SpeedUpForFamily.activeSelf);
        PlayerInput.Click(remain.SpeedUpForFamily);
        Game.Frames(20);
        // Asking hides the family speed-up button and adds the player's request, so the server now
        // holds two building requests.
        Assert.False(remain.SpeedUpForFamily.activeSelf);
        Assert.Contains(Families.GetAssBuildDatasDic().Values, a => a.guid == TestTown.World.guid);
        Assert.Equal(2, TestTown.World.families.First(f => f.base_info.coc_id == 7).ass_build.Count);

        // Asking for a treasure's pieces: the "+" of its upgrade panel (scholar tower), confirmed; a second ask while the
        // first is open is refused.
        PlayerInput.Click(Game.Find("b605(Clone)"));
        Game.Frames(3);
        Click("BuildingTipCanvas/ThreeButtonNormal/EnterButton", 10);
        // Each pass asks for a treasure, first for the first one and then for the second; the
        // asserts after the loop show that only the first ask is kept.
        for (int i = 0; i < 2; i++)
        {
            // Opens the i-th treasure in the list, with 5 frames for its upgrade panel.
            PlayerInput.Click(Game.Find("TreasureCanvas").GetComponentsInChildren<TreasureListItem>()[i].gameObject);
            Game.Frames(5);
            Click("TreasureCanvas/mTreasureUpgradePanel/mJiahao", 2);
            // Each pass meets the same confirmation question before OK.
            Assert.Equal("Ask your family for pieces of this treasure?", Text("MessageBoxCanvas(Clone)/ContextText"));
            Click("MessageBoxCanvas(Clone)/btnOK", 20);
            Click("TreasureCanvas/mTreasureUpgradePanel/BtnClose", 5);
        }
        // Single proves there is exactly one request by the player, and it is for the first
        // treasure's item.
        Assert.Equal(30010100u, Families.GetAssTreaDatasDic().Values.Single(a => a.guid == TestTown.World.guid).item_id);   // the first treasure's
        Assert.Single(TestTown.World.families.First(f => f.base_info.coc_id == 7).ass_trea, a => a.guid == TestTown.World.guid);

        // Answering others: the family's donate function lists Cedric's building and Aldric's shard; each helps once.
        const string donate = "FamilyCanvas/FamilyDonatePartPanel/DonateGrid/FamilyDonateItem(Clone)/";
        // Back to the family screen through the town's family button to reach the donate function.
        Click("MainCanvas/FamilyButton", 40);
        Function(FmlSonFucnEmum.Donate);
        // The building tab lists Cedric's Arrow Tower with 1 of 5 helps.
        Assert.Equal("Arrow Tower Cedric 1/5", Text(donate + "TextName") + " " + Text(donate + "TextMemberName") + " " + Text(donate + "TextCount"));
        Click(donate + "ButtonHelp");
        // The player's help raises it to 2 of 5.
        Assert.Equal("2/5", Text(donate + "TextCount"));
        // BtnTreasureDonate switches the same grid to treasure requests, so the same item path now
        // reads Aldric's shard.
        Click("FamilyCanvas/BtnTreasureDonate");
        Assert.Equal("Dragon Shard 1 Aldric 0/5", Text(donate + "TextName") + " " + Text(donate + "TextMemberName") + " " + Text(donate + "TextCount"));
        Click(donate + "ButtonHelp");
        Click(donate + "ButtonHelp");                                              // once only: the second is refused
        Assert.Equal("1/5", Text(donate + "TextCount"));
        // After giving, the player holds none of item 100501.
        Assert.Equal(0, Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100501));
    }

    [Fact]
    public void FamilyScience_StudiesATechnologyUpToTheFamilysCap()
    {
        const string sci = "FamilyCanvas/FamilyScienceResearchPartPanel/";
        OpenFamily(In(2));
        // Donates first so the player has contribution to spend, then cancels the contribute panel
        // to reach the science button.
        Click(Info + "ButtonNormalDonate", 2);
        Click(Info + "MFamilyContributePanel/ButtonSure");
        Gains();
        Click(Info + "MFamilyContributePanel/ButtonCancel", 2);
        Click("FamilyCanvas/BtnScienceProduction", 30);
        // Two technologies are listed.
        Assert.Equal(2, Names(sci + "ScienceGrid", "TextFamilyScienceName").Split('|').Length);
        Click(sci + "ScienceGrid/FamilyScienceItem(Clone)", 2);
        Click(sci + "ButtonUplevel");
        // Takes the last two digits of each technology id, sorted and joined: ids ending in 00 and
        // 01 read "0,1".
        string Studied() => string.Join(",", Families.GetFamilyTechDatas().Select(t => t.char_tech_id % 100).OrderBy(l => l));
        Assert.Equal("0,1", Studied());
        // The study spent all 10 contribution from the donation.
        Assert.Equal(0, Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate));
        Click(sci + "ButtonUplevel");                                               // above the family's cap: refused
        Assert.Equal("0,1", Studied());
    }

    // The leader of a Lv.5 family raises Thick Armor from Lv.2 past Lv.3 (the family's exp pays); the detail shows the next level.
    [Fact]
    public void FamilyScience_RaisesATechnologyPastLevel3()
    {
        const string sci = "FamilyCanvas/FamilyScienceResearchPartPanel/";
        // Makes the player leader of a level 5 family and sets the family's second technology to
        // 202 before the start.
        OpenFamily(w => { In(0, 5)(w); w.families.First(x => x.base_info.coc_id == 7).tech[1].coc_tech_id = 202; });
        Click("FamilyCanvas/BtnScienceResearch", 30);
        Click(sci + "ScienceGrid/FamilyScienceItem(Clone)[0]", 2);
        // Each ButtonUpLevelLimit raises one level: 202 becomes 203, then 204 in the World.
        Click(sci + "ButtonUpLevelLimit");
        Click(sci + "ButtonUpLevelLimit");
        Assert.Equal(204u, TestTown.World.families.First(f => f.base_info.coc_id == 7).tech[1].coc_tech_id);
        // The detail then reads level 4 now and level 5 next, from five text fields in panel
        // order.
        Assert.Equal("Thick Armor Lv.4 +4% Lv.5 +5%", string.Join(" ", new[] { "TextFamilySelectScienceName", "TextBeforeLevel", "TextNowDes", "TextAfterLevel", "TextAfterDes" }.Select(t => Text(sci + t))));
    }

    [Fact]
    public void FamilyShop_ListsTheFamilyGoodsAndBuysWithContribution()
    {
        const string shop = "FamilyCanvas/MFamilyShopPanel/";
        OpenFamily(In(2));
        Function(FmlSonFucnEmum.Shop);
        // The shop holds one item, read from its ShoppingMalItem.
        Assert.Equal("Captain EXP Book", string.Join("|", Game.Find(shop + "mListGrid").GetComponentsInChildren<ShoppingMalItem>().Select(i => i.mName.text)));
        // The book count before buying; both later checks compare against it.
        int books = Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100201);
        Click(shop + "mListGrid/ShoppingMalItem(Clone)/mBuyBtn", 2);
        Click(shop + "mBuyPanel/mBuyBtn");                                          // no contribution yet: refused
        // Refused: the count is unchanged.
        Assert.Equal(books, Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100201));
        Click(Info + "ButtonNormalDonate", 2);
        Click(Info + "MFamilyContributePanel/ButtonSure");
        Gains();
        Click(Info + "MFamilyContributePanel/ButtonCancel", 2);
        Click(shop + "mListGrid/ShoppingMalItem(Clone)/mBuyBtn", 2);
        Click(shop + "mBuyPanel/mBuyBtn");
        // Bought once the contribution is there, and all 10 of it is spent.
        Assert.Equal(books + 1, Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100201));
        Assert.Equal(0, Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate));
    }

    // The campaign map from the family's battle function: a box not reached yet stays shut, the first opens; the taken
    // Outpost 1 is refused; Outpost 2 (two wins take it) is attacked with the squad and the fight won: the server counts
    // the win, the score reaches the second box, the gains come, and the game returns to the map; then Outpost 2 is scouted.
    [Fact]
    public void FamilyPveCampaign_AttacksAndScoutsCheckpointsAndClaimsScoreBoxes()
    {
        // The seed adds the FirstFight guide chapter to the World along with membership at post 2.
        OpenFamily(w => { In(2)(w); w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); });
        Function(FmlSonFucnEmum.Battle);
        // Waits up to 300 frames for both the family_map scene and its active campaign canvas.
        Assert.True(Game.Until(() => Application.loadedLevelName == "family_map" && Game.Find("UIFamilyPveCanvas") is GameObject g && g.activeSelf, 300), "no campaign map");
        Game.Frames(5);
        var pve = Singleton<FamilyPveManager>.GetInstance();
        // Group 1, score 150 and 3 battles, as the seeded World gives them.
        Assert.Equal("1 150 3", pve.NowGroupID + " " + pve.NowScore + " " + pve.BattleNum);
        Assert.StartsWith("150/", Text("UIFamilyPveCanvas/TextFightProgress"));
        Map_FamilyPvePoint[] Points() => Game.Find("MapRoot/MapPlane/Map").GetComponentsInChildren<Map_FamilyPvePoint>();
        Assert.Equal("Outpost 1 Outpost 2", string.Join(" ", Points().Select(p => p.Name.text)));
        // Tap clicks a point and returns the short hold panel, or null when none opens, as for a
        // checkpoint already taken.
        FamilyPveholdPanelShort Tap(int point) { PlayerInput.Click(Points()[point].CanClickArea); Game.Frames(2); return Game.Find("FamilyPveCanvas").GetComponentInChildren<FamilyPveholdPanelShort>(); }
        FamilyRewardBox[] boxes = Game.Find("UIFamilyPveCanvas/BoxParent").GetComponentsInChildren<FamilyRewardBox>();
        // money[1] is read from the World; the asserts below add 100 for the box and another 100
        // for the win.
        uint gold = TestTown.World.player.money[1];
        PlayerInput.Click(boxes[1].gameObject);                                     // not reached yet: nothing claimed
        Game.Frames(10);
        PlayerInput.Click(boxes[0].gameObject);
        Game.Frames(20);
        // GetRewardID lists the boxes claimed; tapping the box not yet reached added nothing.
        Assert.Equal(new uint[] { 1 }, pve.GetRewardID);
        Gains();
        Assert.Equal(gold + 100, TestTown.World.player.money[1]);

        Assert.Null(Tap(0));                                                        // taken already
        Assert.Equal("This checkpoint is already taken.", Game.Find("AlertMessage").GetComponentsInChildren<Text>().Last().text);
        FamilyPveholdPanelShort panel = Tap(1);
        Assert.Equal("Outpost 2 Lv.2", panel.mName.text + " " + panel.mLevel.text);
        Assert.Equal("100 1 10", string.Join(" ", panel.RewardParent.GetComponentsInChildren<FamilyPVETipRewardItem>().Select(r => r.Count.text)));   // gold, item, family resource
        Click("FamilyPveCanvas/" + panel.name + "/mAttactBtn");
        // No frames after the squad's attack; the wait below covers the scene load.
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300), "no fight");
        Game.Frames(40);
        Assert.Equal(EnterMapModle.FAMILY_PVE_ATTACK, MapDataManager.GetInstance().GetEnterMapModle());
        // Places every unit with FightJobTests.PlaceAll, then runs at most 4000 frames until the
        // fight ends.
        FightJobTests.PlaceAll();
        for (int i = 0; i < 4000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        Assert.Equal(EFightResult.Succese, FightManager.GetInstance().GetFightResult());
        Assert.True(Game.Until(() => Game.Find("UIFight/SuccessCanves/ReturnBtn") is GameObject r && r.activeInHierarchy, 100), "no result");
        // The win's 100 gold is already in the World once the result shows: 200 over the start.
        Assert.Equal(gold + 200, TestTown.World.player.money[1]);
        Click("UIFight/SuccessCanves/ReturnBtn", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "family_map" && Game.Find("UIFamilyPveCanvas") is GameObject g && g.activeSelf, 300), "not back on the map");
        Game.Frames(5);
        // The win adds 50 to the score, so 150 becomes 200, and the second box can now open.
        Assert.StartsWith("200/", Text("UIFamilyPveCanvas/TextFightProgress"));
        // Checkpoint 2 has one win and is not taken yet.
        Assert.Equal((1, false), (pve.GetAllCheckpoint()[2].WinNum, pve.GetAllCheckpoint()[2].IsPass));
        PlayerInput.Click(Game.Find("UIFamilyPveCanvas/BoxParent").GetComponentsInChildren<FamilyRewardBox>()[1].gameObject);
        Game.Frames(20);
        // Both boxes are now claimed.
        Assert.Equal(new uint[] { 1, 2 }, pve.GetRewardID);
        Gains();

        // Scouting from the same panel loads a fight scene in FAMILY_PVE_DETECT mode.
        PlayerInput.Click(Tap(1).mScoutBtn);
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300), "no scout");
        Game.Frames(40);
        Assert.Equal(EnterMapModle.FAMILY_PVE_DETECT, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Contains(Game.Roots(), r => r.name == "b101(Clone)");                 // the camp of guanka_2
    }

    // The family's domain map: its function under the family info (from family level 5) loads the domain and opens it.
    static void OpenDomain(Action<World> seed = null)
    {
        // In(0, 5) runs first, then the caller's seed, so the seed can change what In set; the
        // Land function must then reach family_map with the domain canvas active.
        OpenFamily(w => { In(0, lv: 5)(w); seed?.Invoke(w); });
        Function(FmlSonFucnEmum.Land);
        Assert.True(Game.Until(() => Application.loadedLevelName == "family_map" && Game.Find("UIFamilyDomainCanvas") is GameObject g && g.activeSelf, 300), "no domain map");
        Game.Frames(5);
    }

    [Fact]
    public void FamilyDomainDefense_OpensTheDomainWithItsBuildingsAndTheWarRecord()
    {
        const string domain = "UIFamilyDomainCanvas/";
        OpenDomain();
        Assert.Equal(TestTown.World.player.name, Text(domain + "PlayerName"));
        // Domain buildings 1 and 2, sorted because their order is not checked.
        Assert.Equal(new uint[] { 1, 2 }, MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyDomainBuildingInfo().Keys.OrderBy(k => k));
        // Guid 10002 is among the defenders, which are keyed by guid.
        Assert.Contains(10002ul, MonoSingleton<FamilyMapDataManager>.GetInstance().GetDefensePlayers().Keys);
        Click(domain + "ScoreButton");
        // ScoreButton shows the war record: one win, one loss, and two entries under
        // ScoreItemParent.
        Assert.Equal(new[] { "Wins: 1", "Losses: 1" }, new[] { Text(domain + "WinFightNumText"), Text(domain + "LoseFightNumText") });
        Assert.Equal(2, Game.Find(domain + "ScoreItemParent").transform.childCount);
    }

    // The domain's buildings stand on the map; the leader picks the Watchtower and puts two members on its places, once
    // choosing a place already taken (refused).
    [Fact]
    public void FamilyDomainDefense_TheLeaderSetsDefendersOnADomainBuilding()
    {
        const string domain = "UIFamilyDomainCanvas/", set = domain + "DefenseSetPanel/";
        OpenDomain(w => w.clock_shift_ms = At(DayOfWeek.Monday, 12));             // not in the war's fight stage: defenders stay then
        string me = TestTown.World.player.name;
        Map_FamilyDomainPoint[] points = Game.Find("MapRoot/MapPlane/Map").GetComponentsInChildren<Map_FamilyDomainPoint>();
        Assert.Equal("Fortress Watchtower", string.Join(" ", points.Select(p => p.Name.text)));
        PlayerInput.Click(points[1].CanClickArea);
        Game.Frames(2);
        Click(domain + "OneButtonPanel/DefenseSetButton", 2);
        // The building's name text ends with a space, and the assert keeps it.
        Assert.Equal("Watchtower ", Text(domain + "BuildingName"));
        // Choice finds a candidate by exact name; First throws if none matches.
        DomainPlayerSelect Choice(string name) => Game.Find(domain + "PlayerSelectItemParent").GetComponentsInChildren<DomainPlayerSelect>().First(c => c.PlayerName.text == name);
        Click(set + "Player0/AddImage", 10);
        Assert.Equal(new[] { me, "Cedric" }, Game.Find(domain + "PlayerSelectItemParent").GetComponentsInChildren<DomainPlayerSelect>().Select(c => c.PlayerName.text));   // by level; Aldric defends the Fortress
        PlayerInput.Click(Choice("Cedric").DefenseButton);
        Game.Frames(20);
        // Cedric now holds place 0.
        Assert.Equal("Cedric", Text(set + "Player0/PlayerName"));
        PlayerInput.Click(Choice(me).DefenseButton);                                 // the same place: refused
        Game.Frames(10);
        Assert.Equal("Someone already defends this place.", Game.Find("AlertMessage").GetComponentsInChildren<Text>().Last().text);
        Click(domain + "CloseBtnForPlayerSelectPanel", 2);
        // The select panel is closed and opened again from place 1, where the player is put.
        Click(set + "Player1/AddImage", 10);
        PlayerInput.Click(Choice(me).DefenseButton);
        Game.Frames(20);
        Assert.Equal(me, Text(set + "Player1/PlayerName"));
        // The World's second manor holds Cedric's guid 10004, then the player's, then 0 for the
        // empty third place.
        Assert.Equal(new ulong[] { 10004, TestTown.World.guid, 0 }, TestTown.World.families.First(f => f.base_info.coc_id == 7).manor[1].mem_guid);
        // The first head icon on the point shows level 15.
        Assert.Equal("Lv.15", points[1].HeadIconParent.GetChild(0).GetComponent<FamilyPVEMapHead>().Level.text);   // the point shows its defenders
    }

    // Moves the server's clock to the coming weekday and hour (the war's stages follow the family_war week).
    internal static long At(DayOfWeek day, int hour)
    {
        DateTime now = DateTime.UtcNow;
        // The day offset is (target - today + 7) % 7, so today counts as the coming day. From a
        // Wednesday, Monday noon is 5 days ahead; on a Monday after noon the shift is negative and
        // lands on that day's noon. The result is milliseconds from now, for clock_shift_ms.
        return (long)(now.Date.AddDays(((int)day - (int)now.DayOfWeek + 7) % 7).AddHours(hour) - now).TotalMilliseconds;
    }

    [Fact]
    public void FamilyPvpWar_TheDomainOpensTheWarAndTheLeaderSignsUp()
    {
        // Monday noon puts the war in its sign-up stage.
        OpenDomain(w => w.clock_shift_ms = At(DayOfWeek.Monday, 12));
        Click("UIFamilyDomainCanvas/PVPButton");
        Assert.True(Game.Find("UIFamilyPVPEntryCanvas").activeSelf);
        Assert.Equal(FamilyPVPStage.SIGN_UP, UIFamilyPVPEntryCanvas.GetPVPCurStage());
        Click("UIFamilyPVPEntryCanvas/SignUpBtn");
        // The sign-up shows both in the game's data and in the World.
        Assert.True(MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp);
        Assert.True(TestTown.World.families.First(f => f.base_info.coc_id == 7).kgvg_sign_up);
    }

    // Thursday, the fight stage: the war screen from the entry shows the matched Red Banners; the war situation lists
    // their buildings; Eirik on the Fortress is attacked with the squad and the fight won: the Fortress is taken on the
    // server. Saturday, the reward stage: the won war's rewards are claimed, once.
    [Fact]
    public void FamilyPvpWar_TheFamilyFightsTheMatchedEnemyAndClaimsTheWarRewards()
    {
        // Thursday noon, the fight stage, with the family already signed up.
        OpenDomain(w => { w.clock_shift_ms = At(DayOfWeek.Thursday, 12); w.families.First(f => f.base_info.coc_id == 7).kgvg_sign_up = true; });
        Click("UIFamilyDomainCanvas/PVPButton");
        Assert.Equal(FamilyPVPStage.FIGHT, UIFamilyPVPEntryCanvas.GetPVPCurStage());
        Assert.False(Game.Find("UIFamilyPVPEntryCanvas/BattleReportPanel").activeSelf);   // the report, till its button
        Click("UIFamilyPVPEntryCanvas/BattleReportButton", 2);
        Assert.Equal("Red Banners Lv.3", Text("UIFamilyPVPEntryCanvas/BattleReportPanel/EnemyFamilyName") + " " + Text("UIFamilyPVPEntryCanvas/BattleReportPanel/EnemyLevelText"));
        Click("UIFamilyPVPEntryCanvas/BattleReportPanel/BattleReportCloseBtn", 2);
        Assert.False(Game.Find("UIFamilyPVPEntryCanvas/BattleReportPanel").activeSelf);
        // No frames after Enter; the wait below covers the scene load.
        Click("UIFamilyPVPEntryCanvas/EnterBattleButton", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "family_map" && Game.Find("UIFamilyPVPCanvas") is GameObject g && g.activeSelf, 300), "no war map");
        Game.Frames(20);
        Assert.Equal("Red Banners Lv.3", Text("UIFamilyPVPCanvas/EnemyFamilyName") + " " + Text("UIFamilyPVPCanvas/EnemyLevelText"));
        Click("UIFamilyPVPCanvas/WarSituationButton", 10);
        FamilyWarSituation[] buildings = Game.Find("UIFamilyPVPCanvas/BuildingsParent").GetComponentsInChildren<FamilyWarSituation>();
        Assert.Equal("Watchtower Fortress", string.Join(" ", buildings.Select(b => b.BuildingName.text)));
        UIFamilyPVPCanvas war = Game.Find("UIFamilyPVPCanvas").GetComponent<UIFamilyPVPCanvas>();
        Assert.NotNull(war.AttackBtnImage.material);                                // the Watchtower, first, has no defender: greyed
        // Selecting the Fortress, second in the situation list, clears the attack button's
        // material.
        PlayerInput.Click(buildings[1].gameObject);
        Game.Frames(2);
        Assert.Null(war.AttackBtnImage.material);
        Click("UIFamilyPVPCanvas/AttackBtn", 5);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300), "no fight");
        Game.Frames(40);
        Assert.Equal(EnterMapModle.FAMILY_PVP_ATTACK, MapDataManager.GetInstance().GetEnterMapModle());
        FightJobTests.PlaceAll();
        for (int i = 0; i < 4000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        Assert.Equal(EFightResult.Succese, FightManager.GetInstance().GetFightResult());
        Assert.True(Game.Until(() => Game.Find("UIFight/SuccessCanves/ReturnBtn") is GameObject r && r.activeInHierarchy, 100), "no result");
        // Red Banners are coc_id 9; the win marks their first point lost and gives the Wolves a
        // score of 100.
        Family wolves = TestTown.World.families.First(f => f.base_info.coc_id == 7), banners = TestTown.World.families.First(f => f.base_info.coc_id == 9);
        Assert.Equal((1u, 100), (banners.kgvg_points[0].is_lost, wolves.kgvg_score));

        Click("UIFight/SuccessCanves/ReturnBtn", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "family_map" && Game.Find("UIFamilyPVPCanvas") is GameObject g && g.activeSelf, 300), "not back on the war map");
        // Moves the server clock to Saturday while the game is still on the war map; the reward
        // stage shows after going home and back.
        TestTown.World.clock_shift_ms = At(DayOfWeek.Saturday, 12);
        Click("UIFamilyPVPCanvas/HomeButton", 0);
        // Allows up to 600 frames for the town scene and UIMain.
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600), "not in town");
        Game.Frames(5);
        Click("MainCanvas/FamilyButton", 40);
        Function(FmlSonFucnEmum.Land);
        Assert.True(Game.Until(() => Game.Find("UIFamilyDomainCanvas") is GameObject g && g.activeSelf, 300), "no domain map");
        Click("UIFamilyDomainCanvas/PVPButton");
        Assert.Equal(FamilyPVPStage.REWARD, UIFamilyPVPEntryCanvas.GetPVPCurStage());
        // The stone count is 0 if the bag has no item 100101 yet.
        uint gold = TestTown.World.player.money[1], stones = TestTown.World.bag.FirstOrDefault(i => i.itemid == 100101)?.count ?? 0;
        Click("UIFamilyPVPEntryCanvas/ReceiveBtn");
        Gains();
        Click("UIFamilyPVPEntryCanvas/ReceiveBtn");                                 // taken already: nothing more
        // Exactly one claim's worth reached the World: 500 gold and one item 100101.
        Assert.Equal((gold + 500, stones + 1), (TestTown.World.player.money[1], TestTown.World.bag.First(i => i.itemid == 100101).count));
        // The game's gold shows the same total.
        Assert.Equal(gold + 500, (uint)Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold));
    }

    // The war map shows the enemy's buildings as points (Eirik on the Fortress); a tapped point opens its panel, whose
    // attack sends the squad into the fight.
    [Fact]
    public void FamilyPvpWar_TheWarMapShowsTheEnemysPointsAndATappedOneIsAttacked()
    {
        OpenDomain(w => { w.clock_shift_ms = At(DayOfWeek.Thursday, 12); w.families.First(f => f.base_info.coc_id == 7).kgvg_sign_up = true; });
        Click("UIFamilyDomainCanvas/PVPButton");
        Click("UIFamilyPVPEntryCanvas/EnterBattleButton", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "family_map" && Game.Find("UIFamilyPVPCanvas") is GameObject g && g.activeSelf, 300), "no war map");
        Game.Frames(5);
        Map_FamilyPVPPoint[] points = Game.Find("MapRoot/MapPlane/Map").GetComponentsInChildren<Map_FamilyPVPPoint>();
        // The map lists the Fortress first, while the war situation lists the Watchtower first.
        Assert.Equal("Fortress Watchtower", string.Join(" ", points.Select(p => p.Name.text)));
        // The head on the Fortress shows level 20.
        Assert.Equal("Lv.20", points[0].HeadIconParent.GetComponentInChildren<FamilyPVPMapHead>().Level.text);
        PlayerInput.Click(points[0].CanClickArea);
        Game.Frames(2);
        FamilyPVPholdPanelShort panel = Game.Find("FamilyPVPCanvas").GetComponentInChildren<FamilyPVPholdPanelShort>();
        Assert.Equal("Fortress", panel.mName.text);
        Click("FamilyPVPCanvas/" + panel.name + "/mAttactBtn", 5);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack", 0);
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300), "no fight");
        // Only the fight mode is checked; this fight is not played.
        Assert.Equal(EnterMapModle.FAMILY_PVP_ATTACK, MapDataManager.GetInstance().GetEnterMapModle());
    }
}

// The server stand-in's family rules, asked directly.
public class FamilyRulesTests
{
    /// <summary>
    /// Each call loads a fresh World from world.json in the test output folder and builds a
    /// Handlers over it on port 0, so each test changes only its own World and needs no running
    /// game.
    /// </summary>
    static (Handlers h, World w) Server()
    {
        World w = World.Load(Path.Combine(AppContext.BaseDirectory, "world.json"));
        return (new Handlers(w, "127.0.0.1", 0), w);
    }

    /// <summary>
    /// A join request for a family id; the tests check the status it returns.
    /// </summary>
    static msg_g2c_coc_join Join(Handlers h, uint coc) => TestTown.Ask<msg_g2c_coc_join>(h, 12302, new msg_c2g_coc_join { coc_id = coc });
    static Family Wolves(World w) => w.families.First(f => f.base_info.coc_id == 7);

    [Fact]
    public void JoiningChecksCupsClosedAndApprovalFamiliesAndOneFamilyAtATime()
    {
        var (h, w) = Server();
        // Family 11 refuses for cups, 12 refuses, and 99 does not exist.
        Assert.Equal(msg_g2c_coc_join.status.cup_unenough, Join(h, 11).result);
        Assert.Equal(msg_g2c_coc_join.status.failed, Join(h, 12).result);
        Assert.Equal(msg_g2c_coc_join.status.invalid_id, Join(h, 99).result);
        // Family 9 only takes a request and adds the player to its reqers, which leaves him free
        // to join 7.
        Assert.Equal(msg_g2c_coc_join.status.succeed_req, Join(h, 9).result);
        Assert.Contains(w.families.First(f => f.base_info.coc_id == 9).reqers, r => r.guid == w.guid);
        Assert.Equal(msg_g2c_coc_join.status.succeed, Join(h, 7).result);
        // Once the player is in a family, any further join gives have_coc.
        Assert.Equal(msg_g2c_coc_join.status.have_coc, Join(h, 7).result);
    }

    // Attacking a campaign checkpoint (12382): only an untaken one, not under attack (as it is till its fight ends), whose
    // earlier checkpoints are taken, while attempts are left; each attack uses one. Its end (12383): a win counts, gives
    // the score and gains; Outpost 2 is taken at its second win; a loss only frees it; no end without a fight.
    [Fact]
    public void ACampaignAttackNeedsAnOpenCheckpointAndAttemptsLeftAndWinsTakeIt()
    {
        var (h, w) = Server();
        msg_g2c_coc_combat_pve_begin.status Attack(int gk) => TestTown.Ask<msg_g2c_coc_combat_pve_begin>(h, 12382, new msg_c2g_coc_combat_pve_begin { guanka_id = gk }).result;
        msg_g2c_coc_combat_pve_end End(bool won) => TestTown.Ask<msg_g2c_coc_combat_pve_end>(h, 12383, new msg_c2g_coc_combat_pve_end {
            battle_result = won ? msg_c2g_coc_combat_pve_end.battle_status.battle_success : msg_c2g_coc_combat_pve_end.battle_status.battle_fail });
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.no_coc, Attack(2));
        Join(h, 7);
        var pve = Wolves(w).pve;
        // The family allows 2 attempts and 1 is used, so the first successful attack uses the last
        // one and the attack after the loss gives no_times.
        pve.coc_battle_num = 2; pve.my_battle_num = 1; pve.now_score = 0; pve.gk_list.Clear();
        // Checkpoint 1 is taken, 2 is open, and 3 is under attack (is_op).
        pve.gk_list.AddRange(new[] { new msg_coc_pvegk { guanka_id = 1, is_pass = 1 }, new msg_coc_pvegk { guanka_id = 2 }, new msg_coc_pvegk { guanka_id = 3, is_op = 1 } });
        // two holds the list entry itself, so its fields are read again after each reply.
        msg_coc_pvegk two = pve.gk_list[1];
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.is_pass, Attack(1));
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.is_fight, Attack(3));
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.succeed, Attack(2));
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.is_fight, Attack(2));
        // A loss only clears is_op; the win count and score stay 0.
        End(false);
        Assert.Equal((0u, 0u, 0u), (two.win_n, two.is_op, pve.now_score));
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.no_times, Attack(2));
        // Raising the family's count to 4 allows the two attacks that follow.
        pve.coc_battle_num = 4;
        uint gold = w.player.money[1];
        Attack(2);
        Assert.Equal(100u, End(true).reward_res.Single().res_num);
        // One win gives 1 win, not taken, score 50 and gold plus 100.
        Assert.Equal((1u, 0u, 50u, gold + 100), (two.win_n, two.is_pass, pve.now_score, w.player.money[1]));
        Attack(2);
        End(true);
        // The second win takes checkpoint 2; attacks then give is_pass, and an end without a fight
        // fails.
        Assert.Equal(msg_g2c_coc_combat_pve_begin.status.is_pass, Attack(2));
        Assert.Equal(msg_g2c_coc_combat_pve_end.status.fail, End(true).result);
    }

    [Fact]
    public void PostsAndKicksGoOnlyToLowerMembersAndTheLeaderHandsOverBeforeLeaving()
    {
        var (h, w) = Server();
        Join(h, 7);
        msg_g2c_coc_kick_member Kick(ulong g) => TestTown.Ask<msg_g2c_coc_kick_member>(h, 12309, new msg_c2g_coc_kick_member { tar_guid = g });
        msg_g2c_coc_change_post Post(ulong g, uint p) => TestTown.Ask<msg_g2c_coc_change_post>(h, 12311, new msg_c2g_coc_change_post { tar_guid = g, post = p });
        // Result 1 refuses and 0 accepts, for both kick and post.
        Assert.Equal(1u, Kick(10004).result);                                      // a plain member may not
        // The player, last in the list after joining, becomes an elder.
        Wolves(w).members.Last().post = 1;                                          // an elder
        Assert.Equal(1u, Post(10002, 2).result);                                    // not the leader
        Assert.Equal(0u, Kick(10004).result);
        // The kick leaves the first member and the player.
        Assert.Equal(2, Wolves(w).members.Count);
        // Makes the player leader and the first member an elder, so leaving first needs the lead
        // handed over.
        Wolves(w).members.Last().post = 0;
        Wolves(w).members.First().post = 1;
        Assert.Equal(msg_g2c_coc_exit.status.need_trans, TestTown.Ask<msg_g2c_coc_exit>(h, 12303, new msg_c2g_coc_exit()).result);
        var handed = Post(10002, 0);
        // Handing over returns result 0, post 1 and tar_post 0, after which leaving succeeds.
        Assert.Equal((0u, 1u, 0u), (handed.result, handed.post, handed.tar_post));
        Assert.Equal(msg_g2c_coc_exit.status.succeed, TestTown.Ask<msg_g2c_coc_exit>(h, 12303, new msg_c2g_coc_exit()).result);
    }

    [Fact]
    public void SignBoxOpensOnlyAfterSigningAndWhenEnoughMembersSigned()
    {
        var (h, w) = Server();
        Join(h, 7);
        Assert.Equal(msg_g2c_coc_sign_award.status.not_sign_in, TestTown.Ask<msg_g2c_coc_sign_award>(h, 12313, new msg_c2g_coc_sign_award()).result);
        // With nobody signed, the player's single sign-in stays short of what opens the box.
        Wolves(w).base_info.sign_mem = 0;
        Assert.Equal(0u, TestTown.Ask<msg_g2c_coc_sign_in>(h, 12312, new msg_c2g_coc_sign_in()).result);
        // A second sign-in returns 1.
        Assert.Equal(1u, TestTown.Ask<msg_g2c_coc_sign_in>(h, 12312, new msg_c2g_coc_sign_in()).result);
        Assert.Equal(msg_g2c_coc_sign_award.status.not_opend, TestTown.Ask<msg_g2c_coc_sign_award>(h, 12313, new msg_c2g_coc_sign_award()).result);
    }

    [Fact]
    public void DonationsStopAtTheDailyCountAndWithoutTheCost()
    {
        var (h, w) = Server();
        Join(h, 7);
        // With the count set to 9, one more donation of type 1 succeeds and the next gives
        // no_times.
        w.donate_sp = 9;
        var first = TestTown.Ask<msg_g2c_coc_donate>(h, 12314, new msg_c2g_coc_donate { donate_t = 1 });
        Assert.Equal(msg_g2c_coc_donate.status.succeed, first.result);
        // Prosperity reads 1550 after that donation.
        Assert.Equal(1550u, first.base_info.prosperity);
        Assert.Equal(msg_g2c_coc_donate.status.no_times, TestTown.Ask<msg_g2c_coc_donate>(h, 12314, new msg_c2g_coc_donate { donate_t = 1 }).result);
        // With no gold, a type 0 donation is refused for money.
        w.player.money[1] = 0;
        Assert.Equal(msg_g2c_coc_donate.status.money_unenough, TestTown.Ask<msg_g2c_coc_donate>(h, 12314, new msg_c2g_coc_donate { donate_t = 0 }).result);
    }

    [Fact]
    public void TechnologyCapNeedsRightsAndAFamilyLevelAboveIt()
    {
        var (h, w) = Server();
        Join(h, 7);
        msg_g2c_coc_tech_lvup Up(uint id) => TestTown.Ask<msg_g2c_coc_tech_lvup>(h, 12351, new msg_c2g_coc_tech_lvup { tech_id = id });
        Assert.Equal(msg_g2c_coc_tech_lvup.status.no_permission, Up(101).result);
        // As an elder the raise goes through: 101 becomes 102, and prosperity reads 500.
        Wolves(w).members.First(m => m.guid == w.guid).post = 1;
        var up = Up(101);
        Assert.Equal(102u, up.coc_tech_id);
        Assert.Equal(500u, up.base_info.prosperity);
        // At family level 2, raising 102 is refused, because the family level has to be above the
        // technology's level.
        Wolves(w).base_info.lv = 2;
        Assert.Equal(msg_g2c_coc_tech_lvup.status.level_limit, Up(102).result);
    }

    [Fact]
    public void CampaignBoxesOpenOnceEachAtTheirScore()
    {
        var (h, w) = Server();
        Join(h, 7);
        msg_g2c_coc_combat_score_reward Box(uint id) => TestTown.Ask<msg_g2c_coc_combat_score_reward>(h, 12384, new msg_c2g_coc_combat_score_reward { reward_id = id });
        uint gold = w.player.money[1];
        Assert.Equal(msg_g2c_coc_combat_score_reward.status.success, Box(1).result);
        Assert.Equal(gold + 100, w.player.money[1]);
        Assert.Equal(msg_g2c_coc_combat_score_reward.status.err_getted, Box(1).result);
        // Box 2's score is not reached with the seeded score.
        Assert.Equal(msg_g2c_coc_combat_score_reward.status.err_condition, Box(2).result);
    }

    [Fact]
    public void AssistRequestsOncePerUpgradingBuildingAndAnswersOncePerMember()
    {
        var (h, w) = Server();
        msg_g2c_coc_ass_build_request Ask(uint id) => TestTown.Ask<msg_g2c_coc_ass_build_request>(h, 12364, new msg_c2g_coc_ass_build_request { build_id = id });
        msg_g2c_coc_ass_build_respond Answer(uint id) => TestTown.Ask<msg_g2c_coc_ass_build_respond>(h, 12365, new msg_c2g_coc_ass_build_respond { assist_id = id });
        Assert.Equal(msg_g2c_coc_ass_build_request.status.no_coc, Ask(2).result);
        Join(h, 7);
        // Joined, but building 2 is not upgrading; setting lvup_tm to 1 makes it so.
        Assert.Equal(msg_g2c_coc_ass_build_request.status.not_lvup, Ask(2).result);
        w.buildings.First(b => b.id == 2).lvup_tm = 1;
        var asked = Ask(2);
        Assert.Equal(msg_g2c_coc_ass_build_request.status.succeed, asked.result);
        Assert.Equal(msg_g2c_coc_ass_build_request.status.has_req, Ask(2).result);
        // The player cannot answer his own request.
        Assert.Equal(msg_g2c_coc_ass_build_respond.status.failed, Answer(asked.build_item.assist_id).result);
        // Answering request 1 raises its count to 2, and a second answer is refused.
        Assert.Equal(2u, Answer(1).build_item.get_count);
        Assert.Equal(msg_g2c_coc_ass_build_respond.status.has_res, Answer(1).result);
        msg_g2c_coc_ass_trea_respond Give(uint item) => TestTown.Ask<msg_g2c_coc_ass_trea_respond>(h, 12362, new msg_c2g_coc_ass_trea_respond { assist_id = 2, item_id = item });
        Assert.Equal(msg_g2c_coc_ass_trea_respond.status.invalid_id, Give(100502).result);      // not the asked item
        w.bag.First(i => i.itemid == 100501).count = 0;
        // With none of item 100501 the gift fails; with one it counts once, and a second gift is
        // refused.
        Assert.Equal(msg_g2c_coc_ass_trea_respond.status.item_unenough, Give(100501).result);
        w.bag.First(i => i.itemid == 100501).count = 1;
        Assert.Equal(1u, Give(100501).trea_item.get_count);
        Assert.Equal(msg_g2c_coc_ass_trea_respond.status.has_res, Give(100501).result);
    }

    [Fact]
    public void WarSignUpNeedsTheRightTheLevelAndIsOnce()
    {
        var (h, w) = Server();
        msg_g2c_coc_kgvg_sign_up SignUp() => TestTown.Ask<msg_g2c_coc_kgvg_sign_up>(h, 12330, new msg_c2g_coc_kgvg_sign_up());
        Assert.Equal(msg_g2c_coc_kgvg_sign_up.status.no_coc, SignUp().result);
        Join(h, 7);
        Wolves(w).base_info.lv = 5;
        Assert.Equal(msg_g2c_coc_kgvg_sign_up.status.failed, SignUp().result);    // a plain member
        Wolves(w).members.Last().post = 1;
        Wolves(w).base_info.lv = 4;
        Assert.Equal(msg_g2c_coc_kgvg_sign_up.status.failed, SignUp().result);    // below level 5
        Wolves(w).base_info.lv = 5;
        Assert.Equal(msg_g2c_coc_kgvg_sign_up.status.succeed, SignUp().result);
        Assert.Equal(msg_g2c_coc_kgvg_sign_up.status.failed, SignUp().result);
        // The load reply reports the sign-up.
        Assert.Equal(1u, TestTown.Ask<msg_g2c_coc_kgvg_load>(h, 12331, new msg_c2g_coc_kgvg_load()).is_sign_up);
    }

    // The war (12332-12334): an attack only in the fight stage, on a place with a defender not beaten, while attacks are
    // left; a lost fight only frees the building, a won one beats the defender and, the last one, takes the building for
    // its score; no end without a fight; the rewards only in the reward stage, once (a won war: pvpvictory).
    [Fact]
    public void AWarAttackNeedsTheFightStageADefenderAndAttacksLeftAndTheRewardsComeOnce()
    {
        var (h, w) = Server();
        // Joins the Wolves, then signs the family up at level 5, so only the war's stage and
        // attack rules decide the answers below.
        Join(h, 7);
        (Wolves(w).kgvg_sign_up, Wolves(w).base_info.lv) = (true, 5);
        uint Begin(int b) => TestTown.Ask<msg_g2c_coc_kgvg_fight_begin>(h, 12332, new msg_c2g_coc_kgvg_fight_begin { build_id = b }).result;
        uint End(bool won) => TestTown.Ask<msg_g2c_coc_kgvg_fight_end>(h, 12333, new msg_c2g_coc_kgvg_fight_end { battle_result = won
            ? msg_c2g_coc_kgvg_fight_end.battle_status.battle_success : msg_c2g_coc_kgvg_fight_end.battle_status.battle_fail }).result;
        uint Reward() => TestTown.Ask<msg_g2c_coc_kgvg_req_reward>(h, 12334, new msg_c2g_coc_kgvg_req_reward()).result;
        w.clock_shift_ms = FamilyJobTests.At(DayOfWeek.Monday, 12);
        // On Monday, outside the fight stage, the attack is refused.
        Assert.Equal(1u, Begin(1));
        w.clock_shift_ms = FamilyJobTests.At(DayOfWeek.Thursday, 12);
        Assert.Equal((1u, 1u), (Begin(2), End(true)));                                // the Watchtower has no defender; no fight
        Assert.Equal((0u, 1u), (Begin(1), Begin(1)));                                 // one attack a week
        // fort is Red Banners' first point; its fields are read after each reply.
        msg_coc_gvg_gk fort = w.families.First(f => f.base_info.coc_id == 9).kgvg_points[0];
        End(false);
        // A loss leaves the defender and the building standing and ends the fight.
        Assert.Equal((0u, 0u, 0u), (fort.user[0].is_lost, fort.is_lost, fort.is_fighting));
        // Resets the attack count so one more attack is allowed.
        w.kgvg_attacks = 0;
        Begin(1);
        End(true);
        // The win beats the defender at user[0], takes the building and gives a score of 100.
        Assert.Equal((1u, 1u, 100), (fort.user[0].is_lost, fort.is_lost, Wolves(w).kgvg_score));
        // Before Saturday the reward is refused.
        Assert.Equal(1u, Reward());
        w.clock_shift_ms = FamilyJobTests.At(DayOfWeek.Saturday, 12);
        uint gold = w.player.money[1];
        // On Saturday the first claim gives 500 gold, and the second is refused.
        Assert.Equal((0u, 1u), (Reward(), Reward()));
        Assert.Equal(gold + 500, w.player.money[1]);
    }
}
