/*
 * Fills one defense-log row from a server log message: the result banner, the enemy player's
 * photo, level, name, flag, guild name and cups, then the amount lost for each resource labelled
 * with its table name. Army portraits are clones of one MainLogHero prefab added under
 * ArmyContainer, the captain first when the log has one, then one per entry of hero_arr in order.
 */
using System;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
public class MainLogItem : MonoBehaviour
{
    public Text ResultText;

    public AtlasImage ResultImage;

    public AtlasImage PlayerHead;

    public Text PlayerLevel;

    public Text PlayerName;

    public GameObject SociatyGameObject;

    public FmlFlagItem FlagItem;

    public Text SociatyName;

    public Text PlayerCupCount;

    public Transform ArmyContainer;

    public GameObject LoseGameObject;

    public Text GoldCount;

    public Text GoldName;

    public Text WoodCount;

    public Text WoodName;

    public Text StoneCount;

    public Text StoneName;

    public Text CrystalCount;

    public Text CrystalName;

    public Text CupCount;

    public Text CupName;

    public void Init(msg_LogInfos log)
    {
        // Only the defended status hides LoseGameObject; any other status leaves it as the prefab
        // set it.
        if (log.result == msg_LogInfos.status.main_defended)
        {
            ResultText.text = Lang.GetUIString(13553);
            ResultImage.spriteName = "bg_title02";
            LoseGameObject.SetActive(false);
        }
        else
        {
            ResultText.text = Lang.GetUIString(13554);
            ResultImage.spriteName = "bg_title01";
        }
        // The enemy photo id is the key into PlayerManager.PhotosDic that yields the head sprite
        // name.
        PlayerHead.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[(int) log.enemy_ph];
        PlayerLevel.text = "Lv." + log.enemy_lev;
        PlayerName.text = log.enemy_name;
        // An enemy_coc_id of 0 takes the fallback: flag 0 and UI string 10904 instead of the log's
        // enemy_coc_ph and enemy_coc_name.
        if (log.enemy_coc_id == 0)
        {
            FlagItem.Init(0u);
            SociatyName.text = Lang.GetUIString(10904);
        }
        else
        {
            FlagItem.Init(log.enemy_coc_ph);
            SociatyName.text = log.enemy_coc_name;
        }
        PlayerCupCount.text = log.enemy_cups.ToString();
        // lost_money is read directly at 1, 2, 3, 4 and 7, so it needs at least eight entries;
        // each index is also the resource-table row whose name labels that amount below.
        GoldCount.text = log.lost_money[1].ToString();
        WoodCount.text = log.lost_money[2].ToString();
        StoneCount.text = log.lost_money[3].ToString();
        CrystalCount.text = log.lost_money[4].ToString();
        CupCount.text = log.lost_money[7].ToString();
        GoldName.text = Singleton<TableDataManager>.GetInstance().resource.GetString(1, "name");
        WoodName.text = Singleton<TableDataManager>.GetInstance().resource.GetString(2, "name");
        StoneName.text = Singleton<TableDataManager>.GetInstance().resource.GetString(3, "name");
        CrystalName.text = Singleton<TableDataManager>.GetInstance().resource.GetString(4, "name");
        CupName.text = Singleton<TableDataManager>.GetInstance().resource.GetString(7, "name");
        // Loaded once and cloned for every portrait in this row.
        MainLogHero original = Util.LoadResource<MainLogHero>("Prefab/Control/MainLogHero");
        if (log.captain != null)
        {
            // SetParent keeps the world transform, so local scale, rotation and position are reset
            // afterwards to fit the container's layout.
            MainLogHero mainLogHero = UnityEngine.Object.Instantiate(original);
            mainLogHero.gameObject.transform.SetParent(ArmyContainer);
            mainLogHero.gameObject.transform.localScale = Vector3.one;
            mainLogHero.gameObject.transform.localRotation = Quaternion.identity;
            mainLogHero.gameObject.transform.localPosition = Vector3.zero;
            // No quality is passed, so the captain's frame is hidden.
            mainLogHero.Init(UIHellper.GetAtlasByAtlasEnum(AtlasEnum.FightUI), Singleton<TableDataManager>.GetInstance().captainTable.GetString((int) log.captain.dataid, "fighthead"));
        }
        for (int i = 0; i < log.hero_arr.Count; i++)
        {
            MainLogHero mainLogHero2 = UnityEngine.Object.Instantiate(original);
            mainLogHero2.gameObject.transform.SetParent(ArmyContainer);
            mainLogHero2.gameObject.transform.localScale = Vector3.one;
            mainLogHero2.gameObject.transform.localRotation = Quaternion.identity;
            mainLogHero2.gameObject.transform.localPosition = Vector3.zero;
            // The table row is the hero id minus its level plus 1; if GetHeroLevel returns 5 for
            // id 1005, row 1001 is read. The same id gives the quality for frame and stars.
            mainLogHero2.Init(UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead), Singleton<TableDataManager>.GetInstance().heroesTable.GetString((int) log.hero_arr[i].hero_id - Util.GetHeroLevel((int) log.hero_arr[i].hero_id) + 1, "fighthead"), (QualityEnum) Util.GetHeroQuality((int) log.hero_arr[i].hero_id));
        }
    }
}
