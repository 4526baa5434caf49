/*
 * Fills the victory screen and picks where its return button goes. InitPanel writes one line per
 * fighting hero, showing survivors over deployed soldiers. It then writes one line per reward
 * resource and per reward item, with names taken from the resource and items tables. ReturnMain
 * loads a scene chosen from how the map was entered and from the family state, then resets the
 * enter mode to NONE.
 */
using System.Collections.Generic;
using System.Text;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 战斗胜利界面：参战英雄的结果，获得的资源和物品，返回
/// </summary>
public class FightSuccess : MonoBehaviour
{
    public Text HeroResultText;     //参战英雄：剩余兵力/出战兵力
    public Text RewardText;         //奖励：资源 数量，物品 数量
    public Button ReturnBtn;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, ReturnMain);
    }

    public void InitPanel(List<msg_MapFightHeroes> fightHeroList)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < fightHeroList.Count; i++)
        {
            ArmyHeroData hero = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList((int)fightHeroList[i].hero_id);
            // Survivors are soldier_num minus die_soldier_num, e.g. 100 sent with 30 dead shows
            // "name 70/100".
            sb.AppendLine(string.Format("{0} {1}/{2}", hero.name, fightHeroList[i].soldier_num - fightHeroList[i].die_soldier_num, fightHeroList[i].soldier_num));
        }
        HeroResultText.text = sb.ToString();

        StringBuilder rewards = new StringBuilder();
        foreach (msg_RewardRes res in MonoSingleton<MapDataManager>.GetInstance().GetRewardResource())
            rewards.AppendLine(string.Format("{0} {1}", Singleton<TableDataManager>.GetInstance().resource.GetString((int)res.res_type, "name"), res.res_num));
        foreach (msg_item item in MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList())
            rewards.AppendLine(string.Format("{0} {1}", Singleton<TableDataManager>.GetInstance().itemsTable.GetString(item.itemid, "name"), item.count));
        RewardText.text = rewards.ToString();
    }

    void ReturnMain(GameObject go, PointerEventData eventData)
    {
        // If the previous scene was the main scene, the game goes back there before any enter mode
        // is checked.
        if (MonoSingleton<MapDataManager>.GetInstance().PreviousSceneIsMain())
        {
            Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK)   // as FightFailed returns
        {
            // EndTime is multiplied by 1000 to compare it with the server time. The family map is
            // loaded only while the player has a family and that scaled end time is still ahead.
            bool open = Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily && Singleton<FamilyPveManager>.GetInstance().EndTime * 1000 > Singleton<ServerTimer>.GetInstance().GetServerTime();
            Singleton<GSceneManager>.GetInstance().LoadScene(open ? "family_map" : Singleton<GlobalConfig>.GetInstance().MainSceneName);
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK)
        {
            bool fight = Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily && UIFamilyPVPEntryCanvas.GetPVPCurStage() == FamilyPVPStage.FIGHT;
            // The family map type is set to the fight mode before loading, so the family map opens
            // on the battle.
            if (fight) MonoSingleton<FamilyMapDataManager>.GetInstance().SetFamilyMapType(FamilyMapType.Family_PVP_Fight);
            Singleton<GSceneManager>.GetInstance().LoadScene(fight ? "family_map" : Singleton<GlobalConfig>.GetInstance().MainSceneName);
        }
        else
        {
            Singleton<GSceneManager>.GetInstance().LoadScene("map");
            // Broadcast right after the map load starts, for listeners of the return from battle.
            Messenger.Broadcast("NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE");
        }
        // Reset after every branch, so the next entry starts from NONE.
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
    }
}
