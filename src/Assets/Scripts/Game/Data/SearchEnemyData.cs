/*
 * Serializable minimum search range used for finding enemies.
 */
using UnityEngine;
using System;

[Serializable]
public class SearchEnemyData
{
    public float MinSearchRange;
}
