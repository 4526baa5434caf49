// Stand-in for the Google Play OBB downloader plugin (GooglePlayDownloader): not the plugin. Only the members the game calls.
// The phone side has no expansion files: its obb folder (under the host's data folder) holds none, so it reports none,
// and fetching has nothing to download.
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid() => Application.platform == RuntimePlatform.Android;

    public static string GetExpansionFilePath() => Application.dataPath + "/Android/obb";

    public static string GetMainOBBPath(string expansionFilePath) => Find(expansionFilePath, "main.*.obb");

    public static string GetPatchOBBPath(string expansionFilePath) => Find(expansionFilePath, "patch.*.obb");

    public static void FetchOBB() => Debug.Log("GooglePlayDownloader: no expansion files to fetch");

    static string Find(string dir, string pattern) =>
        Directory.Exists(dir) ? Directory.GetFiles(dir, pattern).Select(f => f.Replace('\\', '/')).FirstOrDefault() : null;
}
