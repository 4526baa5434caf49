/*
 * Shows one hero card. Init fills the icon, frame, type mark, name, level, talent icon and one
 * star per grade from the hero's table data. A click opens the hero panel and broadcasts a hero
 * built from a derived ID. Calling Init again destroys the previous stars first.
 */
using Common.Base;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;

/// <summary>
/// 制作英雄卡片
/// </summary>
public class PromotionView15HeroCard : MonoBehaviour
{
    public AtlasImage imgKuang;  //背景
    public AtlasImage imgIcon;  //头像
    public AtlasImage imgMark;  //职业标记
    public Text txtName;  //英雄姓名
    public Text txtLevel;  //英雄等级
    public Transform starGridTf;  //星级容器
    public GameObject goStar;  //星星prefab
    public AtlasImage imgSkillIcon;
    public AtlasImage imgSkillKuang;

    private List<GameObject> mCacheList;  //缓存星星实例
    private int mDataID;

    public void Init(uint dataID)
    {
        mDataID = (int)dataID;
        ArmyHeroData heroData = new ArmyHeroData();
        heroData.InitById(0, (int)dataID);
        imgIcon.spriteName = heroData.headIcon_rect;
        imgKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)heroData.grade);
        imgMark.spriteName = UIHellper.GetSpriteNameDependOnHeroType(heroData.type);
        txtName.text = heroData.name;
        txtLevel.text = "Lv." + heroData.level;
        imgSkillIcon.spriteName = TableDataManager.GetInstance().talentTable.GetString(heroData.talentID, "icon");
        imgSkillKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.NONE);
        OnDispose();
        // The template is switched on only while cloning so the copies come out active, then
        // hidden again; clones share its parent.
        goStar.SetActive(true);
        mCacheList = new List<GameObject>();
        for (int i = 0; i < heroData.grade; i++)
        {
            GameObject go = Instantiate(goStar);
            go.transform.SetParent(goStar.transform.parent, false);
            mCacheList.Add(go);
        }
        goStar.SetActive(false);
        EventTriggerManager.SetClickHandler(gameObject, OnClickThis);
    }

    private void OnClickThis(GameObject go, PointerEventData eventData)
    {
        // The ID is offset by the table's maxlv value minus one, so 1001 with maxlv 30 gives 1030.
        // The talent level is then set to its upper limit.
        int level = mDataID + TableDataManager.GetInstance().heroesTable.GetInt(mDataID, "maxlv") - 1;
        ArmyHeroData heroData = new ArmyHeroData();
        heroData.InitById(0, level);
        heroData.talentCurrentLv = heroData.GetUpSkillLimit();
        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Hero);
        Messenger.Broadcast<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_Activity", heroData);
    }

    private void OnDispose()
    {
        if (mCacheList!=null)
        {
            // Destroyed clones are dropped and the list is set to null, so Init starts with a
            // fresh one.
            for (int i = 0, count = mCacheList.Count; i < count; i++)
            {
                GameObject.Destroy(mCacheList[i]);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
    }
    
}
