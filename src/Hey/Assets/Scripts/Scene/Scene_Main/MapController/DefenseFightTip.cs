/*
 * Confirmation tip for a defence. InitTip stores the position, defence ID and optional map ID,
 * shows the gold cost and 0.2 s later broadcasts that the defence stronghold panel opened. The
 * attack button checks gold and, if it is short, offers to pay the shortfall in diamonds. Either
 * path ends in BeginDefense, which records the entry info and opens the squad screen with
 * NetDoAttack as its callback. The spy-on button only destroys the tip.
 */
using UnityEngine;
using Common.Base;

public class DefenseFightTip : MonoBehaviour
{
    public UnityEngine.UI.Text DefenseCost;

    private int mPosition;
    private int mDefenseID;
    // 只有在近距离可视，访问其他玩家城堡的时候mMapID有效
    private int mMapID;

    public UnityEngine.UI.Button BtSpyOn;
    public UnityEngine.UI.Button BtAttack;
    // Use this for initialization
    void Start()
    {
        // BtSpyOn is wired to OnCancel and closes the tip; BtAttack starts the defence flow.
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, OnCancel);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, OnDefense);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
    }
    public void OnCancel(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Destroy(this.gameObject);
    }

    public void InitTip(int position, int defenseID, int mapID = 0)
    {
        mPosition = position;
        mDefenseID = defenseID;
        mMapID = mapID;
        // The cost row is 100000 plus the player level; level 12 reads the "cost" of row 100012.
        DefenseCost.text = string.Format(Common.Base.Lang.GetUIString(13004), TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost"));
        // Invoke finds Delay01 by its name string, so renaming that method stops the broadcast
        // without any compile error.
        Invoke("Delay01", 0.2f);
    }
    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL");
    }

    public void OnDefense(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        int index = 100000 + PlayerManager.GetInstance().GetPlayerLevel();
        int costValue = TableDataManager.GetInstance().characterTable.GetInt(index, "cost");

        int gold = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        if (costValue > gold)
        {
            // Only the shortfall is priced in diamonds: cost 500 with 300 gold asks for the
            // diamonds worth 200 gold.
            int needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(costValue - gold, SourceType.Gold);
            string hint = string.Format(Common.Base.Lang.GetUIString(214105), needDiamond);

            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(hint, OnUseDiamondSupplyCheck, SourceType.Diamond, needDiamond);
            return;
        }
        BeginDefense();
    }
    private void BeginDefense()
    {
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, mPosition, EnterMapModle.DEFENSE, mDefenseID);
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Defense, MonoSingleton<MapDataManager>.GetInstance().NetDoAttack, null);
    }

    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }
        // Cost and shortfall are recomputed from current values at confirmation time, not reused
        // from OnDefense.
        int index = 100000 + PlayerManager.GetInstance().GetPlayerLevel();
        int costValue = TableDataManager.GetInstance().characterTable.GetInt(index, "cost");

        int gold = PlayerManager.GetInstance().GetMoney(SourceType.Gold);

        int needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(costValue - gold, SourceType.Gold);
        // With too few diamonds it offers the diamond purchase box and does not start the defence.
        if (needDiamond > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Common.Base.Lang.GetUIString(214102), Common.Base.Lang.GetUIString(14103));
            return;
        }
        else
        {
            BeginDefense();
        }
    }
}
