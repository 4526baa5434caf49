// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, WP8Player = 21, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform => PlayerLoop.Platform;
        public static string version => PlayerLoop.Version;
        public static string dataPath => Path.GetDirectoryName(Path.GetFullPath(PlayerLoop.DataFolder).TrimEnd('/', '\\')).Replace('\\', '/');
        public static int loadedLevel => PlayerLoop.sceneIndex;
        public static string loadedLevelName => PlayerLoop.SceneName(PlayerLoop.sceneIndex);
        public static void LoadLevel(string name) => PlayerLoop.RequestLoad(name, -1);
        public static AsyncOperation LoadLevelAsync(string levelName) => PlayerLoop.RequestLoad(levelName, -1);

        // The game's servers may be on this machine: an interface that is up, or the loopback, reaches them.
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                // Any language other than Chinese comes out as English in this stub, unlike Unity,
                // which reports the system's own language, such as French.
                if (culture.TwoLetterISOLanguageName != "zh") return SystemLanguage.English;
                return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }
    }
}
