/*
 * Holds an army, its path points, an index, a time value and a step direction.
 */
using UnityEngine;

public class PatrolArmy
{
    public Army army;
    public Vector3[] path;
    public int index;
    public float time;

    public int indexDirection = 1;
}
