using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The family jobs, walked once from the main town with the server stand-in as the player does them: open the family
// screen, search, join, sign in, open the box, donate, answer a join request, ask for building help, study a
// technology, buy in the family shop, leave, join again and open the campaign; each test checks what its job showed.
static class FamilyPath
{
    public static readonly Dictionary<string, string> Seen = new Dictionary<string, string>();
    static bool walked;

    static string Text(string path) => Game.Find(path)?.GetComponent<Text>()?.text;
    static void Click(string path, int frames = 20)
    {
        GameObject go = Game.Find(path) ?? throw new InvalidOperationException("not found: " + path + " in " + Application.loadedLevelName);
        PlayerInput.Click(go);
        Game.Frames(frames);
    }
    static string Names(string grid, string text) => string.Join("|", Game.Find(grid).transform.Cast<Transform>()
        .Where(t => t.gameObject.activeInHierarchy).Select(t => t.Find(text).GetComponent<Text>().text));

    static bool Active(string path) => Game.Find(path) is GameObject g && g.activeInHierarchy;

    static void Until(Func<bool> condition, int frames, string what)
    {
        if (!Game.Until(condition, frames)) throw new TimeoutException("not reached: " + what);
    }

    // From the login screen (where the boot walk leaves the game) into the town, on the server chosen before.
    static void EnterTown()
    {
        Until(() => Active("LoginCanvas/LoginPanel/GuestBtn"), 400, "login panel");
        Game.Frames(5);
        PlayerInput.Click(Game.Find("LoginCanvas/LoginPanel/GuestBtn"));
        Until(() => Active("LoginCanvas/StartPanel/EnterGameBtn"), 200, "signed in");
        PlayerInput.Click(Game.Find("LoginCanvas/StartPanel/EnterGameBtn"));
        if (Active("LoginCanvas/NoticePanel/mCloseBtn2")) PlayerInput.Click(Game.Find("LoginCanvas/NoticePanel/mCloseBtn2"));
        Until(() => Application.loadedLevelName == Singleton<GlobalConfig>.GetInstance().MainSceneName, 600, "main town");
        Game.Frames(40);
    }

