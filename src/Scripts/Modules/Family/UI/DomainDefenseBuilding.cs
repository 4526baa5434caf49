/*
 * Fills one building's defense panel. It reads the building's icon, type label and name from the
 * family building table, and sizes the icon by the point type of the building's linked PVE point.
 * It then sets up three DomainDefenseSetPlayerInfo slots. Each slot is shown locked, empty or
 * filled, depending on the table's defense-slot count and on whether the member guid stored for
 * that slot in FamilyMapDataManager is nonzero and still belongs to a current family member.
 */
using Common.Base;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using Common.Tools;

public class DomainDefenseBuilding : MonoBehaviour 
{
    public Text BuildingType;
    public AtlasImage BuildingIcon;
    public Text BuildingName;
    public DomainDefenseSetPlayerInfo[] Player;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Player must hold at least three entries. The manager's Players list for this building needs
    /// an entry for every unlocked slot. The passed building is used only for its ID, so slot
    /// contents come from the manager's copy of the building.
    /// </summary>
    public void Init(FamilyDomainBuilding building)
    {
        uint uiPointID = 
            (uint)Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)building.BuildingID, "pointed");
        int nPointType =
            Singleton<TableDataManager>.GetInstance().family_pvepointTable
            .GetInt((int)uiPointID, "pointtype");
        // Point type 1 gets a 171x128 icon; any other type gets 174x128.
        if (nPointType == 1)
            BuildingIcon.rectTransform.sizeDelta = new Vector2(171, 128);
        else
            BuildingIcon.rectTransform.sizeDelta = new Vector2(174, 128);
        BuildingIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
        BuildingIcon.spriteName = 
            Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString((int)building.BuildingID, "building_picture");
        BuildingType.text =
            Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString((int)building.BuildingID, "building_typerepresent");
        BuildingName.text =
            Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString((int)building.BuildingID, "name");

        Dictionary<ulong, FamilyMemberData> players = Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas();
        Dictionary<uint, FamilyDomainBuilding> domains = MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyDomainBuildingInfo();
        List<ulong> defensePlayers = domains[building.BuildingID].Players;

        // Slots at or beyond the table's player_defense count are locked. For example, with
        // player_defense 2, slots 0 and 1 are checked for a member and slot 2 is locked.
        for(int i = 0; i < 3; ++i)
        {
            if (i >= Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)building.BuildingID, "player_defense"))
            {
                Player[i].Init((int)building.BuildingID, i, DomainDefenseSetPlayerInfoShowType.LOCK, null);
            }
            else
            {
                // A zero guid, or a guid no longer in the member dictionary, leaves the slot open
                // for adding instead of showing a member card.
                if (defensePlayers[i] == 0 || !players.ContainsKey(defensePlayers[i]))
                {
                    Player[i].Init((int)building.BuildingID, i, DomainDefenseSetPlayerInfoShowType.ADD, null);
                }
                else
                {
                    Player[i].Init((int)building.BuildingID, i, DomainDefenseSetPlayerInfoShowType.PLAYER, players[defensePlayers[i]]);
                }
            }
        }
    }
}
