/*
 * Drives the game once from a cold start through init, login, loading and the main town, then logs
 * back out to the login screen. BootPath starts the patch server and a gate server, and steps
 * frames with Until, which also records each new scene name. It keeps what the screens showed in
 * InitTexts, Seen and Scenes. Each test calls Walk first: only the first call walks, and later
 * calls reuse the stored values or rethrow the walk's failure, so the assertions only read state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start path (init -> login -> loading -> main town), walked once from the start with the server stand-in, as the
// player does it; each test checks what its job showed on the way.
static class BootPath
{
    /// <summary>
    /// Each distinct text the init screen's description took, in order; a text is added only when
    /// it differs from the last entry, so many frames of one text leave a single entry.
    /// </summary>
    public static readonly List<string> InitTexts = new List<string>();
    /// <summary>
    /// Maps keys set by the walk, such as "progress", "servers" and "tap 0", to what the screen
    /// showed at that step; the tests look values up by these exact keys, so a renamed key must
    /// change in the assertions too.
    /// </summary>
    public static readonly Dictionary<string, string> Seen = new Dictionary<string, string>();
    /// <summary>
    /// Scene names in the order Until saw them change; the first entry is the scene loaded after
    /// the first stepped frame.
    /// </summary>
    public static readonly List<string> Scenes = new List<string>();
    /// <summary>
    /// Set before the walk starts, so a walk that throws is never tried again; its exception stays
    /// in stopped for every later caller.
    /// </summary>
    static bool walked;
    static Exception stopped;

    static string Text(string path) => Game.Find(path)?.GetComponent<Text>()?.text;
    static bool Active(string path) => Game.Find(path) is GameObject g && g.activeInHierarchy;
    static string Scene() => Application.loadedLevelName;

    /// <summary>
    /// Tests condition before each frame and once more at the end, so a condition already true
    /// costs no frame. A condition still false after the last frame throws a TimeoutException
    /// naming what, the scene and the root objects. For example, Until(c, 20, "init") with c
    /// turning true after the third frame returns having stepped three frames.
    /// </summary>
    static void Until(Func<bool> condition, int frames, string what)
    {
        for (int i = 0; i < frames && !condition(); i++)
        {
            Game.Frame();
            // Appends only on a change, so Scenes holds each visit once, in order; a scene left
            // and entered again is listed again.
            if (Scenes.LastOrDefault() != Scene()) Scenes.Add(Scene());
        }
        if (!condition()) throw new TimeoutException("not reached: " + what + " (scene " + Scene() + ": " + string.Join(", ", Game.Roots().Select(r => r.name)) + ")");
    }

    // The patch server on its fixed port (a stand-in's, in this process if none runs); the login server and gate: the
    // stand-in's Handlers and World on a loopback port of the walk's own.
    static int StartServers()
    {
        // Probes port 18080 with a TCP connect; a refused connection raises SocketException and
        // counts as down.
        bool Up() { try { using (new TcpClient("127.0.0.1", 18080)) return true; } catch (SocketException) { return false; } }
        // Starts Program.Main only if nothing answers, so a server already on the port is reused;
        // the background thread does not keep the process alive.
        if (!Up()) new Thread(() => Program.Main(new string[0])) { IsBackground = true }.Start();
        // Polls up to 200 times, 50 ms apart (about 10 seconds), and carries on without throwing
        // even if the port never answers.
        for (int i = 0; i < 200 && !Up(); i++) Thread.Sleep(50);
        // Port 0 lets the system pick a free loopback port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The Handlers get the World loaded from the repository's world.json, plus the loopback
        // host and the port just taken.
        var handlers = new Handlers(World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json")), "127.0.0.1", port);
        // Accepts connections forever on one background thread and serves each on its own thread
        // as "gate"; all of them share one Handlers and so one World.
        new Thread(() => { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Program.Serve("gate", c, handlers)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        return port;
    }

    // Walks once; a walk that stopped short fails every test that needs it, with its reason.
    public static void Walk()
    {
        if (!walked)
        {
            walked = true;
            // FrameMillis is saved and restored in finally, so the 20 set for the walk does not
            // carry into other tests, whether the walk ends or throws.
            int frameMillis = Game.FrameMillis;
            try { WalkFromTheStart(); }
            catch (Exception e) { stopped = e; }
            finally { Game.FrameMillis = frameMillis; }
        }
        // Wraps the stored exception as the inner one, so every test that needs the walk fails
        // with the same cause.
        if (stopped != null) throw new Exception("the start path stopped short", stopped);
    }

    static void WalkFromTheStart()
    {
        int port = StartServers();
        // The phone remembers a server that is no longer on the list (the harmless mistake: no server chosen).
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-boot-prefs.json");
        // The prefs file lives in the temp folder and is overwritten on each walk before
        // Game.Start reads it, so earlier runs leave no remembered choice behind.
        File.WriteAllText(PlayerLoop.PrefsFile, "{\"lastServerID\":\"7\"}");
        Game.FrameMillis = 20;
        // Roots that exist before Start mean the game already ran in this process; only in that
        // case is ZhuXiaoHandler(true) called after Start.
        bool restart = Game.Roots().Length > 0;
        Game.Start();
        if (restart) MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(true);
        Until(() => Scene() == "init" && Game.Find("InitSceneCanvas/txtDesc") != null, 20, "init");
        var desc = Game.Find("InitSceneCanvas/txtDesc").GetComponent<Text>();
        // Samples the description every frame until the login scene. desc is tested through
        // Unity's bool conversion, which turns false once the object is destroyed, so the scene
        // change does not throw here.
        Until(() => { if (desc && InitTexts.LastOrDefault() != desc.text) InitTexts.Add(desc.text); return Scene() == "login"; }, 1000, "login");
        Seen["progress"] = Text("MonoSingleton/ProcessText");
        // Reads each bundle's stored number with -1 as the default, so a bundle never stored shows
        // -1 rather than 0; the first test expects 1 for all five.
        Seen["bundles"] = string.Join(",", new[] { "ab_config", "ab_maps", "ab_tables", "ab_defense_fight_script", "ab_patch" }.Select(n => PlayerPrefs.GetInt(n, -1)));

        Until(() => Active("LoginCanvas/LoginPanel/GuestBtn"), 40, "login panel");
        Game.Frames(5);
        // Set after the login panel is up and before the guest click, so the sign-in goes to the
        // gate on this walk's own port.
        Singleton<GlobalConfig>.GetInstance().LoginServerPort = port;
        PlayerInput.Click(Game.Find("LoginCanvas/LoginPanel/GuestBtn"));
        Until(() => Active("LoginCanvas/StartPanel/EnterGameBtn"), 200, "signed in");
        // Read before any choice; the test expects an empty name because the remembered server is
        // not on the list.
        Seen["server before"] = Text("LoginCanvas/StartPanel/ServerNameText");
        PlayerInput.Click(Game.Find("LoginCanvas/StartPanel/EnterGameBtn"));
        // Enter with no server chosen opens the server list, whose title is read from the notice
        // panel.
        Seen["enter without server"] = Text("LoginCanvas/NoticePanel/mNoticeTitleText");
        var items = Game.Find("LoginCanvas/NoticePanel/mServerList/mSerVerListGird").transform;
        Seen["servers"] = string.Join("|", items.Cast<Transform>().Select(t => t.Find("mInfoText").GetComponent<Text>().text));
        // Child 1 is the second listed server; the test expects its name on the start panel
        // afterwards.
        PlayerInput.Click(items.GetChild(1).gameObject);
        Seen["server chosen"] = Text("LoginCanvas/StartPanel/ServerNameText");
        PlayerInput.Click(Game.Find("LoginCanvas/StartPanel/EnterGameBtn"));
        Seen["notice title"] = Text("LoginCanvas/NoticePanel/mNoticeTitleText");
        Seen["notice"] = Game.Find("LoginCanvas/NoticePanel/mNoticeInfo").GetComponent<Text>().text;
        PlayerInput.Click(Game.Find("LoginCanvas/NoticePanel/mCloseBtn2"));
        // Closing the notice starts loading; up to 600 frames are allowed to reach the scene
        // GlobalConfig names as the main one.
        Until(() => Scene() == Singleton<GlobalConfig>.GetInstance().MainSceneName, 600, "main town");
        Game.Frames(40);

        // The town: the player's resources and buildings; tap two buildings for their action bars; the heartbeat.
        var player = Singleton<PlayerManager>.GetInstance();
        Seen["guid"] = player.Guid.ToString();
        Seen["player gold"] = player.GetMoney(SourceType.Gold).ToString();
        Seen["player diamond"] = player.GetMoney(SourceType.Diamond).ToString();
        Seen["gold"] = Text("MainCanvas/ResourceBar/TextGold");
        Seen["diamond"] = Text("MainCanvas/ResourceBar/TextDiamond");
        // The roots that carry a Building, in root order; one list feeds both the names and the
        // two taps, so "tap 0" pairs with the first name.
        var buildings = Game.Roots().Where(r => r.GetComponents<Building>().Length > 0).ToList();
        Seen["buildings"] = string.Join("|", buildings.Select(b => b.GetComponents<Building>()[0].GetBuildingData().Name));
        foreach (var b in buildings.Take(2))
        {
            PlayerInput.Click(b);
            Game.Frames(2);
            var bars = Game.Find("BuildingTipCanvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name);
            // The key counts the tap keys already in Seen, giving "tap 0" then "tap 1"; the value
            // lists BuildingTipCanvas's active children, then ':' and the name shown.
            Seen["tap " + Seen.Keys.Count(k => k.StartsWith("tap "))] = string.Join(",", bars) + ":" + Text("BuildingTipCanvas/NamePanel/NameText");
        }
        int beats = 0;
        EventHandler beat = (o, e) => beats++;
        // Counts messages of id 20000 through a handler that is removed right after the wait, so
        // the counter does not outlive it.
        NetMsgQueue.AddHandler(20000, beat);
        Until(() => beats > 0, 1200, "a heartbeat");
        NetMsgQueue.RemoveHandler(20000, beat);

        // Log out (the game's own way back to the start), leaving the login screen as a fresh start does.
        MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(false);
        // Waits for the guest button as well as the scene, so the next start finds a login screen
        // ready for input.
        Until(() => Scene() == "login" && Active("LoginCanvas/LoginPanel/GuestBtn"), 1000, "logged out");
    }
}

/// <summary>
/// Shares the "Game" collection, whose tests xUnit runs one at a time, so the game and BootPath's
/// static state never serve two tests at once.
/// </summary>
[Collection("Game")]
public class BootTests
{
    [Fact]
    public void BootVersionCheck_FetchesTheVersionFileAndBundlesWhileLoadingThenOpensLogin()
    {
        BootPath.Walk();
        // Contains on the joined string needs the three loading texts next to each other and in
        // this order.
        Assert.Contains("loading.|loading..|loading...", string.Join("|", BootPath.InitTexts));
        Assert.Equal("100%", BootPath.Seen["progress"]);
        // One value per bundle, in the order the walk read them.
        Assert.Equal("1,1,1,1,1", BootPath.Seen["bundles"]);
        Assert.Equal(new[] { "init", "login" }, BootPath.Scenes.Take(2));
    }

    [Fact]
    public void LoginServerSelect_GuestSignsInChoosesAServerReadsTheNoticeAndEnters()
    {
        BootPath.Walk();
        Assert.Equal("", BootPath.Seen["server before"]);
        Assert.Equal("Servers", BootPath.Seen["enter without server"]);
        Assert.Equal("<color=#3CDC00FF>Server 1: Local Server (New)</color>|<color=#3CDC00FF>Server 2: Local Test Server (Smooth)</color>", BootPath.Seen["servers"]);
        Assert.Equal("Local Test Server", BootPath.Seen["server chosen"]);
        Assert.Equal("Notice", BootPath.Seen["notice title"]);
        Assert.Equal("Welcome back, commander! The realm awaits.", BootPath.Seen["notice"]);
        // Skip(1) starts at login, so the expected run is login, loading, then the town scene.
        Assert.Equal(new[] { "login", "loading", "fight_base_grassland_new" }, BootPath.Scenes.Skip(1).Take(3));
        // A guid other than 0 shows that the guest sign-in gave the player an identity.
        Assert.NotEqual("0", BootPath.Seen["guid"]);
    }

    [Fact]
    public void TownBrowse_ShowsThePlayersResourcesAndBuildingsAndATappedBuildingsActionBar()
    {
        BootPath.Walk();
        // The resource bar's text must equal PlayerManager's money as ToString writes it.
        Assert.Equal(BootPath.Seen["player gold"], BootPath.Seen["gold"]);
        Assert.Equal(BootPath.Seen["player diamond"], BootPath.Seen["diamond"]);
        Assert.True(int.Parse(BootPath.Seen["gold"]) > 0);
        var names = BootPath.Seen["buildings"].Split('|');
        Assert.True(names.Length >= 2);
        // The taps went to the first two buildings in the same order as the names, so each action
        // bar's name is checked against its own building.
        Assert.EndsWith(":" + names[0], BootPath.Seen["tap 0"]);
        Assert.EndsWith(":" + names[1], BootPath.Seen["tap 1"]);
        // NamePanel is one of the active children listed before the colon.
        Assert.Contains("NamePanel", BootPath.Seen["tap 1"]);
    }
}
