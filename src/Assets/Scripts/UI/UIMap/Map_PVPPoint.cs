/*
 * Shows an enemy player's point on the big map. Init stores the BigMapPoint, fills the point icon,
 * portrait, name, flag and level through InitInfoPanel, then positions the marker by boss_id.
 * ResetPointInfo repeats the fill from the same stored point. A click that is not a drag opens the
 * simple enemy stronghold panel beside this marker. The panel is initialised with the point data
 * and a flag saying whether PVPPointCanChangeTime has elapsed since the point's last refresh.
 */
using UnityEngine;
using NetProto;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

public class Map_PVPPoint : MonoBehaviour
{
    public AtlasImage PointIcon;        /// Icon图片
    public AtlasImage HeadIcon;         /// 玩家头像图片
    public Text       PlayerName;       /// 玩家姓名
    public Text       PlayerLevel;      /// 玩家等级
    public GameObject CanClickArea;     /// 可点击区域
    /// <summary>
    /// Set by Init and read by every later method.
    /// </summary>
    private BigMapPoint FightPoint;
    public AtlasImage imgFlag;        /// 国旗

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<int>("MAP_POINT_PUSH", OnMapPointPush);

        //注册点击响应事件
        EventTriggerManager.SetClickHandler(CanClickArea, OnClickEvent);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MAP_POINT_PUSH", OnMapPointPush);

        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Re-reads the enemy fields from the point stored by Init. Changes made on that object show up
    /// without repositioning the marker.
    /// </summary>
    public void ResetPointInfo()
    {
        InitInfoPanel();
    }

    /// <SUMMARY>
    /// 初始化
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void Init(BigMapPoint TempFP)
    {
        FightPoint = TempFP;

        InitInfoPanel();

        //设置地图要塞的位置
        Util.SetMapPointPos(this.gameObject, (int)TempFP.PVPPointInfo.boss_id, 0);
    }

    /// <SUMMARY>
    /// 初始化
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    void InitInfoPanel()
    {
        PointIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
        // This call takes no point id, so the sprite does not depend on which enemy this marker
        // shows.
        PointIcon.spriteName = MapDataManager.GetInstance().GetPVPPointIcon();


        //玩家头像
        HeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.BigmapHero);
        // The portrait is the bigmaphero column of userHeadTable, keyed by the enemy's photo id.
        HeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int)FightPoint.PVPPointInfo.enemy_info.photo, "bigmaphero");

        // The flag is set only inside this check, so a prefab without a name label also leaves its
        // flag unset.
        if (PlayerName != null)
        {
            //玩家姓名
            PlayerName.text = FightPoint.PVPPointInfo.enemy_info.name.ToString();
            imgFlag.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.NationalFlag);
            imgFlag.spriteName = Util.GetPlayerContryIcon(FightPoint.PVPPointInfo.enemy_info.guid);
        }

        if (PlayerLevel != null)
        {
            //玩家等级
            PlayerLevel.text = string.Format("Lv.{0}", FightPoint.PVPPointInfo.enemy_info.level);
        }
    }





    /// <SUMMARY>
    /// 显示要塞详细信息面板
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void ShowStrongholdPanelForPVP(bool bIsViewed, GameObject pointGameObject)
    {
        GameObject StonghodlPanel = null;

        // Both server time and the config interval are divided by 1000 before comparing with
        // last_refresh_time. For example, with PVPPointCanChangeTime 600000, the flag turns true
        // once 600 units have passed since the refresh.
        bool bTemp = (ServerTimer.GetInstance().GetServerTime()/1000 - FightPoint.PVPPointInfo.last_refresh_time) >= (ulong)GlobalConfig.GetInstance().PVPPointCanChangeTime/1000;
        // Both branches build the same EnemyStrongholdPanelSimple. The elapsed-time result reaches
        // the panel only through the bTemp argument to Init.
        if (bTemp)
        {
            StonghodlPanel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EnemyStrongholdPanelSimple")) as GameObject;

            if (StonghodlPanel == null)
            {
                // A failed instantiation ends the method before any positioning.
                return;
            }

            EnemyStrongholdPanelSimple mStonghold = StonghodlPanel.GetComponent<EnemyStrongholdPanelSimple>();
            if (mStonghold != null)
            {
                mStonghold.Init(FightPoint.PVPPointInfo, false, 0, bTemp);
            }
        }
        else
        {
            StonghodlPanel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EnemyStrongholdPanelSimple")) as GameObject;

            if (StonghodlPanel == null)
            {
                return;
            }

            EnemyStrongholdPanelSimple mStonghold = StonghodlPanel.GetComponent<EnemyStrongholdPanelSimple>();
            if (mStonghold != null)
            {
                mStonghold.Init(FightPoint.PVPPointInfo, false, 0, bTemp);
            }
        }

        if (StonghodlPanel != null)
        {
          
            float StonghodlPanel_Width;
            float StonghodlPanel_Height;
            float PointGameObject_Width;
            float PointGameObject_Height;
          

            Rect StonghodlPanel_Rect = StonghodlPanel.GetComponent<RectTransform>().rect;
            StonghodlPanel_Width = StonghodlPanel_Rect.width;
            Rect StonghodlPanel_Rect2 = StonghodlPanel.GetComponent<RectTransform>().rect;
            StonghodlPanel_Height = StonghodlPanel_Rect2.height;
            Rect PointGameObject_Rect = pointGameObject.GetComponent<RectTransform>().rect;
            PointGameObject_Width = PointGameObject_Rect.width;
            PointGameObject_Height = pointGameObject.GetComponent<RectTransform>().rect.height;

            // Places the panel from its own size, the marker's size, the marker's viewport
            // position under Camera.main, the UIMap transform and BigMap.mExpandFactor.
            Util.SetStrongholdPos(StonghodlPanel,
                                  Camera.main.WorldToViewportPoint(pointGameObject.transform.position),
                                  StonghodlPanel_Width,
                                  StonghodlPanel_Height,
                                  PointGameObject_Width,
                                  PointGameObject_Height,
                                  MonoSceneSingleton<UIMap>.GetInstance().transform,
                                  BigMap.mExpandFactor);
        }
    }

    /// <SUMMARY>
    /// 地图中增加或删除要塞道具触发该函数
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    private void OnMapPointPush(int pointID)
    {
        //不是自己删除的要塞
        if (pointID != FightPoint.PVPPointInfo.boss_id)
            return;

        Destroy(this.gameObject);
    }


    /// <SUMMARY>
    /// 玩家点击地图上要塞
    /// 显示出要塞简要信息
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void OnClickEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Clicks flagged by MapCameraController as part of a drag are ignored.
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        // Passes this marker so the panel is positioned next to it.
        ShowStrongholdPanelForPVP(true, this.gameObject);
    }
}
