/*
 * Pairs a pitfall building with the effect objects spawned for it.
 */
using UnityEngine;
using System.Collections.Generic;
public class PitfallEffect
{

    public PitfallBuilding PitfallBuildingInfo;
    public List<GameObject> EffectGameObjectList = new List<GameObject>();
}
