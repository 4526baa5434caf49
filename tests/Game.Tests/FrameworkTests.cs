/*
 * Checks four framework pieces one at a time: the Messenger sending each broadcast only to
 * listeners of matching argument types, ServerTimer adding wall-clock time to the last reply,
 * TableViewController reusing cells when its data changes, and Lang lookup once the game has
 * started. The class is in the "Game" xUnit collection, so its tests never run in parallel with
 * other tests of that collection that touch the same static game state.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Base;
using Common.Tools;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class FrameworkTests
{
    [Fact]
    public void MessengerCallsOnlyListenersOfTheBroadcastTypesUntilRemoved()
    {
        var got = new List<string>();
        Callback none = () => got.Add("none");
        Callback<int> number = n => got.Add("int " + n);
        Callback<string> text = s => got.Add("string " + s);
        Messenger.AddListener("FrameworkTests.E", none);
        Messenger.AddListener("FrameworkTests.E", number);
        Messenger.AddListener("FrameworkTests.E", text);
        // Each broadcast reaches only the listener whose argument types match: the int broadcast
        // calls only the Callback<int>, and so on. The expected list therefore follows broadcast
        // order, not the order the listeners were added.
        Messenger.Broadcast("FrameworkTests.E", 5);
        Messenger.Broadcast("FrameworkTests.E", "x");
        Messenger.Broadcast("FrameworkTests.E");
        // After removal, the broadcast of 6 finds no int listener, so no "int 6" is added. The two
        // remaining listeners take other argument types, so they are not called either.
        Messenger.RemoveListener("FrameworkTests.E", number);
        Messenger.Broadcast("FrameworkTests.E", 6);
        Assert.Equal(new[] { "int 5", "string x", "none" }, got);
    }

    [Fact]
    public void ServerTimeIsTheLastReplyTimePlusTheTimeSince()
    {
        var timer = new ServerTimer();
        timer.UpdateTime(5000);
        Assert.Equal(5000ul, timer.GetServerTime());
        for (int i = 0; i < 20; i++) PlayerLoop.Frame();   // frames run fast: the time since is the clock's, not theirs
        System.Threading.Thread.Sleep(500);
        // The result is 5000 plus the 500 ms slept. The upper bound leaves room for the sleep and
        // scheduling to overrun.
        Assert.InRange(timer.GetServerTime(), 5500ul, 5900ul);
    }

    /// <summary>
    /// Init records the shown item and adds the cell to the static Used set, so a test can count
    /// the distinct cells that were ever given an item.
    /// </summary>
    class Row : TableViewCell
    {
        public static readonly HashSet<Row> Used = new HashSet<Row>();
        public object Shown;

        public override void Init(object obj)
        {
            Shown = obj;
            Used.Add(this);
        }
    }

    [Fact]
    public void TableViewShowsARowPerItemAndReusesItsCells()
    {
        var list = new GameObject("FrameworkTests.list");
        var controller = list.AddComponent<TableViewController>();
        controller.tableView = list.AddComponent<TableView>();
        controller.CellPrefab = new GameObject("row").AddComponent<Row>();
        var data = new ListData(new[] { "a", "b", "c" });
        controller.Data = data;
        // Rows are compared in Index order, not child order, so this checks the view's layout.
        Assert.Equal(new object[] { "a", "b", "c" }, Shown(list));
        // Removing "a" and adding "d" keeps three items. The count of three cells afterwards shows
        // the existing cells were given new items rather than new cells being made.
        data.RemoveAt(0);
        data.Add("d");
        Assert.Equal(new object[] { "b", "c", "d" }, Shown(list));
        Assert.Equal(3, Row.Used.Count);
    }

    [Fact]
    public void LangShowsTheTableTextAndTheIdOfATextTheTableLacks()
    {
        // Lang is read only after Game.Start.
        Game.Start();
        Assert.Equal("Notice", Lang.GetUIString(210011));
        // An id missing from the table comes back as its own digits.
        Assert.Equal("987654321", Lang.GetUIString(987654321));
    }

    /// <summary>
    /// Gathers what each Row shows, ordered by its Index.
    /// </summary>
    static object[] Shown(GameObject list) =>
        list.GetComponentsInChildren<Row>().OrderBy(r => r.Index).Select(r => r.Shown).ToArray();
}
