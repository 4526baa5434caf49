/*
 * Draws one chancel platform slot in one of two states. The filled state shows the platform
 * background, the hero and the seal with its attribute rows. The add state shows a flickering lock
 * prompt. Init stores the platform data and calls RefleshUI, which draws the background, then the
 * seal part, then the hero part, reading records from the ArmyHeroManager and ChancelManager
 * singletons and from the table data. The refine, seal and hero clicks broadcast a Messenger event
 * carrying the platform data and RefleshUI, so the listener can redraw this slot after it makes a
 * change.
 */
using Common.Base;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Common.Tools;

public class ChancelBaseItem : MonoBehaviour {
    public GameObject HavedContainer;
    // Chancel Platform
    public Image ImagePlatformIcon;
    public Image ImageChancelPlatformQuality;
    public Text TextTotalAdd;
    // Hero
    public Image ImageHeroBg;
    public AtlasImage ImageHeroIcon;
    public Image ImageHeroAdd;
    public Text TextHeroClickPmt;
    public AtlasImage ImageHeroType;
    // Chancel
    public AtlasImage ImageChancelQuality;
    public AtlasImage ImageChancelIcon;
    public Image ImageAddChancel;
    public Text TextChancelClickPmt;
    public Text[] TextAtributeNames;
    public AtlasImage[] ImageAtributeIcons;
    public Text[] TextAtributeValue;
    public Button ButtonRefine;

    public GameObject NotHaveContainer;
    public Text TextLockPmt;


