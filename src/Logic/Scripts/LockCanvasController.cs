/*
 * Tells LockCanvasManager when this canvas is destroyed.
 */
using UnityEngine;

public class LockCanvasController : MonoBehaviour
{
	// Use this for initialization
	void Start () {

	}
	
	void OnDestroy()
	{
		LockCanvasManager.GetInstance().OnCanvasDestroyed(this.gameObject);
	}
}
