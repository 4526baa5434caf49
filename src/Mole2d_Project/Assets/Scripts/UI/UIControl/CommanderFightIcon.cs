/*
 * A battle-screen button for the current commander that shows its fight icon and level, selects it
 * as an army when clicked, and destroys itself on a "COMMANDERPLACE" broadcast. Start registers
 * the listener and click handler, and OnDestroy removes both.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class CommanderFightIcon : MonoBehaviour {

    public Image ImageCommandIconKuang;
    public AtlasImage ImageCommandIcon;
    public Text TextCommangLevel;

    private FightArmyButtonAnimator mButtonAnimator;

    // Use this for initialization
    void Awake()
    {
        mButtonAnimator = gameObject.GetComponent<FightArmyButtonAnimator>();
    }

    void Start () {
        Messenger.AddListener("COMMANDERPLACE", OnCommanderPlace);

        EventTriggerManager.SetClickHandler(ImageCommandIconKuang.gameObject, OnCommanderClick);

        ImageCommandIcon.spriteName = CommanderHeroManager.GetInstance().GetCurBattleCommander().fightIcon;
        // The level is the last two decimal digits of heroID, so heroID 10315 shows "Lv.15".
        TextCommangLevel.text = string.Format("Lv.{0}", CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID % 100);
	}

	void Update () {
	    
	}

    void OnDestroy()
    {
        Messenger.RemoveListener("COMMANDERPLACE", OnCommanderPlace);

        EventTriggerManager.SetClickHandler(ImageCommandIconKuang.gameObject, null);
    }

    void OnCommanderClick(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        // Clicks do nothing until the map reports an attending commander.
        if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
        {
            return;
        }
        Messenger.Broadcast("NOTIFY_FIGHT_CAPTAIN_SELECT");
        // Selects the last index of the fight army list and passes this object's button animator
        // along.
        MonoSceneSingleton<FightManager>.GetInstance().SelectArmy(MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas().Count - 1,mButtonAnimator);
        transform.GetComponentInChildren<Animator>().SetBool("IsSelected", true);
    }

    void OnCommanderPlace()
    {
        Destroy(gameObject);
    }
}