    public static void Walk()
    {
        if (walked) return;
        walked = true;
        BootPath.Walk();
        EnterTown();
        const string info = "FamilyCanvas/FamilyInfoPartPanel/", search = "FamilyCanvas/FamilySearchPartPanel/";
        Click("MainCanvas/FamilyButton", 40);
        Seen["recommended"] = Names("FamilyCanvas/FamilyJoinPanel/MemberGrid", "TextFamilyName");
        Click("FamilyCanvas/BtnFamilyResearch", 2);
        PlayerInput.Type(Game.Find(search + "InputFieldFriendName"), "Stone");   // asks 500 cups: not one the player can join
        Click(search + "ButtonFriendSearch");
        Seen["search stone"] = Text("FamilyCanvas/FamilySearchResultPartPanel/TextsearchResult");
        Click("FamilyCanvas/FamilySearchResultPartPanel/ButtonFriendSearch", 2);
        PlayerInput.Type(Game.Find(search + "InputFieldFriendName"), "Wolves");
        Click(search + "ButtonFriendSearch");
        Seen["search wolves"] = Names("FamilyCanvas/FamilySearchResultPartPanel/MemberGrid", "TextFamilyName");
        Click("FamilyCanvas/FamilySearchResultPartPanel/MemberGrid/FamilySearchItem(Clone)");
        Seen["viewed"] = Text(info + "TextFamilyName") + " " + Text(info + "TextMemberNumValue");
        Click(info + "ButtonJoinFamilyDown", 30);
        Seen["joined"] = Text(info + "TextFamilyName") + " " + Text(info + "TextMemberNumValue");
        Seen["in family"] = Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily.ToString();

        Seen["sign before"] = Text(info + "TextFamilySignNumPerNeed");
        Click(info + "ButtonFamilySign");
        Seen["sign after"] = Text(info + "TextFamilySignNumPerNeed");
        Click(info + "ButtonGetBox");
        Seen["box"] = Singleton<FamilyManager>.GetInstance().is_sign_award.ToString();
        Click(info + "ButtonNormalDonate", 2);
        Click(info + "MFamilyContributePanel/ButtonSure");
        Seen["donated"] = Text(info + "MFamilyContributePanel/TextContributeNum");
        Seen["contribution"] = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
        Click(info + "MFamilyContributePanel/ButtonCancel", 2);

        // A join request answered by a plain member: the item refuses (no right to manage joins).
        var item = UnityEngine.Object.Instantiate(Resources.Load<FamilyMemberItem>("Prefab/Control/FamilyMemberItem"));
        var reqer = new FamilyRequesterData();
        reqer.Init(new msg_coc_reqer { guid = 10003, name = "Brenna", lv = 9, photo_id = 3, cup = 620 });
        item.InitFamilyRequesterData(reqer);
        Game.Frames(2);
        PlayerInput.Click(item.ButtonAgree.gameObject);
        Game.Frames(2);
        Seen["agree alert"] = string.Join("|", Game.Roots().SelectMany(r => r.GetComponentsInChildren<MessageAlert>()).SelectMany(a => a.GetComponentsInChildren<Text>()).Select(t => t.text));
        Seen["my post"] = Singleton<FamilyManager>.GetInstance().GetMyPostInFamily().ToString();
        UnityEngine.Object.Destroy(item.gameObject);

        // Asking the family to speed up a building that is not being upgraded: the server refuses, the ask stays open.
        var tower = Game.Roots().First(r => r.name == "b201(Clone)").GetComponents<Building>()[0];
        var remain = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Control/RemainTime")).GetComponent<RemainTime>();
        remain.Init(tower);
        Game.Frames(2);
        PlayerInput.Click(remain.SpeedUpForFamily);
        Game.Frames(20);
        Seen["assist"] = Singleton<FamilyManager>.GetInstance().GetAssBuildDatasDic().Count + " " + remain.SpeedUpForFamily.activeSelf;
        UnityEngine.Object.Destroy(remain.gameObject);

        const string sci = "FamilyCanvas/FamilyScienceResearchPartPanel/";
        Click("FamilyCanvas/BtnScienceProduction", 30);
        Seen["techs"] = Names(sci + "ScienceGrid", "TextFamilyScienceName");
        Click(sci + "ScienceGrid/FamilyScienceItem(Clone)", 2);
        Click(sci + "ButtonUplevel");
        Seen["studied"] = string.Join(",", Singleton<FamilyManager>.GetInstance().GetFamilyTechDatas().Select(t => t.char_tech_id));
        Seen["contribution after study"] = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
        Click(sci + "ButtonUplevel");                                              // above the family's cap: refused
        Seen["studied again"] = string.Join(",", Singleton<FamilyManager>.GetInstance().GetFamilyTechDatas().Select(t => t.char_tech_id));

        // The family's own functions under its info: the shop (5th) lists the family shop's goods, bought with
        // contribution: first with none left (refused), then after another donation.
        Click("FamilyCanvas/BtnFamilyInfo", 30);
        const string shop = "FamilyCanvas/MFamilyShopPanel/";
        PlayerInput.Click(Game.Find(info + "SonFuncGrids").transform.GetChild((int)FmlSonFucnEmum.Shop).gameObject);
        Game.Frames(20);
        Seen["shop list"] = string.Join("|", Game.Find(shop + "mListGrid").GetComponentsInChildren<ShoppingMalItem>().Select(i => i.mName.text));
        int books = Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100201);
        Click(shop + "mListGrid/ShoppingMalItem(Clone)/mBuyBtn", 2);
        Click(shop + "mBuyBtn");
        Seen["buy without contribution"] = (Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100201) - books).ToString();
        Click(info + "ButtonNormalDonate", 2);
        Click(info + "MFamilyContributePanel/ButtonSure");
        Click(info + "MFamilyContributePanel/ButtonCancel", 2);
        Click(shop + "mListGrid/ShoppingMalItem(Clone)/mBuyBtn", 2);
        Click(shop + "mBuyBtn");
        Seen["bought"] = (Singleton<ItemManager>.GetInstance().GetSpecialItemNumber(100201) - books) + " " + Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate);

        Click(info + "ButtonExitFamily", 2);
        Click("MessageBoxCanvas(Clone)/btnOK", 30);
        Seen["left"] = Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily.ToString();

        // Back in, the family's campaign: the battle function loads it (score, boxes, checkpoints) and asks for its map.
        Click("FamilyCanvas/BtnFamilyResearch", 2);
        PlayerInput.Type(Game.Find(search + "InputFieldFriendName"), "Wolves");
        Click(search + "ButtonFriendSearch");
        Click("FamilyCanvas/FamilySearchResultPartPanel/MemberGrid/FamilySearchItem(Clone)");
        Click(info + "ButtonJoinFamilyDown", 30);
        PlayerInput.Click(Game.Find(info + "SonFuncGrids").transform.GetChild((int)FmlSonFucnEmum.Battle).gameObject);
        Game.Frames(20);
        var pve = Singleton<FamilyPveManager>.GetInstance();
        Seen["pve"] = pve.NowGroupID + " " + pve.NowScore + " " + pve.BattleNum;
        Seen["pve map"] = Singleton<GSceneManager>.GetInstance().loadingSceneName;

        MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(false);
        Until(() => Application.loadedLevelName == "login" && Active("LoginCanvas/LoginPanel/GuestBtn"), 400, "logged out");
    }
}

