/*
 * Downloads the game's asset bundles, then hands off to the login scene, and also handles
 * quitting, full restarts and local push alarms. On start it checks network reachability and
 * fetches a JSON version manifest from a URL kept in the raw text table. For each listed bundle it
 * compares the remote version with the version packaged in the app, then loads the bundles one
 * after another through a queue. Each loaded bundle is kept in a dictionary for GetAssetBundle.
 * When a download fails, a dialog is shown and a timer calls ZhuXiaoHandler, which tears down all
 * singletons and reloads scene 0. OnPushDataHandler turns the push table and current player state
 * into one alarm string for the SDK.
 */
using Common.Base;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SceneManagement;

/// <summary>
/// One scheduled notification, flattened by Assemble into the string format passed to
/// SDKFactory.GetInterface.SetAlarm.
/// </summary>
public class PushInformData
{
    public string Key;

    public ulong Time;

    public string Desc;

    /// <summary>
    /// Only the hourly entries built in OnPushDataHandler set this to "YES"; one-shot entries keep
    /// the default.
    /// </summary>
    public string Loop = "NO";

    /// <summary>
    /// Joins the four fields with underscores, e.g. Key "a", Time 100, Desc "b" gives "a_100_b_NO".
    /// Desc is inserted unescaped, so an underscore or semicolon in it ends up inside the combined
    /// alarm string.
    /// </summary>
    public string Assemble
    {
        get
        {
            return string.Format("{0}_{1}_{2}_{3}", new object[]
            {
                this.Key,
                this.Time,
                this.Desc,
                this.Loop
            });
        }
    }
}


public class VersionManager : MonoSingleton<VersionManager>
{
    private enum LoadState
    {
        Ready,
        Loading,
        Complete
    }

    public Image ImgLogo;

    private string mVersionTest;

    /// <summary>
    /// The v_ab_* values are bundle versions shipped inside the app. CheckVersion compares them
    /// with the manifest to decide whether a bundle is loaded from the package or from its remote
    /// URL.
    /// </summary>
    public int v_ab_config;

    public int v_ab_maps;

    public int v_ab_tables;

    public int v_ab_defense_fight_script;

    public ELanguage Language;

    public Text ProcessText;

    public Slider ProcessSlider;

    public Image imgBg;

    public TextAsset[] RawTexts;

    public string testS;

    public Text VersionText;

    public Text TipText;

    public EPublishType PublishType;

    public GameObject MessageBoxCanvas;

    private bool mNeedLoadObb;

    private WWW mCurrentDownloader;

    private string mAdVertisingID;

    private string mRealDeviceID;

    /// <summary>
    /// Row ID in the raw text table whose "helpremarks" string is used as the version manifest URL.
    /// </summary>
    public int PatchURLID = 15001;

    /// <summary>
    /// Set to -1, so any non-negative remote version of ab_patch counts as newer than the packaged
    /// one.
    /// </summary>
    public int v_ab_patch = -1;

    public bool EnableDebug = true;

    public string VersionString = "100.100.100";

    private VersionInfo mVersion = new VersionInfo();

    private Dictionary<string, AssetBundleInfo> mAbDict = new Dictionary<string, AssetBundleInfo>();

    /// <summary>
    /// Bundles still waiting to load. CheckAssetBundles dequeues one at a time, and Update's
    /// progress formula depends on this sequential order.
    /// </summary>
    private Queue<AssetBundleInfo> mCheckList = new Queue<AssetBundleInfo>();

    /// <summary>
    /// Starts at 1 and is set to the full queue length just before the first bundle is dequeued.
    /// </summary>
    private int mAssetBundleCount = 1;

    public List<AssetBundleVersionInfo> AssetBundleVersionInfos = new List<AssetBundleVersionInfo>();

