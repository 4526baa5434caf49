/*
 * Runs each hero-area job through the client's UI and then checks both the labels on screen and
 * the server World's state. A UI test starts with TestTown.Start, sometimes editing the loaded
 * World first. It then acts with Click or PlayerInput.Click and advances with Game.Frames, or
 * waits with Game.Until, so panels built from server replies exist before they are read. The last
 * four tests skip the client: Server loads the same world.json into a fresh World and Handlers,
 * and TestTown.Ask sends one request at a time. Their asserts treat a result of 0 as accepted and
 * any other value as refused.
 */
using System;
using System.IO;
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The hero area's jobs, each run the way the game runs it: the player logs in to the server stand-in (its Handlers and
// World on a loopback port of the test's own), the town opens the job's screen, the player clicks, the screen shows.
[Collection("Game")]
public class HeroJobTests
{
    // The hero list's item showing this hero (the last of that name).
    static HeroListItem Hero(string name) => Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Last(x => x.TextHeroName.text == name);

    /// <summary>
    /// Finds the object by its scene path and clicks it the way player input does.
    /// </summary>
    static void Click(string path) => PlayerInput.Click(Game.Find(path));

    /// <summary>
    /// Reads the Text label at a path. Most of the on-screen checks go through this.
    /// </summary>
    static string Shown(string path) => Game.Find(path).GetComponent<Text>().text;

    [Fact]
    public void TavernSummonsRevealTheDrawnHeroesAndTheTenPullWithoutAdvicesAsksForDiamonds()
    {
        // World money[0] holds diamonds, as the handbook test's 550 and 600 show. Forty is fewer
        // than the 50 the ten-pull asks later, so its OK opens another box and spends nothing.
        TestTown.Start("hero-tests", w => w.player.money[0] = 40);
        var flags = new msg_g2c_load_module_flag();
        flags.flag_array.AddRange(new uint[] { 1, 0, 0, 0, 1 });   // flag 4: sharing on
        // Pushed as a server message before the tavern opens, so sharing is already on when the
        // first draw is shared.
        TestTown.Push((int)g2c_packet_id.packet_g2c_load_module_flag, flags);
        // Cleared so the share check below sees only this test's share.
        AndroidPhone.Shared.Clear();
        UIPubShowHeroPanel pub = (UIPubShowHeroPanel)UIMain.GetInstance().GetUiPanel(PanelName.Pub);
        Assert.False(Game.Find("GeneralGetObjsCanvas/MGeneralGetHeroPanel").activeSelf);   // until a pull of its quality (shareconfig 100235)
        Click("MainCanvas/HeroButton");
        Game.Frames(5);
        Click("HeroCanvas/goHeroPart/ButtonGoPub");
        Game.Frames(10);
        // The second offer's label reads free before any draw.
        Assert.Equal("Free now", Shown("PubCanvas/pubHomePage/pubSummons_1/TextLeftTime"));
        string[] drawn = new string[2];
        // Draws once from each of the two single offers. The first drawn hero is also shared,
        // which is what fills AndroidPhone.Shared.
        for (int i = 0; i < 2; i++)
        {
            Click("PubCanvas/pubHomePage/pubSummons_" + i + "/goExploreOne");
            // Bounded at 100 so a missing reply fails the test instead of hanging it.
            Assert.True(Game.Until(() => pub.pubShowGetHeroView.GetComponentInChildren<PubShowGetHeroViewItem>() != null, 100));
            drawn[i] = pub.pubShowGetHeroView.GetComponentInChildren<PubShowGetHeroViewItem>().TextHeroName.text;
            if (i == 0) Click("PubCanvas/pubShowGetHeroView/goShare");
            Game.Frames(40);
        }
        Assert.Equal(new[] { "Lyra the Archer", "Mage Orin" }, drawn);
        // The share carries the link, the title, the text with the link appended, and the image
        // address, in that order.
        Assert.Equal(new[] { "http://127.0.0.1/", "New hero!", "I recruited a hero in the tavern.http://127.0.0.1/", "http://127.0.0.1/hero.png" }, AndroidPhone.Shared.Last());
        // Six is the four heroes of world.json plus the two drawn.
        Assert.Equal(6, ArmyHeroManager.GetInstance().CurHerosCount);
        // The first offer used its free draw, so its label now shows a countdown beginning 00:09.
        Assert.StartsWith("00:09:", Shown("PubCanvas/pubHomePage/pubSummons_0/TextLeftTime"));
        // The server side keeps its own free-draw count for the tavern.
        Assert.Equal(4u, TestTown.World.tavern.free_times);
        Click("PubCanvas/pubHomePage/pubSummons_1/goExploreTen");
        Game.Frames(10);
        var ask = UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>();
        Assert.Equal("<color=#DC0A0AFF>50</color>", ask.OkText.text);          // 900 advices: 5 + 900 / 20 diamonds
        // Confirming with 40 of the 50 diamonds opens another select box and draws nothing. The
        // hero count and the World's diamonds stay as they were.
        ask.OnSubmit(true);
        Game.Frames(5);
        Assert.NotNull(Game.Find("MessageBoxSelectCanvas(Clone)"));
        Assert.Equal(6, ArmyHeroManager.GetInstance().CurHerosCount);
        Assert.Equal(40u, TestTown.World.player.money[0]);
    }

    // Short of advices (0 of 900), the ten-pull's box asks 5 + 900 / 20 diamonds; OK takes them and gives ten heroes.
    [Fact]
    public void TenPullShortOfAdvicesIsPaidWithTheDiamondsTheBoxAsked()
    {
        // world.json's diamonds cover the 50 asked. After paying, 450 remain, as the resource bar
        // shows below.
        TestTown.Start("hero-tests");
        Click("MainCanvas/HeroButton");
        Game.Frames(5);
        Click("HeroCanvas/goHeroPart/ButtonGoPub");
        Game.Frames(10);
        Click("PubCanvas/pubHomePage/pubSummons_1/goExploreTen");
        Game.Frames(10);
        Assert.Equal("Spend 50 diamonds?", Shown("MessageBoxSelectAddIconCanvas(Clone)/ContextText"));
        Click("MessageBoxSelectAddIconCanvas(Clone)/OkBtn");
        // Ten items appear in the draw view once the server's reply arrives.
        Assert.True(Game.Until(() => Game.Find("PubCanvas/pubShowGetHeroView").GetComponentsInChildren<PubShowGetHeroViewItem>().Length == 10, 100));
        Assert.Equal("450", Shown("MainCanvas/ResourceBar/TextDiamond"));
        // Fourteen is the four starting heroes plus the ten drawn.
        Assert.Equal(14, ArmyHeroManager.GetInstance().CurHerosCount);
    }

