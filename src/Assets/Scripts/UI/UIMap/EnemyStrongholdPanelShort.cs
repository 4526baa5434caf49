/*
 * PVE stronghold info box. Init shows the map name and, while a fight cooldown is running, the
 * remaining time instead of the attack label. Scout records DETECT_PVE and sends the detect
 * request. Attack either starts cooldown clearing or opens the PVE squad screen, whose callback
 * records ATTACK_PVE and sends the attack. Every button destroys the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 地图PVE据点的信息框：侦查、攻击
/// </summary>
public class EnemyStrongholdPanelShort : MonoBehaviour
{
    public Text mName;
    public GameObject mScoutBtn;
    public GameObject mAttactBtn;
    public Text AttackText;

    private int mMapID;
    private int mPointID;

    void Start()
    {
        EventTriggerManager.SetClickHandler(mScoutBtn, OnScoutBtnClick);
        EventTriggerManager.SetClickHandler(mAttactBtn, OnAttactBtnClick);
    }

    public void Init(int mapID, int pointID, int dataid, int forceID)
    {
        mMapID = mapID;
        mPointID = pointID;
        mName.text = Singleton<TableDataManager>.GetInstance().mapidTable.GetString(mapID, "name");
        int cd = PlayerData.GetInstance().GetCurFightCDTime();
        // cd is checked above 0 before the ulong cast, so no negative value is converted. It is
        // multiplied by 1000 before formatting, so 90 becomes 90000.
        AttackText.text = cd > 0 ? Util.GetNeedTimeStr((ulong)cd * 1000) : Lang.GetUIString(13008);
    }

    void OnScoutBtnClick(GameObject go, PointerEventData eventData)
    {
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, mPointID, EnterMapModle.DETECT_PVE);
        MonoSingleton<MapDataManager>.GetInstance().NetDoDetectPVE(mPointID);
        Destroy(gameObject);
    }

    void OnAttactBtnClick(GameObject go, PointerEventData eventData)
    {
        // The cooldown is read again at click time, not taken from Init. With time left, the click
        // goes to clearing the cooldown and no squad screen opens.
        if (PlayerData.GetInstance().GetCurFightCDTime() > 0)
        {
            PlayerData.GetInstance().OnClearFightCDClick();
        }
        else
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE, DoAttack, null);
        }
        Destroy(gameObject);
    }

    void DoAttack()
    {
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, mPointID, EnterMapModle.ATTACK_PVE);
        MonoSingleton<MapDataManager>.GetInstance().NetDoAttack();
    }
}
