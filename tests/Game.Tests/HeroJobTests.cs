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

    static void Click(string path) => PlayerInput.Click(Game.Find(path));

    static string Shown(string path) => Game.Find(path).GetComponent<Text>().text;

    [Fact]
    public void TavernSummonsRevealTheDrawnHeroesAndTheTenPullWithoutAdvicesAsksForDiamonds()
    {
        TestTown.Start("hero-tests");
        UIPubShowHeroPanel pub = (UIPubShowHeroPanel)UIMain.GetInstance().GetUiPanel(PanelName.Pub);
        UIMain.GetInstance().OpenPanel(PanelName.Pub);
        Game.Frames(10);
        Assert.Equal("Free now", Shown("PubCanvas/pubHomePage/pubSummons_1/TextLeftTime"));
        string[] drawn = new string[2];
        for (int i = 0; i < 2; i++)
        {
            Click("PubCanvas/pubHomePage/pubSummons_" + i + "/goExploreOne");
            Assert.True(Game.Until(() => pub.pubShowGetHeroView.GetComponentInChildren<PubShowGetHeroViewItem>() != null, 100));
            drawn[i] = pub.pubShowGetHeroView.GetComponentInChildren<PubShowGetHeroViewItem>().TextHeroName.text;
            Game.Frames(40);
        }
        Assert.Equal(new[] { "Lyra the Archer", "Mage Orin" }, drawn);
        Assert.Equal(6, ArmyHeroManager.GetInstance().CurHerosCount);
        Assert.StartsWith("00:09:", Shown("PubCanvas/pubHomePage/pubSummons_0/TextLeftTime"));
        Assert.Equal(4u, TestTown.World.tavern.free_times);
        Click("PubCanvas/pubHomePage/pubSummons_1/goExploreTen");
        Game.Frames(10);
        var ask = UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>();
        Assert.Equal("<color=#DC0A0AFF>90001</color>", ask.OkText.text);
        ask.OnSubmit(true);
        Game.Frames(5);
        Assert.NotNull(Game.Find("MessageBoxSelectCanvas(Clone)"));
        Assert.Equal(6, ArmyHeroManager.GetInstance().CurHerosCount);
        Assert.Equal(500u, TestTown.World.player.money[0]);
    }

    [Fact]
    public void FeedingExpItemsRaisesTheChosenHeroesExpAndTooManyAsksToUseFewer()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/HeroButton");
        Game.Frames(5);
        Click("HeroCanvas/ButtonUpLevel");
        Game.Frames(5);
        foreach (string name in new[] { "Lyra the Archer", "Mage Orin" })
        {
            HeroListItem item = Hero(name);
            PlayerInput.Click(item.gameObject);   // selects the hero, the second click feeds it
            Game.Frames(2);
            PlayerInput.Click(item.gameObject);
            Game.Frames(15);
        }
        Assert.Equal(new[] { "100/200", "100/200" }, new[] { Hero("Lyra the Archer").TextExpValue.text, Hero("Mage Orin").TextExpValue.text });
        HeroListItem[] items = { Hero("Lyra the Archer") };
        Assert.Equal("<color=white>18</color>", Shown("HeroCanvas/TextUplevelCostNum"));
        Click("HeroCanvas/ButtonUplevelAdd");
        PlayerInput.Click(items[0].gameObject);
        Game.Frames(2);
        PlayerInput.Click(items[0].gameObject);
        Game.Frames(5);
        Assert.NotNull(Game.Find("MessageBoxCanvas(Clone)"));
        Assert.Equal(2, TestTown.World.heroes.herosArray.Count(h => h.hero_exp == 100));
    }

    [Fact]
    public void WarehouseSellsAndUsesItemsForGoldAndAPotionIsNotAResourceToUse()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/WareHouseButton");
        Game.Frames(5);
        Assert.Equal("Gold Pouch", Shown("WarehouseCanvas/mWarehouseItemInformationPanel/TextItemName"));
        var items = Game.Find("WarehouseCanvas/ListContainer").GetComponentsInChildren<WarehouseListItem>();
        PlayerInput.Click(items[1].gameObject);                                   // Wood Crate: sell one (5 gold)
        Game.Frames(2);
        Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonSellItem");
        Game.Frames(2);
        Assert.Equal("1/5", Shown("WarehouseCanvas/mUISailingItemsPanel/TextInputNum"));
        Click("WarehouseCanvas/mUISailingItemsPanel/goOkBtn");
        Game.Frames(10);
        Assert.Equal("4", Shown("WarehouseCanvas/mUISailingItemsPanel/TextObjCount"));
        Assert.Equal(20005, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        items = Game.Find("WarehouseCanvas/ListContainer").GetComponentsInChildren<WarehouseListItem>();
        PlayerInput.Click(items[0].gameObject);                                   // Gold Pouch: use one (1000 gold)
        Game.Frames(2);
        Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonUseItem");
        Game.Frames(2);
        Click("WarehouseCanvas/MWareHouseUseItemPanel/goOkBtn");
        Game.Frames(10);
        Assert.Equal(21005, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        Assert.Equal(4, ItemManager.GetInstance().GetSpecialItemNumber(100301));
        Click("WarehouseCanvas/ButtonUpObj");                                      // the EXP potion is fed to heroes, not used here
        Game.Frames(5);
        Assert.Equal("Hero EXP Potion", Shown("WarehouseCanvas/mWarehouseItemInformationPanel/TextItemName"));
        Click("WarehouseCanvas/mWarehouseItemInformationPanel/ButtonUseItem");
        Game.Frames(2);
        Click("WarehouseCanvas/MWareHouseUseItemPanel/goOkBtn");
        Game.Frames(10);
        Assert.Equal(20, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        Assert.Equal(21005u, TestTown.World.player.money[1]);
    }

    [Fact]
    public void TreasuresLevelUpForPotionsAndGoldUntilTheirLastLevel()
    {
        TestTown.Start("hero-tests");
        UIMain.GetInstance().OpenPanel(PanelName.Treasure);
        Game.Frames(10);
        var levels = new string[2];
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
        Assert.Equal(19700, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        PlayerInput.Click(Game.Find("TreasureCanvas").GetComponentsInChildren<TreasureListItem>()[0].gameObject);   // no level 3
        Game.Frames(5);
        Click("TreasureCanvas/mTreasureUpgradePanel/mUplevelBtn");
        Game.Frames(10);
        Assert.Equal("Lv.2/10", Shown("TreasureCanvas/mTreasureUpgradePanel/mLevelText"));
        Assert.Equal(30010200, TestTown.World.treasures.treasures[0].treasureid);
        Assert.Equal(17u, TestTown.World.bag.First(i => i.itemid == 100101).count);
    }

    [Fact]
    public void RepatriatingHeroesOutsideTheSquadGivesTheirItemsBack()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/HeroButton");
        Game.Frames(5);
        Click("HeroCanvas/ButtonRepatrite");
        Game.Frames(5);
        Assert.DoesNotContain("Sir Aldric", Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Select(x => x.TextHeroName.text));   // the squad's are not offered
        foreach (string name in new[] { "Mage Orin", "Lyra the Archer" })
        {
            HeroListItem item = Hero(name);
            PlayerInput.Click(item.gameObject);
            Game.Frames(3);
            Click("HeroCanvas/MHeroRepatriatePanel/ButtonOk");
            Game.Frames(10);
        }
        Assert.Empty(Game.Find("HeroCanvas/ListContainer").GetComponentsInChildren<HeroListItem>().Where(x => x.TextHeroName.text != ""));
        Assert.Equal(22, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        Assert.Equal(2u, TestTown.World.heroes.repat_times);
    }

    [Fact]
    public void CaptainSkillRisesStepByStepForBooksUntilTheyRunShort()
    {
        TestTown.Start("hero-tests");
        UIMain.GetInstance().OpenPanel(PanelName.Commander);
        Game.Frames(5);
        Click("CaptainCanvas/BtnSkill");
        Game.Frames(10);
        Assert.Equal("10/1", Shown("CaptainCanvas/CaptianSkillPanel/TextNeedPerHave"));
        var shown = new string[3];
        for (int i = 0; i < 3; i++)   // steps 1->2 (1 book), 2->3 (2 books), then 3->4 needs 20 of the 7 left
        {
            Click("CaptainCanvas/CaptianSkillPanel/ButtonUpLevel");
            Game.Frames(10);
            shown[i] = Shown("CaptainCanvas/CaptianSkillPanel/TextNeedPerHave");
        }
        Assert.Equal(new[] { "9/2", "7/20", "7/20" }, shown);
        Assert.Equal(3u, TestTown.World.captains.captain_array[0].skill_step);
        Assert.Equal(7u, TestTown.World.bag.First(i => i.itemid == 100201).count);
    }

    [Fact]
    public void SealPlatformsAreBoughtForDiamondsAndTheOneBeyondThemOffersTheShop()
    {
        TestTown.Start("hero-tests");
        Click("MainCanvas/ChancelButton");
        Game.Frames(10);
        for (int i = 0; i < 3; i++)
        {
            ChancelBaseItem add = Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().Last();
            PlayerInput.Click(add.NotHaveContainer.gameObject);
            Game.Frames(3);
            UnityEngine.Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
            Game.Frames(10);
        }
        Assert.Equal(2, Game.Find("ChancelCanvas").GetComponentsInChildren<ChancelBaseItem>().Count(x => x.HavedContainer.activeSelf));
        Assert.Equal("300", Shown("MainCanvas/ResourceBar/TextDiamond"));
        Assert.NotNull(Game.Find("RechargeCanvas(Clone)"));   // the third (1000) is more than the 300 left: the diamond shop
        Assert.Equal(2, TestTown.World.platforms.Count);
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
        Assert.Equal(new[] { "<color=#12FF00FF>Seal of Might</color>", "<color=#12FF00FF>Seal of Guard</color>" }, drawn);
        Assert.Equal("300", Shown("MainCanvas/ResourceBar/TextDiamond"));
        Assert.Equal(2, ChancelManager.GetInstance().GetChancelDatas().Count);
        Click(get + "MChangelGetSonItems_0/ButtonBuy");   // 10 seal coins, the player has none
        Game.Frames(5);
        Assert.Equal(2, TestTown.World.seals.Count);
    }
}
