using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The social jobs (mail, rankings and peerage, friends, friend chat, world chat) in the town, with the gate played by the test.
[Collection("Game")]
public class SocialJobTests : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly TcpClient gate;

    public SocialJobTests()
    {
        Game.Start();
        listener.Start();
        NetController.GetInstance().ConnectGate("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        gate = listener.AcceptTcpClient();
        gate.GetStream().ReadTimeout = 10000;
        if (MonoSceneSingleton<UIMain>.GetInstance())
            return;
        Game.Until(() => Game.Find("LoginCanvas") != null, 200);   // the start's own way to the login scene first
        SceneManager.LoadSceneAsync("main");
        Game.Frames(5);
        Request<msg_c2g_friend_load>(12100);
        Reply(22100, FriendLoad());
    }

    public void Dispose()
    {
        NetController.GetInstance().CloseAll();
        gate.Close();
        listener.Stop();
    }

    // The next request with this id (others, such as heartbeats and chat requests, are passed over).
    (int, T) Request<T>(int id)
    {
        for (int i = 0; i < 500; i++)
        {
            NetPackage p = NetController.ReadFrame(gate.GetStream());
            if (p.dataId == id) return (id, p.GetProtoData<T>());
        }
        throw new Exception("no request " + id);
    }

    void Reply<T>(int id, T msg)
    {
        byte[] frame = NetController.Pack(id, msg);
        gate.GetStream().Write(frame, 0, frame.Length);
        Game.Frames(4);
    }

    static T Panel<T>(PanelName name) where T : UIPanel => (T)MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(name);
    static void Open(PanelName name)
    {
        if (!MonoSceneSingleton<UIMain>.GetInstance()) throw new Exception(string.Join(",", Game.Roots().Select(r => r.name)));
        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(name);
    }
    static string[] Texts(Transform root, string name) =>
        root.GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();

    static msg_g2c_friend_load_info FriendLoad()
    {
        msg_g2c_friend_load_info rsp = new msg_g2c_friend_load_info { server_timestampms = 1765350000000, recv_times = 2 };
        rsp.list.Add(new msg_friend_d { guid = 10002, name = "Aldric", photo_id = 2, user_lv = 12, cup_num = 1350 });
        rsp.req.Add(new msg_friend_d { guid = 10003, name = "Brenna", photo_id = 3, user_lv = 9, cup_num = 620 });
        return rsp;
    }

    static msg_mail Mail(uint id, uint status, uint type, string context, params ulong[] attachments)
    {
        msg_mail m = new msg_mail { mailid = id, send_tm = 1765350000000 + id * 3600000, context = context, sender = "S" + id, title = "T" + id, status = status, type = type };
        m.attachments.AddRange(attachments);
        return m;
    }

    void OpenMail(params msg_mail[] mails)
    {
        PlayerManager.GetInstance().SetMoneyMax(Enumerable.Repeat(50000, 18).ToList());
        PlayerManager.GetInstance().SetMoney(Enumerable.Repeat(20000u, 18).ToList(), "test");
        Open(PanelName.Mail);
        Request<msg_c2g_mail_load>(11100);
        msg_g2c_mail_load rsp = new msg_g2c_mail_load();
        rsp.mail.AddRange(mails);
        rsp.mailids.AddRange(mails.Select(m => m.mailid));
        Reply(21100, rsp);
        Game.Frames(10);
    }

    const ulong Gold5000 = 1ul << 48 | 5000ul << 16;

    [Fact]
    public void MailIsReadThenItsAttachmentTakenAndTheMoneyAdded()
    {
        OpenMail(Mail(1, 1, 0, "0#Hello there"), Mail(2, 0, 1, "102#", Gold5000));
        MailCanvas canvas = Panel<MailCanvas>(PanelName.Mail);
        Assert.Equal(new[] { "T1", "T2" }, Texts(canvas.tfGrid, "txtDesc"));
        Assert.Equal("Hello there", canvas.mailOpenView.txtContent.text);
        PlayerInput.Click(canvas.tfGrid.GetChild(1).gameObject);
        Assert.Equal(2u, Request<msg_c2g_mail_mark_read>(11101).Item2.mailid);
        Reply(21101, new msg_g2c_mail_mark_read());
        Assert.Equal("Your weekly reward: gold and wood.", canvas.mailOpenView.txtContent.text);
        Assert.Equal("Take All", canvas.mailOpenView.txtBtnName.text);
        Assert.Equal(new[] { "5.0K" }, Texts(canvas.mailOpenView.tfAccessory, "txtNum"));
        PlayerInput.Click(canvas.mailOpenView.goGet);
        Assert.Equal(2u, Request<msg_c2g_mail_receive_attachment>(11105).Item2.mailid);
        msg_g2c_mail_receive_attachment got = new msg_g2c_mail_receive_attachment();
        got.money.AddRange(Enumerable.Repeat(20000u, 18).Select((v, i) => i == 1 ? 25000u : v));
        Reply(21105, got);
        Assert.Equal(new[] { "T1" }, Texts(canvas.tfGrid, "txtDesc"));
        Assert.Equal(25000, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
        canvas.ClosePanel();
    }

    [Fact]
    public void MailWhoseGoldWouldPassTheStoreLimitAsksFirst()
    {
        OpenMail(Mail(3, 1, 1, "102#", 1ul << 48 | 40000ul << 16));
        MailCanvas canvas = Panel<MailCanvas>(PanelName.Mail);
        PlayerInput.Click(canvas.mailOpenView.goGet);
        Game.Frames(3);
        GameObject box = Game.Find("MessageBoxSelectCanvas(Clone)");
        Assert.Contains(box.GetComponentsInChildren<Text>(), t => t.text == "Taking this would pass your Gold store limit. Take it anyway?");
        UnityEngine.Object.Destroy(box);
        Assert.Equal(new[] { "T3" }, Texts(canvas.tfGrid, "txtDesc"));
        canvas.ClosePanel();
    }

    [Fact]
    public void RankingsListThePlayersAndFamiliesTheServerRankedAndThePeerageOfTheCups()
    {
        RankCanvas canvas = Panel<RankCanvas>(PanelName.Rank);
        canvas.togs = new[] { "single", "family", "peerage" }.Select(n => new GameObject(n).AddComponent<Button>()).ToArray();
        canvas.scrollRect.verticalScrollbar = new GameObject("bar").AddComponent<Scrollbar>();
        PlayerManager.GetInstance().SetMoney(Enumerable.Range(0, 18).Select(i => i == (int)SourceType.Resource_Medal ? 600u : 0u).ToList(), "test");
        Open(PanelName.Rank);
        Assert.Equal(0u, Request<msg_c2g_ranking_single>(11200).Item2.page);
        Request<msg_c2g_coc_rank_list>(12318);
        msg_g2c_ranking_single ranks = new msg_g2c_ranking_single { self_pos = 3 };
        ranks.rank_array.Add(new msg_Ranking { guid = 10004, pos = 1, level = 15, player_name = "Cedric", cups = 2100, photo_id = 1 });
        ranks.rank_array.Add(new msg_Ranking { guid = 10002, pos = 2, level = 12, player_name = "Aldric", cups = 1350, photo_id = 2 });
        Reply(21200, ranks);
        msg_g2c_coc_rank_list families = new msg_g2c_coc_rank_list();
        families.coc_arr.Add(new msg_coc_rank { rank_id = 1, coc_id = 9, name = "Red Banners", lv = 1, mem_n = 20, cup = 8800 });
        Reply(22318, families);
        Assert.Equal("Baron", canvas.mPeeragePanel.mPeerageName.text);
        Assert.Equal("600/1000", canvas.mPeeragePanel.mJiangbeiNum.text);
        PlayerInput.Click(canvas.togs[0].gameObject);
        Request<msg_c2g_ranking_single>(11200);
        Reply(21200, ranks);
        Assert.Equal(new[] { "Cedric", "Aldric" }, Texts(canvas.tfGrid, "txtUserName"));
        Assert.Equal("My rank3", canvas.txtMyRank.text);
        Assert.Equal("Red Banners", FamilyManager.GetInstance().GetFamilyRankDatas().Single().name);
        canvas.ClosePanel();
    }

    [Fact]
    public void PeerageIsTheRankWhoseCupBandHoldsTheCupsAndTheLastHasNoCeiling()
    {
        PeerageManager peerage = PeerageManager.GetInstance();
        Assert.Equal("Knight", peerage.GetPeerageDataByCup(0).name);
        Assert.Equal("Baron", peerage.GetPeerageDataByCup(999).name);
        Assert.Equal("Count", peerage.GetPeerageDataByCup(50000).name);
    }

    [Fact]
    public void FriendsAgreeingARequestAndDeletingAFriendChangeTheList()
    {
        Open(PanelName.Friend);
        FriendCanvas canvas = Panel<FriendCanvas>(PanelName.Friend);
        Request<msg_c2g_friend_maybe>(12107);
        Reply(22107, new msg_g2c_friend_maybe());
        Assert.Equal(new[] { "Aldric" }, Texts(canvas.FrdContainerGrid, "TextFrdName"));
        PlayerInput.Click(canvas.ButtonFriendRequest.gameObject);
        PlayerInput.Click(canvas.FrdContainerGrid.GetComponentInChildren<FriendListItem>().ButtonAgree.gameObject);
        msg_c2g_friend_deal_req deal = Request<msg_c2g_friend_deal_req>(12102).Item2;
        Assert.True(deal.is_agree && deal.tar_guid == 10003);
        Reply(22102, new msg_g2c_friend_deal_req { server_timestampms = 1765350000000, tar_guid = 10003 });
        PlayerInput.Click(canvas.ButtonFriendAll.gameObject);
        Assert.Equal(new[] { "Aldric", "Brenna" }, Texts(canvas.FrdContainerGrid, "TextFrdName").OrderBy(n => n));
        PlayerInput.Click(canvas.FrdContainerGrid.GetComponentsInChildren<FriendListItem>().First(f => f.ReturnGuid() == 10002).gameObject);
        Game.Frames(3);
        PlayerInput.Click(canvas.ButtonDeleteFriend.gameObject);
        Assert.Equal(10002ul, Request<msg_c2g_friend_delete>(12103).Item2.tar_guid);
        Reply(22103, new msg_g2c_friend_delete { server_timestampms = 1765350000000, tar_guid = 10002 });
        Assert.Equal(new[] { "Brenna" }, Texts(canvas.FrdContainerGrid, "TextFrdName"));
        Assert.Equal("1/50", canvas.TextFriendNum.text);
        canvas.ClosePanel();
    }

    [Fact]
    public void FriendChatShowsTheSentLineAndSkipsAnEmptyOne()
    {
        Open(PanelName.Friend);
        FriendCanvas canvas = Panel<FriendCanvas>(PanelName.Friend);
        PlayerManager.GetInstance().PhotoID = 1;
        canvas.mFriendChatsPanel.gameObject.SetActive(false);   // as the prefab holds it until a chat opens
        FriendListItem item = canvas.FrdContainerGrid.GetComponentInChildren<FriendListItem>();
        PlayerInput.Click(item.ButtonChat.gameObject);
        Game.Frames(2);
        Assert.Equal("Frd chat title: " + item.GetComponentsInChildren<Text>().First(t => t.name == "TextFrdName").text, canvas.mFriendChatsPanel.TextFrdChatTitle.text);
        FriendChatsPanel chat = canvas.mFriendChatsPanel;
        PlayerInput.Click(chat.ButtonSendChat.gameObject);
        PlayerInput.Type(chat.InputFieldChat.gameObject, "Hello there");
        PlayerInput.Click(chat.ButtonSendChat.gameObject);
        msg_c2g_friend_chat sent = Request<msg_c2g_friend_chat>(12106).Item2;
        Assert.Equal("Hello there", sent.chat_msg);
        Assert.Equal(item.ReturnGuid(), sent.tar_guid);
        Reply(22106, new msg_g2c_friend_chat { server_timestampms = 1765350000000, param = sent.param });
        Assert.Equal("Hello there", chat.ChatsContainer.GetComponentsInChildren<ChatSeltListItem>().Last().TextChatContent.text);
        chat.ClosePanel();
        canvas.ClosePanel();
    }

    [Fact]
    public void WorldChatSendsTheLineAndShowsWhatTheServerHandsBackNewestFirst()
    {
        Open(PanelName.WorldChat);
        WorldChatCanvas canvas = Panel<WorldChatCanvas>(PanelName.WorldChat);
        PlayerInput.Type(canvas.InputFieldChat.gameObject, "Hello realm");
        PlayerInput.Click(canvas.ButtonSendChat.gameObject);
        msg_c2g_chat_world_send sent = Request<msg_c2g_chat_world_send>(12000).Item2;
        Assert.Equal("Hello realm", sent.msg);
        Reply(22000, new msg_g2c_chat_world_send());
        Assert.Equal("", canvas.InputFieldChat.text);
        msg_g2c_chat_world_request chats = new msg_g2c_chat_world_request();
        chats.data.Add(new chat_msg { guid = 10004, msg = "Anyone up for a raid?", send_tm = 1765350000ul << 32 | 1, photo = 1, name = "Cedric", lv = 15 });
        chats.data.Add(new chat_msg { guid = sent.guid, msg = sent.msg, send_tm = 1765353600ul << 32 | 2, photo = 1, name = "Me", lv = 3 });
        Reply(22001, chats);
        Assert.Equal(new[] { "Hello realm", "Anyone up for a raid?" }, Texts(canvas.tableViewController.transform, "TextChatContent").Take(2));
        canvas.ClosePanel();
    }
}