    /// <summary>
    /// Stores a default language from the system language, but only on first run. The value is
    /// saved as an ELanguage name string, so the Enum.Parse below throws if the stored preference
    /// is not one of those names.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        Debug.logger.logEnabled = (GLogger.EnableDebug = this.EnableDebug);
        GLogger.StartGLogger();
        if (!PlayerPrefs.HasKey("language"))
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.Chinese:
                    {
                        PlayerPrefs.SetString("language", ELanguage.CHINESE.ToString());
                        break;
                    }
                case SystemLanguage.ChineseTraditional:
                    {
                        PlayerPrefs.SetString("language", ELanguage.CHINESE_TW.ToString());
                        break;
                    }
                default:
                    {
                        PlayerPrefs.SetString("language", ELanguage.ENGLISH.ToString());
                        break;
                    }
            }
        }
        // Reads the manifest URL here, before Start runs, so CheckVersion can use it.
        this.mVersionTest = Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(this.PatchURLID, "helpremarks");
        SDKFactory.GetInterface.Awark();
        ELanguage eLanguage = (ELanguage)Enum.Parse(typeof(ELanguage), PlayerPrefs.GetString("language"));
        if (eLanguage == ELanguage.CHINESE || eLanguage == ELanguage.CHINESE_TW)
        {
            this.ImgLogo.sprite = Resources.Load<Sprite>("Textures/Logo_yxjy02");
        }
        else
        {
            this.ImgLogo.sprite = Resources.Load<Sprite>("Textures/Logo_yxjy01");
        }
    }

    /// <summary>
    /// Caching.compressionEnabled is set after the coroutine starts, but still before any
    /// LoadFromCacheOrDownload call. That call only happens after the manifest request has yielded
    /// at least once.
    /// </summary>
    private void Start()
    {
        GLogger.Log("VersionManager Start run", new object[0]);
        this.VersionText.text = "v" + this.VersionString;
        // Lets ZhuXiaoHandler release every loaded bundle through its UNLOAD_ASSETBUNDLE
        // broadcast.
        Messenger.AddListener("UNLOAD_ASSETBUNDLE", new Callback(this.OnUnloadAsset));
        base.StartCoroutine(this.StartCheckVersion());
        Caching.compressionEnabled = false;
    }

    /// <summary>
    /// In the Unity editor, no download happens: completion is broadcast and login loads right
    /// away, so GetAssetBundle returns null for every name there.
    /// </summary>
    public IEnumerator StartCheckVersion()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Messenger.Broadcast("ASSETBUNDLE_DOWNLOAD_COMPLETE");
            SceneManager.LoadSceneAsync("login");
        }
        else
        {
            this.CheckNetwork();
        }
        yield return null;
        yield break;
    }

    /// <summary>
    /// With no connection, the dialog offers quit or Wi-Fi settings and no retry is started.
    /// CheckVersion begins only when the network is reachable.
    /// </summary>
    private void CheckNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            this.ShowMessageBox(Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(10002, "helpremarks"), new Callback<bool>(this.OnDisconnectAlert2), "Setting", null, true);
            return;
        }
        base.StartCoroutine(this.CheckVersion());
    }

    /// <summary>
    /// A true result quits through the full cleanup path. A false result opens the device's Wi-Fi
    /// settings when an SDK interface exists.
    /// </summary>
    private void OnDisconnectAlert2(bool ok)
    {
        if (ok)
        {
            this.DoQuitGameHandler(null);
        }
        else if (SDKFactory.GetInterface != null)
        {
            SDKFactory.GetInterface.OpenWifiSetting();
        }
    }

    /// <summary>
    /// Unload(true) also destroys objects already loaded from each bundle. The dictionary is then
    /// cleared so GetAssetBundle returns null until bundles are loaded again.
    /// </summary>
    private void OnUnloadAsset()
    {
        var enumerator = mAbDict.GetEnumerator();
        while (enumerator.MoveNext())
        {
            AssetBundleInfo abInfo = enumerator.Current.Value;
            abInfo.AB.Unload(true);
            abInfo.Name = null;
            abInfo.URL = null;
        }
        mAbDict.Clear();
    }

    /// <summary>
    /// Fetches and parses the manifest and builds the download queue from its "ab" array. It then
    /// starts the first CheckAssetBundles coroutine, which chains to the rest.
    /// </summary>
    private IEnumerator CheckVersion()
    {
        GLogger.Log("start request version config ,url:{0}", new object[]
        {
            this.mVersionTest
        });
        WWW www = new WWW(this.mVersionTest);
        yield return www;
        string responsText = www.text;
        string errorString = www.error;
        // The text and error are copied out before Dispose, because the request object is not read
        // after this point.
        www.Dispose();
        www = null;
        JsonData versionObject = null;
        try
        {
            versionObject = JsonMapper.ToObject(responsText);
        }
        catch
        {
            versionObject = null;
        }
        // Both a transport error and unparseable JSON lead to the same dialog plus a timer. When
        // the timer fires, OnReloadTimer restarts the whole app through ZhuXiaoHandler.
        if ((errorString != null && errorString.Length > 0) || versionObject == null)
        {
            GLogger.LogError("版本文件加载错误 err:{0}", new object[]
            {
                errorString
            });
            this.ShowMessageBox(Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(10001, "helpremarks"), new Callback<bool>(this.OnDisconnectAlert), Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(10003, "helpremarks"), null, true);
            TimerManager.AddTimer(4000u, 0, new Action(this.OnReloadTimer));
            yield return null;
            yield break;
        }

        // On Android this may start an expansion-file fetch; the bundle checks below still
        // continue.
        LoadObb();

        // Every manifest entry name must be one of these five keys, because the indexer below
        // throws for any other name.
        Dictionary<string, int> bundleVersionInPackage = new Dictionary<string, int>();
        bundleVersionInPackage.Add("ab_config", v_ab_config);
        bundleVersionInPackage.Add("ab_maps", v_ab_maps);
        bundleVersionInPackage.Add("ab_tables", v_ab_tables);
        bundleVersionInPackage.Add("ab_defense_fight_script", v_ab_defense_fight_script);
        bundleVersionInPackage.Add("ab_patch", v_ab_patch);

        float allSize = 0f;
        JsonData absObject = versionObject["ab"];
        for (int i = 0; i < absObject.Count; i++)
        {
            JsonData abObj = absObject[i];
            string abName = abObj["name"].ToString();
            int abVersion = (int)abObj["v"];
            string abURL = abObj["url"].ToString();
            int abLocal = (int)abObj["l"];
            int abSize = (int)abObj["s"];
            // A negative remote version removes that bundle from this run entirely.
            if (abVersion < 0)
            {
                continue;
            }
            AssetBundleInfo abInfo = new AssetBundleInfo();
            // The cache version is the larger of the remote and packaged versions. Example:
            // packaged 3, remote 5 gives version 5, loaded from the URL unless "l" is 1. Packaged
            // 5, remote 5 gives version 5, always loaded from the package.
            abInfo.Version = Math.Max(abVersion, bundleVersionInPackage[abName]);
            abInfo.URL = abURL;
            abInfo.Name = abName;
            abInfo.Local = (bundleVersionInPackage[abName] < abVersion ? abLocal == 1 : true);
            abInfo.Size = abSize;
            mCheckList.Enqueue(abInfo);
            // allSize adds up the sizes of bundles newer than the version last recorded in
            // PlayerPrefs, or newer than AssetBundleVersionInfos when no record exists.
            if (PlayerPrefs.HasKey(abName))
            {
                if (PlayerPrefs.GetInt(abName) < abVersion)
                {
                    allSize += abSize;
                }
            }
            else if (this.GetAssetBundleVersion(abName) < abVersion)
            {
                allSize += abSize;
            }
        }
        if (mCheckList.Count > 0)
        {
            // The count is captured before the first Dequeue, so Update's formula sees the full
            // total.
            mAssetBundleCount = mCheckList.Count;
            AssetBundleInfo info = mCheckList.Dequeue();
            base.StartCoroutine(CheckAssetBundles(info));
        }
    }

    private void OnGoVersionUpgrade(bool ok)
    {
        if (SDKFactory.GetInterface != null)
        {
            SDKFactory.GetInterface.UpdatedAppVersion();
        }
        else
        {
            GLogger.LogError("Unsupported platform");
        }
    }

    /// <summary>
    /// Both the dialog's OK button and the reload timer pass true, which triggers a full restart.
    /// False quits through the cleanup path.
    /// </summary>
    public void OnDisconnectAlert(bool ret)
    {
        if (ret)
        {
            ZhuXiaoHandler(true);
        }
        else
        {
            this.DoQuitGameHandler(null);
        }
    }

    /// <summary>
    /// Linear search by name; returns -1 when the name is not listed, so any non-negative remote
    /// version counts as newer.
    /// </summary>
    private int GetAssetBundleVersion(string name)
    {
        for (int i = 0; i < this.AssetBundleVersionInfos.Count; i++)
        {
            if (this.AssetBundleVersionInfos[i].AssetBundleName == name)
            {
                return this.AssetBundleVersionInfos[i].AssetBundleVersion;
            }
        }
        return -1;
    }

    public VersionInfo GetVersion()
    {
        return this.mVersion;
    }

    /// <summary>
    /// Loads one bundle. Local bundles use a platform-specific path into the app package, and other
    /// bundles use the manifest URL. LoadFromCacheOrDownload reuses a cached copy when the version
    /// matches.
    /// </summary>
    private IEnumerator CheckAssetBundles(AssetBundleInfo info)
    {
        string url = info.URL;
        if (info.Local)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                url = "jar:file://" + Application.dataPath + "!/assets/" + info.Name;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = "file://" + Application.dataPath + "/Raw/" + info.Name;
            }
            else
            {
                url = "file://" + Application.dataPath + "/StreamingAssets/" + info.Name;
            }
        }
        GLogger.LogInformation(1, "asset", "assetBundle url:" + url);
        using (WWW www = WWW.LoadFromCacheOrDownload(url, info.Version))
        {
            // Exposing the live request lets Update read its progress each frame; it is set back
            // to null once the request finishes.
            mCurrentDownloader = www;
            yield return www;
            mCurrentDownloader = null;
            // A failure stops the chain. The rest of the queue is left as is, and the same
            // dialog-and-timer restart as in CheckVersion follows.
            if (www.error != null)
            {
                GLogger.LogErrInfo("jdoe", "download ab error:" + www.error);
                ShowMessageBox(Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(10002, "helpremarks"), new Callback<bool>(OnDisconnectAlert), Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(10003, "helpremarks"), null, true);
                TimerManager.AddTimer(4000u, 0, new Action(OnReloadTimer));
                yield break;
            }
            info.AB = www.assetBundle;
            // Keyed by the mapped path name (for example "Config"), not by the bundle name. Two
            // names mapping to the same key, including the empty string, would make Add throw.
            this.mAbDict.Add(ABNameMapToPath(info.Name), info);
            // Records the version that was loaded, which CheckVersion reads on the next run when
            // summing the download size.
            PlayerPrefs.SetInt(info.Name, info.Version);
            GLogger.LogInformation(1, "jdoe", "AssetBundle " + info.Name + " Load Complete");
            www.Dispose();
            // Starts the next bundle as a new coroutine and ends this one, so only one download is
            // ever active. JumpToUnity runs only after the last bundle in the queue.
            if (mCheckList.Count > 0)
            {
                AssetBundleInfo nextInfo = mCheckList.Dequeue();
                base.StartCoroutine(CheckAssetBundles(nextInfo));
                yield break;
            }
            yield return JumpToUnity();
        }
        yield break;
    }

    /// <summary>
    /// Translates the five known bundle names into the dictionary keys used by GetAssetBundle; any
    /// other name gives the empty string.
    /// </summary>
    private string ABNameMapToPath(string abName)
    {
        if (abName == "ab_config")
        {
            return "Config";
        }
        if (abName == "ab_maps")
        {
            return "Maps";
        }
        if (abName == "ab_tables")
        {
            return "Tables";
        }
        if (abName == "ab_defense_fight_script")
        {
            return "DefenseFightScript";
        }
        if(abName == "ab_patch")
        {
            return "PatchAssets";
        }

        return string.Empty;
    }

    private void OnReloadTimer()
    {
        this.OnDisconnectAlert(true);
    }

    /// <summary>
    /// Broadcasts completion before the login scene starts loading, so listeners can react while
    /// this scene is still present.
    /// </summary>
    private IEnumerator JumpToUnity()
    {
        GLogger.LogInformation(1, "jdoe", "AssetBundle Update Complete");
        Messenger.Broadcast("ASSETBUNDLE_DOWNLOAD_COMPLETE");
        this.TipText.text = string.Empty;
        Application.LoadLevelAsync("login");
        yield return null;
        yield break;

    }

    /// <summary>
    /// Progress counts finished bundles plus the fraction of the current one. Example: with 5
    /// bundles and 2 still queued, the third is loading, so the value is (5-2-1)/5 + 0.2 ×
    /// progress, which runs from 0.4 to 0.6.
    /// </summary>
    private void Update()
    {
        if (this.mCurrentDownloader != null)
        {
            float num = (float)(this.mAssetBundleCount - this.mCheckList.Count - 1) / (float)this.mAssetBundleCount + 1f / (float)this.mAssetBundleCount * this.mCurrentDownloader.progress;
            this.ProcessText.text = string.Format("{0:00}%", num * 100f);
            this.ProcessSlider.value = num;
        }
        // On Android, the back key asks the SDK to quit with a prompt message, skipping the
        // cleanup done by QuitClearAndPush.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            this.DoQuitGameHandler("Quit game?");
        }
    }

    /// <summary>
    /// Expects the mapped path name, such as "Tables". Returns null before loading finishes, after
    /// an unload, and in the editor.
    /// </summary>
    public AssetBundle GetAssetBundle(string pathName)
    {
        if (this.mAbDict.ContainsKey(pathName))
        {
            return this.mAbDict[pathName].AB;
        }
        return null;
    }

    public void SetChannel(short channel)
    {
        this.mVersion.Channel = channel;
    }

    public override void OnUninitSingleton()
    {
    }

    /// <summary>
    /// When the app resumes, a pending expansion-file fetch is checked again, the saved pause
    /// timestamp is cleared and the "GameStart" alarm is set. On pause, a timestamp is saved once
    /// past scene 1 outside the editor; otherwise the alarm is cleared. Push alarms are rebuilt
    /// whenever the loaded scene index is above 0.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (this.mNeedLoadObb && !pauseStatus)
        {
            this.LoadObb();
        }
        if (!pauseStatus)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                if (PlayerPrefs.HasKey("TUICHUYOUXI_JITINGIDBNG"))
                {
                    PlayerPrefs.DeleteKey("TUICHUYOUXI_JITINGIDBNG");
                }
            }
            if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.SetAlarm("GameStart");
            }
        }
        else
        {
            int num2 = Application.loadedLevel;
            if (num2 > 1 && Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {

                PlayerPrefs.SetString("TUICHUYOUXI_JITINGIDBNG", Util.GetTimeStamp());
            }
            else if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.SetAlarm(null);
            }
            if (num2 > 0)
            {
                this.OnPushDataHandler(string.Empty);
            }
        }
    }

    private void OnApplicationQuit()
    {
        this.DoQuitGameHandler(null);
    }

    /// <summary>
    /// A null or empty message runs the full cleanup: connections closed, push alarms set, then
    /// quit. A non-empty message goes straight to the SDK quit call with that text.
    /// </summary>
    public void DoQuitGameHandler(string msg = null)
    {
        if (string.IsNullOrEmpty(msg))
        {
            this.QuitClearAndPush();
        }
        else
        {
            this.QuitGame(msg);
        }
    }

    public void QuitClearAndPush()
    {
       if (Singleton<NetController>.GetInstance() != null)
       {

           Singleton<NetController>.GetInstance().CloseAll();
       }
       this.OnPushDataHandler(string.Empty);
       this.QuitGame(null);
    }

    private void QuitGame(string msg = null)
    {
        if (SDKFactory.GetInterface != null)
        {
            SDKFactory.GetInterface.QuitGame(msg);
        }
    }

    /// <summary>
    /// Builds alarms only from push table rows whose "turnon" is 1. Rows 201, 301 and 401 produce
    /// repeating alarms at each positive hour in "location". Rows 501 to 901 produce one alarm from
    /// player state, and only when location[0] is -1 and a non-zero time was found. The alarms are
    /// sorted by Time, joined with semicolons and passed to the SDK. No SDK call is made when the
    /// list ends up empty.
    /// </summary>
    public void OnPushDataHandler(string str = "")
    {
        TableInfo pushTable = Singleton<TableDataManager>.GetInstance().pushTable;
        List<PushInformData> list = new List<PushInformData>();
        List<int> iDList = pushTable.GetIDList();
        int i = 0;
        int count = iDList.Count;
        while (i < count)
        {
            int num = iDList[i];
            if (pushTable.GetInt(num, "turnon") == 1)
            {
                string @string = pushTable.GetString(num, "icon");
                string text = pushTable.GetString(num, "message");
                int[] intArray = pushTable.GetIntArray(num, "location");
                ulong num2 = 0uL;
                switch (num)
                {
                    case 201:
                    case 301:
                    case 401:
                        {
                            for (int j = 0; j < intArray.Length; j++)
                            {
                                if (intArray[j] > 0)
                                {
                                    // The hour difference uses local time, while the date is built
                                    // from UTC. Example: at local 14:25 with hour 20, the
                                    // difference is 6, giving UTC now + 6h − 25 min. With hour 9
                                    // it is −5, so one day is added, giving 19h later at minute
                                    // zero. The current hour itself rolls over to the next day.
                                    int num3 = intArray[j] - DateTime.Now.Hour;
                                    DateTime d = DateTime.UtcNow.AddDays((double)((num3 <= 0) ? 1 : 0)).AddHours((double)num3).AddMinutes((double)(-DateTime.UtcNow.Minute));
                                    PushInformData pushInformData = new PushInformData();
                                    pushInformData.Key = @string;
                                    // These repeating entries leave num2 at 0, so the one-shot
                                    // block below never adds a second entry for them.
                                    pushInformData.Time = ulong.Parse(Util.GetTimeStamp(d));
                                    pushInformData.Desc = text;
                                    pushInformData.Loop = "YES";
                                    list.Add(pushInformData);
                                }
                            }
                            break;
                        }
                    case 501:
                        {
                            List<MapBuilding> upgradingBuilding = Singleton<PlayerData>.GetInstance().GetUpgradingBuilding();
                            if (upgradingBuilding.Count > 0)
                            {
                                // Only the first upgrading building is used: the current timestamp
                                // plus NeedTimeForLevelUP plus LevelUPTime minus the server time.
                                // Its name is then formatted into the message text.
                                num2 = ulong.Parse(Util.GetTimeStamp()) + (ulong)((long)upgradingBuilding[0].NeedTimeForLevelUP) + upgradingBuilding[0].LevelUPTime - Singleton<ServerTimer>.GetInstance().GetServerTime();
                                text = string.Format(text, upgradingBuilding[0].Name);
                            }
                            break;
                        }
                    case 601:
                        {
                            List<TrapAndStatueBase> upgradingPitfall = Singleton<PlayerData>.GetInstance().GetUpgradingPitfall();
                            if (upgradingPitfall.Count > 0)
                            {
                                num2 = ulong.Parse(Util.GetTimeStamp()) + (ulong)((long)upgradingPitfall[0].NeedTimeForLevelUP) + upgradingPitfall[0].LevelUPTime - Singleton<ServerTimer>.GetInstance().GetServerTime();
                                text = string.Format(text, upgradingPitfall[0].Name);
                            }
                            break;
                        }
                    case 701:
                        {
                            List<TrapAndStatueBase> upgradingTotem = Singleton<PlayerData>.GetInstance().GetUpgradingTotem();
                            if (upgradingTotem.Count > 0)
                            {
                                num2 = ulong.Parse(Util.GetTimeStamp()) + (ulong)((long)upgradingTotem[0].NeedTimeForLevelUP) + upgradingTotem[0].LevelUPTime - Singleton<ServerTimer>.GetInstance().GetServerTime();
                                text = string.Format(text, upgradingTotem[0].Name);
                            }
                            break;
                        }
                    case 801:
                        {
                            num2 = Singleton<ResourceBuildingManager>.GetInstance().GetUplevelRsOverTime();
                            break;
                        }
                    case 901:
                        {
                            // The fight cooldown is multiplied by 1000 before it is tested and
                            // before it is added to the timestamp. A zero cooldown leaves num2 at
                            // 0, so no alarm is built.
                            ulong num4 = (ulong)Singleton<PlayerData>.GetInstance().GetCurFightCDTime() * 1000uL;
                            if (num4 > 0uL)
                            {
                                num2 = ulong.Parse(Util.GetTimeStamp()) + (ulong)Singleton<PlayerData>.GetInstance().GetCurFightCDTime() * 1000uL;
                            }
                            break;
                        }
                }
                // location[0] is read for every enabled row, so each enabled row needs a non-empty
                // "location" array.
                if (intArray[0] == -1 && num2 != 0uL)
                {
                    PushInformData pushInformData2 = new PushInformData();
                    pushInformData2.Key = @string;
                    pushInformData2.Time = num2;
                    pushInformData2.Desc = text;
                    list.Add(pushInformData2);
                }
            }
            i++;
        }
        if (list.Count > 0)
        {
            list = Util.AutoSort<PushInformData>(list, new MemberInfoStringBool[]
            {
                new MemberInfoStringBool("Time", false)
            });
            string text2 = string.Empty;
            for (int k = 0; k < list.Count; k++)
            {
                text2 += string.Format("{0};", list[k].Assemble);
            }
            if (!string.IsNullOrEmpty(text2))
            {
                // Removes the trailing semicolon, so the SDK receives entries separated by
                // semicolons without an empty last entry.
                text2 = text2.Substring(0, text2.Length - 1);
                GLogger.Log("OnPushDataHandler msg{0}", new object[]
                {
                    text2
                });
                if (SDKFactory.GetInterface != null)
                {
                    SDKFactory.GetInterface.SetAlarm(text2);
                }
            }
        }
    }

    /// <summary>
    /// Always closes every network connection. The SDK logout and clearing CurPlatfromType happen
    /// only when autoLogin is false.
    /// </summary>
    public void QuitSDKHandler(bool autoLogin = true)
    {
        Singleton<NetController>.GetInstance().CloseAll();
        if (!autoLogin)
        {
           if (SDKFactory.GetInterface != null)
           {
               SDKFactory.GetInterface.Logout(string.Empty);
           }
            Singleton<PlayerManager>.GetInstance().CurPlatfromType = null;
        }
    }

    /// <summary>
    /// The controller is configured before the canvas is activated, so the box already shows this
    /// text and callback when it becomes visible.
    /// </summary>
    private void ShowMessageBox(string context, Callback<bool> callback, string okString = null, string cancelString = null, bool xiaohui = true)
    {
        this.MessageBoxCanvas.GetComponent<MessageBoxCanvasController>().Init(context, callback, okString, cancelString, xiaohui);
        this.MessageBoxCanvas.SetActive(true);
    }

    /// <summary>
    /// Full restart. It resets time scale, locks the screen, destroys the persistent
    /// "MonoSingleton" and "SceneConfig" objects, closes the SDK session and connections, and
    /// destroys all singletons. It then broadcasts unload and logout events and reloads scene 0.
    /// </summary>
    public void ZhuXiaoHandler(bool autoLogin = true)
    {

        Time.timeScale = 1f;
        if (Singleton<LockCanvasManager>.GetInstance() != null)
        {
       
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
        GameObject gameObject = GameObject.Find("MonoSingleton");
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
        GameObject gameObject2 = GameObject.Find("SceneConfig");
        if (gameObject2 != null)
        {
            UnityEngine.Object.Destroy(gameObject2);
            gameObject2 = null;
        }
        DranoNexRestApi.ReXSellPopupAPI();
        this.QuitSDKHandler(autoLogin);
        if (!autoLogin)
        {
            SDKFactory.GetInterface.Logout(string.Empty);
        }
        SingletonManager.DestroySingletons();
        SingletonManager.sSingletons.Clear();
        Singleton<NetController>.GetInstance().CloseAll();
        // These broadcasts come before Messenger.Cleanup, so registered listeners such as
        // OnUnloadAsset still receive them.
        Messenger.Broadcast("UNLOAD_ASSETBUNDLE");
        Messenger.Broadcast("CLEAER_SINGLETION");
        Messenger.Broadcast("LOGOUT");
        Messenger.Cleanup();
        TimerManager.Clear();
        Resources.UnloadUnusedAssets();
        // On a non-automatic logout the stored SDK-login flag is removed, so the next login does
        // not treat the session as SDK-based.
        if (!autoLogin && PlayerPrefs.HasKey(UILogin.IS_SDK_LOGIN))
        {
            PlayerPrefs.DeleteKey(UILogin.IS_SDK_LOGIN);
        }
        GC.Collect();
        SceneManager.LoadSceneAsync(0);
    }

    /// <summary>
    /// Only runs on Android. The presence of the ObbTest resource skips the check entirely. When
    /// neither the main nor the patch expansion file exists, the splash is shown and a fetch is
    /// started; otherwise the splash is turned off.
    /// </summary>
    private void LoadObb()
    {
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            return;
        }
        TextAsset textAsset = Resources.Load<TextAsset>("ObbTest/ObbTest");
        if (textAsset != null)
        {
            this.DontNeedObb();
            textAsset = null;
            return;
        }
        string text = GooglePlayDownloader.GetExpansionFilePath();
        if (string.IsNullOrEmpty(text))
        {
           // Returns without changing mNeedLoadObb, so resuming the app does not retry unless an
           // earlier call had set it.
           GLogger.LogErrInfo(string.Empty, "External storage is not available!");
            return;
        }
        string mainOBBPath = GooglePlayDownloader.GetMainOBBPath(text);
        string patchOBBPath = GooglePlayDownloader.GetPatchOBBPath(text);
       GLogger.LogInformation(1, string.Empty, "Main = ..." + ((mainOBBPath != null) ? mainOBBPath.Substring(text.Length) : " NOT AVAILABLE"));
       GLogger.LogInformation(1, string.Empty, "Patch = ..." + ((patchOBBPath != null) ? patchOBBPath.Substring(text.Length) : " NOT AVAILABLE"));
        if (mainOBBPath == null && patchOBBPath == null)
        {
            this.ShowSplash(true);
            GooglePlayDownloader.FetchOBB();
        }
        else
        {
            this.DontNeedObb();
        }
    }

    private void DontNeedObb()
    {
        this.ShowSplash(false);
    }

    /// <summary>
    /// mNeedLoadObb mirrors the splash state, which makes OnApplicationPause call LoadObb again on
    /// each resume until the files are found. The background image is hidden while the splash is
    /// shown.
    /// </summary>
    private void ShowSplash(bool show)
    {
        this.mNeedLoadObb = show;
       GLogger.Log("show times : " + show);
        this.imgBg.enabled = !show;
    }

    /// <summary>
    /// LoadImage replaces the 960x640 placeholder size with the decoded image's own size. The
    /// sprite therefore covers the whole decoded texture, centred on its pivot.
    /// </summary>
    private void SetLoadObbBg(string data)
    {
        Texture2D texture2D = new Texture2D(960, 640);
        texture2D.LoadImage(Encoding.Default.GetBytes(data));
        this.imgBg.overrideSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Cached after the first read. When no value is stored, "not found" is cached, and because it
    /// is non-empty, later reads keep returning it until SetAdVertisingIDHandler is called.
    /// </summary>
    public string AdVertisingID
    {
        get
        {
            if (string.IsNullOrEmpty(this.mAdVertisingID))
            {
                if (PlayerPrefs.HasKey("SAVE_ADVERTISING_ID_KEY"))
                {
                    this.mAdVertisingID = PlayerPrefs.GetString("SAVE_ADVERTISING_ID_KEY");
                }
                else
                {
                    this.mAdVertisingID = "not found";
                }
            }
            return this.mAdVertisingID;
        }
    }

    /// <summary>
    /// Only the first ID received is written to PlayerPrefs. Later calls change the in-memory value
    /// only, so the stored value stays the first one across restarts.
    /// </summary>
    private void SetAdVertisingIDHandler(string str)
    {
        if (!PlayerPrefs.HasKey("SAVE_ADVERTISING_ID_KEY"))
        {
            PlayerPrefs.SetString("SAVE_ADVERTISING_ID_KEY", str);
        }
        this.mAdVertisingID = str;
    }

    /// <summary>
    /// Uses the same lazy caching as AdVertisingID, including keeping "not found" once it has been
    /// returned.
    /// </summary>
    public string RealDeviceID
    {
        get
        {
            if (string.IsNullOrEmpty(this.mRealDeviceID))
            {
                if (PlayerPrefs.HasKey("SAVE_REAL_DEVICE_ID_KEY"))
                {
                    this.mRealDeviceID = PlayerPrefs.GetString("SAVE_REAL_DEVICE_ID_KEY");
                }
                else
                {
                    this.mRealDeviceID = "not found";
                }
            }
            return this.mRealDeviceID;
        }
    }

    /// <summary>
    /// The first value is persisted and never overwritten. Later values only replace the cached
    /// field for the current session.
    /// </summary>
    private void SetRealDeviceID(string str)
    {
        if (!PlayerPrefs.HasKey("SAVE_REAL_DEVICE_ID_KEY"))
        {
            PlayerPrefs.SetString("SAVE_REAL_DEVICE_ID_KEY", str);
        }
        this.mRealDeviceID = str;
    }
}