[Collection("Game")]
public class FamilyJobTests
{
    [Fact]
    public void FamilyFindJoinLeave_SearchesViewsJoinsAndLeavesAFamily()
    {
        FamilyPath.Walk();
        Assert.Equal(new[] { "Iron Wolves", "Red Banners", "Stone Guard" }, FamilyPath.Seen["recommended"].Split('|').OrderBy(n => n));
        Assert.Equal("0", FamilyPath.Seen["search stone"]);
        Assert.Equal("Iron Wolves", FamilyPath.Seen["search wolves"]);
        Assert.Equal("Iron Wolves 2/35", FamilyPath.Seen["viewed"]);
        Assert.Equal("Iron Wolves 3/35", FamilyPath.Seen["joined"]);
        Assert.Equal("True", FamilyPath.Seen["in family"]);
        Assert.Equal("False", FamilyPath.Seen["left"]);
    }

    [Fact]
    public void FamilySigninDonate_SignsInOpensTheBoxAndDonates()
    {
        FamilyPath.Walk();
        Assert.Equal("29/30", FamilyPath.Seen["sign before"]);
        Assert.Equal("30/30", FamilyPath.Seen["sign after"]);
        Assert.Equal("True", FamilyPath.Seen["box"]);
        Assert.Equal("Contribute num: 1/1000", FamilyPath.Seen["donated"]);
        Assert.Equal("10", FamilyPath.Seen["contribution"]);
    }

    [Fact]
    public void FamilyScience_StudiesATechnologyUpToTheFamilysCap()
    {
        FamilyPath.Walk();
        Assert.Equal(2, FamilyPath.Seen["techs"].Split('|').Length);
        Assert.Equal(new[] { 0, 1 }, FamilyPath.Seen["studied"].Split(',').Select(id => int.Parse(id) % 100).OrderBy(l => l));
        Assert.Equal("0", FamilyPath.Seen["contribution after study"]);
        Assert.Equal(FamilyPath.Seen["studied"], FamilyPath.Seen["studied again"]);
    }
}

