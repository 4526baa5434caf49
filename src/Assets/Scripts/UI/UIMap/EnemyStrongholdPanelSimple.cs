/*
 * PvP stronghold box for another player's castle, showing the enemy's name and level. Scout and
 * attack both record 0 as the map id and take the target from boss_id. Attack follows the same
 * cooldown check as the PVE box. Change asks for another opponent and is shown only when canChange
 * is set. Every button destroys the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

/// <summary>
/// 地图PVP据点（其他玩家城堡）的信息框：侦查、攻击、换一个对手
/// </summary>
public class EnemyStrongholdPanelSimple : MonoBehaviour
{
    public Text mName;
    public Text mLevel;
    public GameObject mScoutBtn;
    public GameObject mAttactBtn;
    public GameObject mChangeBtn;

    private msg_PvpPoint mPoint;

    void Start()
    {
        EventTriggerManager.SetClickHandler(mScoutBtn, OnScoutBtnClick);
        EventTriggerManager.SetClickHandler(mAttactBtn, OnAttactBtnClick);
        EventTriggerManager.SetClickHandler(mChangeBtn, OnChangeBtnClick);
    }

    public void Init(msg_PvpPoint point, bool isFightBack, int logId, bool canChange)
    {
        mPoint = point;
        mName.text = point.enemy_info.name;
        mLevel.text = "Lv." + point.enemy_info.level;
        // Init only decides the visibility of the change button; its click handler is wired in
        // Start either way.
        mChangeBtn.SetActive(canChange);
    }

    void OnScoutBtnClick(GameObject go, PointerEventData eventData)
    {
        // boss_id is cast to int for both the enter-map info and the detect request.
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(0, (int)mPoint.boss_id, EnterMapModle.DETECT_PVP);
        MonoSingleton<MapDataManager>.GetInstance().NetDoDetectPVP((int)mPoint.boss_id);
        Destroy(gameObject);
    }

    void OnAttactBtnClick(GameObject go, PointerEventData eventData)
    {
        // A running cooldown sends the click to clearing it instead of opening the PVP squad
        // screen.
        if (PlayerData.GetInstance().GetCurFightCDTime() > 0)
        {
            PlayerData.GetInstance().OnClearFightCDClick();
        }
        else
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVP, DoAttack, null);
        }
        Destroy(gameObject);
    }

    void DoAttack()
    {
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(0, (int)mPoint.boss_id, EnterMapModle.ATTACK_PVP);
        MonoSingleton<MapDataManager>.GetInstance().NetDoAttack();
    }

    void OnChangeBtnClick(GameObject go, PointerEventData eventData)
    {
        // The current boss id is sent so that opponent is the one replaced.
        MonoSingleton<MapDataManager>.GetInstance().NetDoChange((int)mPoint.boss_id);
        Destroy(gameObject);
    }
}
