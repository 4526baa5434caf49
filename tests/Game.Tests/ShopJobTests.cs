using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The shop and diamond store jobs, run the way the game runs them: the player logs in to the server stand-in (its
// Handlers and World on a loopback port of the test's own), the town opens the screen, the player clicks.
[Collection("Game")]
public class ShopJobTests
{
    static World world;

    static void StartInTown()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        Game.Start();
        NetController.GetInstance().CloseAll();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        world = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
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
        PlayerManager.GetInstance().Uid = "shop-tests";
        Assert.True(Game.Until(() => Game.Find("InitSceneCanvas") == null, 300));
        bool inGame = false;
        Callback onIn = () => inGame = true;
        Messenger.AddListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => inGame, 200));
        Messenger.RemoveListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        SceneManager.LoadSceneAsync("main");
        Assert.True(Game.Until(() => UIMain.GetInstance() != null, 100));
        Game.Frames(5);
    }

    static void Click(string path, int frames = 20)
    {
        PlayerInput.Click(Game.Find(path));
        Game.Frames(frames);
    }

    static string Shown(string path) => (Game.Find(path) ?? throw new Xunit.Sdk.XunitException("not shown: " + path)).GetComponent<Text>().text;

    static void OpenShop()
    {
        Click("MainCanvas/ShopButton", 0);
        Assert.True(Game.Until(() => Game.Find(Goods + "[3]") is GameObject g && g.activeInHierarchy, 100));
    }

    static object Answer(Handlers h, int id, object req)
    {
        var body = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(body, req);
        return h.Answer(new NetPackage(id, body.ToArray()));
    }

    const string Goods = "ShopCanvas/mListGrid/ShoppingMalItem(Clone)";

    // Buys `add`+1 of the n-th goods through its buy panel, then taps the shown rewards away.
    static void Buy(int n, int add)
    {
        Click(Goods + "[" + n + "]/mBuyBtn", 2);
        for (int i = 0; i < add; i++) Click("ShopCanvas/mAddBtn", 2);
        Click("ShopCanvas/mBuyBtn", 60);
        Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel", 5);
    }

    [Fact]
    public void BuyingGoodsTakesTheirPriceAndGivesThemAndGoodsBeyondTheDiamondsAreRefused()
    {
        StartInTown();
        OpenShop();
        Assert.Equal("Hero EXP Potion", Shown(Goods + "[0]/mName"));
        Assert.Equal("<color=#DC0A0AFF>600</color>", Shown(Goods + "[2]/mCostNumText"));
        int potions = ItemManager.GetInstance().GetSpecialItemNumber(100101);
        Click(Goods + "[0]/mBuyBtn", 2);
        Click("ShopCanvas/mAddBtn", 2);
        Assert.Equal("2/5", Shown("ShopCanvas/mItemBuyNumText"));
        Assert.Equal("20", Shown("ShopCanvas/mTotalText"));
        Click("ShopCanvas/mBuyBtn", 60);
        Assert.Equal("2", Shown("GeneralGetObjsCanvas/Container/Pos0/test0/TextObjNum"));
        Click("GeneralGetObjsCanvas/MGeneralGetObjsPanel", 5);
        Buy(1, 0);
        Assert.Equal(new[] { "3", "2" }, new[] { 0, 1 }.Select(i => Shown(Goods + "[" + i + "]/mNumText")));
        Assert.Equal("460", Shown("ShopCanvas/mDimNumText"));
        Assert.Equal(22u, world.bag.First(i => i.itemid == 100101).count);
        Assert.Equal(potions + 2, ItemManager.GetInstance().GetSpecialItemNumber(100101));
        int heroes = world.heroes.herosArray.Count;
        Buy(2, 0);
        Assert.Equal(460u, world.player.money[0]);
        Assert.Equal(heroes, world.heroes.herosArray.Count);
        Assert.Equal("1", Shown(Goods + "[2]/mNumText"));
        Click("ShopCanvas/mCloseBtn", 2);   // the panel lets go of its server replies as it closes
    }

    [Fact]
    public void RefreshingForDiamondsPutsThePoolsNextGoodsOnSale()
    {
        StartInTown();
        OpenShop();
        Click("ShopCanvas/mRefBrn", 5);
        var ask = Object.FindObjectOfType<MessageBoxSelectAddIconCanvas>();
        Assert.Equal("Spend 10 diamonds to refresh the goods?", ask.ContextText.text);
        ask.OnSubmit(true);
        Game.Frames(30);
        Assert.Equal(new[] { "Captain EXP Book", "Wood Crate", "Mage Orin", "Frost Shield" },
            Enumerable.Range(0, 4).Select(i => Shown(Goods + "[" + i + "]/mName")));
        Assert.Equal("490", Shown("ShopCanvas/mDimNumText"));
        Click("ShopCanvas/mCloseBtn", 2);
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothingAndAPaidOneGrantsThroughTheServerOnce()
    {
        StartInTown();
        Click("MainCanvas/RechargeButton", 200);
        const string item = "RechargeCanvas(Clone)/mGridTf/RechargeCanvasItem(Clone)";
        Assert.Equal("First purchase: double diamonds!", Shown(item + "[1]/txtBannerDesc"));
        Click(item + "[0]/btnRecharge");
        Assert.Equal(500u, world.player.money[0]);
        Assert.Equal("500", Shown("RechargeCanvas(Clone)/txtCurNum"));
        Assert.Single(world.open_orders);
        Resources.Load<GameObject>("Prefab/Control/RechargeGetItemCanvas").SetActive(false);   // the popup's prefab is saved hidden
        try
        {
            AndroidPhone.BillingPays = true;
            Click(item + "[1]/btnRecharge", 40);
        }
        finally { AndroidPhone.BillingPays = false; }
        Assert.Equal(1100u, world.player.money[0]);
        Assert.Equal(1100, PlayerManager.GetInstance().GetMoney(SourceType.Diamond));
        var got = Object.FindObjectOfType<RechargeGetItemCanvas>();
        Assert.Equal("600", got.GetComponentInChildren<GeneralGetObjsItem>().TextObjNum.text);
        Assert.Equal(new[] { "GPA." + world.guid + ".1" }, world.open_orders);
    }

    [Fact]
    public void TheServerGrantsOnlyOnAStoreReceiptForItsOwnOpenOrderAndAQuotaOfferOnce()
    {
        World w = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        var h = new Handlers(w, "127.0.0.1", 0);
        msg_g2c_in_app_purchases Pay(string receipt) => (msg_g2c_in_app_purchases)Answer(h, 10050, new msg_c2g_in_app_purchases { receipt = receipt, signature = "" });
        string Order() => ((msg_g2c_new_my_purchases_order)Answer(h, 10015, new msg_c2g_new_my_purchases_order())).my_order;
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("").result);
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("1,x,y,Starter Pack,1.99,gp_pack_1,GPA.forged,gp_pack_1").result);
        string order = Order();
        var paid = Pay("1,x,y,Starter Pack,1.99,gp_pack_1," + order + ",gp_pack_1");
        Assert.Equal(msg_g2c_in_app_purchases.status.succeed, paid.result);
        Assert.Equal(600u, paid.money[0]);
        Assert.Equal(new uint[] { 4 }, paid.have_buy_ids);
        Assert.Equal(new[] { (100101, 5u), (100301, 3u) }, paid.add_item.Select(i => (i.itemid, i.count)));
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("1,x,y,Starter Pack,1.99,gp_pack_1," + order + ",gp_pack_1").result);
        Assert.Equal(msg_g2c_in_app_purchases.status.failed, Pay("1,x,y,Starter Pack,1.99,gp_pack_1," + Order() + ",gp_pack_1").result);
        var card = Pay("1,x,y,Monthly Card,4.99,gp_mon_card," + Order() + ",gp_mon_card");
        Assert.Equal((900u, 30u), (card.money[0], card.remain_mon_card_day));
        Assert.Equal(600u + 300, w.player.money[0]);
    }
}
