using UnityEngine;

/// <summary>
/// Start is empty, so this component adds no behaviour to its object.
/// </summary>
public class BindPlatformController : MonoBehaviour {
    // Use this for initialization
    void Start () {
    
    }
}
