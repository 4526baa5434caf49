/*
 * Shows one hero's row on the battle result screen, with its portrait, frames, soldiers lost, a
 * death label and an experience bar that animates from the hero's pre-battle level and experience
 * to the current ones. InitPanel fills the row and picks one of four bar cases. Func02 calls
 * itself once per level gained, and Func0201 then writes the total experience earned. The fields
 * store InitPanel's values for these tween callbacks, so InitPanel must run before any of them.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using UnityEngine.UI;
using DG.Tweening;

public class ArmyInjure : MonoBehaviour
{
    public AtlasImage HeroIcon;
    public Text SoldierDeathNum;
    public AtlasImage HeroQuality;
    public AtlasImage HeroType;
    public Text HeroLevelText;
    public GameObject DeathLabel;
    public Text TextSliderInfo;
    public Slider SliderExp;

    /// <summary>
    /// nowReachLv is the level the bar currently shows; it starts at frontLv and Func02 raises it
    /// by one per completed fill.
    /// </summary>
    private int frontLv, frontExp, nowLv, nowExp, nowReachLv, maxLv, grade;

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitPanel(int heroID, int soldierDeathNum, int hero_state, int[] frontDetails)
    {
        ArmyHeroData hero = ArmyHeroManager.GetInstance().GetAHeroFromList(heroID);

        HeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        HeroIcon.spriteName = hero.headIcon_square;

        // A positive loss is shown negated, so 12 becomes "-12"; zero or a negative count shows
        // "0".
        if (soldierDeathNum > 0)
        {
            SoldierDeathNum.text = "-" + soldierDeathNum.ToString();
        }
        else
        {
            SoldierDeathNum.text = "0";
        }

        HeroQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)hero.grade);
        HeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType((int)hero.type);

        if (hero_state == 1)
        {
            DeathLabel.SetActive(false);
        }
        else
        {
            DeathLabel.SetActive(true);
        }


        HeroLevelText.text = "Lv." + hero.level.ToString();


        //slider
        //slider and level

        if (frontDetails.Length != 2 || frontDetails[0] == -1)
        {
            // With no usable snapshot (not exactly two values, or level -1), the before values
            // equal the current ones, so a static case is chosen.
            frontLv = hero.level;
            frontExp = hero.curHaveExp;
        }
        else
        {
            frontLv = frontDetails[0];
            frontExp = frontDetails[1];
        }
        nowLv = hero.level;
        nowExp = hero.curHaveExp;
        nowReachLv = frontLv;
        maxLv = hero.GetUpLevelLimitLv();
        grade = hero.grade;

        if (frontLv == nowLv && frontLv == hero.GetUpLevelLimitLv())
        {
            SliderExp.value = 1;
            HeroLevelText.text = "Lv." + hero.level.ToString();
            TextSliderInfo.text = Lang.GetUIString(213901);
        }
        else if (frontLv == nowLv && frontExp == nowExp)
        {
            // The experience needed for the next level comes from the uplevelid table, at row
            // level+1 and column "q" plus grade.
            int nowLevelNewExp = TableDataManager.GetInstance().uplevelid.GetInt(hero.level + 1, "q" + hero.grade);
            SliderExp.value = nowExp * 1f / nowLevelNewExp;
            HeroLevelText.text = "Lv." + hero.level.ToString();
            TextSliderInfo.text = string.Format(Lang.GetUIString(213902), 0);
        }
        else if (frontLv == nowLv && frontExp != nowExp)
        {
            int nowLevelNewExp = TableDataManager.GetInstance().uplevelid.GetInt(hero.level + 1, "q" + hero.grade);
            SliderExp.value = frontExp * 1f / nowLevelNewExp;
            HeroLevelText.text = "Lv." + hero.level.ToString();
            TextSliderInfo.text = string.Format(Lang.GetUIString(213902), nowExp - frontExp);
            // When experience changed within the same level, the bar tweens from the old share to
            // the new one, then Func01 pulses the gain text.
            SliderExp.DOValue(nowExp * 1f / nowLevelNewExp, 0.5f).OnComplete(Func01);
        }
        else
        {
            int nowLevelNewExp = TableDataManager.GetInstance().uplevelid.GetInt(frontLv + 1, "q" + hero.grade);
            SliderExp.value = frontExp * 1f / nowLevelNewExp;
            HeroLevelText.text = "Lv." + frontLv.ToString();
            TextSliderInfo.text = Lang.GetUIString(213903);
            // After a level change, the bar starts at the old share of frontLv's requirement and
            // fills to 1 before Func02 steps through the remaining levels.
            SliderExp.DOValue(1, 0.5f).OnComplete(Func02);
        }


    }

    void Func02()
    {
        // For example, frontLv 3 and nowLv 5 give a refill at level 4 and the final step at level
        // 5.
        nowReachLv += 1;
        HeroLevelText.text = "Lv." + nowReachLv.ToString();
        if (nowReachLv < nowLv)
        {
            SliderExp.value = 0;
            TextSliderInfo.text = Lang.GetUIString(213903);
            SliderExp.DOValue(1, 0.5f).OnComplete(Func02);
        }
        else
        {
            // Reaching the level cap ends the chain with a full bar, and Func0201 never runs.
            if (nowLv == maxLv)
            {
                SliderExp.value = 1;
                HeroLevelText.text = "Lv." + nowLv.ToString();
                TextSliderInfo.text = Lang.GetUIString(213901);
                return;
            }
            SliderExp.value = 0;
            TextSliderInfo.text = Lang.GetUIString(213903);
            int nowLevelNewExp = TableDataManager.GetInstance().uplevelid.GetInt(nowLv + 1, "q" + grade);
            SliderExp.value = 0;
            SliderExp.DOValue(nowExp * 1f / nowLevelNewExp, 0.2f).OnComplete(Func0201);
        }

    }

    void Func0201()
    {
        int num = 0;
        // Sums each crossed level's requirement, removes the experience held before and adds what
        // is held now; with requirements 100 and 150, frontExp 30 and nowExp 20, the total is 250
        // - 30 + 20 = 240.
        for (int i = frontLv; i < nowLv; i += 1)
        {
            num += TableDataManager.GetInstance().uplevelid.GetInt(i + 1, "q" + grade);
        }
        num = num - frontExp + nowExp;
        TextSliderInfo.text = string.Format(Lang.GetUIString(213902), num);
    }



    void Func01()
    {
        TextSliderInfo.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.5f).OnComplete(Func0101);
    }

    void Func0101()
    {
        TextSliderInfo.text = string.Format(Lang.GetUIString(213902), nowExp - frontExp);
        TextSliderInfo.transform.DOScale(new Vector3(1f, 1f, 1), 0.2f);
    }





}
