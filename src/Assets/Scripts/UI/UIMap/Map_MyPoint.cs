/*
 * Shows the player's own point on the big map. Init stores the point and sets its icon from
 * bosspointTable by boss_id. A matching MAP_POINT_PUSH destroys the marker. A matching
 * MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT turns on both success effects for two seconds.
 */
using UnityEngine;
using NetProto;
using UnityEngine.UI;
using Common.Tools;

public class Map_MyPoint : MonoBehaviour
{
    public AtlasImage Icon;   /// Icon

    private BigMapPoint mMyPoint;
    public GameObject FightSuccessEffect1;
    public GameObject FightSuccessEffect2;
 
    void Start()
    {
        Messenger.AddListener<int>("MAP_POINT_PUSH", OnMapPointPush);
        Messenger.AddListener<int>("MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT", OnCameraMoveToLastFightSuccessPointEnd);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MAP_POINT_PUSH", OnMapPointPush);
        Messenger.RemoveListener<int>("MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT", OnCameraMoveToLastFightSuccessPointEnd);
    }
    // Update is called once per frame
    private void Update()
    {
    }

    private void OnCameraMoveToLastFightSuccessPointEnd(int point)
    {
        // The event names one point id. Every marker whose boss_id differs ignores it.
        if (point != mMyPoint.MyPoint.boss_id)
            return;

        FightSuccessEffect1.SetActive(true);
        FightSuccessEffect2.SetActive(true);
        // Invoke finds the method by name, so renaming PostShowFightSuccessEffect would leave the
        // effects switched on.
        Invoke("PostShowFightSuccessEffect", 2f);
    }

    void PostShowFightSuccessEffect()
    {
        FightSuccessEffect1.SetActive(false);
        FightSuccessEffect2.SetActive(false);
    }
    /// <SUMMARY>
    /// 地图中增加或者删除攻城段道具触发本函数
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    void OnMapPointPush(int pointID)
    {
        //如果不是自己移动的，直接返回
        if (pointID != mMyPoint.MyPoint.boss_id)
            return;

        Destroy(this.gameObject);
    }

    /// <SUMMARY>
    /// 初始化函数
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void Init(BigMapPoint point)
    {
        mMyPoint = point;

        Icon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString((int)point.MyPoint.boss_id, "pointimag");
    }
}
