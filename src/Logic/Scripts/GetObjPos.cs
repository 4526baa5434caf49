using UnityEngine;

/// <summary>
/// Marker that the canvas searches for under its container to remove slots on close.
/// </summary>
public class GetObjPos : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
