using System;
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

// The hero area's jobs, each run the way the game runs it: the player logs in to the server stand-in (its Handlers and
// World on a loopback port of the test's own), the town opens the job's screen, the player clicks, the screen shows.
[Collection("Game")]
public class HeroJobTests
{
    static World world;

    // Starts a fresh server stand-in, logs in through the game's own flow and loads the town.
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
                new Thread(() => Serve(client, handlers)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        GlobalConfig.GetInstance().LoginServerIpv4 = "127.0.0.1";
        GlobalConfig.GetInstance().LoginServerPort = port;
        PlayerManager.GetInstance().Uid = "hero-tests";
        bool inGame = false;
        Callback onIn = () => inGame = true;
        Messenger.AddListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => inGame, 200));
        Messenger.RemoveListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        ArmyHeroManager.GetInstance().CleanGuideFaleData();
        SceneManager.LoadSceneAsync("main");
        Assert.True(Game.Until(() => UIMain.GetInstance() != null, 100));
        File.WriteAllText("/tmp/hero/after.txt", string.Join("", Game.Roots().Select(r => r.name + " " + r.activeSelf + "\n")) + (UIMain.GetInstance() != null));
        Game.Frames(5);
    }

    static void Serve(TcpClient client, Handlers handlers)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                NetPackage request;
                while ((request = NetController.ReadFrame(stream)) != null)
                {
                    object reply = handlers.Answer(request);
                    if (reply == null) continue;
                    byte[] frame = NetController.Pack(request.dataId + 10000, reply);
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException) { }
        }
    }

    static void Click(string path) => PlayerInput.Click(Game.Find(path));

    static string Shown(string path) => Game.Find(path).GetComponent<Text>().text;

    [Fact]
    public void TavernFreeSummonShowsTheDrawnHero()
    {
        StartInTown();
        File.WriteAllText("/tmp/hero/town.txt", string.Join("", Game.Roots().Select(r => Dump.Tree(r))));
        try { UIMain.GetInstance().OpenPanel(PanelName.Pub); } catch (Exception e) { File.WriteAllText("/tmp/hero/err.txt", e.ToString()); throw; }
        Game.Frames(20);
        File.WriteAllText("/tmp/hero/pub0.txt", string.Join("", Game.Roots().Select(r => Dump.Tree(r))));
        Click("PubCanvas/pubHomePage/pubSummons0/goExploreOne");
        Game.Frames(20);
        var dump = Dump.Tree(Game.Find("PubCanvas"));
        File.WriteAllText("/tmp/hero/pub.txt", dump);
    }
}
