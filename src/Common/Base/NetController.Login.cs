/*
 * Runs the login handshake as a chain of one-shot handlers. A login request goes to the login
 * server, whose reply carries the gateway address and a random id. That id is checked on the
 * gateway, and then the player's data is loaded into PlayerManager. After that the screen is
 * unlocked, the heartbeat starts and the login-check event is broadcast. Each handler removes
 * itself before reading its reply, and a nonzero result stops the chain and closes the connection.
 */
using System;
using NetProto;

namespace Common.Base
{
    /// <summary>
    /// The login: the login server (GlobalConfig's address, from Resources Config/GameConfig.txt) answers
    /// c2l_login with the gateway's address and a login key; the gateway checks the key (login_check) and then
    /// sends the player's data (load_info), which goes to PlayerManager; then the heartbeat starts and
    /// G2CLOGIN_CHECK_OK tells the login screen that the player is in.
    /// </summary>
    public partial class NetController
    {
        /// <summary>
        /// The login server's reply id is the request id plus 10000.
        /// </summary>
        private const int L2C_LOGIN = (int)c2l_packet_id.packet_c2l_login + 10000;

        public void ConnectLoginServerForLogin()
        {
            PlayerManager player = Singleton<PlayerManager>.GetInstance();
            msg_c2l_login req = new msg_c2l_login();
            req.uid = player.Uid;
            req.session = player.Session;
            // A player with no chosen server sends server id 0.
            req.server_id = player.CurSeverName == null ? 0u : (uint)player.CurSeverName.ID;
            // The handler is registered before connecting, so the reply cannot be queued before
            // anyone listens for it.
            NetMsgQueue.AddHandler(L2C_LOGIN, OnLoginServerReply);
            ConnectGate(Singleton<GlobalConfig>.GetInstance().LoginServerIpv4, Singleton<GlobalConfig>.GetInstance().LoginServerPort);
            Send((int)c2l_packet_id.packet_c2l_login, req);
        }

        private void OnLoginServerReply(object sender, EventArgs e)
        {
            NetMsgQueue.RemoveHandler(L2C_LOGIN, OnLoginServerReply);
            msg_l2c_login rsp = ((EventArgsNetPackage)e).package.GetProtoData<msg_l2c_login>();
            if (rsp.result != 0)
            {
                Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
                OnDisconnected("login refused: " + rsp.result);
                return;
            }
            PlayerManager player = Singleton<PlayerManager>.GetInstance();
            player.Guid = rsp.guid;
            player.login_ret_rand_id = rsp.rand_id;
            msg_c2g_login_check req = new msg_c2g_login_check();
            req.guid = rsp.guid;
            req.rand_id = rsp.rand_id;
            NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_login_check, OnLoginCheck);
            // ConnectGate closes the current socket first, so this call ends the login server
            // connection and opens the gateway one.
            ConnectGate(rsp.gate_ip, (int)rsp.gate_port);
            Send((int)c2g_packet_id.packet_c2g_login_check, req);
        }

        private void OnLoginCheck(object sender, EventArgs e)
        {
            NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_login_check, OnLoginCheck);
            msg_g2c_login_check rsp = ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_login_check>();
            if (rsp.result != 0)
            {
                Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
                OnDisconnected("login check failed: " + rsp.result);
                return;
            }
            // The player data load starts only after a zero check result.
            msg_c2g_load_info req = new msg_c2g_load_info();
            req.guid = Singleton<PlayerManager>.GetInstance().Guid;
            NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_load_info, OnLoadInfo);
            Send((int)c2g_packet_id.packet_c2g_load_info, req);
            Send((int)c2g_packet_id.packet_c2g_load_custom_service, new msg_c2g_load_custom_service { guid = req.guid });
        }

        private void OnLoadInfo(object sender, EventArgs e)
        {
            NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_load_info, OnLoadInfo);
            msg_g2c_load_info rsp = ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_load_info>();
            PlayerManager player = Singleton<PlayerManager>.GetInstance();
            player.Name = rsp.name;
            player.PhotoID = (int)rsp.photo_id;
            player.vipLevel = (int)rsp.vip_level;
            player.vipExp = (int)rsp.vip_exp;
            player.SetMoneyMax(rsp.money_bound);
            player.SetMoney(rsp.money, "load_info");
            player.SetPlayerLevel((int)rsp.level);
            player.UnLockPhotoIDs = rsp.photo_ids.ConvertAll(id => (int)id);
            // The lock is released and the event broadcast only after every player field is set,
            // so listeners find the data already filled in.
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            MonoSingleton<HeartBeatManager>.GetInstance().StartHeartBeat();
            Messenger.Broadcast(MessageEventType.G2CLOGIN_CHECK_OK);
        }
    }
}
