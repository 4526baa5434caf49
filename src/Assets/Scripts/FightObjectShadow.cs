using UnityEngine;

public class FightObjectShadow : MonoBehaviour
{
	public GameObject mShadow;
    // Use this for initialization
    void Start()
    {
		// Spawned with a fixed rotation of (90, 5, 0), then parented and centred on this unit so
		// it follows it.
		mShadow = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/Shadow"), Vector3.zero, Quaternion.Euler(90,5,0));
		mShadow.transform.parent = transform;
		mShadow.transform.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
   
    }
}
