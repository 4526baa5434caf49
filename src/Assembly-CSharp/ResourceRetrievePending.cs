/*
 * Records a named resource GameObject with its cache type, pending start time and duration.
 */
using UnityEngine;

public struct ResourceRetrievePending
{
    public string Name;
    public GameObject ResourceGameObject;
    public CacheResourceType ResourceType;
    public float BeginPendingTime;
    public float Duration;
}
