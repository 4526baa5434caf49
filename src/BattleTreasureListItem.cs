/*
 * A clickable entry in the battle treasure selection list, following the same message pattern as
 * the hero list but without click throttling. Clicking broadcasts a request to flip this
 * treasure's selection by equipid, and the check mark changes only when a confirmation arrives
 * with the chosen ids. InitTreasure fills in name, icon, quality frame and level, and takes the
 * initial selection from TreasureManager's battle treasure list. InitTreasure must run before any
 * click or confirmation, since both handlers use mTreasureData.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
   
public class BattleTreasureListItem : MonoBehaviour
{
    /// <summary>
    /// 选中对好
    /// </summary>
    public GameObject DuiHaoImg;
    /// <summary>
    /// 宝物Icon
    /// </summary>
    public AtlasImage ImageTreasureIcon;
    /// <summary>
    /// 等级边框
    /// </summary>
    public AtlasImage ImageGrade;
    /// <summary>
    /// 宝物名称
    /// </summary>
    public Text TextTreasureName;
    /// <summary>
    /// 宝物描述
    /// </summary>
    public Text TextTreasureRemarks;
    /// <summary>
    /// 宝物等级
    /// </summary>
    public Text TextTreasureLevel;

    public Image ImageInBattleSignal;
    private TreasureData mTreasureData;


    public bool isselected;
    private UIBattbleTreasureListPanel RootPanel;


    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnTreasureSelectClick);
        // Registered in Start and removed in OnDestroy, so confirmations reach this item for its
        // whole lifetime.
        Messenger.AddListener<System.Collections.Generic.List<int>>("SQUAD_CHOOSE_TREASURE_SURE", OnBattleTreasureChoose);
    }
    void OnBattleTreasureChoose(System.Collections.Generic.List<int> pList)
    {
        // Any equipid missing from the confirmed list clears the mark.
        isselected = pList.Contains(mTreasureData.equipid);
        DuiHaoImg.gameObject.SetActive(isselected);
    }
    void OnTreasureSelectClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Sends the opposite of the current state; the receiver decides and replies with the full
        // chosen list.
        Messenger.Broadcast<int, bool>("SQUAD_CHOOSE_TREASURE", mTreasureData.equipid, !isselected);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<System.Collections.Generic.List<int>>("SQUAD_CHOOSE_TREASURE_SURE", OnBattleTreasureChoose);
    }
    internal void InitTreasure(TreasureData data)
    {
        mTreasureData = data;

        ImageTreasureIcon.spriteName = mTreasureData.icon;
        ImageGrade.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mTreasureData.quality);

        TextTreasureName.text = mTreasureData.name;
        TextTreasureLevel.text = "Lv." + mTreasureData.level.ToString();
        // Both the check mark and the in-battle signal start from membership in the manager's
        // battle treasure list.
        isselected = TreasureManager.GetInstance().GetBattleTreasureList().Contains(mTreasureData.equipid);
        DuiHaoImg.SetActive(isselected);
        ImageInBattleSignal.gameObject.SetActive(TreasureManager.GetInstance().GetBattleTreasureList().Contains(mTreasureData.equipid));
    }
}
