/*
 * Per-scene component that holds the scene type, the grid plane and the camera settings. On awake,
 * every scene except the loading scene releases GSceneManager's busy flag. Start performs setup
 * according to the type: Main builds the grid and buildings, MapEditor instantiates editor UI
 * prefabs and wires them into MapEditor, and Fight, Login and Map choose their music. Start then
 * broadcasts ENTER_SCENE_NO_DELAY at once, and Update later sends ENTER_SCENE about one real-time
 * second afterwards.
 */
using UnityEngine;
using Common.Base;

//管理场景的脚本
public class SceneConfig : MonoSceneSingleton<SceneConfig>
{
    public SceneType type;          //场景类型

    public GridPlane SceneGridPlane;        //场景格子面板
    public float ZoomSpeed = 8f;            //放大移动速度
    public Vector3 CameraDefaultPos = Vector3.zero;         //相机默认坐标

    public float TotalMoveTime = 3f; //移动相机到目标点总的时间
    public int MoveMaxDistance = 15000; //相机最大的移动速度距离是15000 超过这个距离相机的移动时间将不变
    public int MoveMinDistance = 5000; //相机最小的移动速度距离是5000 少于这个距离相机的移动时间将不变

    public bool CameraLimit;  //进场景的时候是否限制住相机
    public Vector3 InitPos; //场景加载的时候，相机应该所在的坐标
    public float LeftDistanceFromMapCenter; //离地图中央最左边的距离
    public float RightDistanceFromMapCenter; //离地图中央最右边的距离
    public float UpDistanceFromMapCenter; //离地图中央最上边的距离
    public float DownDistanceFromMapCenter; //离地图中央最下边的距离
    public float CameraMaxY; //场景的时候，相机y值最大
    public float CameraMinY; //进入场景的时候，相机y值最小
    /// <summary>
    /// Arms the one-shot delayed broadcast in Update; Update clears it after firing once.
    /// </summary>
    private bool toggle = true;

