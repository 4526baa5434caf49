/*
 * Drives one boss marker on the big map. Init stores the BigMapPoint, fills the icon, force
 * portrait and name from the bosspoint and prince tables, places the marker by boss_id, and
 * attaches tutorial guide steps for three fixed boss ids. Start subscribes to MAP_POINT_PUSH and
 * to clicks on the click area, and OnDestroy removes both. A push carrying this boss_id destroys
 * the marker. A click that is not a camera drag opens the shared PVE stronghold panel from
 * Map_PVEPoint.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using System;
using Common.Tools;
using Common.Base;

public class Map_BossPoint : MonoBehaviour
{
    /// <summary>
    /// Set only by Init. The push and click handlers read it, so Init has to run before either can
    /// fire.
    /// </summary>
    private BigMapPoint BossPoint;
    public AtlasImage PointIcon;        /// Icon图片
    public AtlasImage ForceIcon;        /// 龙王势力图片
    public Text       Name;             /// 名称
    public GameObject CanClickArea;     /// 可点击区域
    public GameObject CanAttackEffect;  /// 可以攻击的特效

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<int>("MAP_POINT_PUSH", OnMapPointPush);
        //注册点击响应事件
        EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MAP_POINT_PUSH", OnMapPointPush);
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    /// <SUMMARY>
    /// 地图中增加或者删除攻城段道具触发本函数
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    void OnMapPointPush(int pointID)
    {
        //如果不是自己移动的，直接返回
        if (pointID != BossPoint.BossPointInfo.boss_id)
            return;

        Destroy(this.gameObject);
    }

    /// <SUMMARY>
    /// 初始化
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void Init(BigMapPoint TempBP)
    {
        BossPoint = TempBP;

        //显示龙王信息
        InitInfoPanel();

        //设置地图要塞的位置
        Util.SetMapPointPos(gameObject, (int)TempBP.BossPointInfo.boss_id, 0);


        GuideAgentController GAC = this.GetComponent<GuideAgentController>();

        // Only these three boss ids keep the GuideAgentController, each with its guides at step 2.
        // Every other id has the component removed.
        if (TempBP.BossPointInfo.boss_id == 100002)
        {
            GuideStepInfo GSI1 = new GuideStepInfo();
            GSI1.Group = GuideGroupEnum.SetAllBattle;
            GSI1.Step = 2;

            GuideStepInfo GSI2 = new GuideStepInfo();
            GSI2.Group = GuideGroupEnum.Mission1_1;
            GSI2.Step = 2;
                
            GAC.Ids = new GuideStepInfo[2] { GSI1, GSI2 };
        }
        else if (TempBP.BossPointInfo.boss_id == 100006)
        {
            GuideStepInfo GSI1 = new GuideStepInfo();
            GSI1.Group = GuideGroupEnum.Mission2_6;
            GSI1.Step = 2;
            
            GAC.Ids = new GuideStepInfo[1] { GSI1 };
        }
        else if (TempBP.BossPointInfo.boss_id == 100007)
        {
            GuideStepInfo GSI1 = new GuideStepInfo();
            GSI1.Group = GuideGroupEnum.Mission2_7;
            GSI1.Step = 2;
            
            GAC.Ids = new GuideStepInfo[1] { GSI1 };
        }
        else
        {
            if (GetComponent<GuideAgentController>() != null)
            {
                UnityEngine.Object.Destroy(GetComponent<GuideAgentController>());
            }
        }
    }

    void InitInfoPanel()
    {
        //设置Icon
        PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString((int)BossPoint.BossPointInfo.boss_id, "pointimag");

        //势力头像
        ForceIcon.atlas = AtlasManager.GetInstance().GetAtlas("ForceIcon");
        // The portrait and name are keyed by the point's force id in princeTable, while the marker
        // icon is keyed by boss_id in bosspointTable.
        ForceIcon.spriteName = TableDataManager.GetInstance().princeTable.GetString((int)BossPoint.BossPointInfo.force, "picture");

        Name.text = TableDataManager.GetInstance().princeTable.GetString((int)BossPoint.BossPointInfo.force, "name");
    }

    /// <SUMMARY>
    /// 玩家点击地图上要塞
    /// 显示出要塞简要信息
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void OnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A press flagged by MapCameraController as a drag is ignored, so panning the map opens
        // nothing.
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        // Passes bIsViewed as true, the only value for which ShwoStrongholdPanelForPVE builds a
        // panel. This GameObject is passed so the panel is placed beside this marker.
        Map_PVEPoint.ShwoStrongholdPanelForPVE(true, (int)BossPoint.BossPointInfo.map_id, (int)BossPoint.BossPointInfo.boss_id, (int)BossPoint.BossPointInfo.force, this.gameObject);
    }
}
