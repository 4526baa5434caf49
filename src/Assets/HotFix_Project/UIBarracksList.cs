/*
 * Hero list of the barracks screen. InitBarracks empties the cached hero ids, destroys the old
 * rows and builds one BarracksHeroListItem per hero from ArmyHeroManager, handing each row this
 * panel. Rows then add or remove hero ids through the two public methods, and the cache holds each
 * id at most once.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;

/// <summary>
/// 兵营界面（BarracksCanvas）：列出英雄，选择驻守兵营的英雄
/// </summary>
public class UIBarracksList : UIPanel
{
    public Transform HeroListGrid;
    public GameObject mCloseBtn;

    private List<int> mCasheBarrackHeroes = new List<int>();

    protected override void OnOpenPanel()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
    }

    public void InitBarracks(MapBuilding barracksData)
    {
        mCasheBarrackHeroes.Clear();
        // Children are destroyed from the last index down. Destroy takes effect at the end of the
        // frame, so old rows still count as children until then.
        for (int i = HeroListGrid.childCount - 1; i >= 0; i--)
        {
            Destroy(HeroListGrid.GetChild(i).gameObject);
        }
        GameObject itemPrefab = Util.LoadResource<GameObject>("Prefab/Control/BarracksHeroListItem");
        foreach (ArmyHeroData hero in Singleton<ArmyHeroManager>.GetInstance().GetHeros())
        {
            GameObject go = Instantiate(itemPrefab);
            // Passing false keeps the prefab's local layout under the grid instead of its world
            // transform.
            go.transform.SetParent(HeroListGrid, false);
            go.GetComponent<BarracksHeroListItem>().InitHeroData(hero, this);
        }
    }

    public void AddACasheBarrackHero(int heroId)
    {
        if (!mCasheBarrackHeroes.Contains(heroId))
        {
            mCasheBarrackHeroes.Add(heroId);
        }
    }

    public void RemoveACasheBarrackHero(int heroId)
    {
        mCasheBarrackHeroes.Remove(heroId);
    }
}