    [Fact]
    public void TwoFullSquiresComposeIntoAKnightAndFeedingExpItemsRaisesTheChosenHeroesExp()
    {
        // Adds three Squires with ids 10, 11 and 12. A compose takes two of them and leaves one.
        TestTown.Start("hero-tests", w => { for (uint id = 10; id < 13; id++) w.heroes.herosArray.Add(new msg_Heros { id = id, dataid = 10040010, state = 100000, skilllv = 5 }); });
        Click("MainCanvas/HeroButton");
        Game.Frames(5);
        Click("HeroCanvas/goHeroPart/ButtonCompose");   // heroes at their last level and skill level
        Game.Frames(10);
        // Chooses one Squire as the first hero of the pair.
        PlayerInput.Click(Hero("Squire Tam").gameObject);
        Game.Frames(10);
        Click("HeroCanvas/MComposePanel/ButtonOk");   // no second hero chosen yet: nothing sent
        Game.Frames(3);
        // The count label reads 2 after the first choice and the refused OK.
        Assert.Equal("2", Shown("HeroCanvas/MComposePanel/TextHeroCount"));
        // The second hero is the first item in the right grid.
        PlayerInput.Click(Game.Find("HeroCanvas/MComposePanel/RightGrid").GetComponentsInChildren<HeroListItem>()[0].gameObject);
        Game.Frames(2);
        Click("HeroCanvas/MComposePanel/ButtonOk");
        Game.Frames(10);
        // The success panel shows the hero the compose gave.
        Assert.Equal("Sir Aldric", Game.Find("HeroCanvas/MComposePanel/MComposeSuccessPanel/HeroListItemNew").GetComponent<HeroListItem>().TextHeroName.text);
        // Skip(4) passes over the starting heroes. Left are the unused Squire and the new hero;
        // any hero that is not a Squire is named Sir Aldric here, and the names are sorted before
        // comparing.
        Assert.Equal(new[] { "Sir Aldric", "Squire Tam" }, TestTown.World.heroes.herosArray.Skip(4).Select(h => h.dataid == 10040010 ? "Squire Tam" : "Sir Aldric").OrderBy(n => n));
        Click("HeroCanvas/goComposePart/ButtonComposeGoBack");
        Game.Frames(5);
        Click("HeroCanvas/goHeroPart/ButtonUpLevel");
        Game.Frames(5);
        // Each hero is selected and then fed one EXP item.
        foreach (string name in new[] { "Lyra the Archer", "Mage Orin" })
        {
            HeroListItem item = Hero(name);
            PlayerInput.Click(item.gameObject);   // selects the hero, the second click feeds it
            Game.Frames(2);
            PlayerInput.Click(item.gameObject);
            Game.Frames(15);
        }
        // One EXP item gives each hero 100 of the 200 its level needs.
        Assert.Equal(new[] { "100/200", "100/200" }, new[] { Hero("Lyra the Archer").TextExpValue.text, Hero("Mage Orin").TextExpValue.text });
        HeroListItem[] items = { Hero("Lyra the Archer") };
        Assert.Equal("<color=white>18</color>", Shown("HeroCanvas/goUplevelPart/TextUplevelCostNum"));
        // After pressing add, clicking Lyra twice ends in a message box instead of another feed.
        // The World still has exactly two heroes at 100 EXP.
        Click("HeroCanvas/goUplevelPart/ButtonUplevelAdd");
        PlayerInput.Click(items[0].gameObject);
        Game.Frames(2);
        PlayerInput.Click(items[0].gameObject);
        Game.Frames(5);
        Assert.NotNull(Game.Find("MessageBoxCanvas(Clone)"));
        Assert.Equal(2, TestTown.World.heroes.herosArray.Count(h => h.hero_exp == 100));
    }

    [Fact]
    public void SkillAndTalentRiseFromTheHeroDetailForAHeroGivenUpAndGoldAndNoneGivenUpIsRefused()
    {
        // Adds a Mage Orin (id 10, data id 10030001) and a Lyra (id 11, data id 10020001) at skill
        // level 1. These are the heroes the right grid offers to give up.
        TestTown.Start("hero-tests", w => { for (uint id = 10; id < 12; id++) w.heroes.herosArray.Add(new msg_Heros { id = id, dataid = id == 10 ? 10030001u : 10020001u, state = 100000, skilllv = 1 }); });
        // Gold before the raises. The end checks it fell by 2000 for each hero given up.
        uint gold = TestTown.World.player.money[1];
        Click("MainCanvas/HeroButton");
        Game.Frames(10);
        const string up = "HeroCanvas/MHeroUpSkillPanel/";
        // Raises Mage Orin's skill and Lyra's talent the same way, each from Lv.1 to Lv.2 of 5.
        foreach (var (name, button) in new[] { ("Mage Orin", "BtnSkill"), ("Lyra the Archer", "BtnTalent") })
        {
            PlayerInput.Click(Hero(name).gameObject);   // the hero's detail, then its skill or talent
            Game.Frames(3);
            Click("HeroCanvas/HeroInformationTopPanel/" + button);
            Game.Frames(10);
            Click(up + "ButtonOk");                     // no hero given up yet: refused
            Game.Frames(3);
            Assert.Equal("Choose a hero first.", Game.Find("AlertMessage").GetComponentsInChildren<Text>().Last().text);
            // Gives up the first hero the right grid offers. The refused OK before this shows a
            // hero is required.
            PlayerInput.Click(Game.Find(up + "RightGrid").GetComponentsInChildren<HeroListItem>()[0].gameObject);
            Game.Frames(2);
            Click(up + "ButtonOk");
            Game.Frames(40);
            Assert.Equal("Lv.2/5", Shown(up + "TextSkillLevel"));
            Click(up + "MHeroUpSkillSuccessPanel/ButtonOk");
            Click(up + "ButtonClose");
            Click("HeroCanvas/HeroInformationTopPanel/BtnClose");
            // Twelve frames let the detail close before the next hero's item is clicked.
            Game.Frames(12);
        }
        Assert.Equal("4/10 4", Shown("HeroCanvas/CurOwnAndTotalHerosCount") + " " + Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Count(x => x.TextHeroName.text != ""));   // the list without the heroes given up
        Assert.Equal(new uint[] { 10020001, 10030001 }, TestTown.World.heroes.herosArray.Where(x => x.skilllv == 2).Select(x => x.dataid).OrderBy(x => x));
        Assert.Equal((4, gold - 4000), (TestTown.World.heroes.herosArray.Count, TestTown.World.player.money[1]));   // two given up, 2000 gold each
    }

