/*
 * World-map HUD singleton. Start hides the subpanels and wires the buttons. Activity buttons send
 * SHOW_ACTIVITY_PANEL instead of opening panels directly, so any sender of that message opens the
 * same panel. One-key collect sends 10623 with the screen locked. The reply on 20623 unlocks,
 * updates server time, and on success broadcasts the amounts, sets money and records the collect
 * time. Cloud ids reported through AddCurCanOpenCloud turn on the cloud tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 世界地图主界面（UIMapCanvas）：资源栏飞入目标，日志、势力、活动按钮，回城，一键收取
/// </summary>
public class UIMap : MonoSceneSingleton<UIMap>
{
    public GameObject EffectTargetForGold;
    public GameObject EffectTargetForWood;
    public GameObject EffectTargetForStone;
    public GameObject EffectTargetForMonsterCrystal;

    public GameObject mPvpBtn;      //钢铁王座（分组赛）
    public GameObject mPveBtn;      //悬赏（活动副本）
    public GameObject mKingDefBtn;  //防守战
    public GameObject BtLog;
    public GameObject BtForces;
    public GameObject BtCollect;
    public GameObject BtBack;
    public GameObject CloudTip;     //有可探索的云块

    public LogPanel LogPanel;
    public ClanForcesPanel ClanForcesPanel;
    public PveActivityPanel PveActivityPanel;
    public KingDefensePanel KingDefensePanel;
    public PvpGroupPanel PvpGroupPanel;

    private HashSet<int> mCanOpenClouds = new HashSet<int>();

    /// <summary>
    /// Registered on singleton awake and removed in OnSingletonDestroy, so both live exactly as
    /// long as the singleton.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        Messenger.AddListener<int>("SHOW_ACTIVITY_PANEL", OnShowActivityPanel);
        NetMsgQueue.AddHandler(20623, OnOneKeyCollectResponse);
    }

    void Start()
    {
        LogPanel.gameObject.SetActive(false);
        ClanForcesPanel.gameObject.SetActive(false);
        PveActivityPanel.gameObject.SetActive(false);
        KingDefensePanel.gameObject.SetActive(false);
        PvpGroupPanel.gameObject.SetActive(false);
        // Clouds added before Start are already in the set, so the tip shows them here. It is
        // hidden only when the set is empty.
        CloudTip.SetActive(mCanOpenClouds.Count > 0);

        EventTriggerManager.SetClickHandler(mPvpBtn, OnActivityBtnClick);
        EventTriggerManager.SetClickHandler(mPveBtn, OnActivityBtnClick);
        EventTriggerManager.SetClickHandler(mKingDefBtn, OnActivityBtnClick);
        EventTriggerManager.SetClickHandler(BtLog, OnLogClick);
        EventTriggerManager.SetClickHandler(BtForces, OnForcesClick);
        EventTriggerManager.SetClickHandler(BtCollect, OnCollectClick);
        EventTriggerManager.SetClickHandler(BtBack, OnBackClick);
    }

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener<int>("SHOW_ACTIVITY_PANEL", OnShowActivityPanel);
        NetMsgQueue.RemoveHandler(20623, OnOneKeyCollectResponse);
    }

    /// <summary>
    /// 雷达等级已够、还没探索的云块
    /// </summary>
    public void AddCurCanOpenCloud(int cloudID, Vector3 pos)
    {
        // The HashSet ignores a duplicate cloud id, but the tip is set active either way.
        mCanOpenClouds.Add(cloudID);
        CloudTip.SetActive(true);
    }

    /// <summary>
    /// 一键收取所有资源点
    /// </summary>
    public static void OneKeyCollectResource()
    {
        // Static, so callers need no instance. The reply is handled only while the UIMap singleton
        // exists, since that handler is registered in its awake.
        NetProto.msg_c2g_map_res_collect_once msg = new NetProto.msg_c2g_map_res_collect_once();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send(10623, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void OnOneKeyCollectResponse(object sender, System.EventArgs pack)
    {
        NetProto.msg_g2c_map_res_collect_once msg = ((EventArgsNetPackage)pack).package.GetProtoData<NetProto.msg_g2c_map_res_collect_once>();
        // Unlocked before the result check, so a failed collect still frees the screen.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
        if ((int)msg.result == 0)
        {
            // msg.money is broadcast and then handed to SetMoney with the res_collect analytics
            // param.
            Messenger.Broadcast<List<uint>>("ONE_KEY_COLLECT_RESOURCE", msg.money);
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.res_collect, 0);
            // The time stored here is the server time just refreshed from this reply.
            MonoSingleton<MapDataManager>.GetInstance().LastCollectTime = Singleton<ServerTimer>.GetInstance().GetServerTime();
        }
    }

    private void OnShowActivityPanel(int type)
    {
        switch ((ActPointTypt)type)
        {
            case ActPointTypt.PVE:
                PveActivityPanel.OpenPanel();
                break;
            case ActPointTypt.FANG_SHOU_ZHAN:
                KingDefensePanel.OpenPanel();
                break;
            case ActPointTypt.FEN_ZU_SAI:
                PvpGroupPanel.OpenPanel();
                break;
            default:
                // Activity types without a panel are logged and nothing opens.
                GLogger.LogErrInfo("UIMap", "no panel for activity point " + type);
                break;
        }
    }

    private void OnActivityBtnClick(GameObject go, PointerEventData eventData)
    {
        // The PVE button maps to PVE and the king-defence button to FANG_SHOU_ZHAN. Any other
        // button, here mPvpBtn, maps to FEN_ZU_SAI.
        ActPointTypt type = go == mPveBtn ? ActPointTypt.PVE : go == mKingDefBtn ? ActPointTypt.FANG_SHOU_ZHAN : ActPointTypt.FEN_ZU_SAI;
        Messenger.Broadcast<int>("SHOW_ACTIVITY_PANEL", (int)type);
    }

    private void OnLogClick(GameObject go, PointerEventData eventData)
    {
        LogPanel.gameObject.SetActive(true);
    }

    private void OnForcesClick(GameObject go, PointerEventData eventData)
    {
        ClanForcesPanel.OpenPanel();
    }

    private void OnCollectClick(GameObject go, PointerEventData eventData)
    {
        OneKeyCollectResource();
    }

    private void OnBackClick(GameObject go, PointerEventData eventData)
    {
        // Loads the main scene named in GlobalConfig.
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }
}
