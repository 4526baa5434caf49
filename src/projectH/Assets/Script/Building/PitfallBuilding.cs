/*
 * A pitfall map building that adds trigger-table data on top of the base buildings-table
 * initialisation. Upgrade costs and time come from trigger row dataId + 100. When triggered, it
 * marks itself and forwards the call to the Pitfall component on its scene object, which
 * BuildingManager's pitfall/totem map finds by building id.
 */
using System;
using UnityEngine;
using Common.Base;

[Serializable]
public class PitfallBuilding : TrapAndStatueBase
{
	public bool IsTriggered = false;
	/// <summary>
	/// If the trigger table has no row for this id, the object keeps only the base data and type.
	/// If row dataId + 100 is missing, IsMaxLevel becomes 3 and the upgrade fields are left unset.
	/// </summary>
	public override void InitById(int iBuildingId, int iDataId)
	{
		base.InitById(iBuildingId, iDataId);
		TableInfo info = Singleton<TableDataManager>.GetInstance().triggerTable;
		if (info != null)
		{
			if(info.HasId(iDataId))
			{
				type = MapBuildingType.Flag;
				bEffectAir = info.GetInt(dataId , "airtarget") > 0;
				if(!info.HasId(dataId+100))
				{
					IsMaxLevel = 3;
					return;
				}
				UpCostresourceType = info.GetIntArray(dataId+100 , "upcostresourcetype");
				UpCostresourceAmount = info.GetIntArray(dataId +100 , "upcostresourceamount");
				NeedTimeForLevelUP = info.GetInt(dataId + 100 , "uptime");
				UpDiamond = info.GetInt(dataId + 100 , "updiamond");
			}
		}
	}

	public void SetPitfallID(int id)
	{
		OnlyId = id;
	}

	/// <summary>
	/// The flag is set before the scene lookup, so the pitfall counts as triggered even without a
	/// scene object, and FightPitfallManager.CheckPitfallTrigger skips it from then on.
	/// </summary>
	public void OnPitfallTrigger()
	{
		IsTriggered = true;
		GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[id] : null;
		if (pitfallGameObject != null)
		{
			Pitfall pitfall = pitfallGameObject.GetComponent<Pitfall>();
			if (pitfall != null)
			{
				pitfall.OnPitfallTrigger();
			}
		}
	}

}
