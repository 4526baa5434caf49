/*
 * Displays the result of a talent level-up. Init fills in the labels, the icon, and the old and
 * new descriptions from the talent table. Opening the panel resets every animated element to a
 * hidden start pose. It then plays a chain of 0.1-second DOTween steps, where each tween's
 * OnComplete starts the next one, and the OK button appears last. Clicking OK closes the panel,
 * which runs any pending callback, resets the pose and broadcasts a close message.
 */
using Common.Base;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using DG;
using DG.Tweening;

public class HeroUpSkillSuccessPanel : UIPanel
{
    Callback mCallback;
    int mNowTalentID;
    int mNowTalentLv;

    public Text TextHeroTalentFrontLevel;
    public Text TextHeroTalentAfterLevel;
    public AtlasImage ImageHeroTalentIcon;
    public Text TextHeroTalentName;
    public Text TextFrontDes;
    public Text TextNowDes;

    public GameObject ImageTitle;
    public GameObject ImageArrowLvs;
    public GameObject ImageHeroTalentBg;
    public GameObject ImageFrontDesBg;
    public GameObject ImageArrow;
    public GameObject ImageNowDesBg;
    public Button ButtonOk;


    void Start()
    {
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        SetStart();
        // The reveal chain takes eight tweens of 0.1 s, about 0.8 s in total, and the open message
        // follows 0.1 s after that.
        Step01();
        MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
    }

    /// <summary>
    /// Sets the start pose the steps animate from. The two description panels sit at x 420 and
    /// slide to 52, the arrow sits at y 25 and drops to 0, and the scaled elements start at 0.5.
    /// </summary>
    void SetStart()
    {
        ImageTitle.gameObject.SetActive(false);
        ImageTitle.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1.0f);
        ImageArrowLvs.gameObject.SetActive(false);
        ImageArrowLvs.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1.0f);
        ImageHeroTalentBg.gameObject.SetActive(false);
        ImageHeroTalentBg.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1.0f);
        ImageFrontDesBg.gameObject.SetActive(false);
        var v = ImageFrontDesBg.transform.localPosition;
        v.x = 420;
        ImageFrontDesBg.transform.localPosition = v;

        ImageNowDesBg.gameObject.SetActive(false);
        v = ImageNowDesBg.transform.localPosition;
        v.x = 420;
        ImageNowDesBg.transform.localPosition = v;

        ImageArrow.gameObject.SetActive(false);
        v = ImageArrow.transform.localPosition;
        v.y = 25;
        ImageArrow.transform.localPosition = v;

        ButtonOk.gameObject.SetActive(false);
    }

    void Step01()
    {
        ImageHeroTalentBg.gameObject.SetActive(true);
        // Overshoots to 1.5, then Step02 settles it back to 1 for a pop effect.
        ImageHeroTalentBg.transform.DOScale(new UnityEngine.Vector3(1.5f, 1.5f, 1.0f), 0.1f).OnComplete(Step02);
    }

    void Step02()
    {
        ImageHeroTalentBg.transform.DOScale(UnityEngine.Vector3.one, 0.1f).OnComplete(Step03);
    }

    void Step03()
    {
        ImageFrontDesBg.gameObject.SetActive(true);
        ImageFrontDesBg.transform.DOLocalMoveX(52, 0.1f).OnComplete(Step04);
    }

    void Step04()
    {
        ImageArrow.gameObject.SetActive(true);
        ImageArrow.transform.DOLocalMoveY(0, 0.1f).OnComplete(Step05);
    }

    void Step05()
    {
        ImageNowDesBg.gameObject.SetActive(true);
        ImageNowDesBg.transform.DOLocalMoveX(52, 0.1f).OnComplete(Step06);
    }

    void Step06()
    {
        ImageArrowLvs.gameObject.SetActive(true);
        // Grows straight from 0.5 to 1, with no overshoot, unlike the background and the title.
        ImageArrowLvs.transform.DOScale(UnityEngine.Vector3.one, 0.1f).OnComplete(Step07);
    }

    void Step07()
    {
        ImageTitle.gameObject.SetActive(true);
        ImageTitle.transform.DOScale(new UnityEngine.Vector3(1.5f, 1.5f, 1.0f), 0.1f).OnComplete(Step08);
    }

    void Step08()
    {
        ImageTitle.transform.DOScale(UnityEngine.Vector3.one, 0.1f).OnComplete(Step09);
    }

    void Step09()
    {
        ButtonOk.gameObject.SetActive(true);
        // Invoke looks the method up by its name string, so renaming DelayFucn means it will no
        // longer be called.
        this.Invoke("DelayFucn", 0.1f);
    }

    void DelayFucn()
    {
        Messenger.Broadcast("NOTIFY_HERO_UPSKILL_SuCCESS_OPEN");
    }

    protected override void OnClosePanel()
    {
        // Clears the callback after running it so that a later close does not run it again.
        if (mCallback != null)
        {
            mCallback();
            mCallback = null;
        }
        // Restores the start pose so the next open replays the whole sequence.
        SetStart();
        Messenger.Broadcast("NOTIFY_HERO_UPSKILL_SuCCESS_CLose");
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, null);
    }

    /// <summary>
    /// The level passed in is the new level. For example, 3 shows "Lv.2" to "Lv.3", remarks[2] as
    /// the new description and remarks[1] as the old one. The level must be at least 2, and remarks
    /// must have at least that many entries.
    /// </summary>
    public void Init(int pNowTalentID, int pNowTalentLv)
    {
        this.mNowTalentID = pNowTalentID;
        this.mNowTalentLv = pNowTalentLv;
        TextHeroTalentFrontLevel.text = "Lv." + (mNowTalentLv - 1).ToString();
        TextHeroTalentAfterLevel.text = "Lv." + mNowTalentLv.ToString();
        
        ImageHeroTalentIcon.atlas = ImageHeroTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalent);
        ImageHeroTalentIcon.spriteName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mNowTalentID, "icon");
        TextHeroTalentName.text = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mNowTalentID, "talentname");
        TextNowDes.text = Singleton<TableDataManager>.GetInstance().talentTable.GetStringArray(mNowTalentID, "remarks")[mNowTalentLv - 1];
        TextFrontDes.text = Singleton<TableDataManager>.GetInstance().talentTable.GetStringArray(mNowTalentID, "remarks")[mNowTalentLv - 2];
    }
}
