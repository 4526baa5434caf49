/*
 * Builds the short tip panel for one enemy family PVP building and handles its scout and attack
 * buttons. Init must run first. It stores the building ID, lists each prerequisite building with
 * how many of its defenders have fallen, lists the rewards and shows the defender heads. It grays
 * the attack button when a prerequisite is not cleared or no attacks remain. The button handlers
 * look up the building in FamilyMapDataManager's dictionary, pick the first defender still
 * standing, then send a scout request or open the squad screen whose confirm callback sends the
 * attack; both paths destroy the panel. While a fight cooldown runs, Update refreshes the attack
 * label once a second.
 */
using UnityEngine;
using Common;
using Common.Base;
using System;
using UnityEngine.UI;
using Common.Tools;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class FamilyPVPholdPanelShort : MonoBehaviour
{
    public Text mName;
    public Transform PreposePointParent;
    public Transform RewardParent;
    public GameObject mScoutBtn;
    public GameObject mAttactBtn;
    public Image AttactBtnImage;
    public Text AttackText;
    public Transform HeadParent;

    /// <summary>
    /// Building this tip describes; set in Init and used by every button handler as the key into
    /// the PVP building dictionary.
    /// </summary>
    private uint mBuildingID;
    /// <summary>
    /// Real time of the last label refresh; Update compares against it so the label refreshes at
    /// most once per second.
    /// </summary>
    private float mLastUpdateTime = 0;
    /// <summary>
    /// True while a fight cooldown is counting down; Init sets it, and RefreshAttackText clears it
    /// when the cooldown reaches zero.
    /// </summary>
    private bool mFightCDUpdate = false;
    /// <summary>
    /// Counts reward resources whose amount would push the player past that resource's cap;
    /// incremented in Init.
    /// </summary>
    private int mOverproof = 0;
    /// <summary>
    /// Starts true and is cleared by Init when any prerequisite building still has standing
    /// defenders; it gates the attack button.
    /// </summary>
    private bool mPreposePointIsPass = true;
    public GameObject LableFront;


    void Start()
    {
        EventTriggerManager.SetClickHandler(mScoutBtn, OnScoutBtnClick);
        EventTriggerManager.SetClickHandler(mAttactBtn, OnAttactBtnClick);
    }
    /// <summary>
    /// realtimeSinceStartup ignores Time.timeScale, so the countdown keeps ticking while the game
    /// is paused or slowed.
    /// </summary>
    void Update()
    {
        if (mFightCDUpdate)
        {
            if (Time.realtimeSinceStartup > mLastUpdateTime + 1.0f)
            {
                mLastUpdateTime = Time.realtimeSinceStartup;

                RefreshAttackText();
            }
        }
    }
    /// <summary>
    /// Removes the click handlers registered in Start so the buttons stop calling into this
    /// destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mScoutBtn, null);
        EventTriggerManager.SetClickHandler(mAttactBtn, null);
    }

    /// <summary>
    /// Used in two places: Init uses the result to gray the button, and the click handler uses it
    /// to ignore the click.
    /// </summary>
    private bool IsAttackBtnDisable()
    {
        if (!mPreposePointIsPass)
        {
            return true;
        }

        if (MonoSingleton<FamilyMapDataManager>.GetInstance().MyRemainAttackCount <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts defenders of a building who fill a slot (Guid above zero) and have not lost. An
    /// unknown building, or one already lost, counts as zero standing, which Init then reads as all
    /// of its defenders beaten.
    /// </summary>
    private int GetRemainPlayer(uint buildingID)
    {
        Dictionary<uint, FamilyPVPBuilding> allFamilyPVPBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        if (!allFamilyPVPBuildingInfo.ContainsKey(buildingID))
        {
            return 0;
        }

        if (allFamilyPVPBuildingInfo[buildingID].IsLose > 0)
        {
            return 0;
        }

        int remainPlayer = 0;

        for (int i = 0; i < allFamilyPVPBuildingInfo[buildingID].DefenseUsers.Count; i++)
        {
            if (allFamilyPVPBuildingInfo[buildingID].DefenseUsers[i].Guid > 0 && allFamilyPVPBuildingInfo[buildingID].DefenseUsers[i].IsLose == 0)
            {
                remainPlayer++;
            }
        }

        return remainPlayer;
    }

    /// <summary>
    /// The cooldown value is multiplied by 1000 before formatting, so 65 is passed to
    /// GetNeedTimeStr as 65000. At zero the method stops the Update polling and shows a fixed UI
    /// string instead.
    /// </summary>
    private void RefreshAttackText()
    {
        if (Singleton<PlayerData>.GetInstance().GetCurFightCDTime() > 0)
        {
            AttackText.text = Util.GetNeedTimeStr(((ulong)Singleton<PlayerData>.GetInstance().GetCurFightCDTime() * 1000));
        }
        else
        {
            mFightCDUpdate = false;
            AttackText.text = Lang.GetUIString(13008);
        }
    }

    #region PublicFunc
    /// <summary>
    /// Call once after instantiating the panel. It only adds children under the parents, so a
    /// second call would append a second set of rows, rewards and heads.
    /// </summary>
    public void Init(uint buildingID)
    {
        mBuildingID = buildingID;
        // Polling starts only if a cooldown is already running when the panel opens.
        // RefreshAttackText runs right away so the label is correct before the first Update tick.
        if (Singleton<PlayerData>.GetInstance().GetCurFightCDTime() > 0)
        {
            mFightCDUpdate = true;
        }
        RefreshAttackText();
        mName.text = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString((int)buildingID, "name");

        // 显示前置点
        string preposePointTip = null;
        GameObject preposePoint = Util.LoadResource<GameObject>("Prefab/Control/FamilyPVPTipProgress");
        int[] frontBuilding = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetIntArray((int)buildingID, "front_building");
        int PPCount = 0;
        // Each positive front_building entry becomes one progress row; zero or negative entries
        // are skipped.
        for (int i = 0; i < frontBuilding.Length; i++)
        {
            if (frontBuilding[i] <= 0)
            {
                continue;
            }

            preposePointTip = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(frontBuilding[i], "name");
            // The name becomes a format string whose placeholders take the beaten and total
            // defender counts.
            preposePointTip += "({0}/{1})";
            int defenseCount = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(frontBuilding[i], "player_defense");
            // remainCount holds how many defenders are beaten. With player_defense 3 and 1
            // defender still standing, the row reads (2/3), turns red and keeps the attack
            // disabled; only (3/3) is green.
            int remainCount = defenseCount - GetRemainPlayer((uint)frontBuilding[i]);
            GameObject instGo = GameObject.Instantiate(preposePoint);
            Text text = instGo.GetComponent<Text>();
            text.text = string.Format(preposePointTip, remainCount, defenseCount);
            if (remainCount >= defenseCount)
            {
                text.color = UnityEngine.Color.green;
            }
            else
            {
                text.color = UnityEngine.Color.red;
                mPreposePointIsPass = false;
            }
            instGo.transform.SetParent(PreposePointParent);
            instGo.transform.localScale = Vector3.one;
            instGo.transform.localRotation = Quaternion.Euler(0, 0, 0);
            instGo.transform.localPosition = Vector3.zero;

            PPCount++;
        }

        // With no positive prerequisites, the list and its label are hidden, and
        // mPreposePointIsPass stays true.
        if (PPCount == 0)
        {
            PreposePointParent.gameObject.SetActive(false);
            LableFront.gameObject.SetActive(false);
        }

        // The reward row is chosen by family level, then indexed by building type minus one. For
        // building_type 2, the reward ID is the second entry of that level's pvp_fightrewardid
        // array.
        int playerLevel = (int)Singleton<FamilyManager>.GetInstance().GetFamilyData().lv;
        int buildingType = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)buildingID, "building_type");
        int[] buldingTypeRewardID = Singleton<TableDataManager>.GetInstance().familyTable.GetIntArray(playerLevel, "pvp_fightrewardid");
        int rewardID = buldingTypeRewardID[buildingType - 1];

        // The arrays are parallel: index i of the resource-type array pairs with index i of its
        // count array, and the goods arrays pair the same way.
        int[] rewardResource1 = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_resourcetype");
        int[] rewardResource1Num = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_resourcenum");
        int[] rewardGoodID = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_goods");
        int[] rewardGoodNum = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardID, "familypve_value");

        Atlas currencyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
        Atlas goodsAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);

        FamilyPVPTipRewardItem srcScript = Util.LoadResource<FamilyPVPTipRewardItem>("Prefab/Control/FamilyPVPTipRewardItem");
        // Currency rewards pass -1 as quality so they get the white frame; entries with a
        // non-positive type are skipped.
        for (int i = 0; i < rewardResource1.Length; i++)
        {
            if (rewardResource1[i] <= 0)
            {
                continue;
            }

            FamilyPVPTipRewardItem instScript = GameObject.Instantiate(srcScript);
            instScript.gameObject.AddComponent<GeneralTipController>().SetTips(Singleton<TableDataManager>.GetInstance().resource.GetString(rewardResource1[i], "application"), Singleton<TableDataManager>.GetInstance().resource.GetString(rewardResource1[i], "name"));
            instScript.Init(Singleton<TableDataManager>.GetInstance().resource.GetString(rewardResource1[i], "icon_bg"), currencyAtlas, -1, rewardResource1Num[i]);

            instScript.transform.SetParent(RewardParent);
            instScript.transform.localScale = Vector3.one;
            instScript.transform.localRotation = Quaternion.Euler(0, 0, 0);
            instScript.transform.localPosition = Vector3.zero;

            // 判断溢出
            if (rewardResource1Num[i] + Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)rewardResource1[i]) > Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)rewardResource1[i]))
            {
                // Example: holding 900 of a resource capped at 1000, a reward of 200 gives 1100 >
                // 1000 and counts one overflow. Landing exactly on the cap does not count.
                mOverproof++;
            }
        }

        // Goods use the item's own quality for the frame, and their tooltip shows the item's
        // remarks and name.
        for (int i = 0; i < rewardGoodID.Length; i++)
        {
            if (rewardGoodID[i] <= 0)
            {
                continue;
            }

            FamilyPVPTipRewardItem instScript = GameObject.Instantiate(srcScript);
            instScript.Init(Singleton<TableDataManager>.GetInstance().itemsTable.GetString(rewardGoodID[i], "icon"), goodsAtlas, Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(rewardGoodID[i], "quality"), rewardGoodNum[i]);
            instScript.transform.SetParent(RewardParent);
            instScript.transform.localScale = Vector3.one;
            instScript.transform.localRotation = Quaternion.Euler(0, 0, 0);
            instScript.transform.localPosition = Vector3.zero;
            instScript.gameObject.AddComponent<GeneralTipController>().SetTips(Singleton<TableDataManager>.GetInstance().itemsTable.GetString(rewardGoodID[i], "remarks"), Singleton<TableDataManager>.GetInstance().itemsTable.GetString(rewardGoodID[i], "name"));
        }

        // A positive pvpjifen value adds one more reward cell. Its icon comes from a fixed family
        // resource row in the currency atlas, and it gets the white frame.
        int exploit = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)buildingID, "pvpjifen");
        if (exploit > 0)
        {
            FamilyPVPTipRewardItem instScript = GameObject.Instantiate(srcScript);
            instScript.Init(Singleton<TableDataManager>.GetInstance().family_resourceTable.GetString(153, "icon_bg"), currencyAtlas, -1, exploit);
            instScript.transform.SetParent(RewardParent);
            instScript.transform.localScale = Vector3.one;
            instScript.transform.localRotation = Quaternion.Euler(0, 0, 0);
            instScript.transform.localPosition = Vector3.zero;
        }
        int defenceCount = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)buildingID, "player_defense");
        Dictionary<uint, FamilyPVPBuilding> allFamilyPVPBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();

        FamilyPVPPointTipHero srcHead = Util.LoadResource<FamilyPVPPointTipHero>("Prefab/Control/FamilyPVPPointTipHero");
        // i holds player_defense and iCnt walks the slots. The building must exist in the
        // dictionary, and its DefenseUsers must have at least player_defense entries. A slot with
        // Guid 0 is drawn as empty.
        for (int i = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)buildingID, "player_defense"), iCnt = 0; iCnt < i; iCnt++)
        {
            FamilyPVPPointTipHero instScript = GameObject.Instantiate(srcHead);
            instScript.Init(allFamilyPVPBuildingInfo[buildingID].DefenseUsers[iCnt].Guid == 0, allFamilyPVPBuildingInfo[buildingID].DefenseUsers[iCnt].IsLose != 0, (int)allFamilyPVPBuildingInfo[buildingID].DefenseUsers[iCnt].Head, (int)allFamilyPVPBuildingInfo[buildingID].DefenseUsers[iCnt].Level);

            instScript.transform.SetParent(HeadParent);
            instScript.transform.localScale = Vector3.one;
            instScript.transform.localRotation = Quaternion.Euler(0, 0, 0);
            instScript.transform.localPosition = Vector3.zero;

        }
        // Graying is only visual; OnAttactBtnClick checks the same condition again and ignores the
        // click.
        if (IsAttackBtnDisable())
        {
            AttactBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            AttactBtnImage.material = null;
        }
    }

    /// <summary>
    /// Checks run in order: disabled state, fight cooldown, building lost, then building already in
    /// a fight. While a cooldown is running, the click goes to PlayerData's cooldown-clearing flow
    /// and closes the panel instead of attacking.
    /// </summary>
    void OnAttactBtnClick(GameObject go, PointerEventData eventData)
    {
        if (IsAttackBtnDisable())
        {
            return;
        }

        int FightCD = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();
        if (FightCD != 0)
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
            GameObject.Destroy(this.gameObject);
            return;
        }

        Dictionary<uint, FamilyPVPBuilding> allFamilyPVPBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        FamilyPVPBuilding building = allFamilyPVPBuildingInfo[mBuildingID];
        if (building.IsLose > 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217881), MessageAlertType.CENTRE);
            return;
        }
        else if (building.IsFighting > 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217880), MessageAlertType.CENTRE);
            return;
        }

        // DoAttack runs later, when the squad screen confirms. It reads only mBuildingID and
        // singletons, none of the UI objects destroyed on the next line.
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.FAMILY_PVP, DoAttack, null);

        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Same squad-then-close step as the attack path, taken only when the callback reports true.
    /// </summary>
    void OnContinueCheck(bool tempb)
    {
        if (!tempb)
        {
            return;
        }

        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.FAMILY_PVP, DoAttack, null);

        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Picks the first slot whose player has not lost; for example, slots [lost, empty, standing]
    /// give index 2. That index goes to both MapDataManager and the attack request, so both refer
    /// to the same defender. If no defender is standing, it only shows an alert.
    /// </summary>
    void DoAttack()
    {
        Dictionary<uint, FamilyPVPBuilding> allFamilyPVPBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        ulong guid = 0;
        int defensePlayerIndex = 0;
        for (int i = 0; i < allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers.Count; i++)
        {
            if (allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers[i].Guid > 0 && allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers[i].IsLose == 0)
            {
                guid = allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers[i].Guid;
                defensePlayerIndex = i;
                break;
            }
        }

        if (guid == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217882), MessageAlertType.CENTRE);
            return;
        }

        MonoSingleton<MapDataManager>.GetInstance().SetFamilyPVPEnterMapInfo(mBuildingID, defensePlayerIndex);
        MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyPVPAttack(mBuildingID, defensePlayerIndex);
    }

    /// <summary>
    /// Scouting skips the prerequisite, attack-count and cooldown checks that attacking needs. It
    /// is refused only for a lost building or one with no standing defender.
    /// </summary>
    void OnScoutBtnClick(GameObject go, PointerEventData eventData)
    {
        Dictionary<uint, FamilyPVPBuilding> allFamilyPVPBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();

        if (allFamilyPVPBuildingInfo[mBuildingID].IsLose > 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217882), MessageAlertType.CENTRE);
            return;
        }


        ulong guid = 0;
        int defensePlayerIndex=0;
        for (int i = 0; i < allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers.Count; i++)
        {
            if (allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers[i].Guid > 0 && allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers[i].IsLose == 0)
            {
                guid = allFamilyPVPBuildingInfo[mBuildingID].DefenseUsers[i].Guid;
                defensePlayerIndex = i;
                break;
            }
        }

        if (guid == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217882), MessageAlertType.CENTRE);
            return;
        }

        // Sends the request, records the detect mode with this building and defender index, then
        // locks the screen and closes the panel. Nothing in this class unlocks the screen.
        NetFamilyPVPDetect(guid);

        MonoSingleton<MapDataManager>.GetInstance().SetFamilyPVPEnterMapInfo(EnterMapModle.FAMILY_PVP_DETECT, mBuildingID, defensePlayerIndex, false);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();

        GameObject.Destroy(this.gameObject);
    }
    #endregion

    #region NetMsg    
    /// <summary>
    /// Static, so it can be called without a panel. The request carries the local player's guid and
    /// the target's guid.
    /// </summary>
    public static void NetFamilyPVPDetect(ulong tarGuid)
    {
        NetProto.msg_c2g_check_other_by_guid req = new NetProto.msg_c2g_check_other_by_guid();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        req.check_guid = tarGuid;
        NetController.Send(10010, req, true);
    }
    #endregion        
}
