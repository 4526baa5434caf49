using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class DigEndResource : MonoBehaviour
{
    /// <summary>
    /// Filled in the scene; nothing in this class reads it.
    /// </summary>
    public List<GameObject> ResourceInfos = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
