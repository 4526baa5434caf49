/*
 * One selectable member entry in the defender picker. Init stores the member plus the target
 * building and slot, and fills the same card fields as the member list. Pressing the defend button
 * runs client-side checks in order: management permission, membership, member not already
 * defending, slot still empty, and not in the FIGHT stage. Only then does it call NetSetDefense,
 * which sends the set request and locks the screen. When a change broadcast reports this member
 * entering any slot, the entry destroys itself. NetSetDefense is static and is also used by the
 * slot's cancel button, which passes guid 0.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;

public class DomainPlayerSelect : MonoBehaviour 
{
    public AtlasImage Head;
    public Text PlayerLevelText;
    public Text PlayerName;
    public Text PlayerCupCount;
    public Text PlayerJobText;
    public Text PlayerContributeText;
    public Text PlayerLastLoginText;
    public GameObject DefenseButton;

    private FamilyMemberData    mPlayerData;
    //当前据点
    private int mOwnerBuildingID;
    private int mDefensePos = -1;

    void OnEnable()
    { }

    void OnDisable()
    { }

	// Use this for initialization
	void Start () 
	{
        // The listener is removed in OnDestroy, which also runs when the entry destroys itself in
        // OnDefensePlayersChanged.
        Messenger.AddListener<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", OnDefensePlayersChanged);
	    EventTriggerManager.SetClickHandler(DefenseButton, OnDefenseButtonClick);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", OnDefensePlayersChanged);
        EventTriggerManager.SetClickHandler(DefenseButton, null);
    }

    void OnDefensePlayersChanged(int posX, int posY, uint buildingID, uint pos, ulong guid)
    {
        // Matches only on guid, not on building or slot, so this member entering any defense
        // position removes the entry. A zero guid, meaning a slot was cleared, never matches.
        if (guid > 0 && mPlayerData.guid == guid)
        {
            //有人进入防守
            Destroy(this.gameObject);
        }
    }

    void OnDefenseButtonClick(GameObject go, PointerEventData eventData)
    {
        int nMyPos = Singleton<FamilyManager>.GetInstance().GetMyPostInFamily();
        int nCanManage = Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(nMyPos, "manage_defense");
        if(nCanManage == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217870), MessageAlertType.CENTRE);
            return;
        }
        if(!Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas().ContainsKey(mPlayerData.guid))
        {
            //防守位置添加成员限定成员必须在家族内
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217872), MessageAlertType.CENTRE);
            return;
        }
        if(MonoSingleton<FamilyMapDataManager>.GetInstance().GetDefensePlayers().ContainsKey(mPlayerData.guid))
        {
            //成员已经进入据点防守
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217873), MessageAlertType.CENTRE);
            return;
        }
        Dictionary<uint, FamilyDomainBuilding> domainBuildings = MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyDomainBuildingInfo();
        // Re-reads the slot from the manager, so a slot filled since the panel opened is rejected.
        // If the building is missing from the map, this check is skipped and the request goes
        // ahead.
        if(domainBuildings.ContainsKey((uint)mOwnerBuildingID) && domainBuildings[(uint)mOwnerBuildingID].Players[mDefensePos] != 0)
        {
            //该位置已经有人进入防守
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217874), MessageAlertType.CENTRE);
            return;
        }
        // The stage check comes last, so a caller without permission sees the permission alert
        // rather than the stage alert.
        if (UIFamilyPVPEntryCanvas.GetPVPCurStage() == FamilyPVPStage.FIGHT)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217871), MessageAlertType.CENTRE);
            return;
        }
        NetSetDefense((uint)mOwnerBuildingID, (uint)mDefensePos, mPlayerData.guid);
    }

    /// <summary>
    /// Sends the caller's own guid together with the building, slot and target guid on message ID
    /// 12391, then locks the screen; this method never unlocks it.
    /// </summary>
    public static void NetSetDefense(uint buildingID, uint pos, ulong guid)
    {
        msg_c2g_coc_my_manor_set_mem msg = new msg_c2g_coc_my_manor_set_mem();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.build_id = buildingID;
        msg.pos = pos;
        msg.tar_guid = guid;
        NetController.Send<msg_c2g_coc_my_manor_set_mem>(12391, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="player">成员信息</param>
    /// <param name="pos">选中的防守据点位置</param>
    public void Init(FamilyMemberData player, int buildingID, int pos)
    {
        mPlayerData = player;
        mOwnerBuildingID = buildingID;
        mDefensePos = pos;

        Head.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        Head.spriteName = Singleton<PlayerManager>.GetInstance().GetPhotoIconByID((int)player.photo_id);
        // Unlike the member list row, the level here is prefixed "LV:", for example "LV:12".
        PlayerLevelText.text = "LV:" + player.lv.ToString();
        PlayerName.text = player.name;
        PlayerCupCount.text = player.cup.ToString();
        PlayerJobText.text = 
            Singleton<TableDataManager>.GetInstance().family_peopleTable
            .GetString((int)player.post, "family_position");
        if (player.post == 0)
        {
            PlayerJobText.color = new Color(8f / 255f, 169f / 255f, 197f / 255f);
        }
        PlayerContributeText.text = player.contribution.ToString();
        if (player.offline_tm == 0)
        {
            PlayerLastLoginText.color = Color.green;
            PlayerLastLoginText.text = Lang.GetUIString(18005);
        }
        else
        {
            PlayerLastLoginText.color = Color.white;
            // Same clamp as the member list: elapsed time is 0 when the scaled offline stamp is
            // later than the server time.
            ulong lastLoginTm = 
                Singleton<ServerTimer>.GetInstance().GetServerTime() < (player.offline_tm * 1000ul) ? 0 :
                Singleton<ServerTimer>.GetInstance().GetServerTime() - player.offline_tm * 1000ul;
            PlayerLastLoginText.text = Util.GetAppearTimeStr((ulong)lastLoginTm).ToString();
        }
    }
}