[Collection("Game")]
public class FamilyMoreJobTests
{
    [Fact]
    public void FamilyShop_ListsTheFamilyGoodsAndBuysWithContribution()
    {
        FamilyPath.Walk();
        Assert.Equal("Captain EXP Book", FamilyPath.Seen["shop list"]);
        Assert.Equal("0", FamilyPath.Seen["buy without contribution"]);
        Assert.Equal("1 0", FamilyPath.Seen["bought"]);
    }

    [Fact]
    public void FamilyMembersAdmin_APlainMemberMayNotAnswerJoinRequests()
    {
        FamilyPath.Walk();
        Assert.Equal("3", FamilyPath.Seen["my post"]);
        Assert.Contains(Lang.GetUIString(217806), FamilyPath.Seen["agree alert"].Split('|'));
    }

    [Fact]
    public void FamilyAssistRequests_AskingForABuildingNotBeingUpgradedIsRefused()
    {
        FamilyPath.Walk();
        Assert.Equal("0 True", FamilyPath.Seen["assist"]);
    }

    [Fact]
    public void FamilyPveCampaign_LoadsTheOpenCampaignAndAsksForItsMap()
    {
        FamilyPath.Walk();
        Assert.Equal("1 150 3", FamilyPath.Seen["pve"]);
        Assert.Equal("family_map", FamilyPath.Seen["pve map"]);
    }
}

// The server stand-in's family rules, asked directly.
public class FamilyRulesTests
{
    static (Handlers h, World w) Server()
    {
        World w = World.Load(Path.Combine(AppContext.BaseDirectory, "world.json"));
        return (new Handlers(w, "127.0.0.1", 0), w);
    }

    static object Send(Handlers h, int id, object req)
    {
        var body = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(body, req);
        return h.Answer(new NetPackage(id, body.ToArray()));
    }

    static msg_g2c_coc_join Join(Handlers h, uint coc) => (msg_g2c_coc_join)Send(h, 12302, new msg_c2g_coc_join { coc_id = coc });

    [Fact]
    public void JoiningChecksCupsClosedAndApprovalFamiliesAndOneFamilyAtATime()
    {
        var (h, w) = Server();
        Assert.Equal(msg_g2c_coc_join.status.cup_unenough, Join(h, 11).result);
        Assert.Equal(msg_g2c_coc_join.status.failed, Join(h, 12).result);
        Assert.Equal(msg_g2c_coc_join.status.invalid_id, Join(h, 99).result);
        Assert.Equal(msg_g2c_coc_join.status.succeed_req, Join(h, 9).result);
        Assert.Contains(w.families.First(f => f.base_info.coc_id == 9).reqers, r => r.guid == 10001);
        Assert.Equal(msg_g2c_coc_join.status.succeed, Join(h, 7).result);
        Assert.Equal(msg_g2c_coc_join.status.have_coc, Join(h, 7).result);
    }

    [Fact]
    public void SignBoxOpensOnlyAfterSigningAndWhenEnoughMembersSigned()
    {
        var (h, w) = Server();
        Join(h, 7);
        Assert.Equal(msg_g2c_coc_sign_award.status.not_sign_in, ((msg_g2c_coc_sign_award)Send(h, 12313, new msg_c2g_coc_sign_award())).result);
        w.families.First(f => f.base_info.coc_id == 7).base_info.sign_mem = 0;
        Assert.Equal(0u, ((msg_g2c_coc_sign_in)Send(h, 12312, new msg_c2g_coc_sign_in())).result);
        Assert.Equal(1u, ((msg_g2c_coc_sign_in)Send(h, 12312, new msg_c2g_coc_sign_in())).result);
        Assert.Equal(msg_g2c_coc_sign_award.status.not_opend, ((msg_g2c_coc_sign_award)Send(h, 12313, new msg_c2g_coc_sign_award())).result);
    }

