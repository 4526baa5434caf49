using System.Net.Sockets;
using System.Threading;

// The game server stand-in up before any test starts the game: the init scene waits for its patch files.
static class TestServers
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Start()
    {
        bool Up() { try { using (new TcpClient("127.0.0.1", 18080)) return true; } catch (SocketException) { return false; } }
        if (!Up()) new Thread(() => Program.Main(new string[0])) { IsBackground = true }.Start();
        for (int i = 0; i < 200 && !Up(); i++) Thread.Sleep(50);
    }
}
