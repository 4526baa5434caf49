/*
 * Builds the big map scene and handles its clouds, which hide map areas. For a world map, Start
 * shows the map points, computes the static mExpandFactor and registers handler 20601 for
 * cloud-opening replies. It then builds mMapClouds, keyed by explore table ID, and moves the
 * camera. For a family map, Start spawns one point prefab per entry of the current family map
 * type. A "CLICK_MAP_CLOUD" broadcast opens a single explore panel, placed by GetTipPanelLocalPos,
 * and a successful server reply destroys the cloud and adds the points it reveals. OnDestroy
 * removes every handler and listener that Start adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class BigMap : MonoBehaviour
{
    public float MapWidth;
    public float MapHeight;
    /// <summary>
    /// Parent canvas for tips and the explore panel; its CanvasScaler reference resolution feeds
    /// CalculateExpandFactor.
    /// </summary>
    public Transform UIMapCanvasTransform;
    /// <summary>
    /// Selects the Start branch; point spawning, clouds and the camera move depend on it.
    /// </summary>
    public BigMapType mMapType;
    /// <summary>
    /// At most one explore panel exists at a time; OnCloudClick destroys the previous one before
    /// creating the next.
    /// </summary>
    private GameObject mExplorePanel;
    /// <summary>
    /// Screen-pixel to canvas-unit factor shared by all instances and read by GetTipPanelLocalPos;
    /// as a static float it is 0 until CalculateExpandFactor sets it.
    /// </summary>
    public static float mExpandFactor;

    /// <summary>
    /// Clouds that are not opentype 2 and not yet opened, so OnCloudClick ignores any ID missing
    /// here.
    /// </summary>
    private Dictionary<int, CloudStruct> mMapClouds = new Dictionary<int, CloudStruct>();

    private void Start()
    {
        if (mMapType == BigMapType.WorldMap)
        {
            MonoSingleton<MapDataManager>.GetInstance().ShowBigMapPoint();
            MonoSingleton<MapDataManager>.GetInstance().ShowSelfPoint();
            // Runs before any tip can be positioned, since GetTipPanelLocalPos multiplies by
            // mExpandFactor.
            CalculateExpandFactor();
            NetMsgQueue.AddHandler(20601, OnOpenCloud);
            InitMapCloud();
            MonoSceneSingleton<MapCameraController>.GetInstance().MoveToLastFightSuccessPoint();
        }
        else if (mMapType == BigMapType.FamilMap)
        {
            // All three family branches read their "iocation" position arrays from this table;
            // only the row lookup differs.
            TableInfo points = Singleton<TableDataManager>.GetInstance().family_pvepointTable;
            if (MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyMapType() == FamilyMapType.Family_Pve_Fight)
                foreach (FamilyPveCheckPoint p in Singleton<FamilyPveManager>.GetInstance().GetAllCheckpoint().Values)
                {
                    // The checkpoint ID maps through GetCheckpointAndStrongholdData to the point
                    // table row.
                    int[] pos = points.GetIntArray(Singleton<FamilyPveManager>.GetInstance().GetCheckpointAndStrongholdData()[p.ID], "iocation");
                    Map_FamilyPvePoint obj = Instantiate(Util.LoadResource<Map_FamilyPvePoint>("Prefab/Control/Map_FamilyPvePoint"));
                    obj.Init(p, pos);
                    Util.SetMapPointPos(obj.gameObject, -1, Util.MakeMapPointPos(pos));
                }
            else if (MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyMapType() == FamilyMapType.Family_Domain)
                foreach (FamilyDomainBuilding b in MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyDomainBuildingInfo().Values)
                {
                    // Building ID gives the "pointed" row in family_buildingTable, and that row
                    // gives the position.
                    int[] pos = points.GetIntArray(Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)b.BuildingID, "pointed"), "iocation");
                    Map_FamilyDomainPoint obj = Instantiate(Util.LoadResource<Map_FamilyDomainPoint>("Prefab/Control/Map_FamilyDomainPoint"));
                    obj.Init(b, pos);
                    Util.SetMapPointPos(obj.gameObject, -1, Util.MakeMapPointPos(pos));
                }
            else if (MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyMapType() == FamilyMapType.Family_PVP_Fight)
                foreach (int id in Singleton<TableDataManager>.GetInstance().family_buildingTable.GetIDList())
                {
                    // Iterates every row ID in family_buildingTable, not the player's own
                    // buildings, and Init receives only the ID.
                    int[] pos = points.GetIntArray(Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(id, "pointed"), "iocation");
                    Map_FamilyPVPPoint obj = Instantiate(Util.LoadResource<Map_FamilyPVPPoint>("Prefab/Control/Map_FamilyPVPPoint"));
                    obj.Init(id);
                    Util.SetMapPointPos(obj.gameObject, -1, Util.MakeMapPointPos(pos));
                }
        }

        // Registered for both map types, so clicks are handled on family maps too.
        Messenger.AddListener<int>("CLICK_MAP_CLOUD", OnCloudClick);
        Messenger.AddListener<Vector3>("CLICK_MY_LOCATION", OnClickMyLocation);
        Messenger.AddListener<Vector3, SourceType>("CLICK_RESOURCE_POINT_WHEN_LOCK_STATE", OnClickBossPoint);

    }

    private void Update()
    {

    }

    private void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20601, OnOpenCloud);
        Messenger.RemoveListener<int>("CLICK_MAP_CLOUD", OnCloudClick);
        Messenger.RemoveListener<Vector3>("CLICK_MY_LOCATION", OnClickMyLocation);
        Messenger.RemoveListener<Vector3, SourceType>("CLICK_RESOURCE_POINT_WHEN_LOCK_STATE", OnClickBossPoint);

    }

    /// <summary>
    /// Does nothing unless isopen is true; a positive levelID picks the in-progress prefab,
    /// otherwise the not-in-progress one. The tip is first sibling and starts at zero scale.
    /// </summary>
    private void ShowKingDefenseTip(int levelID, int difficultID)
    {
        if (!MonoSingleton<MapDataManager>.GetInstance().isopen)
            return;

        GameObject tempGo = null;

        if (levelID > 0)
        {
            tempGo = (GameObject)(Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DefenseInProgress")));
        }
        else
        {
            tempGo = (GameObject)(Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DefenseNotInProgress")));
        }

        tempGo.transform.SetParent(UIMapCanvasTransform);
        tempGo.transform.SetAsFirstSibling();
        tempGo.transform.localScale = Vector3.zero;
        tempGo.GetComponent<KingDefenseTip>().Init(levelID, difficultID);
    }

    /// <summary>
    /// Text is UI string 13019 formatted with the resource table "name" for type; scale stays zero
    /// until ShowTipDelay places it on the next frame.
    /// </summary>
    private void OnClickBossPoint(Vector3 bossPointPos, SourceType type)
    {
        GameObject tipBoss = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BossPointTipWhenLock"));
        tipBoss.transform.localScale = Vector3.zero;
        tipBoss.GetComponent<BossPointTipWhenLock>().Init(string.Format(Common.Base.Lang.GetUIString(13019), TableDataManager.GetInstance().resource.GetString((int)type, "name")));
        StartCoroutine(ShowTipDelay(tipBoss, bossPointPos));
    }
    private void OnClickMyLocation(Vector3 selfPointIconPos)
    {
        // Shows the no-defence tip only when isopen is false, the opposite condition to
        // ShowKingDefenseTip.
        if (MonoSingleton<MapDataManager>.GetInstance().isopen)
            return;
            
        ShowNoDefenseTip(selfPointIconPos);
    }
    private void ShowNoDefenseTip(Vector3 selfPointIconPos)
    {
        GameObject tipSelf = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/Control/MyLocation"));
        tipSelf.transform.localScale = Vector3.zero;
        StartCoroutine(ShowTipDelay(tipSelf, selfPointIconPos));
    }
    /// <summary>
    /// Parenting, scaling and positioning wait one frame, and the tip's rect height is read only
    /// after that wait.
    /// </summary>
    private IEnumerator ShowTipDelay(GameObject tip,Vector3 pos)
    {
        yield return null;
        tip.transform.SetParent(UIMapCanvasTransform);
        tip.transform.localScale = Vector3.one;
        tip.transform.localPosition = GetTipPanelLocalPos(Camera.main.WorldToViewportPoint(pos), tip.GetComponent<RectTransform>().rect.height);
        yield return null;
    }

    /// <summary>
    /// Each guard returns silently: a drag during this click, a cloud not in mMapClouds, or a radar
    /// level below the cloud's "reqradar".
    /// </summary>
    public void OnCloudClick(int cloudID)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        if (!mMapClouds.ContainsKey(cloudID))
            return;

        int reqRadar = TableDataManager.GetInstance().exploreTable.GetInt(cloudID, "reqradar");

        if (PlayerData.GetInstance().GetRadarLevel() < reqRadar)
        {
            return;
        }

        if (mExplorePanel != null)
        {
            // DestroyImmediate removes the old panel at once, before the field is overwritten.
            DestroyImmediate(mExplorePanel);
        }

        mExplorePanel = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ExplorePanel"));
        mExplorePanel.transform.SetParent(UIMapCanvasTransform);
        mExplorePanel.transform.localScale = Vector3.one;
        // The panel is anchored at the world position of the cloud's "Button" child.
        mExplorePanel.transform.localPosition = GetTipPanelLocalPos(Camera.main.WorldToViewportPoint(mMapClouds[cloudID].CloudGO.transform.Find("Button").position), mExplorePanel.GetComponent<RectTransform>().rect.height);
        Explore ep = mExplorePanel.GetComponent<Explore>();
        if (ep != null)
        {
            ep.Init(cloudID);
        }
        Messenger.Broadcast<int>("NOTIFY_CLICK_CLOUD", cloudID);
        // BigMapCloud listens for this and fades the matching cloud to 0.3 alpha.
        Messenger.Broadcast<bool,int>("SHOW_BIG_MAP_EXPLORE_PANEL",true,cloudID);



    }

    /// <summary>
    /// Converts a viewport point to canvas-local coordinates around the screen centre and lifts it
    /// by half the panel height. Example: width 1920, height 1080, factor 1, viewPos (0.75, 0.5),
    /// height 200 gives x = (1440 − 960) = 480 and y = 0 + 100 = 100. Screen.width / 2 is integer
    /// division, so an odd width such as 1081 uses 540.
    /// </summary>
    public static Vector3 GetTipPanelLocalPos(Vector3 viewPos,float panelHeight)
    {
        return new Vector3((Screen.width * viewPos.x - Screen.width / 2) * mExpandFactor, (Screen.height * viewPos.y - Screen.height / 2) * mExpandFactor + panelHeight / 2);
    }

    /// <summary>
    /// Matches each explore table ID to a child GameObject named with that ID. Opentype 2 clouds
    /// are destroyed once unlocked and are never recorded. All other clouds get their labels set by
    /// radar band and go into mMapClouds. Clouds already reported opened are then removed.
    /// </summary>
    private void InitMapCloud()
    {
        List<int> cloudIndex = TableDataManager.GetInstance().exploreTable.GetIDList();

        for (int i = 0; i < cloudIndex.Count; ++i)
        {
            // IDs without a matching child are skipped and never enter mMapClouds.
            Transform cloudTransform = gameObject.transform.FindChild(cloudIndex[i].ToString());

            if (cloudTransform == null)
            {
                continue;
            }
            Transform SubMapTransform = null;
            // Opentype 2 compares the base building level, not the radar level, against the
            // "reqradar" column.
            if (TableDataManager.GetInstance().exploreTable.GetInt(cloudIndex[i], "opentype") == 2)
            {
                if (PlayerData.GetInstance().GetBaseBuildingLevel() >= TableDataManager.GetInstance().exploreTable.GetInt(cloudIndex[i], "reqradar"))
                {
                    GameObject.Destroy(cloudTransform.gameObject);
                }
        
            }
            else {
                int needRadarLevel = TableDataManager.GetInstance().exploreTable.GetInt(cloudIndex[i], "reqradar");
                // Unlocked band: shows the gold cost in red when gold is short, otherwise in
                // orange (255, 174, 0).
                if (needRadarLevel <= PlayerData.GetInstance().GetRadarLevel())
                {
                    SubMapTransform = cloudTransform.FindChild("Text");
                    if (SubMapTransform != null)
                    {
                        int goldCost = TableDataManager.GetInstance().exploreTable.GetInt(cloudIndex[i], "costresourceamount");

                        //设置颜色
                        if (PlayerManager.GetInstance().GetMoney(SourceType.Gold) < goldCost)
                        {
                            SubMapTransform.gameObject.GetComponent<Text>().color = Color.red;
                        }
                        else
                        {
                            SubMapTransform.gameObject.GetComponent<Text>().color = new Color(255 / 255f, 174 / 255f, 0 / 255f);
                        }

                        SubMapTransform.gameObject.GetComponent<Text>().text = goldCost.ToString();
                    }

                    SubMapTransform = cloudTransform.FindChild("ResourceIcon");
                    if (SubMapTransform != null)
                    {
                        SubMapTransform.gameObject.SetActive(true);
                    }

                    //防止城堡等级变化，又执行了此代码，导致云块加入两次
                    if (!MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds().Contains((uint)cloudIndex[i]))
                    {
                        MonoSceneSingleton<UIMap>.GetInstance().AddCurCanOpenCloud(cloudIndex[i], cloudTransform.position);
                    }
                }
                else if (needRadarLevel == PlayerData.GetInstance().GetRadarLevel() + 1)
                {
                    SubMapTransform = cloudTransform.FindChild("Text");
                    if (SubMapTransform != null)
                    {
                        SubMapTransform.gameObject.GetComponent<Text>().text = string.Format(Common.Base.Lang.GetUIString(13009), needRadarLevel);
                    }

                    SubMapTransform = cloudTransform.FindChild("ResourceIcon");
                    if (SubMapTransform != null)
                    {
                        SubMapTransform.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // More than one level above: text and icon are both hidden.
                    SubMapTransform = cloudTransform.FindChild("Text");
                    if (SubMapTransform != null)
                    {
                        SubMapTransform.gameObject.SetActive(false);
                    }

                    SubMapTransform = cloudTransform.FindChild("ResourceIcon");
                    if (SubMapTransform != null)
                    {
                        SubMapTransform.gameObject.SetActive(false);
                    }
                }

                // Recorded in every band, so OnCloudClick's own radar check is what blocks locked
                // clouds.
                CloudStruct s = new CloudStruct();
                s.NeedRadarLevel = needRadarLevel;
                s.CloudGO = cloudTransform.gameObject;
                mMapClouds.Add(cloudIndex[i], s);
            }
        }

        // 清理一次已被解锁是云块，保险起见
        for (int i = 0; i < MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds().Count; ++i)
        {
            // ContainsKey skips opened IDs that were never recorded, such as opentype 2 clouds or
            // those without a child.
            if (mMapClouds.ContainsKey((int)MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds()[i]))
            {
                GameObject.Destroy(mMapClouds[(int)MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds()[i]].CloudGO);
                mMapClouds.Remove((int)MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds()[i]);
            }
               
        }
    }
    /// <summary>
    /// Unknown IDs are ignored, so a repeated open reply does no harm here.
    /// </summary>
    private void DestroyCloud(int cloudID)
    {
        if (!mMapClouds.ContainsKey(cloudID))
            return;

        GameObject.Destroy(mMapClouds[cloudID].CloudGO);
        mMapClouds.Remove(cloudID);
    }

    /// <summary>
    /// On result 0, removes the cloud, records it as opened and registers and shows every point in
    /// the five arrays. It then plays a sound, updates money and broadcasts the cloud's
    /// "resourcepoint" count. Screen unlock and the server time update run whatever the result.
    /// </summary>
    private void OnOpenCloud(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_open_cloud msg = new NetProto.msg_g2c_map_open_cloud();
        // Replaces the instance created on the line above with the decoded payload.
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_open_cloud>();
        if (msg.result == 0)
        {
            DestroyCloud(msg.cloud_id);

            MonoSingleton<MapDataManager>.GetInstance().AddOpenedClouds((uint)msg.cloud_id);

            Dictionary<int, BoxPointStruct> boxPointDict = new Dictionary<int, BoxPointStruct>();

            // Each array entry becomes a BigMapPoint with one info field set and a type, keyed by
            // its boss_id. The four loops below follow the same pattern.
            for (int i = 0; i < msg.PvpPointArr.Count; ++i)
            {
                BigMapPoint point = new BigMapPoint();
                point.PVPPointInfo = msg.PvpPointArr[i];
                point.PointType = BigMapPointType.PVP;
                MonoSingleton<MapDataManager>.GetInstance().AddMapPoint((int)msg.PvpPointArr[i].boss_id, point);
                MonoSingleton<MapDataManager>.GetInstance().ShowPvpPoint(point);
            }
            for (int i = 0; i < msg.ResPointArr.Count; ++i)
            {
                BigMapPoint point = new BigMapPoint();
                point.ResPointInfo = msg.ResPointArr[i];
                point.PointType = BigMapPointType.RESOURCE;
                MonoSingleton<MapDataManager>.GetInstance().AddMapPoint((int)msg.ResPointArr[i].boss_id, point);
                MonoSingleton<MapDataManager>.GetInstance().ShowResPoint(point);
            }
            for (int i = 0; i < msg.BossPointArr.Count; ++i)
            {
                BigMapPoint point = new BigMapPoint();
                point.BossPointInfo = msg.BossPointArr[i];
                point.PointType = BigMapPointType.BOSS;
                MonoSingleton<MapDataManager>.GetInstance().AddMapPoint((int)msg.BossPointArr[i].boss_id, point);
                MonoSingleton<MapDataManager>.GetInstance().ShowBossPoint(point);
            }
            for (int i = 0; i < msg.MyPointArr.Count; ++i)
            {
                BigMapPoint point = new BigMapPoint();
                point.MyPoint = msg.MyPointArr[i];
                point.PointType = BigMapPointType.MY_POINT;
                MonoSingleton<MapDataManager>.GetInstance().AddMapPoint((int)msg.MyPointArr[i].boss_id, point);
                MonoSingleton<MapDataManager>.GetInstance().ShowMyPoint(point);
            }
            for (int i = 0; i < msg.ActPointArr.Count; ++i)
            {
                BigMapPoint point = new BigMapPoint();
                point.ActPoint = msg.ActPointArr[i];
                point.PointType = BigMapPointType.ACT;
                MonoSingleton<MapDataManager>.GetInstance().AddMapPoint((int)msg.ActPointArr[i].boss_id, point);
                MonoSingleton<MapDataManager>.GetInstance().ShowActPoint(point);
            }

            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_map_spy");

            // Money is taken from the server's value in the reply.
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.open_big_map, 0);

            //获取云可探索的资源点
            int maxPoint = TableDataManager.GetInstance().exploreTable.GetInt(msg.cloud_id, "resourcepoint");
            Messenger.Broadcast<int, int>("NOTIFY_OPEN_CLOUD", msg.cloud_id, maxPoint);
        }
        // Runs on failure as well, so the screen lock is released either way.
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }
    /// <summary>
    /// Chooses the larger of reference/screen on each axis. Example: reference 1280×720 on a
    /// 2400×1080 screen gives 0.533 and 0.667, so the factor is 0.667. A null canvas leaves the
    /// previous value in place.
    /// </summary>
    private void CalculateExpandFactor()
    {
        if (UIMapCanvasTransform == null)
            return;

        float refWidth;
        float refHeight;

        Vector2 referenceResolution = UIMapCanvasTransform.GetComponent<CanvasScaler>().referenceResolution;
        refWidth = referenceResolution.x;
        refHeight = UIMapCanvasTransform.GetComponent<CanvasScaler>().referenceResolution.y;

        float widthRatio = refWidth / Screen.width;
        float heightRatio = refHeight / Screen.height;

        mExpandFactor = widthRatio > heightRatio ? widthRatio : heightRatio;
    }

    /// <summary>
    /// Only these two values have a Start branch.
    /// </summary>
    public enum BigMapType
    {
        WorldMap,
        FamilMap
    };
}
