/*
 * Runs one army button in the battle screen's hero column. InitHeroPanel fills the icon, quality
 * frame, level and stars from the hero in an ArmyData and shows the button. Update runs the
 * cooldown: it counts seconds while the data is disabled and re-enables it once elapsed
 * milliseconds reach cd, draining the ImageCd fill from 1 to 0. A click selects the army through
 * FightManager only when it is enabled, and it broadcasts NOTIFY_FIGHT_HERO_SELECT either way. On
 * destroy the panel removes itself from the UIFight root it found by name in Start.
 */
using Common;
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
/// <summary>
/// 点击右侧英雄本身		UIFight控制
/// </summary>
public class FightHeroPanel : MonoBehaviour
{
    [HideInInspector]
    public GameObject RootPanel;

    private Animator mAnimator;
    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroIconKuang;
    public AtlasImage ImageHeroIconQuality;
    public Text TextSoldierCurCountPerMax;
    public Text TextHeroLv;
    private float mCDTime = 0;

    public Image ImageCd;
    public ArmyData mData;
    private Army mArmy;

    private FightArmyButtonAnimator mButtonAnimator;

    public StarsItem MStarsPrefab;
    private bool IsArmyAlive = true;
    private bool IsHeroAlive = true;
    // Use this for initialization
    void Awake()
    {
        mButtonAnimator = gameObject.GetComponent<FightArmyButtonAnimator>();
    }

    void Start()
    {
        mAnimator = GetComponentInChildren<Animator>();

        // Looked up by object name; if no object named UIFight exists, OnDestroy skips
        // unregistering.
        RootPanel = GameObject.Find("UIFight");

        EventTriggerManager.SetClickHandler(gameObject, ArmySelect);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        if (RootPanel != null)
        {
            RootPanel.GetComponent<UIFight>().RemoveAFightHeroPanel(this);
        }
    }

    public void InitHeroPanel(ArmyData data)
    {
        mData = data;
        if (mData != null)
        {
            gameObject.SetActive(true);
            // The hero is cast to ArmyHeroData; its grade sets both the frame sprite and the star
            // count.
            int grade = (mData.hero as ArmyHeroData).grade;

            // 设置兵人的品阶
            ImageHeroIconKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)grade);
            ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
            ImageHeroIcon.spriteName = (mData.hero as ArmyHeroData).headIcon_square;

            // 等级
            TextHeroLv.text = "Lv." + (mData.hero as ArmyHeroData).level.ToString();

            MStarsPrefab.MStar = grade;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mData == null)
        {
            return;
        }
        if (!mData.isEnalbe())
        {
            // Example: with cd 3000 ms, after 1.5 s the fill is 1 - 1500/3000 = 0.5; once mCDTime
            // reaches 3 s the army is enabled again.
            if (mCDTime*1000 >= mData.cd)
            {
                mData.SetEnable(true);
                ImageCd.fillAmount = 0;
            }
            else
            {
                mCDTime += Time.deltaTime;
                ImageCd.fillAmount = 1 - mCDTime*1000/mData.cd;
            }        
        }
        else
        {
            // Reset while enabled, so the next cooldown counts from zero.
            mCDTime = 0;
        }
    }

    public void ArmySelect(GameObject go, PointerEventData eventData)
    {
        // Only an enabled army is selected; it is passed to FightManager together with this
        // button's animator.
        if (IsArmyAlive && mData.isEnalbe())//点击 冷却完成 且兵不空
        {
            StartCoroutine(function01(0.2f));

            MonoSceneSingleton<FightManager>.GetInstance().SelectArmy(mData.id, mButtonAnimator);
            mButtonAnimator.GetButtonAnimator().SetBool("IsSelected", true);
        }

        Messenger.Broadcast("NOTIFY_FIGHT_HERO_SELECT");
    }

    private void TextureGaizhang(Image image)
    {
    }

    IEnumerator function01(float t)
    {
        yield return new WaitForSeconds(t);
    }

    private void OnDestroyNormalBuilding(object sender, System.EventArgs pk)
    {

    }
}
