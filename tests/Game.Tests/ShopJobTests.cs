/*
 * Drives the shop, the diamond store and the smithy's trap shop through the UI as a player would.
 * TestTown.Start brings the game up logged in against a named world set. Click taps the object at
 * a scene path and then runs frames so replies and screen updates can settle. Assertions read both
 * the shown Text and TestTown.World, which holds the server-side state. One test skips the UI and
 * sends requests straight to the server's Handlers, to check which store receipts it accepts.
 */
using System.IO;
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop and diamond store jobs, run the way the game runs them: the player logs in to the server stand-in (TestTown),
// the town opens the screen, the player clicks.
[Collection("Game")]
public class ShopJobTests
{
    /// <summary>
    /// Waiting after the tap is what lets a server reply arrive and update the screen before the
    /// next step reads it.
    /// </summary>
    static void Click(string path, int frames = 20)
    {
        PlayerInput.Click(Game.Find(path));
        Game.Frames(frames);
    }

    /// <summary>
    /// Throws an XunitException naming the path when nothing is found, so a failure points at the
    /// missing object instead of a null reference.
    /// </summary>
    static string Shown(string path) => (Game.Find(path) ?? throw new Xunit.Sdk.XunitException("not shown: " + path)).GetComponent<Text>().text;

    static void OpenShop()
    {
        Click("MainCanvas/ShopButton", 0);
        // Clicks with no extra frames, then waits up to 100 frames until the fourth goods item
        // (index 3) is active, so callers can count on at least four goods being listed.
        Assert.True(Game.Until(() => Game.Find(Goods + "[3]") is GameObject g && g.activeInHierarchy, 100));
    }

    const string Goods = "ShopCanvas/mListGrid/ShoppingMalItem(Clone)";

    // Buys `add`+1 of the n-th goods through its buy panel, then taps the shown rewards away.
    static void Buy(int n, int add)
    {
        // Each step gets only 2 frames because the buy panel reacts locally; the purchase click
        // gets 60 so the server's reply and the rewards popup arrive.
        Click(Goods + "[" + n + "]/mBuyBtn", 2);
        for (int i = 0; i < add; i++) Click("ShopCanvas/mBuyPanel/mAddBtn", 2);
        Click("ShopCanvas/mBuyPanel/mBuyBtn", 60);
        Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel", 5);
    }

