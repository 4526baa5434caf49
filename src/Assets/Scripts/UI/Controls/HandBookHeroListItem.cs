/*
 * Displays one hero in the handbook list and reports clicks on it. Init fills the job icon,
 * portrait, quality frame, name, level, stars and how-to-get text from heroesTable. It also
 * toggles the lock mask and the claimable-diamond image from the data's state. A click broadcasts
 * CLICK_HAND_BOOK_ITEM with the held data. The REFRESH_HAND_BOOK_RED_POINT_IN_MAIN message re-runs
 * Init with the same data; both subscriptions are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Utils;
using Common.Base;

public class HandBookHeroListItem : MonoBehaviour
{
    public Text TextHeroLevel;
    public Image ImageRewardDiamond;
    public GameObject GoEffectDiamond;
    public StarsItem MStarsItem;
    public Text HeroName;
    //品质框
    public AtlasImage HeroFrame;

    //头像
    public AtlasImage HeroHead;
    //职业图标
    public AtlasImage HeroJobIcon;

    public GameObject Mask;

    //恋物语描述
    public Image ImageLoveStoryBg;

    public Text TextGetResource;

    HandBookHeroData mHeroData = new HandBookHeroData();

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
        Messenger.AddListener("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN", OnRefreshHandBookRedPoint);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN", OnRefreshHandBookRedPoint);
    }

    public HandBookHeroData GetHandBookHeroData()
    {
        return mHeroData;
    }

    public void Init(HandBookHeroData data)
    {
        mHeroData = data;

        //1     T
        //2     C
        //3     Str
        //4     H
        int type = TableDataManager.GetInstance().heroesTable.GetInt(mHeroData.HeroID, "type");
        HeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(type);

        HeroHead.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
        HeroHead.spriteName = TableDataManager.GetInstance().heroesTable.GetString(mHeroData.HeroID, "portrait");

        int heroQuality = Util.GetHeroQuality(mHeroData.HeroID);
        HeroFrame.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)heroQuality);

        HeroName.text = TableDataManager.GetInstance().heroesTable.GetString(mHeroData.HeroID, "name");

        TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.NowReachLevel, TableDataManager.GetInstance().heroesTable.GetInt(mHeroData.HeroID, "maxlv"));

        // The story background appears only when the reached level equals maxlv, e.g. Lv.10/10.
        ImageLoveStoryBg.gameObject.SetActive(mHeroData.NowReachLevel == TableDataManager.GetInstance().heroesTable.GetInt(mHeroData.HeroID, "maxlv"));

        // StarsItem treats the grade as zero-based and lights grade + 1 stars.
        MStarsItem.MStar = TableDataManager.GetInstance().heroesTable.GetInt(mHeroData.HeroID, "grade");

        int source = TableDataManager.GetInstance().heroesTable.GetInt(mHeroData.HeroID, "source");                                 //获取方式
        // Sources other than 1 to 4 leave TextGetResource with whatever text it already had.
        switch (source)
        {
            case 1: //招募
                TextGetResource.text = string.Empty;
                break;
            case 2:  //转生  
                // The reborn-activity list is matched against HeroID / 10000, e.g. 1230501 gives
                // 123.
                bool isHeroRebirthActivity = ArmyHeroManager.GetInstance().GetRebornActivityHeros().Contains(mHeroData.HeroID / 10000);
                if (isHeroRebirthActivity)
                {
                    TextGetResource.text = Lang.GetUIString(18821);                        //活动中可以解锁
                }
                else
                {
                    TextGetResource.text = Lang.GetUIString(18820);                       //可转生解锁
                }
                break;
            case 3: //活动
                TextGetResource.text = Lang.GetUIString(18822);                         //活动中解锁
                break;
            case 4: //限时
                TextGetResource.text = Lang.GetUIString(18820);                               //可转生解锁
                break;
        }

        // state -1 shows the mask and state 1 shows the claimable diamond; any other state hides
        // both.
        Mask.SetActive(mHeroData.state == -1);

        ImageRewardDiamond.gameObject.SetActive(mHeroData.state == 1);

        // RefreshRedPoint is scheduled to run right away and then every 3 seconds.
        InvokeRepeating("RefreshRedPoint", 0, 3);                                                       
    }

    void OnRefreshHandBookRedPoint()
    {
        Init(mHeroData);
    }

    public void RefreshRedPoint()
    {
        // Deactivating and then reactivating in one call re-runs the effect's enable callbacks,
        // replaying it every 3 seconds while the reward is claimable. Other states leave the
        // effect as it is.
        if (mHeroData.state == 1)
        {
            GoEffectDiamond.gameObject.SetActive(false);
            GoEffectDiamond.gameObject.SetActive(mHeroData.state == 1);
        }
    }

    void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast<HandBookHeroData>("CLICK_HAND_BOOK_ITEM", mHeroData);
    }
}
