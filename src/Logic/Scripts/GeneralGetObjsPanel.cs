using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty panel, opened and closed by the canvas and used as its click target.
/// </summary>
public class GeneralGetObjsPanel :UIPanel  
{

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