    [Fact]
    public void WarehouseSellsUsesAndComposesItemsAndAPotionIsNotAResourceToUse()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/WareHouseButton");
        Game.Frames(5);
        // The first list item, the Gold Pouch, is already selected when the warehouse opens.
        Assert.Equal("Gold Pouch", Shown("WarehouseCanvas/mWarehouseItemInformationPanel/TextItemName"));
        int gold = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        var items = Game.Find("WarehouseCanvas/ListContainer").GetComponentsInChildren<WarehouseListItem>();
        PlayerInput.Click(items[1].gameObject);                                   // Wood Crate: sell one (5 gold)
        Game.Frames(2);
        Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonSellItem");
        Game.Frames(2);
        // The sell panel starts at 1 of the 5 crates owned.
        Assert.Equal("1/5", Shown("WarehouseCanvas/mUISailingItemsPanel/TextInputNum"));
        Click("WarehouseCanvas/mUISailingItemsPanel/goOkBtn");
        Game.Frames(10);
        // One crate sold leaves 4, and the client's gold rose by that crate's 5.
        Assert.Equal("4", Shown("WarehouseCanvas/mUISailingItemsPanel/TextObjCount"));
        Assert.Equal(gold + 5, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        // The list is fetched again after the sale instead of reusing the earlier array.
        items = Game.Find("WarehouseCanvas/ListContainer").GetComponentsInChildren<WarehouseListItem>();
        PlayerInput.Click(items[0].gameObject);                                   // Gold Pouch: use one (1000 gold)
        Game.Frames(2);
        Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonUseItem");
        Game.Frames(2);
        Click("WarehouseCanvas/MWareHouseUseItemPanel/goOkBtn");
        Game.Frames(10);
        // Five from the sale plus 1000 from the pouch.
        Assert.Equal(gold + 1005, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        Assert.Equal(4, ItemManager.GetInstance().GetSpecialItemNumber(100301));
        Click("WarehouseCanvas/ButtonUpObj");                                      // the EXP potion is fed to heroes, not used here
        Game.Frames(5);
        Assert.Equal("Hero EXP Potion", Shown("WarehouseCanvas/mWarehouseItemInformationPanel/TextItemName"));
        Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonUseItem");
        Game.Frames(2);
        Click("WarehouseCanvas/MWareHouseUseItemPanel/goOkBtn");
        Game.Frames(10);
        // Using the potion here changes nothing: the client still counts 20.
        Assert.Equal(20, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        // The World's gold in money[1] matches the client's, so the potion use added no gold on
        // the server either.
        Assert.Equal((uint)gold + 1005, TestTown.World.player.money[1]);
        Click("WarehouseCanvas/ButtonItem");   // fragments: ten Lyra Shards and 100 gold make Lyra the Archer
        Game.Frames(30);
        var counts = new string[3];
        for (int i = 0; i < 3; i++)   // the third time 5 are left: refused before asking the server
        {
            // The shard is found by its icon name rather than its position in the list.
            PlayerInput.Click(Game.Find("WarehouseCanvas/ListContainer").GetComponentsInChildren<WarehouseListItem>().First(x => x.imageItemIcon.spriteName == "item_100601").gameObject);
            Game.Frames(2);
            Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonComposeItem");
            Game.Frames(3);
            counts[i] = Shown("WarehouseCanvas/mDebrisComposePanel/TextObjCount");
            Click("WarehouseCanvas/mDebrisComposePanel/ButtonOk");
            Game.Frames(30);
            // Taps the reward panel away so the next pass can click the list.
            Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel");
        }
        // Two composes take 25 down to 15 and then 5. At 5 the count turns red and the third
        // compose is refused.
        Assert.Equal(new[] { "Owned: 25/10", "Owned: 15/10", "Owned: <color=red>5</color>/10" }, counts);
        // Six heroes: the starting four plus the two Lyras made from shards.
        Assert.Equal(6, ArmyHeroManager.GetInstance().CurHerosCount);
        Assert.Equal(5u, TestTown.World.bag.First(i => i.itemid == 100601).count);
    }

    [Fact]
    public void TreasuresLevelUpForPotionsAndGoldUntilTheirLastLevel()
    {
        TestTown.Start("hero-tests");
        PlayerInput.Click(Game.Find("b605(Clone)"));   // the scholar tower
        Game.Frames(3);
        Click("BuildingTipCanvas/ThreeButtonNormal/EnterButton");
        Game.Frames(10);
        int gold = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        var levels = new string[2];
        // Levels each of the first two treasures up once through the upgrade panel.
        for (int i = 0; i < 2; i++)
        {
            PlayerInput.Click(Game.Find("TreasureCanvas").GetComponentsInChildren<TreasureListItem>()[i].gameObject);
            Game.Frames(5);
            Click("TreasureCanvas/mTreasureUpgradePanel/mUplevelBtn");
            Game.Frames(10);
            levels[i] = Shown("TreasureCanvas/mTreasureUpgradePanel/mNameText") + " " + Shown("TreasureCanvas/mTreasureUpgradePanel/mLevelText");
            Click("TreasureCanvas/mTreasureUpgradePanel/BtnClose");
            Game.Frames(5);
        }
        Assert.Equal(new[] { "Flame Sword Lv.2/10", "Frost Shield Lv.2/10" }, levels);
        Assert.Equal(17, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        // The two level-ups cost 300 gold together.
        Assert.Equal(gold - 300, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        PlayerInput.Click(Game.Find("TreasureCanvas").GetComponentsInChildren<TreasureListItem>()[0].gameObject);   // no level 3
        Game.Frames(5);
        Click("TreasureCanvas/mTreasureUpgradePanel/mUplevelBtn");
        Game.Frames(10);
        // The level stays at 2, and the World's treasure id below is unchanged.
        Assert.Equal("Lv.2/10", Shown("TreasureCanvas/mTreasureUpgradePanel/mLevelText"));
        Assert.Equal(30010200, TestTown.World.treasures.treasures[0].treasureid);
        var quality = new[] { Shown("TreasureCanvas/mTreasureUpgradePanel/mCasualNum"), "", "" };   // potions had / needed for the next quality
        for (int i = 1; i < 3; i++)
        {
            Click("TreasureCanvas/mTreasureUpgradePanel/mEvolutionBtn");
            Game.Frames(10);
            quality[i] = Shown("TreasureCanvas/mTreasureUpgradePanel/mCasualNum");
        }
        // Each evolve spends the potions it needs: 17 owned with 1 needed, then 16 with 2, then 14
        // with 4. The need doubles with each quality.
        Assert.Equal(new[] { "17/1", "16/2", "14/4" }, quality);
        Assert.True(Game.Find("TreasureCanvas/mTreasureUpgradePanel/mEvolusuccessPanel").activeSelf);   // shown by the evolve's reply
        // Two evolves raised the first treasure's quality in the World to 2.
        Assert.Equal(2, TestTown.World.treasures.treasures[0].qt);
        // The World's 14 potions match the client's last label.
        Assert.Equal(14u, TestTown.World.bag.First(i => i.itemid == 100101).count);
        TestTown.LogInAgain("hero-tests");   // a new login rebuilds the fight's skills: the Blue sword's is Flame Strike Lv.3
        // The bound of 600 allows for a full scene reload before the skills are read.
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600));
        SkillTreasureData skill = SkillManager.GetInstance().GetSkills().Single();
        // Name, level and quality of the only skill.
        Assert.Equal(("Flame Strike", 3, 2), (skill.Name, skill.SkillLevel, skill.SkillQuality));
    }

    [Fact]
    public void RebornHeroesComeBackAtLevelOneAndRepatriatedOnesGiveTheirItemsBack()
    {
        TestTown.Start("hero-tests", w => w.heroes.herosArray.First(h => h.id == 3).dataid = 10030005);
        Click("MainCanvas/HeroButton");
        Game.Frames(5);
        Click("HeroCanvas/goHeroPart/ButtonReborn");
        Game.Frames(10);
        PlayerInput.Click(Hero("Sir Aldric").gameObject);   // in the squad: refused
        Game.Frames(3);
        // The name label stays empty, so the squad hero was not selected.
        Assert.Equal("", Shown("HeroCanvas/MHeroRebornPanel/TextHeroName"));
        var reborn = new string[2];
        for (int i = 0; i < 2; i++)
        {
            string name = new[] { "Mage Orin", "Lyra the Archer" }[i];
            // Picks the last item of that name that is not marked as in battle, because the squad
            // holds heroes with the same names.
            PlayerInput.Click(Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Last(x => x.TextHeroName.text == name && !x.ImageHeroIfInBattle.gameObject.activeSelf).gameObject);
            Game.Frames(3);
            Click("HeroCanvas/MHeroRebornPanel/ButtonOk");
            Game.Frames(10);
            reborn[i] = Shown("HeroCanvas/MHeroRebornPanel/TextHeroName") + " " + Shown("HeroCanvas/MHeroRebornPanel/TextHeroLevel");
            Click("HeroCanvas/MHeroRebornPanel/ButtonClose");
            Game.Frames(10);
        }
        // Both reborn heroes show level 1.
        Assert.Equal(new[] { "Mage Orin Lv.1/10", "Lyra the Archer Lv.1/10" }, reborn);
        Assert.Equal(15, ItemManager.GetInstance().GetSpecialItemNumber(100101));   // 3 + 2 potions
        Click("HeroCanvas/goRebornPart/ButtonRebornGoBack");
        Game.Frames(5);
        Click("HeroCanvas/goHeroPart/ButtonRepatrite");
        Game.Frames(5);
        Assert.DoesNotContain("Sir Aldric", Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Select(x => x.TextHeroName.text));   // the squad's are not offered
        // Repatriates each hero. Afterwards no named item is left in the list, and two more
        // potions came back (15 to 17).
        foreach (string name in new[] { "Mage Orin", "Lyra the Archer" })
        {
            HeroListItem item = Hero(name);
            PlayerInput.Click(item.gameObject);
            Game.Frames(3);
            Click("HeroCanvas/MHeroRepatriatePanel/ButtonOk");
            Game.Frames(10);
        }
        Assert.Empty(Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Where(x => x.TextHeroName.text != ""));
        Assert.Equal(17, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        // The World counts both repatriations.
        Assert.Equal(2u, TestTown.World.heroes.repat_times);
    }

    [Fact]
    public void CaptainSkillRisesStepByStepForBooksUntilTheyRunShortAndEachBookAlsoGivesALevel()
    {
        TestTown.Start("hero-tests", w => w.buildings.First(b => b.data_id / 100 == 101).data_id = 10103);   // captains level up to the castle's level
        PlayerInput.Click(Game.Find("b101(Clone)"));
        Game.Frames(3);
        Click("BuildingTipCanvas/TwoButtonNormal/EnterButton");
        Game.Frames(5);
        Click("CaptainCanvas/BtnSkill");
        Game.Frames(10);
        // Ten books owned, one needed for the first step.
        Assert.Equal("10/1", Shown("CaptainCanvas/CaptianSkillPanel/TextNeedPerHave"));
        var shown = new string[3];
        for (int i = 0; i < 3; i++)   // steps 1->2 (1 book), 2->3 (2 books), then 3->4 needs 20 of the 7 left
        {
            Click("CaptainCanvas/CaptianSkillPanel/ButtonUpLevel");
            Game.Frames(10);
            shown[i] = Shown("CaptainCanvas/CaptianSkillPanel/TextNeedPerHave");
        }
        // The third press is refused: the label stays at 7/20, and the World's step is 3.
        Assert.Equal(new[] { "9/2", "7/20", "7/20" }, shown);
        Assert.Equal(3u, TestTown.World.captains.captain_array[0].skill_step);
        const string up = "CaptainCanvas/CaptianUpLevelPanel/";
        var levels = new string[3];
        for (int i = 0; i < 3; i++)   // OK with no book chosen does nothing; then a book a time, 100 EXP each
        {
            Click("CaptainCanvas/BtnUpLevel");
            Game.Frames(3);
            // Reads the level and the books used before any book is chosen.
            levels[i] = Shown(up + "mBeforLevel") + " " + Shown(up + "mExpItemUsedNum");
            // From the second pass on, one book is added before OK.
            if (i > 0) Click(up + "mAddBtn");
            Click(up + "mOkBtn");
            Game.Frames(10);
        }
        const string success = "CaptainCanvas/mCaptianUpLevelSuccess/";   // over the level-up panel, which closes
        // The last book took the captain from level 2 to 3.
        Assert.Equal("2 3", Shown(success + "mBeforLevel") + " " + Shown(success + "mAfterLevel"));
        Click(success + "OkBtn");
        Assert.False(Game.Find("CaptainCanvas/mCaptianUpLevelSuccess").activeSelf);
        Click("CaptainCanvas/BtnUpLevel");
        Game.Frames(3);
        // Before each pass: the first OK changed nothing, then each book gave a level and left one
        // fewer book (7, 6, 5).
        Assert.Equal(new[] { "Lv.1 0/7", "Lv.1 0/7", "Lv.2 0/6", "Lv.3 0/5" }, levels.Append(Shown(up + "mBeforLevel") + " " + Shown(up + "mExpItemUsedNum")));
        Assert.Equal(103u, TestTown.World.captains.captain_array[0].dataid);
        for (int i = 0; i < 3; i++) Click(up + "mAddBtn");   // the second book passes the castle's level: red, "+" greyed, a third is not taken
        Assert.Equal(("<color=#ff0000>200</color>/400", "2/5", "Lv.3"), (Shown(up + "mExpNum"), Shown(up + "mExpItemUsedNum"), Shown(up + "mAfterLevel")));
        // The greyed "+" is checked through the material on its image.
        Assert.NotNull(Game.Find(up + "mAddBtn").GetComponent<Image>().material);
        Click(up + "mOkBtn");
        Game.Frames(3);
        // Because the chosen EXP passes the level cap, OK asks before sending anything.
        Assert.Equal("Experience past the level cap will be lost. Go on?", Game.Find("MessageBoxSelectCanvas(Clone)").GetComponent<MessageBoxCanvasController>().ContextText.text);
        Click("MessageBoxSelectCanvas(Clone)/btnOK");
        Game.Frames(10);
        // After confirming, the captain stays at data id 103, and three of the five books are
        // left.
        Assert.Equal((103u, 3), (TestTown.World.captains.captain_array[0].dataid, ItemManager.GetInstance().GetSpecialItemNumber(100201)));
    }

    [Fact]
    public void SealPlatformsAreBoughtForDiamondsAndTheOneBeyondThemOffersTheShop()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/ChancelButton");
        Game.Frames(10);
        // Three times, clicks the last, unowned platform and confirms the price box.
        for (int i = 0; i < 3; i++)
        {
            ChancelBaseItem add = Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().Last();
            PlayerInput.Click(add.NotHaveContainer.gameObject);
            Game.Frames(3);
            UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
            Game.Frames(10);
        }
        // Only two of the three purchases went through.
        Assert.Equal(2, Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().Count(x => x.HavedContainer.activeSelf));
        Assert.Equal("300", Shown("MainCanvas/ResourceBar/TextDiamond"));
        Assert.NotNull(Game.Find("RechargeCanvas(Clone)"));   // the third (1000) is more than the 300 left: the diamond shop
        Assert.Equal(2, TestTown.World.platforms.Count);
        // Opens refining on the first owned platform.
        PlayerInput.Click(Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().First(x => x.HavedContainer.activeSelf).ButtonRefine.gameObject);
        Game.Frames(5);
        const string r = "ChancelCanvas/MChancelPlatformPanel/MChancelRefinePanel/";
        var shown = new string[4];
        for (int i = 0; i < 4; i++)   // open, wash (a lower roll is not kept), open the second, wash it
        {
            if (i == 2) Click(r + "Attr_1");
            Click(r + (i % 2 == 0 ? "ButtonOpen" : "ButtonXiLian"));
            Game.Frames(10);
            // Reads the value and the last roll of the property being worked; i / 2 is 0 for the
            // first two passes and 1 for the next two.
            shown[i] = Shown(r + "Attr_" + i / 2 + "/Text") + " " + Shown(r + "Attr_" + i / 2 + "/Range");
        }
        // A wash shows its roll in the range label. The lower roll of -1.8% was not kept, so 4.6%
        // stays; +2.7% was kept, taking 7.3% to 10%.
        Assert.Equal(new[] { "+4.6% ", "+4.6% -1.8%", "+7.3% ", "+10% +2.7%" }, shown);
        // The World stores tenths of a percent: 4.6% as 46 and 10% as 100.
        Assert.Equal(new uint[] { 46, 100, 0, 0 }, TestTown.World.platforms[0].property);
        Click(r + "ButtonJingLian");   // 14.6% of the 20% the next level needs: nothing opens
        Game.Frames(3);
        Assert.False(Game.Find(r + "MChancelXiLianPanel").activeSelf);
        var levels = new string[3];
        for (int lv = 0; lv < 2; lv++)   // opens the page's last two properties, refines to the next level, turns to its page
        {
            for (int i = 2; i < 4; i++) { Click(r + "Attr_" + i); Click(r + "ButtonOpen"); Game.Frames(10); }
            Click(r + "ButtonJingLian");
            Game.Frames(3);
            // Reads the refine box's costs; only the last pass's values are kept.
            levels[2] = Shown(r + "MChancelXiLianPanel/Cost_0/Num") + " " + Shown(r + "MChancelXiLianPanel/Cost_1/Name") + " " + Shown(r + "MChancelXiLianPanel/Cost_1/Num");
            Click(r + "MChancelXiLianPanel/ButtonOk");
            Game.Frames(10);
            Click(r + "ButtonRight");
            Game.Frames(3);
            levels[lv] = Shown(r + "TextChancelPlatformLv") + " " + Shown(r + "TextAfterValue");
        }
        // The After value at each level, then the cost of the last refine: 1 of the first cost,
        // and 100 Gold.
        Assert.Equal(new[] { "Platform Lv.2 After: 22", "Platform Lv.3 After: 39.3", "1 Gold 100" }, levels);
        Assert.Equal((2u, 12, 17800u), (TestTown.World.platforms[0].lv, TestTown.World.platforms[0].property.Count, TestTown.World.player.money[1]));
    }

    [Fact]
    public void SealsDecomposeOneByOneOrChosenTogetherIntoTheirPotionsAndNoneChosenSendsNothing()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/ChancelButton");
        Game.Frames(10);
        Click("ChancelCanvas/MChancelPlatformPanel/ButtonGetChancel");
        Game.Frames(5);
        for (int i = 0; i < 2; i++)   // Seal of Might (1 potion), Seal of Guard (2)
        {
            Click("ChancelCanvas/MChancelPlatformPanel/MChancelGetPanel/MChangelGetSonItems_1/ButtonBuy");
            Game.Frames(3);
            UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
            Game.Frames(10);
        }
        // The potion count before decomposing, so the gain can be checked.
        int potions = ItemManager.GetInstance().GetSpecialItemNumber(100101);
        Click("ChancelCanvas/BtnChancelBag");
        Game.Frames(10);
        const string bag = "ChancelCanvas/MChancelBagPanel/";
        // Waits for the reward panel, reads the first reward's count, then taps the panel away so
        // it does not block the next click.
        string Got() { Game.Frames(40); string n = Shown("GeneralGetObjsCanvas/Container/Pos0/test0/TextObjNum"); Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel"); Game.Frames(5); return n; }
        var shown = new[] { Shown(bag + "TextSelectedChancellName"), "", "", "" };
        Click(bag + "ButtonOneFenjieRight");   // the one selected
        shown[1] = Got();
        Click(bag + "ButtonManyFenjie");
        Game.Frames(2);
        Click(bag + "ButtonOneFenjie");   // none chosen: nothing sent
        Game.Frames(10);
        // One seal is left after the first decompose.
        Assert.Single(ChancelManager.GetInstance().GetChancelDatas());
        // Chooses the remaining seal in many-at-once mode. Its potion yield then reads x2.
        PlayerInput.Click(Game.Find(bag + "GridRoot").GetComponentsInChildren<ChancelBagItem>()[0].gameObject);
        Game.Frames(2);
        shown[2] = Shown(bag + "ChanceDesposeGetGridRoot/ChanceDesposeGetItem(Clone)/TextDesposeGetNum");
        Click(bag + "ButtonOneFenjie");
        shown[3] = Got();
        Assert.Equal(new[] { "Seal of Might", "", "x2", "2" }, shown);
        // One potion from the first seal plus two from the second.
        Assert.Equal(potions + 3, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        Assert.Empty(ChancelManager.GetInstance().GetChancelDatas());
        // No seals remain in the World, and its potion count matches the client's.
        Assert.Equal((0, 23u), (TestTown.World.seals.Count, TestTown.World.bag.First(i => i.itemid == 100101).count));
    }

    [Fact]
    public void SealDrawsForDiamondsShowTheDrawnSealsAndSealCoinsLackingDrawsNone()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/ChancelButton");
        Game.Frames(10);
        Click("ChancelCanvas/MChancelPlatformPanel/ButtonGetChancel");
        Game.Frames(5);
        const string get = "ChancelCanvas/MChancelPlatformPanel/MChancelGetPanel/";
        var drawn = new string[2];
        for (int i = 0; i < 2; i++)   // the diamond offer (100 each)
        {
            Click(get + "MChangelGetSonItems_1/ButtonBuy");
            Game.Frames(3);
            UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
            Game.Frames(10);
            drawn[i] = Game.Find(get + "MChanceShowGetlView").GetComponentInChildren<ShowGetChancelViewItem>().txtName.text;
        }
        // The two diamond draws gave two seals.
        Assert.Equal(new[] { "<color=#12FF00FF>Seal of Might</color>", "<color=#12FF00FF>Seal of Guard</color>" }, drawn);
        // Two draws at 100 each were paid from 500 diamonds.
        Assert.Equal("300", Shown("MainCanvas/ResourceBar/TextDiamond"));
        Assert.Equal(2, ChancelManager.GetInstance().GetChancelDatas().Count);
        Click(get + "MChangelGetSonItems_0/ButtonBuy");   // 10 seal coins, the player has none
        Game.Frames(5);
        // Still two seals, so the coin draw drew nothing.
        Assert.Equal(2, TestTown.World.seals.Count);
        PlayerInput.Click(Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().Last().NotHaveContainer);   // a platform to put them on
        Game.Frames(3);
        UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
        Game.Frames(10);
        var worn = new uint[2];
        for (int i = 0; i < 2; i++)   // puts the first seal offered on it, then swaps it for the other
        {
            PlayerInput.Click(Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().First(x => x.HavedContainer.activeSelf).ImageChancelQuality.gameObject);
            Game.Frames(5);
            // Takes the first offered seal not already marked as on the platform.
            ChancelChooseItem pick = Game.Find("ChancelCanvas/MChancelPlatformPanel/MChancelChoosePanel/GridRoot").GetComponentsInChildren<ChancelChooseItem>().First(x => !x.ImageIfNowChoose.gameObject.activeSelf);
            PlayerInput.Click(pick.ButtonSelect.gameObject);
            Game.Frames(10);
            worn[i] = TestTown.World.platforms[0].seal_uid;
        }
        // The platform held seal 1, then seal 2 after the swap.
        Assert.Equal(new uint[] { 1, 2 }, worn);
        // Once a seal is on the platform, its prompt offers a change instead.
        Assert.Equal("Tap to change the seal.", Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().First().TextChancelClickPmt.text);
    }

    [Fact]
    public void SquadTakesChosenHeroesTreasuresAndARevivedCaptainAndRefillsSoldiersForGold()
    {
        TestTown.Start("hero-tests", w =>
        {
            w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight);
            // One soldier each, so every squad hero needs a refill.
            foreach (var h in w.heroes.herosArray) h.soldiercount = 1;
            w.buildings.First(b => b.data_id / 100 == 101).data_id = 10103;   // captains join the squad from base level 3
            w.bag.Add(new msg_item { itemid = 100004, count = 10 });   // relive stones
            // A second captain whose recover time starts now.
            w.captains.captain_array.Add(new msg_Captain { dataid = 201, skill_step = 1, recover_tm = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
            w.captains.captain_array[0].recover_tm = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3600000 + 25000;   // its hour is up in 25 s
        });
        OpenSquadFromTheBossPoint();
        const string sq = "SquadBridge/SquadCanvas/";
        Assert.Equal("40", Shown(sq + "ShowNowSettingPnl/SupplySoldierNeedGoldCount"));   // 2 heroes x 2 missing soldiers x 10 gold
        int gold = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        Click(sq + "ShowNowSettingPnl/BtOneKeySupplySoldier");
        Game.Frames(10);
        Assert.Equal("0", Shown(sq + "ShowNowSettingPnl/SupplySoldierNeedGoldCount"));
        // The client's gold fell by the 40 the label showed.
        Assert.Equal(gold - 40, PlayerManager.GetInstance().GetMoney(SourceType.Gold));

        // Opens the hero list from the squad's first hero panel.
        PlayerInput.Click(Game.Find(sq + "ShowNowSettingPnl/herosContainer").GetComponentInChildren<UIHeroDesplayPanel>().gameObject);
        Game.Frames(10);
        // List items are named heroListItem plus the data id. inSquad picks the copy that is
        // already selected, or the one that is not.
        BattleHeroListItem Pick(string id, bool inSquad) => Game.Find(sq + "UIBattleHerosListPanel/Container").GetComponentsInChildren<BattleHeroListItem>()
            .First(x => x.name == "heroListItem" + id && x.isselected == inSquad);
        GameObject lyra = Pick("10020001", true).gameObject, lyra2 = Pick("10020001", false).gameObject;
        PlayerInput.Click(lyra2);   // a second Lyra while the first is in the squad
        Game.Frames(3);
        string refused = Shown(sq + "UIBattleHerosListPanel/TextHeroLimit");
        // Takes Lyra out and Mage Orin in. Then the second Lyra is accepted, since no Lyra is left
        // in the squad.
        PlayerInput.Click(lyra);
        PlayerInput.Click(Pick("10030001", false).gameObject);
        Game.Frames(25);
        PlayerInput.Click(lyra2);
        Game.Frames(3);
        // The refusal left 2 of 3, and after the swaps the squad is 3 of 3.
        Assert.Equal(new[] { "2/3", "3/3" }, new[] { refused, Shown(sq + "UIBattleHerosListPanel/TextHeroLimit") });
        Click(sq + "UIBattleHerosListPanel/BtnSure");
        Game.Frames(10);
        // The World's squad is heroes 1, 3 and 4.
        Assert.Equal(new[] { 1, 3, 4 }, TestTown.World.heroes.fightingids.OrderBy(i => i));
        Assert.Equal(3, Game.Find(sq + "ShowNowSettingPnl/herosContainer").GetComponentsInChildren<UIHeroDesplayPanel>().Count(x => x.ImageHeadBg.gameObject.activeSelf));

        Click(sq + "ShowNowSettingPnl/Treasure_0");
        Game.Frames(10);
        BattleTreasureListItem Treasure(string name) => Game.Find(sq + "UIBattbleTreasureListPanel/Container").GetComponentsInChildren<BattleTreasureListItem>().First(x => x.TextTreasureName.text == name);
        PlayerInput.Click(Treasure("Frost Shield").gameObject);   // the tower's one slot is taken
        Game.Frames(2);
        // The limit reads 1/1, and the Frost Shield was not selected.
        refused = Shown(sq + "UIBattbleTreasureListPanel/TextTreasureLimit") + " " + Treasure("Frost Shield").isselected;
        // Unselects the Flame Sword to free the slot, then takes the Frost Shield.
        PlayerInput.Click(Treasure("Flame Sword").gameObject);
        Game.Frames(2);
        PlayerInput.Click(Treasure("Frost Shield").gameObject);
        Game.Frames(2);
        Click(sq + "UIBattbleTreasureListPanel/BtnSure");
        Game.Frames(10);
        Assert.Equal("1/1 False", refused);
        // Only the Frost Shield's unique id, 3002, is equipped in the World.
        Assert.Equal(new[] { 3002 }, TestTown.World.treasures.equipids);
        Assert.Equal("Lv.1", Shown(sq + "ShowNowSettingPnl/Treasure_0/TextTreasureLevel"));

        Click(sq + "ShowNowSettingPnl/ImageComamderIcon");
        Game.Frames(10);
        SquadCommandItem Captain(string name) => Game.Find(sq + "UIBattleCommandersListPanel/Container").GetComponentsInChildren<SquadCommandItem>().First(x => x.CommanderNameTxt.text == name);
        PlayerInput.Click(Captain("Storm Queen").gameObject);   // dead: the revive panel asks for its item
        Game.Frames(3);
        // One relive stone needed, of the ten added.
        Assert.Equal("1/10", Shown(sq + "ShowNowSettingPnl/mResurrectionCommandPanel/mNumText"));
        Click(sq + "ShowNowSettingPnl/mResurrectionCommandPanel/mResurrectBtn");
        Game.Frames(10);
        // Picks the revived captain for the squad.
        PlayerInput.Click(Captain("Storm Queen").gameObject);
        Game.Frames(3);
        for (int i = 0; i < 2000; i++) PlayerLoop.Frame();   // frames faster than the clock (as the fights run) leave the game's time on the server's
        Assert.True(Game.Until(() => !Captain("Dragon Rider").ImageReliveBg.activeSelf, 700));   // alive again once its time is up (10902)
        Click(sq + "UIBattleCommandersListPanel/BtnSure");
        Game.Frames(10);
        Assert.Equal("Storm Queen", Shown(sq + "ShowNowSettingPnl/TextComanderName"));
        // Both captains are alive in the World with no recover time left.
        Assert.Equal(new[] { (0u, 0ul), (1u, 0ul) }, TestTown.World.captains.captain_array.Select(c => (c.state, c.recover_tm)));
        // Ten stones less the one used.
        Assert.Equal(9u, TestTown.World.bag.First(i => i.itemid == 100004).count);
    }

    // Short of gold (20 of 40), the refill's box asks 1 diamond for the 20 lacking; OK sends 10201, which takes both and fills the squad.
    [Fact]
    public void RefillShortOfGoldIsPaidWithTheDiamondsTheBoxAsked()
    {
        // Gold is set to 20, half of the 40 the refill needs.
        TestTown.Start("hero-tests", w => { foreach (var h in w.heroes.herosArray) h.soldiercount = 1; w.player.money[1] = 20; });
        OpenSquadFromTheBossPoint();
        int diamonds = PlayerManager.GetInstance().GetMoney(SourceType.Diamond);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtOneKeySupplySoldier");
        Game.Frames(5);
        Assert.Equal("1", Shown("MessageBoxResourcesCanvas(Clone)/TextSurePromtWithSourceNumber"));
        Click("MessageBoxResourcesCanvas(Clone)/OkBtn");
        Game.Frames(10);
        Assert.Equal("0", Shown("SquadBridge/SquadCanvas/ShowNowSettingPnl/SupplySoldierNeedGoldCount"));
        // All 20 gold went, together with one diamond.
        Assert.Equal((0, diamonds - 1), (PlayerManager.GetInstance().GetMoney(SourceType.Gold), PlayerManager.GetInstance().GetMoney(SourceType.Diamond)));
        // Each squad hero went from 1 soldier to 3.
        Assert.Equal(new uint[] { 3, 3 }, TestTown.World.heroes.fightingids.Select(i => TestTown.World.heroes.herosArray.First(h => h.id == i).soldiercount));
    }

    [Fact]
    public void HandbookGivesDiamondsOnceForEachHeroBroughtToItsLastLevel()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/HandBookButton");
        Game.Frames(10);
        // The handbook item for a hero, found by its shown name.
        HandBookHeroListItem Shows(string name) => Game.Find("HeroHandBookCanvas/Container").GetComponentsInChildren<HandBookHeroListItem>().First(x => x.HeroName.text == name);
        var claimed = new string[2];
        // Claims Lyra on tab 2 and Sir Aldric on tab 1.
        foreach (var (tab, name) in new[] { ("Btn_2", "Lyra the Archer"), ("Btn_1", "Sir Aldric") })
        {
            Click("HeroHandBookCanvas/" + tab);
            Game.Frames(3);
            PlayerInput.Click(Shows(name).gameObject);
            Game.Frames(30);
            Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel");   // the reward shown, tapped away
            // Records, by hero, whether the diamond icon still shows, along with the diamonds
            // after the claim.
            claimed[Array.IndexOf(new[] { "Lyra the Archer", "Sir Aldric" }, name)] = Shows(name).ImageRewardDiamond.gameObject.activeSelf + " " + Shown("MainCanvas/ResourceBar/TextDiamond");
        }
        // Each claim hides its icon and adds 50 diamonds: 500 to 550 to 600.
        Assert.Equal(new[] { "False 550", "False 600" }, claimed);
        Click("HeroHandBookCanvas/Btn_3");   // not at its last level: the hero's details at that level, no reward
        Game.Frames(3);
        PlayerInput.Click(Shows("Mage Orin").gameObject);
        Game.Frames(10);
        Assert.Equal("Mage Orin Lv.10", Shown("HeroCanvas/HeroInformationTopPanel/TextHeroName") + " " + Shown("HeroCanvas/HeroInformationTopPanel/TextHeroLevel"));
        Assert.Equal(600u, TestTown.World.player.money[0]);
        // Two handbook entries are in state 2 and the third in state 0.
        Assert.Equal(new[] { 2u, 2u, 0u }, TestTown.World.heroes.hero_manual.Select(m => m.state));
    }

    // The squad screen as the map's boss point opens it (Attack).
    static void OpenSquadFromTheBossPoint()
    {
        Click("MainCanvas/MapButton");
        // Waits for the map scene before clicking on it.
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Game.Frames(20);
        PlayerInput.Click(Game.Find("MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea"));
        Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Game.Frames(20);
    }

    /// <summary>
    /// Each call builds a fresh World from world.json, so these tests share no state. Port 0 lets
    /// the system choose a free port.
    /// </summary>
    static (World, Handlers) Server()
    {
        World w = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        return (w, new Handlers(w, "127.0.0.1", 0));
    }

    // The server's squad rules: no more heroes than the knights' hall's slots (3 at level 1), one of a kind, only the
    // player's; treasures up to the scholar tower's one slot; soldiers refilled for gold (and diamonds) only when they
    // suffice; a captain revived only while dead, for its items, and sent only alive.
    [Fact]
    public void SquadRulesKeepSlotsKindsGoldAndLivingCaptains()
    {
        var (w, h) = Server();
        // Sends a squad request for the given hero ids and returns its result.
        int Squad(params int[] ids) { var r = new msg_c2g_request_hero_fighting(); r.heroid.AddRange(ids); return (int)TestTown.Ask<msg_g2c_sync_hero_fighting>(h, 10210, r).result; }
        // Only the last set is accepted. (1, 2, 3, 4) is over the three slots, and 99 is no hero
        // of the player's.
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Squad(1, 2, 4), Squad(1, 2, 3, 4), Squad(1, 99), Squad(3, 4) });
        Assert.Equal(new[] { 3, 4 }, w.heroes.fightingids);
        int Equip(params int[] ids) { var r = new msg_c2g_treasures_equip(); r.uniqueid.AddRange(ids); return (int)TestTown.Ask<msg_g2c_treasures_equip>(h, 10501, r).result; }
        // Two treasures exceed the one slot; one alone is accepted.
        Assert.Equal(new[] { 1, 0 }, new[] { Equip(3001, 3002), Equip(3002) });
        foreach (var hero in w.heroes.herosArray) hero.soldiercount = 1;
        w.player.money[1] = 39;   // two heroes short of 2 soldiers at 10 gold: 40
        w.player.money[0] = 0;
        // 39 gold and no diamonds is one short of 40, so the refill is refused.
        Assert.Equal(1, (int)TestTown.Ask<msg_g2c_heroes_soldier_all>(h, 10201, new msg_c2g_heroes_soldier_all()).result);
        w.player.money[1] = 45;
        // With 45 gold the refill goes through.
        var filled = TestTown.Ask<msg_g2c_heroes_soldier_all>(h, 10201, new msg_c2g_heroes_soldier_all());
        // Two heroes filled, 5 gold left, and hero 3 at 3 soldiers.
        Assert.Equal(new uint[] { 2, 5, 3 }, new[] { (uint)filled.heroid.Count, filled.money[1], w.heroes.herosArray.First(x => x.id == 3).soldiercount });
        // Captain 201, with a recover time starting now, is the one the revive requests below
        // concern.
        w.captains.captain_array.Add(new msg_Captain { dataid = 201, skill_step = 1, recover_tm = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
        w.bag.Add(new msg_item { itemid = 100004, count = 10 });
        // Request 10901 expects a fight_ready reply; any other id expects a recover_speed reply.
        int Captain(int id, uint dataid) => id == 10901 ? (int)TestTown.Ask<msg_g2c_captain_fight_ready>(h, id, new msg_c2g_captain_fight_ready { dataid = dataid }).result
            : (int)TestTown.Ask<msg_g2c_captain_recover_speed>(h, id, new msg_c2g_captain_recover_speed { dataid = dataid }).result;
        // Sending 201 is refused first. Reviving 101 is refused. 201 is revived once but not
        // twice, and after that it can be sent.
        Assert.Equal(new[] { 1, 1, 0, 1, 0 }, new[] { Captain(10901, 201), Captain(10903, 101), Captain(10903, 201), Captain(10903, 201), Captain(10901, 201) });
        Assert.Equal(new[] { 0u, 1u }, w.captains.captain_array.Select(c => c.state));
        // One relive stone was used.
        Assert.Equal(9u, w.bag.First(i => i.itemid == 100004).count);
    }

    // The server's seal rules: only the player's seals on no platform decompose, each once; a decomposed seal's uid is
    // not drawn again; a platform refines to the next level only when its properties reach that level's row and a next
    // row exists, for the row's upgrade cost.
    [Fact]
    public void SealRulesDecomposeFreeSealsAndRefinePlatformsUpToTheTablesLastLevel()
    {
        var (w, h) = Server();
        w.seals.AddRange(new[] { new msg_coc_seal { uid = 1, data_id = 101 }, new msg_coc_seal { uid = 2, data_id = 102 } });
        // Platform 1 holds seal 2, so seal 2 cannot be decomposed.
        var plat = new msg_coc_platform { id = 1, lv = 3, hero_uid = 65535, seal_uid = 2 };
        // Sixteen properties at 30 each.
        plat.property.AddRange(Enumerable.Repeat(30u, 16));
        w.platforms.Add(plat);
        int Decompose(params uint[] uids) { var r = new msg_c2g_coc_seal_decompose(); r.seal_uid.AddRange(uids); return (int)TestTown.Ask<msg_g2c_coc_seal_decompose>(h, 12372, r).result; }
        // Refused: no uid given, seal 2 on the platform, and 9 not the player's. (1, 1) is
        // accepted.
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Decompose(), Decompose(2), Decompose(1, 9), Decompose(1, 1) });
        // Seal 1 gave its one potion only once, taking 20 to 21. The next draw takes uid 3 instead
        // of reusing the decomposed 1.
        Assert.Equal((21u, 3u), (w.bag.First(i => i.itemid == 100101).count, TestTown.Ask<msg_g2c_coc_seal_random>(h, 12371, new msg_c2g_coc_seal_random { rand_id = 2 }).coc_seal[0].uid));
        int Refine(uint id) => (int)TestTown.Ask<msg_g2c_coc_seal_plat_jl>(h, 12376, new msg_c2g_coc_seal_plat_jl { plat_id = id }).result;
        Assert.Equal(new[] { 1, 1 }, new[] { Refine(1), Refine(2) });   // 48% of the 50% level 4 needs; no platform 2
        plat.property[0] = 50;
        Assert.Equal(new[] { 0, 1 }, new[] { Refine(1), Refine(1) });   // level 4 is jiangyintai's last row
        // Now at level 4 with four more properties. The refine took one potion and 100 gold.
        Assert.Equal((4u, 20, 20u, 19900u), (plat.lv, plat.property.Count, w.bag.First(i => i.itemid == 100101).count, w.player.money[1]));
    }

