using UnityEngine;
using Common.Base;

/// <summary>
/// Holds no state or behaviour; Start and Update are empty.
/// </summary>
public class ImageEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
