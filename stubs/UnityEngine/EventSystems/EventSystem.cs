// Stand-in for Unity (UnityEngine.EventSystems): not the engine. Only the members the game calls.
// There is no screen: the host's pointer (PlayerInput) tells the EventSystem which object it is over.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        [System.NonSerialized] GameObject selected;
        bool selecting;
        [System.NonSerialized] GameObject pointerOver;
        Vector2 pointerPosition;

        public GameObject currentSelectedGameObject => selected;

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting) { Debug.LogError("Attempting to select " + selected + "while already selecting an object."); return; }
            if (selected == this.selected) return;
            selecting = true;
            ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.deselectHandler);
            this.selected = selected;
            ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.selectHandler);
            selecting = false;
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        // Host side: the pointer now is at position, over go (null: over nothing).
        public void SetPointer(Vector2 position, GameObject go) { pointerPosition = position; pointerOver = go; }

        // What lies under eventData.position: the object under the host's pointer when it is there.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (pointerOver != null && pointerOver.activeInHierarchy && eventData.position == pointerPosition)
                raycastResults.Add(new RaycastResult { gameObject = pointerOver, screenPosition = pointerPosition });
        }

        protected override void OnEnable() { systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); }

        // The input module's per-frame step: the selected object gets its update.
        protected virtual void Update()
        {
            if (current == this && selected != null)
                ExecuteEvents.Execute(selected, new BaseEventData(this), ExecuteEvents.updateSelectedHandler);
        }
    }
}