    // The server's hero rules: composing needs two heroes of one grade at their last level and skill level, outside the
    // squad, and gives the pool's hero of the next grade; rebirth refuses the squad's heroes and takes heroesgain's
    // items, or its gold once the items run short; a treasure's quality rises for its improve items until they run
    // short; fragments compose into their hero only in full tens; the handbook's reward is given once.
    [Fact]
    public void HeroRulesComposeRebirthQualityAndHandbook()
    {
        var (w, h) = Server();
        // Three Squires; id 12 is one skill level short, at 4.
        for (uint id = 10; id < 13; id++) w.heroes.herosArray.Add(new msg_Heros { id = id, dataid = 10040010, state = 100000, skilllv = id == 12 ? 4u : 5u });
        msg_g2c_hero_gp Compose(params uint[] ids) { var r = new msg_c2g_hero_gp(); r.heroid.AddRange(ids); return TestTown.Ask<msg_g2c_hero_gp>(h, 10204, r); }
        // Ten paired with 12, with 1, and with itself are all refused.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Compose(10, 12), Compose(10, 1), Compose(10, 10) }.Select(r => (int)r.result));
        msg_g2c_hero_gp made = Compose(10, 11);
        // Gives the next grade's hero and spends 100 gold.
        Assert.Equal((10010001u, 19900u), (made.hero.dataid, made.money[1]));
        uint Rebirth(uint id) => (uint)TestTown.Ask<msg_g2c_heroes_relive>(h, 10208, new msg_c2g_heroes_relive { heroid = id }).result;
        // Four potions: enough for hero 1's rebirth, which takes 3, but not for the next.
        w.bag.First(i => i.itemid == 100101).count = 4;
        Assert.Equal(new[] { 1u, 0u, 0u }, new[] { Rebirth(1), Rebirth(3), Rebirth(4) });   // 3 potions, then 200 gold for the second
        Assert.Equal((1u, 19700u), (w.bag.First(i => i.itemid == 100101).count, w.player.money[1]));
        int Quality() => (int)TestTown.Ask<msg_g2c_treasures_qt_up>(h, 10503, new msg_c2g_treasures_qt_up { uniqueid = 3001 }).result;
        w.bag.First(i => i.itemid == 100101).count = 3;
        Assert.Equal(new[] { 0, 0, 1 }, new[] { Quality(), Quality(), Quality() });   // 1, 2, then 4 of the 0 left
        w.bag.First(i => i.itemid == 100601).count = 15;   // fragments: 10 and 100 gold a hero
        int Fragments(int n) => (int)TestTown.Ask<msg_g2c_items_compose_and_use>(h, 10401, new msg_c2g_items_compose_and_use { itemid = 100601, count = n }).result;
        // Two heroes would need 20 shards and is refused. One takes 10. A second one, with 5 left,
        // is refused.
        Assert.Equal(new[] { 1, 0, 1 }, new[] { Fragments(2), Fragments(1), Fragments(1) });
        // Five shards are left, and 100 gold was spent.
        Assert.Equal((5u, 19600u), (w.bag.First(i => i.itemid == 100601).count, w.player.money[1]));
        int Award(uint id) => (int)TestTown.Ask<msg_g2c_heroes_get_man_award>(h, 10209, new msg_c2g_heroes_get_man_award { heroid = id }).result;
        // The first claim is accepted and a second one for the same hero is refused; 10030001 is
        // refused as well.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { Award(10010001), Award(10010001), Award(10030001) });
        // 500 diamonds plus one reward of 50.
        Assert.Equal(550u, w.player.money[0]);
    }