    /// <summary>
    /// Set only by InitAsAdd and run when the locked container is clicked; while it is null, that
    /// click does nothing.
    /// </summary>
    Callback mAddCallBack;
	// Use this for initialization
	void Start () 
    {
        EventTriggerManager.SetClickHandler(NotHaveContainer.gameObject, OnAddPlatFormClick);
        EventTriggerManager.SetClickHandler(ButtonRefine.gameObject, OnButtonRefineClick);
        EventTriggerManager.SetClickHandler(ImageChancelQuality.gameObject, OnChangeChancelClick);
        EventTriggerManager.SetClickHandler(ImageHeroBg.gameObject, OnChangeHeroClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(NotHaveContainer.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonRefine.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageChancelQuality.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageHeroBg.gameObject, null);
    }

    /// <summary>
    /// Set by Init; RefleshUI draws nothing while it is null, and the click broadcasts pass it
    /// along as it is.
    /// </summary>
    ChancelPlatformData mPlatformData;
    public void Init(ChancelPlatformData value)
    {
        // The two containers are exclusive: Init shows the filled one and hides the add one, and
        // InitAsAdd does the reverse.
        this.HavedContainer.gameObject.SetActive(true);
        this.NotHaveContainer.gameObject.SetActive(false);
        mPlatformData = value;
        RefleshUI();
    }

    /// <summary>
    /// Reads mPlatformData again on each call, which is why the click broadcasts can hand it out as
    /// a redraw callback.
    /// </summary>
    void RefleshUI() 
    {
        if (mPlatformData != null)
        {
            // The background sprite is chosen by the platform level lv and loaded from
            // Textures/ChancelBig.
            this.ImagePlatformIcon.sprite = Util.LoadResource<Sprite>(string.Format("Textures/ChancelBig/{0}", UIHellper.GetSpriteNameChancelPlatformBgDependOnPlatformQuality((int)mPlatformData.lv)));
            // Chancelpart
            InitChancelPart();
            // Hero part
            InitHeroPart();
        }
    }

    void InitHeroPart()
    {
        if (mPlatformData != null)
        {
            // GetNoHero gives the hero uid that marks an empty seat; an empty seat shows the add
            // image and takes the quality background for hero type -1.
            if (mPlatformData.hero_uid == mPlatformData.GetNoHero())
            {
                TextHeroClickPmt.text = Common.Base.Lang.GetUIString(19242);
                ImageHeroAdd.gameObject.SetActive(true);
                ImageHeroIcon.gameObject.SetActive(false);
                ImageHeroType.gameObject.SetActive(false);
                ImageChancelPlatformQuality.sprite = Util.LoadResource<Sprite>(string.Format("Textures/ChancelBig/{0}", UIHellper.GetSpriteNameChancelPlatformBgDependOnHeroType(-1)));
            }
            else 
            {
                TextHeroClickPmt.text = Common.Base.Lang.GetUIString(19241);
                ImageHeroIcon.gameObject.SetActive(true);
                ImageHeroAdd.gameObject.SetActive(false);
                ImageHeroType.gameObject.SetActive(true);
                // If the hero uid is not in the hero dictionary, the icon and type images are
                // still switched on but keep whatever sprites they already had.
                if (Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHerosDic().ContainsKey((int)mPlatformData.hero_uid))
                {
                    ArmyHeroData aHeroData = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHerosDic()[(int)mPlatformData.hero_uid];
                    ImageHeroType.spriteName = UIHellper.GetSpriteNameChancelDependOnHeroType(aHeroData.type);
                    ImageChancelPlatformQuality.sprite = Util.LoadResource<Sprite>(string.Format("Textures/ChancelBig/{0}", UIHellper.GetSpriteNameChancelPlatformBgDependOnHeroType(aHeroData.type)));
                    this.ImageHeroIcon.SpriteBlendName = "UIHeroBig/" + aHeroData.fullIcon;
                }
            }
        }
    }

    /// <summary>
    /// Dereferences mPlatformData without a check, so it relies on RefleshUI having already tested
    /// it for null.
    /// </summary>
    void InitChancelPart()
    {
        // An empty seal shows the white quality frame and blanks every attribute row and the total
        // bonus. The loop takes its length from TextAtributeNames, so the value and icon arrays
        // must be at least as long.
        if (mPlatformData.seal_uid == mPlatformData.GetNoChancel())
        {
            ImageChancelIcon.gameObject.SetActive(false);
            ImageAddChancel.gameObject.SetActive(true);
            ImageChancelQuality.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade(QualityEnum.WHITE_QUALITY);
            TextChancelClickPmt.text = Common.Base.Lang.GetUIString(19244);
            for (int i = 0; i < TextAtributeNames.Length; i++)
            {
                TextAtributeNames[i].text = string.Empty;
                TextAtributeValue[i].text = string.Empty;
                ImageAtributeIcons[i].gameObject.SetActive(false);
            }
            this.TextTotalAdd.text = string.Empty;
        }
        else 
        {
            ImageAddChancel.gameObject.SetActive(false);
            ImageChancelIcon.gameObject.SetActive(true);
            if (Common.Base.Singleton<ChancelManager>.GetInstance().GetChancelDatas().ContainsKey(mPlatformData.seal_uid))
            {
                TextChancelClickPmt.text = Common.Base.Lang.GetUIString(19243);
                ChancelData aChancelData = Common.Base.Singleton<ChancelManager>.GetInstance().GetChancelDatas()[mPlatformData.seal_uid];
                ImageChancelQuality.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)aChancelData.GetGrade());
                ImageChancelIcon.spriteName = aChancelData.GetChancelIcon();
                TableInfo jiangyinTable = Common.Base.Singleton<TableDataManager>.GetInstance().jiangyinTable;
                // These attribute ids come from the seal's data_id row in jiangyinTable. Each id
                // supplies an icon and a name from attributive_Table, and slot i is paired with
                // property[i] below.
                int[] addition = jiangyinTable.GetIntArray((int)aChancelData.data_id, "addition");
                TableInfo attributiInfo = Common.Base.Singleton<TableDataManager>.GetInstance().attributive_Table;
                string[] icon_path = new string[addition.Length];
                string[] names = new string[addition.Length];
                for (int i = 0; i < addition.Length; i++)
                {
                    icon_path[i] = attributiInfo.GetString(addition[i], "icon");
                    names[i] = attributiInfo.GetString(addition[i], "name");
                }
                // Maps an attribute id to this platform's bonus, held in tenths of a percent.
                Dictionary<int, int> aPlatAddDic = mPlatformData.GetPlatFormAddDic();
                if (aPlatAddDic.Count == 0)
                {
                    aPlatAddDic = mPlatformData.GetPlatFormAddDic();
                }
                
                // Expects addition, property and the bonus map to cover every text slot. The shown
                // value is property × (100 + bonus/10) / 100, truncated by the long cast. For
                // example, property 200 with bonus 155 gives 200 × 115.5 / 100 = 231.
                for (int i = 0; i < TextAtributeNames.Length; i++)
                {
                    TextAtributeNames[i].text = names[i];
                    long aValue = 0;
                    aValue = (long)((float)aChancelData.property[i] * (100f + aPlatAddDic[addition[i]] / 10f) / 100f);
                    TextAtributeValue[i].text = aValue.ToString();
                    ImageAtributeIcons[i].gameObject.SetActive(true);
                    ImageAtributeIcons[i].spriteName = icon_path[i];
                }
                // The total bonus is also in tenths of a percent, so 155 is shown as "15.5%"
                // inside UI string 19240.
                this.TextTotalAdd.text = string.Format(Common.Base.Lang.GetUIString(19240), ((float)mPlatformData.GetTotalAdd() / 10f) + "%");
            }
            else 
            {
                TextChancelClickPmt.text = "///台子上的将印ID不存在有Bug";
            }
        }
    }

    /// <summary>
    /// Switches the slot to its add state and keeps the callback to run on click.
    /// </summary>
    public void InitAsAdd(Callback pCallback)
    {
        this.HavedContainer.gameObject.SetActive(false);
        this.NotHaveContainer.gameObject.SetActive(true);

        // Fades the lock prompt out over 0.9 s, and DoFlicker then takes over the loop.
        TextLockPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);

        mAddCallBack = pCallback;
    }

    void DoFlicker()
    {
        // Each tween picks its target from the current alpha and queues itself again on
        // completion. After a fade to 0 ends, the next fade goes to 1, and so on without end, each
        // with InCubic easing.
        TextLockPmt.DOFade(TextLockPmt.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }

    void OnAddPlatFormClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mAddCallBack != null)
        {
            mAddCallBack();
        }
    }

    void OnButtonRefineClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The listener gets this platform's data plus RefleshUI, so it can redraw this slot once
        // the refine is done.
        Messenger.Broadcast<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Refine", mPlatformData, RefleshUI);
    }

    void OnChangeHeroClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Hero", mPlatformData, RefleshUI);
    }

    void OnChangeChancelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Chancel", mPlatformData, RefleshUI);
    }
}
