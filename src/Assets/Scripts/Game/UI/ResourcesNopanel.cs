/*
 * Panel whose ColseUI destroys its own GameObject.
 */
using UnityEngine;

public class ResourcesNopanel : MonoBehaviour {

    public ResourcesNopanel()
    {
        
    }

    public void ColseUI()
    {
        GameObject.Destroy(this.gameObject);
    }
}
