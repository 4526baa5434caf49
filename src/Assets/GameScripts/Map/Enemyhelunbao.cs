/*
 * Info box for an activity-dungeon map point. Init stores the map, position and data ids and shows
 * the map name from the mapid table. The attack button opens the Activity_pve squad screen and
 * destroys the box straight away; when the squad screen calls DoAttack, the stored ids go into
 * MapDataManager before the start-fight request is sent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 地图活动副本据点的信息框：攻击
/// </summary>
public class Enemyhelunbao : MonoBehaviour
{
    public Text mName;
    public GameObject mAttactBtn;

    private int mMapID;
    private int mPos;
    private int mDataID;

    void Start()
    {
        EventTriggerManager.SetClickHandler(mAttactBtn, OnAttactBtnClick);
    }

    public void Init(int mapID, int pos, int dataid)
    {
        mMapID = mapID;
        mPos = pos;
        mDataID = dataid;
        mName.text = Singleton<TableDataManager>.GetInstance().mapidTable.GetString(mapID, "name");
    }

    void OnAttactBtnClick(GameObject go, PointerEventData eventData)
    {
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve, DoAttack, null);
        Destroy(gameObject);
    }

    void DoAttack()
    {
        MapDataManager mapData = MonoSingleton<MapDataManager>.GetInstance();
        mapData.SetEnterMapInfo(mMapID, mPos, EnterMapModle.ACTIVITY_ATTACK_PVE);
        // The position is also passed as the activity's only-id, and the data id as its current
        // id.
        mapData.SetPveActiveOnlyId(mPos);
        mapData.SetPveActiveCurId(mDataID);
        mapData.NetDoActivePveStartFight();
    }
}
