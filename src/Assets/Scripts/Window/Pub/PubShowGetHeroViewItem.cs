/*
 * Shows one summoned hero card and flips it from a hidden side to the full hero details. Init
 * fills portrait, job, stars, name and talent icon from the heroes and talent tables. StarRotate
 * plays the flip and, on completion, either passes high-ranked heroes to the shared get-objects
 * display or waits briefly. Both paths then call the callback the view uses to chain the next
 * flip.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class PubShowGetHeroViewItem : MonoBehaviour
{
    public GameObject ImageHavePart;
    public AtlasImage ImageHeroIconBG;
    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroJobIcon;
    public Text TextHeroLevel;
    public Text TextHeroName;
    public StarsItem MStarsItem;
    public AtlasImage ImageHeroTalentIcon;
    public Text TextHeroTalentLevel;
    public GameObject ImageNotHavePart;
    private PubShowGetHeroViewItemVo mData;
    private Callback mCallBack;

    public void Init(PubShowGetHeroViewItemVo vo)
    {
        TableInfo heroesTable = Singleton<TableDataManager>.GetInstance().heroesTable;
        this.mData = vo;
        this.ImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) vo.Quality);
        this.ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
        // The hero's dataid is the row key for the portrait, type and talent lookups below.
        this.ImageHeroIcon.spriteName = heroesTable.GetString((int) this.mData.HeroData.dataid, "portrait");
        this.TextHeroName.text = UIHellper.GetColorStringByGrade((QualityEnum) vo.Quality, vo.Name);
        this.ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(heroesTable.GetInt((int) this.mData.HeroData.dataid, "type"));
        // New heroes always show level 1.
        this.TextHeroLevel.text = "Lv." + 1;
        this.TextHeroName.text = vo.Name;
        this.MStarsItem.MStar = vo.Quality;
        this.ImageHeroTalentIcon.spriteName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(heroesTable.GetInt((int) this.mData.HeroData.dataid, "talent"), "icon");
        this.TextHeroTalentLevel.text = string.Empty;
    }

    private void OnRotateComplete()
    {
        this.ImageNotHavePart.SetActive(false);
        this.ImageHavePart.gameObject.SetActive(true);
        int num = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100235, "value"));
        // The rank is taken from the hero id; for dataid 12345, 12345 % 10000 = 2345 and 2345 /
        // 100 = 23, which is compared with a configured threshold.
        if ((this.mData.HeroData.dataid%10000)/100L >= num)
        {
            GetObj obj2 = new GetObj();
            obj2.dataID = (int) this.mData.HeroData.dataid;
            obj2.type = GetObjType.Hero;
            if (this.mCallBack != null)
            {
                // The shared display shows the hero and runs OnDelayCallBack afterwards, so the
                // reveal chain waits for it.
                MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().ShowHeroOrCap(obj2, new Callback(this.OnDelayCallBack));
            }
            else
            {
                MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().ShowHeroOrCap(obj2, null);
            }
        }
        else
        {
            // Heroes below the threshold continue the chain after 0.1 s; Invoke refers to the
            // method by name, so renaming OnDelayCallBack would silently stop the chain.
            base.Invoke("OnDelayCallBack", 0.1f);
        }
    }

    private void OnDelayCallBack()
    {
        this.mCallBack();
    }

    public void StarRotate(Callback pCallback)
    {
        this.mCallBack = pCallback;
        // Snaps the card to 140 degrees around Y and rotates it back to zero in 0.1 s, which
        // produces the flip.
        base.transform.localRotation = Quaternion.Euler(0f, 140f, 0f);
        base.transform.DOLocalRotate(Vector3.zero, 0.1f, RotateMode.Fast).OnComplete(this.OnRotateComplete).SetEase(Ease.InCirc);
    }

    public void AsBlack()
    {
        this.ImageNotHavePart.SetActive(true);
        this.ImageHavePart.gameObject.SetActive(false);
    }
}

/// <summary>
/// Display data for one revealed card; Init reads HeroData.dataid, Quality and Name.
/// </summary>
public class PubShowGetHeroViewItemVo
{
    public msg_Heros HeroData;
    public msg_item ItemData;
    public int Quality;
    public string IconUrl;
    public Atlas MyAtlas;
    public string Name;
}
