/*
 * A totem map building that adds trigger-table data on top of the base initialisation. Its effect
 * interval is read from row dataId, and its upgrade cost and time from row dataId + 100.
 */
using System;
using Common.Base;

[Serializable]
public class TotemBuilding : TrapAndStatueBase
{
	public override void InitById(int iBuildingId, int iDataId)
	{
		base.InitById(iBuildingId, iDataId);
		TableInfo info = Singleton<TableDataManager>.GetInstance().triggerTable;
		if (info != null)
		{
			if(info.HasId(iDataId))
			{
				type = MapBuildingType.Snare;
				// Interval is read before the next-level check, so a max-level totem still gets
				// it.
				Interval = info.GetInt(dataId , "interval");
				if(!info.HasId(dataId+100))
				{
					IsMaxLevel = 3;
					return;
				}
				UpCostresourceType = info.GetIntArray(dataId + 100 , "upcostresourcetype");
				UpCostresourceAmount = info.GetIntArray(dataId + 100 , "upcostresourceamount");
				NeedTimeForLevelUP = info.GetInt(dataId + 100 , "uptime");
				UpDiamond = info.GetInt(dataId + 100 , "updiamond");
			}
		}
	}

	public void SetTotemID(int id)
	{
		OnlyId = id;
	}
}
