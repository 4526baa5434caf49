/*
 * Builds the battle casualty list, with one ArmyInjure row per fighting hero, using that hero's
 * pre-battle level and experience from ArmyHeroManager's cache.
 */
using UnityEngine;
using NetProto;
using System.Collections.Generic;
using Common.Base;

public class FightDeaths : MonoBehaviour
{
    public GameObject ArmyInjureContainer;

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitPanel(List<msg_MapFightHeroes> fightHeroList)
    {
        Util.RemoveAllChildren(ArmyInjureContainer);
        var tempCacheBefore = ArmyHeroManager.GetInstance().GetCacheBattleBeforeDic();
        for (int i = 0; i < fightHeroList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/UIFight/ArmyInJure"));
            go.transform.SetParent(ArmyInjureContainer.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // A hero not found in the cache gets {-1, -1}, which ArmyInjure treats as having no
            // snapshot.
            int[] tempDetail = new int[2] { -1, -1 };
            if (tempCacheBefore.ContainsKey((int)fightHeroList[i].hero_id)) 
            {
                tempDetail = tempCacheBefore[(int)fightHeroList[i].hero_id];
            }
            go.GetComponent<ArmyInjure>().InitPanel((int)fightHeroList[i].hero_id, (int)fightHeroList[i].die_soldier_num, (int)fightHeroList[i].hero_state, tempDetail);
        }
        // The cache dictionary is emptied only after every row has been built from it.
        tempCacheBefore.Clear();
    }
}
