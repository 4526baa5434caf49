/*
 * Singleton that holds one TableInfo per named data table. Each field is built from its name
 * string when the singleton instance is constructed, and other code reads the data through these
 * fields. PlaceArmyArea, for example, calls armymatrixTable.GetIntArray with a row id and a column
 * name. GetTableByName is the one way to reach a table by a name supplied at runtime.
 */
using Common.Base;

//读取出TABLE文件夹里面所有XML表格文件
public class TableDataManager : Singleton<TableDataManager>
{
    /// <summary>
    /// Field initializers run in declaration order when the singleton is constructed, so every
    /// table object here exists before any instance method can be called.
    /// </summary>
    public TableInfo heroesTable = new TableInfo("heroes");
    public TableInfo buildingsTable = new TableInfo("buildings");
    public TableInfo impactsTable = new TableInfo("impacts");
    public TableInfo skillsTable = new TableInfo("skills");
    public TableInfo soldiersTable = new TableInfo("soldiers");
    public TableInfo itemsTable = new TableInfo("items");
    public TableInfo treasureTable = new TableInfo("treasure");
    public TableInfo vipTable = new TableInfo("vip");
    public TableInfo taskTable = new TableInfo("task");
    public TableInfo achievementTable = new TableInfo("achievement");
    public TableInfo signTable = new TableInfo("sign");
    /// <summary>
    /// Rows are keyed by a base hundred for a placement side plus a soldier count, and the columns
    /// soldier1, soldier2 and so on hold [x, z] grid offsets, as read by
    /// PlaceArmyArea.CalculateArmyPos.
    /// </summary>
    public TableInfo armymatrixTable = new TableInfo("armymatrix");
    /// <summary>
    /// TableInfo receives the name string, not the field name; here and in several other fields the
    /// two differ, so renaming a field is harmless, but editing a string changes which table the
    /// field refers to.
    /// </summary>
    public TableInfo summonSkillTable = new TableInfo("summon");
    public TableInfo talentTable = new TableInfo("talent");
    public TableInfo diamond = new TableInfo("diamond");
    public TableInfo resource = new TableInfo("resource");
    public TableInfo commonTable = new TableInfo("common");
    public TableInfo bosspointTable = new TableInfo("bosspoint");
    public TableInfo boxTable = new TableInfo("box");
    public TableInfo digTable = new TableInfo("dig");
    public TableInfo exploreTable = new TableInfo("explore");
    public TableInfo fightpointTable = new TableInfo("fightpoint");
    public TableInfo resourcepointTable = new TableInfo("resourcepoint");
    public TableInfo robpointTable = new TableInfo("robpoint");
    public TableInfo mapidTable = new TableInfo("mapid");
    public TableInfo characterTable = new TableInfo("character");
    public TableInfo resourseBuildingTable = new TableInfo("resourcebuilding");
    public TableInfo modelTable = new TableInfo("modelid");
    public TableInfo commandTable = new TableInfo("commandid");
    public TableInfo uplevelid = new TableInfo("uplevelid");
    public TableInfo campidTable = new TableInfo("campid");
    public TableInfo recruitmentTable = new TableInfo("recruitment");
    public TableInfo defenseTable = new TableInfo("defense");
    public TableInfo shareconfigTable = new TableInfo("shareconfig");
    public TableInfo captainTable = new TableInfo("captain");
    public TableInfo triggerTable = new TableInfo("trigger");
    public TableInfo tishiTable = new TableInfo("tishi");
    public TableInfo captainSkills = new TableInfo("captainskills");
    public TableInfo userguidefaledata = new TableInfo("userguidefaledata");
    public TableInfo mailTable = new TableInfo("mail");
    public TableInfo nameTable = new TableInfo("name");
    public TableInfo jiemianwenziTable = new TableInfo("jiemianwenzi");
    public TableInfo tripTable = new TableInfo("trip");
    public TableInfo guardTable = new TableInfo("guard");
    public TableInfo guarditemTable = new TableInfo("guarditem");
    public TableInfo adventureTable = new TableInfo("adventure");
    public TableInfo activityboxTable = new TableInfo("activitybox");
    /// <summary>
    /// The string passed here is "guidword", which differs from the field name guideword.
    /// </summary>
    public TableInfo guideword = new TableInfo("guidword");
    public TableInfo shopTable = new TableInfo("shop");
    public TableInfo configTable = new TableInfo("config");
    public TableInfo pveTable = new TableInfo("pve");
    public TableInfo pvpdropTable = new TableInfo("pvpdrop");
    public TableInfo activitypointTable = new TableInfo("activitypoint");
    public TableInfo userHeadTable = new TableInfo("userhead");
    public TableInfo grouprewardTable = new TableInfo("groupreward");
    public TableInfo currencycodeTable = new TableInfo("currencycode");
    /// <summary>
    /// Names are passed exactly as written, including upper-case letters such as "RawText" and
    /// "Comment" and the hyphen in "world-id".
    /// </summary>
    public TableInfo rawTextTable = new TableInfo("RawText");
    public TableInfo helplist = new TableInfo("helplist");
    public TableInfo shareTable = new TableInfo("share");
    public TableInfo newtargetTable = new TableInfo("newtarget");
    public TableInfo newprogressTable = new TableInfo("newprogress");
    public TableInfo intrusionTable = new TableInfo("intrusion");
    public TableInfo defenserewardTable = new TableInfo("defensereward");
    public TableInfo rechargeTable = new TableInfo("recharge_galrinex");
    public TableInfo familyTable = new TableInfo("family");
    public TableInfo family_colorTable = new TableInfo("family_color");
    public TableInfo family_iconTable = new TableInfo("family_icon");
    public TableInfo family_peopleTable = new TableInfo("family_people");
    public TableInfo peerageTable = new TableInfo("peerage");
    public TableInfo princeTable = new TableInfo("prince");
    public TableInfo eventTable = new TableInfo("event");
    public TableInfo campaignTable = new TableInfo("campaign");
    public TableInfo family_technologyTable = new TableInfo("family_technology");
    public TableInfo family_resourceTable = new TableInfo("family_resource");
    public TableInfo world_idTable = new TableInfo("world-id");
    public TableInfo family_pveTable = new TableInfo("family_pve");
    public TableInfo family_pveguankaTable = new TableInfo("family_pveguanka");
    public TableInfo family_pvepointTable = new TableInfo("family_pvepoint");
    /// <summary>
    /// The field name ends in "news" while its table name is "family_new".
    /// </summary>
    public TableInfo family_newsTable = new TableInfo("family_new");
    public TableInfo family_buildingTable = new TableInfo("family_building");
    public TableInfo timechestTable = new TableInfo("timechest");
    public TableInfo pushTable = new TableInfo("push");
    public TableInfo family_pvereward = new TableInfo("family_pvereward");
    public TableInfo family_warTable = new TableInfo("family_war");
    public TableInfo jiangyinTable = new TableInfo("jiangyin");
    public TableInfo jiangyintaiTable = new TableInfo("jiangyintai");
    public TableInfo jiangyintai_costTable = new TableInfo("jiangyintai_cost");
    public TableInfo jiangyintai_pubTable = new TableInfo("jiangyintai_pub");
    public TableInfo attributive_Table = new TableInfo("attributive");
    public TableInfo newSignTable = new TableInfo("newsign");
    public TableInfo heroesgainTable = new TableInfo("heroesgain");
    public TableInfo talentupTable = new TableInfo("talentup");
    public TableInfo campaignnameTable = new TableInfo("campaignname");
    public TableInfo levelshopTable = new TableInfo("levelshop");
    public TableInfo commentTable = new TableInfo("Comment");
    public TableInfo presentTable = new TableInfo("present");

    /// <summary>
    /// Builds a new TableInfo for the given name on each call rather than returning one of the
    /// fields above. Asking for "heroes" gives an object separate from heroesTable, and whatever
    /// the TableInfo constructor does runs again.
    /// </summary>
    public TableInfo GetTableByName(string TableName)
    {
        return new TableInfo(TableName);
    }

    #region 特殊的类继承Singleton需实现的接口

    /// <summary>
    /// Empty, so nothing held by the tables is released when the singleton is uninitialised.
    /// </summary>
    public override void OnUninitSingleton()//对象销毁时进行资源回收的地方
    {

    }
    #endregion

}
