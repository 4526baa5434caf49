/*
 * Holds one target search's results: every hit goes in targets and also in the pawn or building
 * list; flag-type buildings also go in the trap list.
 */
using UnityEngine;
using System.Collections.Generic;
public class DefenseBuildingTarget
{
	public List<GameObject> targets = new List<GameObject>();
	public List<GameObject> PawnTargets = new List<GameObject>();
	public List<GameObject> BuildingTargets = new List<GameObject>();
	public List<GameObject> TrapTargets = new List<GameObject>();
}
