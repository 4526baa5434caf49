/*
 * Instantiates the building prefab named by info.model at info.CenterPos, then sets up its
 * components according to info.type. Every type gets Building and attachment-render setup when
 * those components exist. Towers, barracks, bases, flags and snares each get extra setup, and some
 * of it depends on the scene type or the map entry mode.
 */
using Common.Base;
using UnityEngine;

public class BuildingFactory : Singleton<BuildingFactory>
{
    public GameObject createBuilding(MapBuilding info, int campID = 0)
    {

		GameObject building = GameObject.Instantiate(Util.LoadResource<GameObject>( "Prefab/Buildings/" + info.model), info.CenterPos, Quaternion.identity) as GameObject;

		// Unattackable and Obstacle buildings skip Attackable setup even when the prefab carries
		// the component.
		if(info.type != MapBuildingType.Unattackable&&info.type != MapBuildingType.Obstacle)
		{
	        Attackable attackable = building.GetComponent<Attackable>();
	        if (attackable != null)
	        {
	            attackable.Init(info.attackable, info.damage, false, null);
	        }
		}

		Building build = building.GetComponent<Building>();
		
		if (build != null)
        {
            build.Init(info);
        }
		
		AttachmentRender attachRender = building.GetComponent<AttachmentRender>();
        if (attachRender != null)
        {
            // Receives the Building component found above, which is null when the prefab has none.
            attachRender.InitAttachmentRender(build);
        }
		
		// Towers get their controller only in a fight scene, and the prefab must then carry a
		// TowerController.
		if (info.type == MapBuildingType.Tower && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
			building.GetComponent<TowerController>().Init(info,info.tower, info.damage);
        }
		
		if (info.type == MapBuildingType.Barrack )
        {
			// Barracks get a new BarrackController, and campID is used only here. In the two king
			// defense modes only the barrack id is set; otherwise the barrack is also given its
			// path grid index and size.
			BarrackController bkCpt = building.AddComponent<BarrackController>();
			bkCpt.SetCampID(campID);
			if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
				 MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				bkCpt.SetBarrackIDByKingDefense(info.dataId);
			}else
			{
				bkCpt.InitBarrack(info.dataId, info.GridPosIndexForPath, info.PathGridSize);
			}
			
        }
		
		// Outside the map editor, creating a base broadcasts its position on MAIN_BUILDING_CREATE.
		if (info.type == MapBuildingType.Base && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
        {
			Messenger.Broadcast<Vector3>("MAIN_BUILDING_CREATE",building.transform.position);
        }

		if(info.type == MapBuildingType.Flag)
		{
			// Flag buildings must be a PitfallBuilding and Snare buildings a TotemBuilding for
			// these casts to pass real data.
			building.GetComponent<Pitfall>().Init((info as PitfallBuilding));
		}else if(info.type == MapBuildingType.Snare)
		{
			building.GetComponent<Totem>().Init((info as TotemBuilding));
		}
		
		return building;
    }

    public override void OnUninitSingleton()
    {
    }
}
