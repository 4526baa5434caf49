using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The Unity stand-in is one world per process (scene loads drop other tests' objects): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UiEventsTests
{
    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    [Fact]
    public void ClickOnALabelReachesItsButtonOnClickUnlessNotInteractable()
    {
        var button = new GameObject("btn").AddComponent<Button>();
        var label = Child("label", button.gameObject);
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        Assert.Same(button.gameObject, ExecuteEvents.ExecuteHierarchy(label, new PointerEventData(null), ExecuteEvents.pointerClickHandler));
        button.interactable = false;
        ExecuteEvents.ExecuteHierarchy(label, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ClickRunsTheEventTriggerEntriesOfItsType()
    {
        var trigger = new GameObject("trigger").AddComponent<EventTrigger>();
        BaseEventData got = null;
        int downs = 0;
        var click = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        click.callback.AddListener(d => got = d);
        var down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        down.callback.AddListener(d => downs++);
        trigger.triggers.Add(click);
        trigger.triggers.Add(down);
        var data = new PointerEventData(null);
        Assert.True(ExecuteEvents.Execute(trigger.gameObject, data, ExecuteEvents.pointerClickHandler));
        Assert.Same(data, got);
        Assert.Equal(0, downs);
    }

    [Fact]
    public void ToggleTurnedOnInAGroupTurnsTheOthersOff()
    {
        var root = new GameObject("tabs");
        var group = root.AddComponent<ToggleGroup>();
        var a = Child("a", root).AddComponent<Toggle>();
        var b = Child("b", root).AddComponent<Toggle>();
        a.group = group;
        b.group = group;
        a.isOn = true;
        bool? aSaid = null;
        a.onValueChanged.AddListener(on => aSaid = on);
        ExecuteEvents.Execute(b.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        Assert.True(b.isOn);
        Assert.False(a.isOn);
        Assert.False(aSaid);
    }
}
