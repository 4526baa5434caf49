/*
 * A clickable entry in the battle hero list. InitHero fills in the icon, soldier count, level,
 * grade frame, troop type and stars from one ArmyHeroData, and sets the check mark from whether
 * that hero is already in battle. A click does not change the check mark itself: it broadcasts a
 * request to flip this hero's selection by id. The mark only changes when a confirmation message
 * arrives carrying the list of chosen ids. InitHero must run before any click or confirmation,
 * because both handlers read mHeroData.id.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
   
public class BattleHeroListItem : MonoBehaviour
{
    /// <summary>
    /// Icon
    /// </summary>
    public AtlasImage ImageHeroIcon;
    /// <summary>
    /// 士兵数量
    /// </summary>
    public Text TextSoldierCountPerAll;
    /// <summary>
    /// 兵种类型
    /// </summary>
    public AtlasImage ImageHeroType;
    /// <summary>
    /// 武将等级
    /// </summary>
    public Text TextheroLevel;
    /// <summary>
    /// 边框
    /// </summary>
    public AtlasImage ImageHeroKuang;
    /// <summary>
    /// 选中对号
    /// </summary>
    public Image DuiHaoImg;
    /// <summary>
    /// 当前数据
    /// </summary>
    private ArmyHeroData mHeroData;

    public Image ImageInBattleSignal;

    public StarsItem MStarsItem;
    void Start()
    {
        // The listener added here is removed in OnDestroy, so it lives exactly as long as this
        // item.
        Messenger.AddListener<System.Collections.Generic.List<int>>("SQUAD_CHOOSE_HERO_SURE", OnBattleHeroChoose);
        EventTriggerManager.SetClickHandler(gameObject, OnHeroSelectClick);
    }
    public bool isselected;
    //防止用户快速点击
    float lastClickTime;
    void OnHeroSelectClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Accepts at most one click per second, measured in real time so a paused time scale does
        // not block it; e.g. accepted at 10.0 s, a click at 10.8 s is ignored and one at 11.2 s
        // goes through.
        if (lastClickTime + 1 < Time.realtimeSinceStartup)
        {
            lastClickTime = Time.realtimeSinceStartup;
            Messenger.Broadcast<int, bool>("SQUAD_CHOOSE_HERO", mHeroData.id, !isselected);
        }
    }
    void OnBattleHeroChoose(System.Collections.Generic.List<int> pList)
    {
        // Selection comes entirely from the broadcast list, so an id missing from it clears the
        // mark even if it was set before.
        isselected = pList.Contains(mHeroData.id);
        DuiHaoImg.gameObject.SetActive(isselected);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<System.Collections.Generic.List<int>>("SQUAD_CHOOSE_HERO_SURE", OnBattleHeroChoose);
    }

    public void InitHero(ArmyHeroData data)
    {
        mHeroData = data;
        ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        ImageHeroIcon.spriteName = mHeroData.headIcon_square;
        TextSoldierCountPerAll.text = mHeroData.GetCurSoldierCount()+"/"+mHeroData.GetTotalSoldierNumber();

        // A hero with a total of zero soldiers shows N/A instead of a count such as 0/0.
        if(mHeroData.GetTotalSoldierNumber()==0)
        {
            TextSoldierCountPerAll.text = "N/A";
        }

        TextheroLevel.text = "Lv."+ mHeroData.level;
        ImageHeroKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
        ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
        // The check mark and the in-battle signal both start from ifInBattle; afterwards only the
        // check mark follows selection messages.
        isselected = mHeroData.ifInBattle;
        DuiHaoImg.gameObject.SetActive(isselected);
        ImageInBattleSignal.gameObject.SetActive(mHeroData.ifInBattle);
		MStarsItem.MStar=mHeroData.grade;

    }
}
