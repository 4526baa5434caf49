/*
 * One dictionary maps each name to a list that can mix listener delegate types. Every AddListener
 * overload appends to that list, and every RemoveListener overload removes one entry from it.
 * Broadcast and RequireValue read through Listeners, which copies the list and keeps only entries
 * of the requested delegate type. So a broadcast whose argument types match no listener reaches no
 * one and raises no error. Cleanup drops every name at once.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Events by name: a broadcast reaches the listeners of that name whose callback has the broadcast's argument types,
/// in the order they were added. RequireValue asks the name's first CallbackReturn listener for a value.
/// </summary>
public static class Messenger
{
    private static readonly Dictionary<string, List<Delegate>> mEventTable = new Dictionary<string, List<Delegate>>();

    private static void Add(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (!mEventTable.TryGetValue(eventType, out list))
        {
            list = new List<Delegate>();
            mEventTable.Add(eventType, list);
        }
        // No duplicate check: a handler added twice runs twice per broadcast.
        list.Add(handler);
    }

    private static void Remove(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (mEventTable.TryGetValue(eventType, out list))
        {
            // Removes only the most recently added equal delegate, where delegate equality
            // compares target and method; a handler that was never added is ignored.
            int i = list.LastIndexOf(handler);
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
            // The name's entry is removed once its last listener goes.
            if (list.Count == 0)
            {
                mEventTable.Remove(eventType);
            }
        }
    }

    /// <summary>
    /// An iterator, so the lookup and the copy happen when a broadcast starts enumerating.
    /// </summary>
    private static IEnumerable<D> Listeners<D>(string eventType) where D : Delegate
    {
        List<Delegate> list;
        if (!mEventTable.TryGetValue(eventType, out list))
        {
            yield break;
        }
        // Snapshot copy: listeners added or removed by a handler during this broadcast don't
        // change who is called in it.
        foreach (Delegate d in list.ToArray())
        {
            // Entries whose delegate type doesn't convert to D are skipped.
            D handler = d as D;
            if (handler != null)
            {
                yield return handler;
            }
        }
    }

    public static void Cleanup()
    {
        mEventTable.Clear();
    }

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Add(eventType, handler); }
    public static void AddListener<T, U, V, F>(string eventType, Callback<T, U, V, F> handler) { Add(eventType, handler); }
    /// <summary>
    /// Five arguments use Action, not Callback, so a five-argument Broadcast matches only Action
    /// listeners.
    /// </summary>
    public static void AddListener<T, U, V, F, G>(string eventType, Action<T, U, V, F, G> handler) { Add(eventType, handler); }
    public static void AddListener(string eventType, CallbackReturn handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, CallbackReturn<T> handler) { Add(eventType, handler); }

    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U, V, F>(string eventType, Callback<T, U, V, F> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U, V, F, G>(string eventType, Action<T, U, V, F, G> handler) { Remove(eventType, handler); }
    public static void RemoveListener(string eventType, CallbackReturn handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, CallbackReturn<T> handler) { Remove(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        // A name with no listeners does nothing.
        foreach (Callback h in Listeners<Callback>(eventType)) h();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        foreach (Callback<T> h in Listeners<Callback<T>>(eventType)) h(arg1);
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        foreach (Callback<T, U> h in Listeners<Callback<T, U>>(eventType)) h(arg1, arg2);
    }

    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        foreach (Callback<T, U, V> h in Listeners<Callback<T, U, V>>(eventType)) h(arg1, arg2, arg3);
    }

    public static void Broadcast<T, U, V, F>(string eventType, T arg1, U arg2, V arg3, F arg4)
    {
        foreach (Callback<T, U, V, F> h in Listeners<Callback<T, U, V, F>>(eventType)) h(arg1, arg2, arg3, arg4);
    }

    public static void Broadcast<T, U, V, F, G>(string eventType, T arg1, U arg2, V arg3, F arg4, G arg5)
    {
        foreach (Action<T, U, V, F, G> h in Listeners<Action<T, U, V, F, G>>(eventType)) h(arg1, arg2, arg3, arg4, arg5);
    }

    public static object RequireValue(string eventType)
    {
        // Only the first matching listener runs; null is returned when none matches, which callers
        // can't tell apart from a listener returning null.
        foreach (CallbackReturn h in Listeners<CallbackReturn>(eventType)) return h();
        return null;
    }

    public static object RequireValue<T>(string eventType, T arg1)
    {
        foreach (CallbackReturn<T> h in Listeners<CallbackReturn<T>>(eventType)) return h(arg1);
        return null;
    }
}