    /// <summary>
    /// Real-time clock reading taken at the end of Start, used as the start of the delay.
    /// </summary>
    private float timer;
    protected override void OnSingletonAwake()
    {
        // The map editor instantiates the MonoSingleton prefab itself and strips its
        // VersionManager component.
        if (type == SceneType.MapEditor)
        {
            GameObject monoSingleton = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/Scene/MonoSingleton.prefab")) as GameObject;
            Destroy(monoSingleton.GetComponent<VersionManager>());
        }
        // The loading scene leaves the flag set, so LoadScene stays blocked until the destination
        // scene's SceneConfig wakes.
        if (type != SceneType.LODING)
        {
            Singleton<GSceneManager>.instance.SetSceneIsChanging(false);
        }
    }
    void Start()
    {
        if (type == SceneType.Main)
        {
            instance.GetSceneGridPlane().InitGridPlane();
            Singleton<BuildingEditor>.GetInstance().InitCannotPlaceAreaList();
            Singleton<PlayerData>.instance.InitPlayertBuildingData();
            MonoSceneSingleton<BuildingManager>.instance.CreateBuildingsForMainScene();
            MonoSingleton<AudioPlayer>.instance.PlayMusic("bgm_main");
        }
        else if (type == SceneType.MapEditor)
        {
            Singleton<GlobalConfig>.GetInstance().InitGlobalConfigs();
            GameObject BuildLevelSelect = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/BuildingLevelSelect.prefab")) as GameObject;
            Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas = BuildLevelSelect;

            GameObject BuildingUpgradesCanvas = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/Scene/BuildingUpgradesCanvas.prefab")) as GameObject;
            Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas = BuildingUpgradesCanvas;

            // Canvases already present in the scene are reused; otherwise they are instantiated
            // from prefabs. Either way they are bound to the camera named UICamera.
            GameObject CreateBuildingConfirmCanvas = GameObject.Find("CreateBuildingConfirmCanvas");
            if (CreateBuildingConfirmCanvas == null)
            {
                CreateBuildingConfirmCanvas = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/Scene/CreateBuildingConfirmCanvas.prefab")) as GameObject;
            }
            CreateBuildingConfirmCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            Singleton<MapEditor>.GetInstance().CreateBuildingConfirmCanvasBtnPanel = CreateBuildingConfirmCanvas.GetComponent<CreateBuildingConfirm>().CreateBuildingConfirmCanvasBtnPanel;
            // Takes the OK button from the BtnPanel/BtnOk child path of the confirm canvas.
            Singleton<MapEditor>.GetInstance().CreateBuildingConfirmOkBtn = CreateBuildingConfirmCanvas.transform.FindChild("BtnPanel").FindChild("BtnOk").GetComponent<UnityEngine.UI.Button>();

            GameObject GameObjectHandle = GameObject.Find("GameObjectHandle");
            Singleton<MapEditor>.GetInstance().NamePanel = GameObjectHandle.transform.FindChild("LevelText").gameObject;
            GameObject MainCanvas = GameObject.Find("MainCanvas");
            if (MainCanvas == null)
            {
                MainCanvas = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/Scene/MainCanvas.prefab")) as GameObject;
            }
            MainCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            MainCanvas.GetComponent<UIMain>().SetUIPanel(PanelName.Building, BuildingUpgradesCanvas.GetComponent<UIBuildingUpgradesList>());

            GameObject AudioPlayerGo = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/AudioPlayer.prefab")) as GameObject;

            Singleton<MapEditor>.GetInstance().MainCanvas = MainCanvas;


            // Fight and enemy canvases are hidden in the editor if the scene contains them.
            GameObject FightCanvasObj = GameObject.Find("UIFight");
            if (FightCanvasObj != null)
            {
                FightCanvasObj.SetActive(false);
            }

            GameObject EnemyCanvaseObj = GameObject.Find("EnemyCanvas");
            if (EnemyCanvaseObj != null)
            {
                EnemyCanvaseObj.SetActive(false);
            }

            // When the editor runs on the level that GlobalConfig names as the main scene, an
            // object named MainCanvas found in the scene is deactivated.
            if (Application.loadedLevelName == Singleton<GlobalConfig>.GetInstance().MainSceneName)
            {
                GameObject copMainCanvas = GameObject.Find("MainCanvas");
                if (copMainCanvas != null)
                {
                    copMainCanvas.SetActive(false);
                }
            }
        }
        else if (type == SceneType.Fight)
        {
            // Entering a fight stores a progress of 0 for the Map scene type.
            Singleton<AudioManager>.GetInstance().SetAudioTimeProgress(SceneType.Map, 0);
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_battle");
        }
        else if (type == SceneType.Login)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_login");
        }
        else if (type == SceneType.Map)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_main");
        }
        // Re-armed for every scene. In Main, when a CameraPathController exists, it is cleared, so
        // Update never reaches Delay01 there.
        toggle = true;
        if (type == SceneType.Main && MonoSceneSingleton<CameraPathController>.GetInstance() != null)
        {
            MonoSceneSingleton<CameraPathController>.GetInstance().StartPath();
            toggle = false;
        }
        // Fires immediately for every scene type; the delayed ENTER_SCENE follows for scenes other
        // than Main.
        Messenger.Broadcast<SceneType, string>("ENTER_SCENE_NO_DELAY", type, Singleton<GSceneManager>.GetInstance().GetLoadedSceneName());
        // realtimeSinceStartup ignores Time.timeScale, so the delay still elapses while the game
        // is paused.
        timer = Time.realtimeSinceStartup;
        // If the protocol manager reports a timeout, a message box built from two UI string ids is
        // shown, with OnSyncTimeOut as its callback.
        if (MonoSingleton<ProtocolReceiveManager>.GetInstance().IsTimeOut())
        {
            Singleton<MessageBoxManager>.instance.ShowMessageBox(Lang.GetUIString(210060), ProtocolReceiveManager.OnSyncTimeOut, Lang.GetUIString(210061));
        }
    }

    private void Delay01()
    {
        // The Main scene never receives ENTER_SCENE from this component.
        if (type != SceneType.Main)
        {
            GLogger.LogInformation(1, "scenedev", "SceneConfig.Delay01 run..");
            Messenger.Broadcast<SceneType, string>("ENTER_SCENE", type, Singleton<GSceneManager>.GetInstance().GetLoadedSceneName());
        }
    }

    void Update()
    {
        // If Start ran at 20.0 s real time, Delay01 runs on the first frame after 21.0 s; clearing
        // toggle keeps it to that one call.
        if (Time.realtimeSinceStartup > timer + 1 && toggle)
        {
            toggle = false;
            Delay01();
        }


    }
    /// <summary>
    /// 获得场景类型
    /// </summary>
    /// <returns>The cene type.</returns>
    public SceneType GetSceneType()//获得场景类型
    {
        return type;
    }

    /// <summary>
    /// 获得场景坐标
    /// </summary>
    /// <returns>The cene grid plane.</returns>
    public GridPlane GetSceneGridPlane()//获得场景坐标
    {
        return SceneGridPlane;
    }

}
