/*
 * Extends HeroData with commander fields read from the captain table, plus player-state fields
 * that the manager sets. InitById loads the table part from one row, keyed by data id. Ownership,
 * life, battle flag, experience and skill step are left alone by InitById, so callers assign them
 * afterward.
 */
using System;

using UnityEngine;
using Common.Base;

[Serializable]
public class CommanderHeroData : HeroData
{
    public int SkillID = 0;
    public int MinAttackRange = 0;
    public int RecoverTime = 0;
    public string Introduction;
    public string Background;
    public string GetWay;
    public int access = 0;
    public int[] accessindex;
    public int RebornCostItemID = 0;
    public int RebornCostItemAmount = 0;
    /// <summary>
    /// The fields from ifHave through curSkill come from the server or from defaults, never from
    /// the table.
    /// </summary>
    public bool ifHave = false;
    public bool ifAlive = false;
    public bool ifBattle = false;
    public long diedTime = 0;
    public int curExp = 0;
    public int curSkill = 0;
    public int requiredexp = 0;
    public int accumulateexp = 0;
    public string headIcon;
    public string fightIcon;
    public string fullIcon;
    public string backIcon;
    public string mailhead;
    public string chosecaptain;

    /// <summary>
    /// id is the caller's list index and dataid is the captain table row. Each call overwrites
    /// every table-driven field, so calling it again with a new data id moves the commander to that
    /// row's stats.
    /// </summary>
    public override void InitById(int id, int dataid)
    {
        this.id = id;
        this.heroID = dataid;
        this.name = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "name");
        this.moveAI.MoveSpeed = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "movespeed");
        // Only attacktypes equal to 1 counts as physical; any other value gives magic damage.
        this.damage.Type = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attacktypes") == 1 ? DamageType.Physical : DamageType.Magic;
        this.attack.arange = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attackrange");
        this.attack.ainterval = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attacktime");
        this.searchEnemy.MinSearchRange = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "minattackrange");
        this.modelID = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "modelid");
        this.damage.baseDamage = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attack");
        this.damage.guard = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "defense");
        this.damage.magicalDamageDec = Singleton<TableDataManager>.GetInstance().captainTable.GetFloat(heroID, "magicresistance");
        this.attackable.hp = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "life");
        this.SkillID = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "skill");
        // Must run after modelID has been read from the table above.
        InitFromModelTable(modelID);
        this.fullIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "captianphoto");
        this.backIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "bigphoto");
        this.headIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "portrait");
        this.fightIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "fighthead");
        this.chosecaptain = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "chosecaptain");
        this.mailhead = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "mailhead");
        this.MinAttackRange = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "minattackrange");
        this.RecoverTime = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "recovertime");
        this.Introduction = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "introduction");
        this.Background = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "background");
        this.GetWay = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "getway");
        this.access = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "access");
        this.accessindex = Singleton<TableDataManager>.GetInstance().captainTable.GetIntArray(heroID, "accessindex");
        this.RebornCostItemID = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "reborncostitemid");
        this.RebornCostItemAmount = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "reborncostitemamount");
        // Any positive column value counts as true for both air flags.
        this.attack.bIsAir = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "airtroop")>0;
        this.attack.bCanAttackAir = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "airtarget")>0;
        // heroID % 100 is the level part of the data id. Below 20 it reads requiredexp from the
        // next row: 1205 reads row 1206. At level 20 no next row is used and requiredexp is 0.
        if (heroID % 100 < 20)
        {
            requiredexp = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID + 1, "requiredexp");
        }
        else
        {
            requiredexp = 0;
        }
        // accumulateexp comes from the hero's own row, not the next one.
        accumulateexp = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "accumulateexp");
    }
}
