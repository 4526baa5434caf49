/*
 * Tracks the single closest target offered so far. Heroes, soldiers and buildings compete on
 * distance alone, and only a strictly smaller distance replaces the current target, so ties keep
 * the earlier object. ClearTargets resets to no object at float.MaxValue.
 */
using UnityEngine;

public class AttackTargets
{
    public GameObject NearestObject;

    public float NearestDistance = float.MaxValue;

    public void AddHero(GameObject hero, float distance)
    {
        if (distance < NearestDistance)
        {
            NearestDistance = distance;
            NearestObject = hero;
        }
    }
    public void AddSoldier(GameObject soldier, float distance)
    {
        if (distance < NearestDistance)
        {
            NearestDistance = distance;
            NearestObject = soldier;
        }
    }

    public void AddBuilding(GameObject building, float distance)
    {
        if (distance < NearestDistance)
        {
            NearestDistance = distance;
            NearestObject = building;
        }
    }

    public void ClearTargets()
    {
        NearestObject = null;
        NearestDistance = float.MaxValue;
    }
}
