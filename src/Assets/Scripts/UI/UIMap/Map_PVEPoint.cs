/*
 * Provides a static helper that opens the short enemy stronghold panel for a map point
 * (Map_BossPoint.OnClick calls it), plus a per-instance label view. ShwoStrongholdPanelForPVE
 * creates the panel only when bIsViewed is true and initialises its EnemyStrongholdPanelShort with
 * map, point and force ids. It then measures the RectTransforms of the panel and the point, and
 * passes them with the point's viewport position to Util.SetStrongholdPos. Each instance registers
 * its click area in Start and clears it in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using Common.Tools;
using Common.Base;

public class Map_PVEPoint : MonoBehaviour
{
    /// <summary>
    /// Starts at -1. InitInfoPanel uses it as the row key into mapidTable.
    /// </summary>
    private int MapID = -1;
    public Text LevelText;
    public Text PointNameText;
    public GameObject CanClickArea;
    private MapPointType PointType;
    private msg_PvpPoint FightPoint;
    private msg_ResPoint ResPoint;
    private int Position;
    private bool bIsViewed;

    void Start()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, OnClickEvent);
    }

    void Update()
    {
    }

    /// <SUMMARY>
    /// 初始化函数
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    void InitInfoPanel()
    {
        // Each label is optional. An unassigned Text is skipped rather than written.
        if (LevelText != null)
        {
            LevelText.text = TableDataManager.GetInstance().mapidTable.GetInt(MapID, "maplvl").ToString();
        }

        if (PointNameText != null)
        {
            PointNameText.text = TableDataManager.GetInstance().mapidTable.GetString(MapID, "name");
        }
    }


    public static void ShwoStrongholdPanelForPVE(bool bIsViewed, int TempMapID, int pointID, int forceID, GameObject PointGO)
    {

        GameObject StonghodlPanel = null;
        // With bIsViewed false, no panel is created and the method ends without effect.
        if (bIsViewed)
        {
            //查看

            int[] Items = TableDataManager.GetInstance().mapidTable.GetIntArray(TempMapID, "gainitems");

            StonghodlPanel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EnemyStrongholdPanelShort")) as GameObject;

            // Stops when instantiation yields nothing, before any component lookup or positioning.
            if (StonghodlPanel == null)
            {
                return;
            }

            EnemyStrongholdPanelShort mStonghold = StonghodlPanel.GetComponent<EnemyStrongholdPanelShort>();
            if (mStonghold != null)
            {
                mStonghold.Init(TempMapID, pointID, 0, forceID);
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
            Rect StonghodlPanel_Rect1 = StonghodlPanel.GetComponent<RectTransform>().rect;
            StonghodlPanel_Height = StonghodlPanel_Rect1.height;
            Rect PointGameObject_Rect = PointGO.GetComponent<RectTransform>().rect;
            PointGameObject_Width = PointGameObject_Rect.width;
            PointGameObject_Height = PointGO.GetComponent<RectTransform>().rect.height;

            // Passes the panel size, the marker size, the marker's viewport position under
            // Camera.main, the UIMap transform and the map expand factor.
            Util.SetStrongholdPos(StonghodlPanel,
                                  Camera.main.WorldToViewportPoint(PointGO.transform.position),
                                  StonghodlPanel_Width,
                                  StonghodlPanel_Height,
                                  PointGameObject_Width,
                                  PointGameObject_Height,
                                  MonoSceneSingleton<UIMap>.GetInstance().transform,
                                  BigMap.mExpandFactor);
        }
    }


    /// <SUMMARY>
    /// 当要塞被销毁的时候触发
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    /// <SUMMARY>
    /// 玩家点击地图上要塞
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void OnClickEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }
    }
}