    [Fact]
    public void DonationsStopAtTheDailyCountAndWithoutTheCost()
    {
        var (h, w) = Server();
        Join(h, 7);
        w.donate_sp = 9;
        var first = (msg_g2c_coc_donate)Send(h, 12314, new msg_c2g_coc_donate { donate_t = 1 });
        Assert.Equal(msg_g2c_coc_donate.status.succeed, first.result);
        Assert.Equal(1550u, first.base_info.prosperity);
        Assert.Equal(msg_g2c_coc_donate.status.no_times, ((msg_g2c_coc_donate)Send(h, 12314, new msg_c2g_coc_donate { donate_t = 1 })).result);
        w.player.money[1] = 0;
        Assert.Equal(msg_g2c_coc_donate.status.money_unenough, ((msg_g2c_coc_donate)Send(h, 12314, new msg_c2g_coc_donate { donate_t = 0 })).result);
    }

    [Fact]
    public void TechnologyCapNeedsRightsAndAFamilyLevelAboveIt()
    {
        var (h, w) = Server();
        Join(h, 7);
        Family f = w.families.First(x => x.base_info.coc_id == 7);
        Assert.Equal(msg_g2c_coc_tech_lvup.status.no_permission, ((msg_g2c_coc_tech_lvup)Send(h, 12351, new msg_c2g_coc_tech_lvup { tech_id = 101 })).result);
        f.members.First(m => m.guid == 10001).post = 2;
        var up = (msg_g2c_coc_tech_lvup)Send(h, 12351, new msg_c2g_coc_tech_lvup { tech_id = 101 });
        Assert.Equal(102u, up.coc_tech_id);
        Assert.Equal(500u, up.base_info.prosperity);
        f.base_info.lv = 2;
        Assert.Equal(msg_g2c_coc_tech_lvup.status.level_limit, ((msg_g2c_coc_tech_lvup)Send(h, 12351, new msg_c2g_coc_tech_lvup { tech_id = 102 })).result);
    }

    [Fact]
    public void CampaignBoxesOpenOnceEachAtTheirScore()
    {
        var (h, w) = Server();
        Join(h, 7);
        msg_g2c_coc_combat_score_reward Box(uint id) => (msg_g2c_coc_combat_score_reward)Send(h, 12384, new msg_c2g_coc_combat_score_reward { reward_id = id });
        uint gold = w.player.money[1];
        Assert.Equal(msg_g2c_coc_combat_score_reward.status.success, Box(1).result);
        Assert.Equal(gold + 100, w.player.money[1]);
        Assert.Equal(msg_g2c_coc_combat_score_reward.status.err_getted, Box(1).result);
        Assert.Equal(msg_g2c_coc_combat_score_reward.status.err_condition, Box(2).result);
    }

    [Fact]
    public void AssistRequestsOncePerUpgradingBuildingAndAnswersOncePerMember()
    {
        var (h, w) = Server();
        msg_g2c_coc_ass_build_request Ask(uint id) => (msg_g2c_coc_ass_build_request)Send(h, 12364, new msg_c2g_coc_ass_build_request { build_id = id });
        msg_g2c_coc_ass_build_respond Answer(uint id) => (msg_g2c_coc_ass_build_respond)Send(h, 12365, new msg_c2g_coc_ass_build_respond { assist_id = id });
        Assert.Equal(msg_g2c_coc_ass_build_request.status.no_coc, Ask(2).result);
        Join(h, 7);
        Assert.Equal(msg_g2c_coc_ass_build_request.status.not_lvup, Ask(2).result);
        w.buildings.First(b => b.id == 2).lvup_tm = 1;
        var asked = Ask(2);
        Assert.Equal(msg_g2c_coc_ass_build_request.status.succeed, asked.result);
        Assert.Equal(msg_g2c_coc_ass_build_request.status.has_req, Ask(2).result);
        Assert.Equal(msg_g2c_coc_ass_build_respond.status.failed, Answer(asked.build_item.assist_id).result);
        Assert.Equal(2u, Answer(1).build_item.get_count);
        Assert.Equal(msg_g2c_coc_ass_build_respond.status.has_res, Answer(1).result);
    }
}
