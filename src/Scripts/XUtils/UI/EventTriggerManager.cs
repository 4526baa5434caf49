/*
 * Routes Unity EventSystem pointer, drag and selection events to delegates that
 * EventTriggerManager stores on per-event handler components, adding each component on first use.
 * Every handler first checks the shared WhiteList: when the list has entries, only listed objects
 * pass and events on any other object are dropped, and an empty list lets everything through.
 * Events that pass call the stored delegate with the object and the event data. The down and up
 * handlers also call a plain Callback, and the click handler adds a one-shot injected callback and
 * a button sound. ClearWhiteList lifts the restriction and broadcasts that through Messenger.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;
using UnityEngine.EventSystems;

public class EventPointerClickHandler : MonoBehaviour, IPointerClickHandler
{
	public VoidPointerDataDelegate ClickHandler;
    public Callback<GameObject> InjectCallBack;

    /// <summary>
    /// The order is the whitelist gate, then the one-shot injected callback, then the regular
    /// handler, which is skipped for a Button that is not interactable, and finally the click
    /// sound.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData) 
    {
        bool isRegion = false;
        if (EventTriggerManager.WhiteList.Count>0)
        {
            // Comparison uses Unity's == on GameObject, so a null entry matches nothing. A list
            // holding only null therefore blocks every object.
            isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (InjectCallBack != null)
        {
            // The injection runs even when ClickHandler is null or the Button is not interactable.
            // It is cleared after one call, so it fires on the next click that passes the gate and
            // then never again unless it is injected again.
            InjectCallBack(gameObject);
            InjectCallBack = null;
        }
		if (ClickHandler == null) 
			return;
        
		var ss = gameObject.GetComponent<Button>();
		// A Button that is not interactable skips both the handler and the sound, but a plain
		// object with no Button always gets through.
		if (ss != null && !ss.interactable)
			return;
        
		ClickHandler (gameObject,eventData);
        
		// The sound plays only after ClickHandler has run, and only when an AudioPlayer instance
		// exists.
		if(MonoSingleton<AudioPlayer>.GetInstance()!=null)
        	MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_button_click");
    }

}

public class EventPointerEnterHandler : MonoBehaviour, IPointerEnterHandler
{
	public VoidPointerDataDelegate EnterHandler;
	
    public virtual void OnPointerEnter(PointerEventData eventData) 
    {
        // The same whitelist gate as clicks, followed by EnterHandler alone, with no Button check
        // and no sound.
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (EnterHandler != null)
			EnterHandler(gameObject,eventData);
    }
}

public class EventPointerExitHandler : MonoBehaviour, IPointerExitHandler
{
	public VoidPointerDataDelegate ExitHandler;

    public virtual void OnPointerExit(PointerEventData eventData)
    {

        // Exit events are gated the same way, so an object that leaves the whitelist mid-hover
        // does not receive its exit call.
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (ExitHandler != null)
			ExitHandler(gameObject,eventData);
    }
}

public class EventPointerDownHandler : MonoBehaviour, IPointerDownHandler
{
	public VoidPointerDataDelegate DownHandler;
    public Callback Callback;

    public virtual void OnPointerDown(PointerEventData eventData)
    {

        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        // DownHandler runs first, then Callback. Unlike the click injection, Callback is not
        // cleared, so it runs on every later press too.
        if (DownHandler != null)
			DownHandler(gameObject,eventData);

        if (Callback != null)
            Callback();
    }
}

public class EventPointerUpHandler : MonoBehaviour, IPointerUpHandler
{
	public VoidPointerDataDelegate UpHandler;
    public Callback Callback;

    public virtual void OnPointerUp(PointerEventData eventData)
    {

        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        // Mirrors the down handler: UpHandler first, then a Callback that stays set.
        if (UpHandler != null)
			UpHandler(gameObject,eventData);

        if (Callback != null)
            Callback();
    }
}

public class EventBeginDragHandler : MonoBehaviour, IBeginDragHandler
{

	public VoidPointerDataDelegate BeginDragHandler;
	
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The drag begin, drag and drag end handlers each gate separately. If the whitelist
        // changes during a drag, some of the three may be dropped while others run.
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (BeginDragHandler != null)
			BeginDragHandler(gameObject,eventData);
    }
}

public class EventDragHandler : MonoBehaviour, IDragHandler
{
	public VoidPointerDataDelegate DragHandler;
	
    public virtual void OnDrag(PointerEventData eventData)
    {
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (DragHandler != null)
			DragHandler(gameObject, eventData);
    }
}

public class EventEndDragHandler : MonoBehaviour, IEndDragHandler
{
	public VoidPointerDataDelegate EndDragHandler;
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (EndDragHandler != null)
			EndDragHandler(gameObject,eventData);
    }
}

public class EventSelectDataHandler : MonoBehaviour, ISelectHandler
{
	public VoidSelectDataDelegate SelectHandler;
    public virtual void OnSelect(BaseEventData eventData)
    {

        // Selection events carry BaseEventData rather than pointer data, so they use
        // VoidSelectDataDelegate.
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (SelectHandler != null)
			SelectHandler(gameObject,eventData);
    }
}

public class EventDeselectDataHandler : MonoBehaviour, IDeselectHandler
{
	/// <summary>
	/// Despite its name, this field holds the deselect handler, and SetDesSelectHandler assigns it.
	/// </summary>
	public VoidSelectDataDelegate SelectHandler;
    public void OnDeselect(BaseEventData eventData)
    {

        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (SelectHandler != null)
			SelectHandler(gameObject,eventData);
    }
}

public class EventUpdateSelectDataHandler : MonoBehaviour, IUpdateSelectedHandler
{
	public VoidSelectDataDelegate UpdateSelectHandler;
    public virtual void OnUpdateSelected(BaseEventData eventData)
    {
        // Runs the gate and delegate for each update-selected event the EventSystem sends while
        // the object stays selected.
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool isRegion = false;
            for (int i = 0; i < EventTriggerManager.WhiteList.Count; i++)
            {
                if (EventTriggerManager.WhiteList[i] == gameObject)
                {
                    isRegion = true;
                    break;
                }
            }
            if (!isRegion)
                return;
        }
        if (UpdateSelectHandler != null)
			UpdateSelectHandler(gameObject,eventData);
    }
}

public class EventTriggerManager
{
    /// <summary>
    /// The shared gate that every handler above reads. Empty means no restriction; otherwise only
    /// the listed objects receive events.
    /// </summary>
    public static List<GameObject> WhiteList = new List<GameObject>();

    /// <summary>
    /// Returns one of three fixed labels. The first is for an empty list, the second for a null
    /// first entry, and the third adds the first entry's name, so later entries are not reported.
    /// </summary>
    public static string ifNowHaveOneThing()
    {
        if (WhiteList.Count != 0)
        {
            if (WhiteList[0] == null)
                return "全屏蔽";
            else
                return "特殊屏蔽：" + WhiteList[0].name;
        }
        else
        {
            return "点击无屏蔽";
        }
    }

    public static void SetClickHandler(GameObject obj, VoidPointerDataDelegate handler) {

		// The object's existing click component is reused, so calling this again replaces the
		// delegate instead of adding a second component.
		EventPointerClickHandler trigger = obj.GetComponent<EventPointerClickHandler>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventPointerClickHandler>();
        }
        if(trigger!=null)
			trigger.ClickHandler = handler;
    }

    /// <summary>
    /// This attaches only to a click component that already exists. If SetClickHandler has not been
    /// called on obj, the callback is dropped.
    /// </summary>
    public static void InjectClickHandler(GameObject obj, Callback<GameObject> cb)
    {
        EventPointerClickHandler trigger = obj.GetComponent<EventPointerClickHandler>();
        if(trigger!=null)
            trigger.InjectCallBack = cb;
    }

	public static void SetEnterHandler(GameObject obj, VoidPointerDataDelegate handler) {

		EventPointerEnterHandler trigger = obj.GetComponent<EventPointerEnterHandler>();
		if (trigger == null)
		{
			trigger = obj.AddComponent<EventPointerEnterHandler>();
		}
		// Assigning replaces any earlier delegate, and passing null turns enter events off for
		// this object.
		trigger.EnterHandler = handler;
	}

	public static void SetExitHandler(GameObject obj, VoidPointerDataDelegate handler)
    {
		EventPointerExitHandler trigger = obj.GetComponent<EventPointerExitHandler>();
		if (trigger == null)
		{
			trigger = obj.AddComponent<EventPointerExitHandler>();
		}
		trigger.ExitHandler = handler;
	}

	/// <summary>
	/// Shares one down component with InjectDownEvent, so each method sets its own field and leaves
	/// the other's as it is.
	/// </summary>
	public static void SetDownHandler(GameObject obj, VoidPointerDataDelegate handler)
    {
        EventPointerDownHandler trigger = obj.GetComponent<EventPointerDownHandler>();
        if (trigger == null)
        {
            trigger = obj.GetComponent<EventPointerDownHandler>();
            if (trigger == null)
            {
                trigger = obj.AddComponent<EventPointerDownHandler>();
            }
        }
        if (trigger != null)
        { 
            trigger.DownHandler = handler;
        }
    }

    public static void InjectDownEvent(GameObject obj, Callback handler)
    {
        // A null obj returns without doing anything, while SetDownHandler calls GetComponent on
        // obj directly.
        if (obj == null)
            return;

        EventPointerDownHandler trigger = obj.GetComponent<EventPointerDownHandler>();
        if (trigger == null)
        {
            trigger = obj.GetComponent<EventPointerDownHandler>();
            if (trigger == null)
            {
                trigger = obj.AddComponent<EventPointerDownHandler>();
            }
        }
        if (trigger != null)
        {
            trigger.Callback = handler;
        }
    }

	/// <summary>
	/// Shares one up component with InjectUpEvent, and AddComponent runs only when the object has
	/// none yet.
	/// </summary>
	public static void SetUpHandler(GameObject obj, VoidPointerDataDelegate handler)
    {
        EventPointerUpHandler trigger = obj.GetComponent<EventPointerUpHandler>();
        if (trigger == null)
        {
            trigger = obj.GetComponent<EventPointerUpHandler>();
            if (trigger == null)
            {
                trigger = obj.AddComponent<EventPointerUpHandler>();
            }

        }

        if (trigger != null)
        { 
            trigger.UpHandler = handler;
        }
    }

    public static void InjectUpEvent(GameObject obj, Callback handler)
    {
        // A null obj returns early, like InjectDownEvent.
        if (obj == null)
            return;

        EventPointerUpHandler trigger = obj.GetComponent<EventPointerUpHandler>();
        if (trigger == null)
        {
            trigger = obj.GetComponent<EventPointerUpHandler>();
            if (trigger == null)
            {
                trigger = obj.AddComponent<EventPointerUpHandler>();
            }
        }

        if (trigger != null)
        {
            trigger.Callback = handler;
        }
    }

	public static void SetBeginDragHandler(GameObject obj, VoidPointerDataDelegate handler)
    {
		EventBeginDragHandler trigger = obj.GetComponent<EventBeginDragHandler>();
        if (trigger == null)
        {
			// The component is added on the first call only; later calls just swap
			// BeginDragHandler.
			trigger = obj.AddComponent<EventBeginDragHandler>();
        }
		trigger.BeginDragHandler = handler;
    }
	public static void SetDragHandler(GameObject obj, VoidPointerDataDelegate handler)
    {
        EventDragHandler trigger = obj.GetComponent<EventDragHandler>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventDragHandler>();
        }
        // Setting null leaves the component in place but makes OnDrag do nothing after the gate.
        trigger.DragHandler = handler;
    }

	public static void SetEndDragHandler(GameObject obj, VoidPointerDataDelegate handler)
    {
		EventEndDragHandler trigger = obj.GetComponent<EventEndDragHandler>();
        if (trigger == null)
        {
			trigger = obj.AddComponent<EventEndDragHandler>();
        }
		// Replaces any earlier end-drag delegate on the same component.
		trigger.EndDragHandler = handler;
    }
	public static void SetSelectHandler(GameObject obj, VoidSelectDataDelegate handler)
    {
		EventSelectDataHandler trigger = obj.GetComponent<EventSelectDataHandler>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventSelectDataHandler>();
        }
        // Replaces any earlier select delegate on the same component.
        trigger.SelectHandler = handler;
    }

	public static void SetDesSelectHandler(GameObject obj, VoidSelectDataDelegate handler)
    {
        EventDeselectDataHandler trigger = obj.GetComponent<EventDeselectDataHandler>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventDeselectDataHandler>();
        }
        // Stores into the deselect component's field, which is also named SelectHandler.
        trigger.SelectHandler = handler;
    }

    public static void AddWhiteList(GameObject obj)
    {
        // Duplicates and null are accepted. A null entry matches no object, so it restricts events
        // without letting any object through.
        WhiteList.Add(obj);
    }

    public static void ClearWhiteList()
    {
        // The list is emptied before the broadcast, so anything reacting to "CLEAR_WHITE_LIST"
        // already sees no restriction.
        WhiteList.Clear();
        Messenger.Broadcast("CLEAR_WHITE_LIST");
    }
}
