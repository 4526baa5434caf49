// Stand-in for Unity (UnityEngine.UI): not the engine. Only the members the game calls. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float m_Value;
        public float value
        {
            get => m_Value;
            // Always clamped to 0 to 1: this stub has no minValue, maxValue or wholeNumbers, which
            // Unity's Slider has (with 0 and 1 as defaults).
            set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        float m_Value;
        public float value
        {
            get => m_Value;
            set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        string m_Text = "";
        public string text
        {
            get => m_Text;
            set { string v = value ?? ""; if (v == m_Text) return; m_Text = v; onValueChanged.Invoke(v); }
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        public List<OptionData> options => m_Options;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        [System.NonSerialized] GameObject m_Dropdown;
        int m_Value;

        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<OptionData> options) => m_Options.AddRange(options);
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; }

        public virtual void OnPointerClick(PointerEventData eventData) => Show();

        // The open list is a child "Dropdown List" holding a Toggle per option, "Item i: text"; choosing one sets value and hides.
        public void Show()
        {
            // No template or blocker is used here, unlike Unity's Show, which clones the
            // dropdown's template and adds a blocker behind the list.
            if (!IsActive() || !IsInteractable() || m_Dropdown != null) return;
            m_Dropdown = new GameObject("Dropdown List");
            m_Dropdown.transform.SetParent(transform, false);
            for (int i = 0; i < options.Count; i++)
            {
                var item = new GameObject("Item " + i + ": " + options[i].text);
                item.transform.SetParent(m_Dropdown.transform, false);
                var label = new GameObject("Item Label").AddComponent<Text>();
                label.transform.SetParent(item.transform, false);
                label.text = options[i].text;
                var toggle = item.AddComponent<Toggle>();
                toggle.isOn = i == value;
                int index = i;
                toggle.onValueChanged.AddListener(on => { if (!on) toggle.isOn = true; value = index; Hide(); });
            }
        }

        public void Hide()
        {
            // The list is destroyed at once; Unity's Hide fades it out first and destroys it after
            // a short delay.
            if (m_Dropdown != null) Destroy(m_Dropdown);
            m_Dropdown = null;
        }
    }
}
