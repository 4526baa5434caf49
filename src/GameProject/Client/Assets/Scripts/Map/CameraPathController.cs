/*
 * Tweens a camera along a chain of scene points, jumping to the first point and letting each
 * tween's completion call MoveNext again until the last point, where completion is broadcast.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;

public class CameraPathController : MonoSceneSingleton<CameraPathController>
{
	
    public GameObject[] PathPoints;
	public GameObject CameraObject;
	public float[] Durations;
	
	private int mNextIndex;
    
	void Start ()
    {
	}

	void Update()
	{       
    }
	
	public void StartPath()
	{
		// An empty path or a missing camera broadcasts completion at once, without moving
		// anything.
		if(PathPoints.Length <= 0 || CameraObject == null)
		{
			Messenger.Broadcast("NOTIFY_CAMERA_START_MOVE_OVER");
			return;
		}
		
		CameraObject.transform.position = PathPoints[0].transform.position;
		mNextIndex = 0;
		MoveNext();
	}	
	
	public void MoveNext()
	{
		mNextIndex++;
		Messenger.Broadcast("CAMERAL_STRETCH");
        if (mNextIndex >= PathPoints.Length)
		{
			Messenger.Broadcast("NOTIFY_CAMERA_START_MOVE_OVER");
			return;
        }

		Messenger.Broadcast<bool,float>("DISPLAY_CLOUD_MASK", false,2);
		Messenger.Broadcast("CAMERAL_STRETCH");
		// The leg to point k uses Durations[k-1], so three points read Durations[0] and
		// Durations[1].
		CameraObject.transform.DOMove(PathPoints[mNextIndex].transform.position, Durations[mNextIndex-1])
						.Play()
						.OnComplete(MoveNext);
	}

}