    // The server's skill rules: a hero's talent rises for its gold at that level and the heroes given up, the player's
    // and outside the squad; a lower grade's rate adds up in the hero's suc_rate until it reaches 100%; refused short
    // of gold or at the talent's last level. Captains: EXP books raise them no further than the castle's level; a dead
    // one is alive again once its recover time has passed.
    [Fact]
    public void SkillRulesAddUpRatesAndCaptainsStopAtTheCastlesLevel()
    {
        var (w, h) = Server();
        // Five heroes: ids 10 and 11 share one data id, and ids 12 to 14 share another.
        for (uint id = 10; id < 15; id++) w.heroes.herosArray.Add(new msg_Heros { id = id, dataid = id < 12 ? 10030001u : 10020001u, state = 100000, skilllv = 1 });
        int Raise(params uint[] used) { var r = new msg_c2g_hero_skill_levelup { heroid = 10 }; r.use_uid.AddRange(used); return (int)TestTown.Ask<msg_g2c_hero_skill_levelup>(h, 10206, r).result; }
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Raise(1), Raise(10), Raise() });   // the squad's, itself, none
        Assert.Equal(new[] { 1, 0, 0 }, new[] { Raise(12), Raise(13), Raise(11) });   // a grade below: 50% twice; same grade: 100%
        msg_Heros hero = w.heroes.herosArray.First(x => x.id == 10);
        // Hero 10 is at level 3 with its rate back at 0. Three heroes given up leave 6.
        Assert.Equal((3u, 0u, 12000u, 6), (hero.skilllv, hero.suc_rate, w.player.money[1], w.heroes.herosArray.Count));
        w.player.money[1] = 5999;   // level 3 costs 6000
        hero.skilllv = 3;
        // 5999 gold is refused.
        Assert.Equal(1, Raise(14));
        hero.skilllv = 5;
        w.player.money[1] = 9000;
        // At level 5 the raise is refused and no hero is taken.
        Assert.Equal((1, 5u, 6), (Raise(14), hero.skilllv, w.heroes.herosArray.Count));
        w.buildings.First(b => b.data_id / 100 == 101).data_id = 10102;
        msg_g2c_captain_user_exp_item fed = TestTown.Ask<msg_g2c_captain_user_exp_item>(h, 10906, new msg_c2g_captain_user_exp_item { dataid = 101, itemid = 100201, count = 3 });
        Assert.Equal((0u, 102u, 300u), (fed.result, fed.new_captain.dataid, fed.new_captain.exp));   // 300 EXP would make it 104
        msg_Captain captain = w.captains.captain_array[0];
        int Recovered() => (int)TestTown.Ask<msg_g2c_captain_recover_complete>(h, 10902, new msg_c2g_captain_recover_complete { dataid = 102 }).result;
        // With recover_tm at now the captain is still dead, so the request is refused.
        captain.recover_tm = w.NowMs;
        int dead = Recovered();
        // An hour and a millisecond ago: the captain recovers, and recover_tm is cleared to 0.
        captain.recover_tm = w.NowMs - 3600001;
        Assert.Equal((1, 0, 0ul), (dead, Recovered(), captain.recover_tm));
    }
}
