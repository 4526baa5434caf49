/*
 * Shows one recruited hero as a full-panel card, then lets the player dismiss it. InitGetObj
 * stores the GetObj and callback, may play a staged intro for top-tier recruits, and then
 * InitNormalParts fills every text and icon from the hero, talent and model tables.
 * InitNormalParts also plays the recruit sound and slides the two layout blocks in. A one-second
 * guard blocks closing at first. After it, a background click scales the panel away, runs the
 * callback and broadcasts the close messages that GeneralGetObjsCanvas listens for to continue its
 * queue.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class GeneralGetHeroPanel : UIPanel
{
    public GameObject goBg;
    public GameObject GoNormalParts;
    public GameObject GoSpecialParts;
    public GameObject uieffects_zhaomuguang;
    /// <summary>
    /// Guard against closing during the intro: false until Func01 runs one second after
    /// InitNormalParts, and cleared again by the first accepted close click.
    /// </summary>
    private bool ifCanClose = false;
    /// <summary>
    /// Saved by InitGetObj and read later by the delayed ShowSecondStep and by DoCloseThis, so it
    /// must stay set across the Invoke delays.
    /// </summary>
    private GetObj mGetObj;
    private Callback mCallback;
    public AtlasImage ImageHeroIcon;
    public Text TextHeroName;
    public Text TextHeroGrade;
    public StarsItem MStarsItem;
    public AtlasImage ImageHeroType;
    public Text TextHeroType;
    public Text TextTalentName;
    public Text TextTalentPutDes;
    public Text TextTalentDes;
    public Text TextLevelLimit;
    public Text TextSoldierValue;
    public AtlasImage ImageSoldierIcon;
    public AtlasImage ImageHeroTalentIcon;
    public Text TextHeroDes;

    public Text TextClickPmt;
    
    /// <summary>
    /// Two blocks slid in by InitNormalParts; indices 0 and 1 pair with the mInitPos and mShowPos
    /// entries, so the array needs at least two elements.
    /// </summary>
    public RectTransform[] tfLayout;
    private Vector2[] mInitPos;
    private Vector2[] mShowPos;
    public Button ButtonShare;

    private void Start()
    {
        // Share is hidden on Windows Phone and Windows Store players, and also whenever
        // PlayerManager's ifEYOUSHARE flag is false; either check alone turns the button off.
        if (Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM ||
           Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            ButtonShare.gameObject.SetActive(false);
        }
        if (!PlayerManager.GetInstance().ifEYOUSHARE)
        {
            ButtonShare.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Positions are built here, and InitNormalParts indexes into them, so this must run before any
    /// hero card is filled.
    /// </summary>
    protected override void InitData(DialogData data)
    {
        base.InitData(data);

        //页面入场坐标
        mInitPos = new Vector2[]
            {
                new Vector2(-327.52f, -6.75f),
                new Vector2(685.6f, -112.5f),
            };
        //页面显示坐标
        mShowPos = new Vector2[]
            {
                new Vector2(237.82f, -6.75f),
                new Vector2(235.6f, -112.5f),
            };

    }

    /// <summary>
    /// 添加事件监听
    /// </summary>
    protected override void AddEventHandlers()
    {
        // A click anywhere on the background goes to CloseThis, which ignores it until ifCanClose
        // is set.
        EventTriggerManager.SetClickHandler(goBg, CloseThis);
        EventTriggerManager.SetClickHandler(ButtonShare.gameObject, OnShare);
    }

    /// <summary>
    /// 去除事件监听
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goBg, null);
        EventTriggerManager.SetClickHandler(ButtonShare.gameObject, null);
    }

    void OnShare(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (SDKFactory.GetInterface != null)
        {
            // Only reached when SDKFactory.GetInterface is non-null; otherwise the click does
            // nothing.
            MonoSingleton<DownLoadPicture>.GetInstance().ShareToNet(100001);
        }
    }

    /// <summary>
    /// Objects that are not heroes are ignored entirely, and mGetObj and mCallback keep their
    /// previous values.
    /// </summary>
    public void InitGetObj(GetObj obj, Callback funCallback = null)
    {
        //数据初始化
        if (obj.type == GetObjType.Hero)
        {
            mGetObj = obj;
            mCallback = funCallback;

            //判断是否为高级，此时仍使用其他显示
            HeroRecruitType tempType = (HeroRecruitType)TableDataManager.GetInstance().heroesTable.GetInt(obj.dataID, "recruitclass");
            // BEST recruits get a staged intro: special parts now, the effect after 2 s, then the
            // normal card 0.5 s later (2.5 s in total). Invoke looks methods up by string name, so
            // renaming ShowZhaomuguangEffect or ShowSecondStep silently breaks the chain.
            if (tempType == HeroRecruitType.BEST)
            {
                this.gameObject.SetActive(true);
                transform.localScale = Vector3.one;
                GoSpecialParts.gameObject.SetActive(true);
                GoNormalParts.gameObject.SetActive(false);
                this.Invoke("ShowZhaomuguangEffect", 2.0f);


            }
            else
            {
                // Other recruit classes skip the intro and fill the normal card at once.
                GoSpecialParts.gameObject.SetActive(false);
                GoNormalParts.gameObject.SetActive(true);
                InitNormalParts(mGetObj);

            }

        }


    }
    private void ShowZhaomuguangEffect()
    {
        uieffects_zhaomuguang.gameObject.SetActive(true);
        this.Invoke("ShowSecondStep", 0.5f);

    }
    private void ShowSecondStep()
    {
        GoSpecialParts.gameObject.SetActive(false);
        GoNormalParts.gameObject.SetActive(true);
        InitNormalParts(mGetObj);

    }
    private void InitNormalParts(GetObj obj)
    {
        //UI展示
        ImageHeroIcon.SpriteBlendName = "UIHeroBig/" + TableDataManager.GetInstance().heroesTable.GetString(obj.dataID, "bigphoto");
        // Quality comes from the hundreds digits of the id: for 10010301, 10010301 % 10000 = 301
        // and 301 / 100 = 3, so QualityEnum 3. The same value sets the grade text and the star
        // count.
        TextHeroName.text = UIHellper.GetColorStringByGrade((QualityEnum)((obj.dataID % 10000) / 100), TableDataManager.GetInstance().heroesTable.GetString(obj.dataID, "name"));
        TextHeroGrade.text = UIHellper.GetStarsNameOnGrade((QualityEnum)((obj.dataID % 10000) / 100));
        TextHeroDes.text = TableDataManager.GetInstance().heroesTable.GetString(obj.dataID, "represent");

        int tempTalentId = TableDataManager.GetInstance().heroesTable.GetInt(obj.dataID, "talent");

        ImageHeroTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalent);
        ImageHeroTalentIcon.spriteName = TableDataManager.GetInstance().talentTable.GetString(tempTalentId, "icon");
        TextTalentName.text = TableDataManager.GetInstance().talentTable.GetString(tempTalentId, "talentname");

        // A temporary ArmyHeroData built from the id supplies derived values (level cap, soldier
        // total, soldier id, talent) used below.
        ArmyHeroData tempTestData = new ArmyHeroData();
        tempTestData.InitById(0, obj.dataID);

        TextHeroType.text = UIHellper.GetStrNameDependOnHeroType(TableDataManager.GetInstance().heroesTable.GetInt(obj.dataID, "type"));
        ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(TableDataManager.GetInstance().heroesTable.GetInt(obj.dataID, "type"));

        int tempModelId = TableDataManager.GetInstance().heroesTable.GetInt(obj.dataID, "modelid");

        //读引导音效，并播放 
        string tempAudioPath = TableDataManager.GetInstance().modelTable.GetString(tempModelId, "recruitsound");
        MStarsItem.MStar = (obj.dataID % 10000) / 100;


        TextTalentPutDes.text = TableDataManager.GetInstance().talentTable.GetString(tempTalentId, "explain");
        // Takes the first entry of the remarks array for the talent on tempTestData, so that array
        // must hold at least one string.
        TextTalentDes.text = TableDataManager.GetInstance().talentTable.GetStringArray(tempTestData.talentID, "remarks")[0];

        TextLevelLimit.text = tempTestData.GetUpLevelLimitLv().ToString();

        // Integer division replaces the last two digits with 01: 20357 / 100 * 100 + 1 = 20301.
        int tempSoliderId = tempTestData.soliderid / 100 * 100 + 1;
        SoldierData tempSolData = new SoldierData();
        tempSolData.InitById(0, tempSoliderId, tempTestData.level);

        TextSoldierValue.text = tempTestData.GetTotalSoldierNumber().ToString();

        ImageSoldierIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        ImageSoldierIcon.spriteName = tempSolData.headIcon;
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(tempAudioPath);
        transform.localScale = Vector3.one;
        Messenger.Broadcast("NOTIFY_ON_GET_PUB_HERO");

        // Fades the prompt out over 0.9 s, then DoFlicker keeps it blinking.
        TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);


        // Closing becomes possible one second after the card is filled; Func01 is invoked by name.
        this.Invoke("Func01", 1.0f);


        // Snap both blocks to their start, then tween only X to the shown value over 0.3 s, e.g.
        // block 0 from -327.52 to 237.82. Y is identical in both arrays.
        tfLayout[0].anchoredPosition = mInitPos[0];
        tfLayout[1].anchoredPosition = mInitPos[1];
        tfLayout[0].DOLocalMoveX(mShowPos[0].x, 0.3f).SetEase(Ease.InCubic);
        tfLayout[1].DOLocalMoveX(mShowPos[1].x, 0.3f).SetEase(Ease.InCubic);
    }

    void DoFlicker()
    {
        // Each finished fade starts the opposite one, so alpha alternates between 0 and 1 every
        // 0.9 s indefinitely; the exact == 0 test holds because a finished fade to 0 ends on 0.
        TextClickPmt.DOFade(TextClickPmt.color.a == 0 ? 1 : 0, 0.9f).SetEase(Ease.InCubic).OnComplete(DoFlicker);
    }



    public void Func01()
    {
        ifCanClose = true;
    }
    private void CloseThis(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (ifCanClose)
        {
            ifCanClose = false;
            // The flag is cleared before the 0.3 s shrink, so extra clicks during the shrink
            // cannot start another tween.
            transform.DOScale(0f, 0.3f).OnComplete(DoCloseThis);
        }
    }
    void DoCloseThis()
    {
        ifCanClose = false;
        // Order matters to listeners: the panel closes, the caller's callback runs, then
        // OnShowHeroOrCaptainClose carries the same GetObj so GeneralGetObjsCanvas can match it
        // against its current item.
        ClosePanel();
        if (mCallback != null)
        {
            mCallback();
        }

        Messenger.Broadcast<GetObj>("OnShowHeroOrCaptainClose", mGetObj);
        // The release-queue notice follows 0.2 s after the other close messages.
        this.Invoke("Delay01", 0.2f);
    }

    void Delay01()
    {
        //通知释放队列停止等待
        Messenger.Broadcast("NOTIFY_ON_GET_PUB_HERO_CLOSE");
    }
}
