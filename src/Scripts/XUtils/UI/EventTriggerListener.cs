/*
 * ClickEventHandler runs its callback when a mouse button is released over the object's collider,
 * unless the pointer is over UI at that moment. EventTriggerListener.Get returns the listener
 * component a GameObject or Transform already has, or adds one, so repeated calls share one
 * component.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickEventHandler : MonoBehaviour
{
    private Callback mCallback;

    public Callback callback{
        set{
            mCallback = value;
        }get{ 
            return mCallback;
        }
    }

    void OnMouseUp()
    {
        // Releases that land on UI are ignored, so a world object behind a panel does not react.
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        { 
            return;
        }

        if (mCallback != null)
            mCallback();
    }
}

public class EventTriggerListener : MonoBehaviour, IEventSystemHandler
{	
	/// <summary>
	/// Get the specified gameObject.
	/// </summary>
	/// <param name="go">Go.</param>
	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();

		if (listener == null)
		{ 
			listener = go.AddComponent<EventTriggerListener>();
		}
		return listener;
    }

    public static EventTriggerListener Get(Transform transform)
    {
        EventTriggerListener listener = transform.GetComponent<EventTriggerListener>();

        if (listener == null)
        {
            listener = transform.gameObject.AddComponent<EventTriggerListener>();
        }
        return listener;
    }
}