    [Fact]
    public void BuyingGoodsTakesTheirPriceAndGivesThemAndGoodsBeyondTheDiamondsAreRefused()
    {
        TestTown.Start("shop-tests");
        OpenShop();
        Assert.Equal("Hero EXP Potion", Shown(Goods + "[0]/mName"));
        // Goods 2 is shown with its 600 cost in red, and the Buy of goods 2 further down is
        // refused for too few diamonds.
        Assert.Equal("<color=#DC0A0AFF>600</color>", Shown(Goods + "[2]/mCostNumText"));
        Assert.False(Game.Find("ShopCanvas/mBuyPanel/mBuyBtn").activeInHierarchy);   // no Buy till a goods is chosen
        // The client's count is read before buying and compared by difference, while the server's
        // bag is checked as an absolute count.
        int potions = ItemManager.GetInstance().GetSpecialItemNumber(100101);
        Click(Goods + "[0]/mBuyBtn", 2);
        Click("ShopCanvas/mBuyPanel", 2);   // a tap on the box's backdrop closes it; its parts still work when it opens again
        Click(Goods + "[0]/mBuyBtn", 2);
        Click("ShopCanvas/mBuyPanel/mAddBtn", 2);
        // One add click after opening gives quantity 2 of a limit of 5, and a total of 20, so each
        // costs 10.
        Assert.Equal("2/5", Shown("ShopCanvas/mBuyPanel/mItemBuyNumText"));
        Assert.Equal("20", Shown("ShopCanvas/mBuyPanel/mTotalText"));
        Click("ShopCanvas/mBuyPanel/mBuyBtn", 60);
        Assert.Equal("2", Shown("GeneralGetObjsCanvas/Container/Pos0/test0/TextObjNum"));
        Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel", 5);
        Buy(1, 0);
        // The remaining stock is shown: goods 0 goes from 5 to 5 - 2 = 3 after buying two, and
        // goods 1 shows 2 after one was bought.
        Assert.Equal(new[] { "3", "2" }, new[] { 0, 1 }.Select(i => Shown(Goods + "[" + i + "]/mNumText")));
        Assert.Equal("460", Shown("ShopCanvas/mDimNumText"));
        Assert.Equal(22u, TestTown.World.bag.First(i => i.itemid == 100101).count);
        Assert.Equal(potions + 2, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        int heroes = TestTown.World.heroes.herosArray.Count;
        // With 460 diamonds this 600-diamond buy is refused, so the diamonds, the hero count and
        // goods 2's stock of 1 must all stay unchanged.
        Buy(2, 0);
        Assert.Equal(460u, TestTown.World.player.money[0]);
        Assert.Equal(heroes, TestTown.World.heroes.herosArray.Count);
        Assert.Equal("1", Shown(Goods + "[2]/mNumText"));
        Click("ShopCanvas/mCloseBtn", 2);   // the panel lets go of its server replies as it closes
    }

    [Fact]
    public void RefreshingForDiamondsPutsThePoolsNextGoodsOnSaleAndTooFewDiamondsAskToBuySome()
    {
        // The world callback sets the diamonds to 15 before the game starts: one 10-diamond
        // refresh leaves 5, too few for a second one.
        TestTown.Start("shop-tests", w => w.player.money[0] = 15);
        OpenShop();
        Click("ShopCanvas/mRefBrn", 5);
        var ask = Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>();
        Assert.Equal("Spend 10 diamonds to refresh the goods?", ask.ContextText.text);
        // Confirms the refresh box by calling OnSubmit directly instead of clicking its button.
        ask.OnSubmit(true);
        Game.Frames(30);
        Assert.Equal(new[] { "Captain EXP Book", "Wood Crate", "Mage Orin", "Frost Shield" },
            Enumerable.Range(0, 4).Select(i => Shown(Goods + "[" + i + "]/mName")));
        Assert.Equal("5", Shown("ShopCanvas/mDimNumText"));
        Click("ShopCanvas/mRefBrn", 5);
        Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>().OnSubmit(true);
        Game.Frames(5);
        // The second refresh needs 10 diamonds but only 5 remain, so the offer to buy diamonds
        // appears instead of a refresh.
        Assert.Equal("Not enough diamonds. Buy some now?", Game.Find("MessageBoxSelectCanvas(Clone)").GetComponent<MessageBoxCanvasController>().ContextText.text);
        Click("MessageBoxSelectCanvas(Clone)/btnCancel", 5);
        // Cancelling that offer leaves both the diamonds and the current goods as they were.
        Assert.Equal((5u, "Captain EXP Book"), (TestTown.World.player.money[0], Shown(Goods + "[0]/mName")));
        Click("ShopCanvas/mCloseBtn", 2);
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothingAPaidOneGrantsThroughTheServerAndAnActiveMonthlyCardIsNotSoldAgain()
    {
        TestTown.Start("shop-tests");
        Click("MainCanvas/RechargeButton", 200);
        const string item = "RechargeCanvas(Clone)/mGridTf/RechargeCanvasItem(Clone)";
        Assert.Equal("First purchase: double diamonds!", Shown(item + "[1]/goBanner/txtBannerDesc"));
        // Billing does not pay here, so the diamonds stay at 500 and the buttons ungray, while the
        // order opened for the attempt remains open on the server.
        Click(item + "[0]/btnRecharge");
        Assert.Equal(500u, TestTown.World.player.money[0]);
        Assert.Equal("500", Shown("RechargeCanvas(Clone)/txtCurNum"));
        Assert.All(Object.FindObjectOfType<RechargeCanvas>().GetComponentsInChildren<RechargeCanvasItem>(), i => Assert.Null(i.btnImage.material));   // not grayed: the store is open again
        Assert.Single(TestTown.World.open_orders);
        Resources.Load<GameObject>("Prefab/Control/RechargeGetItemCanvas").SetActive(false);   // the popup's prefab is saved hidden
        try
        {
            // BillingPays is reset in finally, so a failing click cannot leave billing paying for
            // later tests.
            AndroidPhone.BillingPays = true;
            Click(item + "[1]/btnRecharge", 40);
        }
        finally { AndroidPhone.BillingPays = false; }
        // The first-purchase item adds 600, shown in the popup, so 500 + 600 = 1100 on both the
        // server and the client.
        Assert.Equal(1100u, TestTown.World.player.money[0]);
        Assert.Equal(1100, PlayerManager.GetInstance().GetMoney(SourceType.Diamond));
        var got = Object.FindObjectOfType<RechargeGetItemCanvas>();
        Assert.Equal("600", got.GetComponentInChildren<GeneralGetObjsItem>().TextObjNum.text);
        // Only one order stays open: the one named from "GPA.", the world's guid and sequence 1,
        // which the unpaid attempt left behind.
        Assert.Equal(new[] { "GPA." + TestTown.World.guid + ".1" }, TestTown.World.open_orders);
        Object.Destroy(got.gameObject);
        try
        {
            AndroidPhone.BillingPays = true;
            // The first click buys the monthly card; after its popup is destroyed, the second
            // click on the same item finds the card active.
            Click(item + "[2]/btnRecharge", 40);
            Object.Destroy(Object.FindObjectOfType<RechargeGetItemCanvas>().gameObject);
            Click(item + "[2]/btnRecharge", 5);
        }
        finally { AndroidPhone.BillingPays = false; }
        // 1100 + 300 = 1400 diamonds and 30 card days; order_seq 3 counts the unpaid,
        // first-purchase and card orders, so the refused click opened no order.
        Assert.Equal((1400u, 30u, 3u), (TestTown.World.player.money[0], TestTown.World.mon_card_days, TestTown.World.order_seq));
        Assert.Contains("Your monthly card is still active.", Game.Roots().SelectMany(r => r.GetComponentsInChildren<Text>()).Select(t => t.text));
    }

    [Fact]
    public void TheServerGrantsOnlyOnAStoreReceiptForItsOwnOpenOrderAndAQuotaOfferOnce()
    {
        // Loads the world file from the repository and builds the Handlers on it directly, so the
        // requests run without a socket or a client.
        World w = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        var h = new Handlers(w, "127.0.0.1", 0);
        // Receipts are comma-separated, and the seventh field (index 6) carries the order id that
        // Order obtains with request 10015.
        msg_g2c_in_app_purchases Pay(string receipt) => TestTown.Ask<msg_g2c_in_app_purchases>(h, 10050, new msg_c2g_in_app_purchases { receipt = receipt, signature = "" });
        string Order() => TestTown.Ask<msg_g2c_new_my_purchases_order>(h, 10015, new msg_c2g_new_my_purchases_order()).my_order;
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("").result);
        // A well-formed receipt naming an order the server never opened is refused like an empty
        // one.
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("1,x,y,Starter Pack,1.99,gp_pack_1,GPA.forged,gp_pack_1").result);
        string order = Order();
        var paid = Pay("1,x,y,Starter Pack,1.99,gp_pack_1," + order + ",gp_pack_1");
        Assert.Equal(msg_g2c_in_app_purchases.status.succeed, paid.result);
        Assert.Equal(600u, paid.money[0]);
        // have_buy_ids records the one-off offer, and both items it grants come back in add_item.
        Assert.Equal(new uint[] { 4 }, paid.have_buy_ids);
        Assert.Equal(new[] { (100101, 5u), (100301, 3u) }, paid.add_item.Select(i => (i.itemid, i.count)));
        // Reusing the consumed order is refused, and so is a fresh order for the same offer, since
        // it can be bought once.
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("1,x,y,Starter Pack,1.99,gp_pack_1," + order + ",gp_pack_1").result);
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("1,x,y,Starter Pack,1.99,gp_pack_1," + Order() + ",gp_pack_1").result);
        var card = Pay("1,x,y,Monthly Card,4.99,gp_mon_card," + Order() + ",gp_mon_card");
        Assert.Equal((900u, 30u), (card.money[0], card.remain_mon_card_day));
        // The handlers change the loaded world in place: the 600 after the pack plus the card's
        // 300.
        Assert.Equal(600u + 300, w.player.money[0]);
    }

    // The smithy's Traps screen opens the Trap Shop (UITechupgradeCanvas.OnGoShopClick): a Spike Trap bought there for
    // 10 gold comes first in the build list's traps, green (its goods id's quality), before the two the player had.
    [Fact]
    public void TheSmithysTrapShopSellsASpikeTrapForGoldThatJoinsTheBuildListsTraps()
    {
        TestTown.Start("shop-tests");
        Click("b401(Clone)", 3);
        Click("BuildingTipCanvas/TwoButtonNormal/EnterButton", 10);
        Click("TechupgradeCanvas/GoShopBtn", 30);
        // The trap shop lists the Spike Trap first; the Buy that follows costs 10 gold, checked
        // against the client's gold read before it.
        Assert.Equal("Spike Trap", Shown(Goods + "[0]/mName"));
        int gold = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        Buy(0, 0);
        Assert.Equal(gold - 10, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        Click("ShopCanvas/mCloseBtn", 5);
        Click("MainCanvas/BuildButton", 10);
        const string trap = "BuildingUpgradesCanvas/TrapTotemContainerPanel/TrapTotemContainer/TriggerListItem(Clone)";
        // Each entry joins its name with its LevelNum text; the bought trap comes first, ahead of
        // the two the player already had.
        Assert.Equal(new[] { "Spike Trap Green", "Spike Trap White", "Spike Trap White" },
            Enumerable.Range(0, 3).Select(i => Shown(trap + "[" + i + "]/FrontGameObject/BuildingName") + " " + Shown(trap + "[" + i + "]/FrontGameObject/LevelNum")));
    }
}
