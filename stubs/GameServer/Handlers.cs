// Stand-in for the game's servers: one handler per request id (reply id = request id + 10000).
// Each area of jobs adds its replies in its own part (Handlers.<Area>.cs), called from the constructor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Base;
using NetProto;

public partial class Handlers
{
    readonly Dictionary<int, Func<NetPackage, object>> handlers = new Dictionary<int, Func<NetPackage, object>>();
    readonly World world;
    readonly Random random = new Random();
    readonly List<Stream> games = new List<Stream>();   // the connections a push goes to
    [ThreadStatic] static List<KeyValuePair<int, object>> held;   // pushes a handler made while its reply is not yet out

    public Handlers(World world, string gateHost, int gatePort)
    {
        this.world = world;
        handlers[(int)c2l_packet_id.packet_c2l_login] = p => Login(p.GetProtoData<msg_c2l_login>(), gateHost, gatePort);
        handlers[(int)c2g_packet_id.packet_c2g_heartbeat] = p => new msg_g2c_heartbeat { server_timestamps = world.NowMs };
        handlers[(int)c2g_packet_id.packet_c2g_login_check] = p => LoginCheck(p.GetProtoData<msg_c2g_login_check>());
        handlers[(int)c2g_packet_id.packet_c2g_load_info] = p => world.player;
        handlers[(int)c2g_packet_id.packet_c2g_heroes_load_info] = p => world.heroes;
        handlers[(int)c2g_packet_id.packet_c2g_captain_load] = p => world.captains;
        handlers[(int)c2g_packet_id.packet_c2g_load_module_flag] = p => ModuleFlags();
        AddAccountHandlers();
        AddTownHandlers();
        AddHeroHandlers();
        AddMapHandlers();
        AddActivityHandlers();
        AddShopHandlers();
        AddFamilyHandlers();
        AddSocialHandlers();
    }

    partial void AddAccountHandlers();
    partial void AddTownHandlers();
    partial void AddHeroHandlers();
    partial void AddMapHandlers();
    partial void AddActivityHandlers();
    partial void AddShopHandlers();
    partial void AddFamilyHandlers();
    partial void AddSocialHandlers();

    // The reply to a request, or null where no handler is written yet.
    public object Answer(NetPackage request)
    {
        Func<NetPackage, object> handler;
        if (!handlers.TryGetValue(request.dataId, out handler))
            return null;
        lock (world)
            return handler(request);
    }

    // Answers a request through write; the pushes its handler made follow the reply.
    public object Reply(NetPackage request, Action<object> write)
    {
        held = new List<KeyValuePair<int, object>>();
        try
        {
            object reply = Answer(request);
            if (reply != null) write(reply);
            return reply;
        }
        finally
        {
            List<KeyValuePair<int, object>> pushes = held;
            held = null;
            foreach (KeyValuePair<int, object> push in pushes) Push(push.Key, push.Value);
        }
    }

    public void Join(Stream game) { lock (games) games.Add(game); }

    public void Leave(Stream game) { lock (games) games.Remove(game); }

    // A push of the server (no request, its own id) to every game connected.
    public void Push(int id, object msg)
    {
        if (held != null) { held.Add(new KeyValuePair<int, object>(id, msg)); return; }
        byte[] frame = NetController.Pack(id, msg);
        lock (games)
            foreach (Stream game in games)
                try { lock (game) game.Write(frame, 0, frame.Length); }
                catch (IOException) { }
    }

    // Runs a change of the world after a while (a timer that ends on the server), e.g. one that pushes its result.
    public void Later(TimeSpan due, Action change)
    {
        Task.Delay(due).ContinueWith(_ => { lock (world) change(); });
    }

    msg_l2c_login Login(msg_c2l_login req, string gateHost, int gatePort)
    {
        msg_l2c_login rsp = new msg_l2c_login { guid = world.guid, gate_ip = gateHost, gate_port = (uint)gatePort };
        if (string.IsNullOrEmpty(req.uid))
        {
            rsp.result = 1;
            return rsp;
        }
        world.loginKey = (uint)random.Next(1, int.MaxValue);
        rsp.rand_id = world.loginKey;
        return rsp;
    }

    msg_g2c_login_check LoginCheck(msg_c2g_login_check req)
    {
        bool ok = req.guid == world.guid && req.rand_id != 0 && req.rand_id == world.loginKey;
        return new msg_g2c_login_check { result = ok ? 0u : 1u };
    }

    msg_g2c_load_module_flag ModuleFlags()
    {
        msg_g2c_load_module_flag rsp = new msg_g2c_load_module_flag();
        rsp.flag_array.AddRange(world.module_flags);
        return rsp;
    }
}
