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
// screen, search, join, sign in, open the box, donate, study a technology, leave; each test checks what its job showed.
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

    public static void Walk()
    {
        if (walked) return;
        walked = true;
        BootPath.Walk();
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

        const string sci = "FamilyCanvas/FamilyScienceResearchPartPanel/";
        Click("FamilyCanvas/BtnScienceProduction", 30);
        Seen["techs"] = Names(sci + "ScienceGrid", "TextFamilyScienceName");
        Click(sci + "ScienceGrid/FamilyScienceItem(Clone)", 2);
        Click(sci + "ButtonUplevel");
        Seen["studied"] = string.Join(",", Singleton<FamilyManager>.GetInstance().GetFamilyTechDatas().Select(t => t.char_tech_id));
        Seen["contribution after study"] = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
        Click(sci + "ButtonUplevel");                                              // above the family's cap: refused
        Seen["studied again"] = string.Join(",", Singleton<FamilyManager>.GetInstance().GetFamilyTechDatas().Select(t => t.char_tech_id));

        Click("FamilyCanvas/BtnFamilyInfo", 30);
        Click(info + "ButtonExitFamily", 2);
        Click("MessageBoxCanvas(Clone)/btnOK", 30);
        Seen["left"] = Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily.ToString();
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
        Assert.Contains("101", FamilyPath.Seen["studied"].Split(','));
        Assert.Equal("0", FamilyPath.Seen["contribution after study"]);
        Assert.Equal(FamilyPath.Seen["studied"], FamilyPath.Seen["studied again"]);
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
}
