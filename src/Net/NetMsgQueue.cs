/*
 * Enqueue, from the receiving thread, and Dispatch, on the main thread, share mReceived under a
 * lock. mHandlers has no lock, so handlers should be added and removed on Dispatch's thread.
 * Dispatch looks up each package's dataId and calls the combined delegate for it, or logs when
 * none is registered.
 */
using System;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// Received messages wait here until the main thread hands each one to the handlers registered for its id.
/// </summary>
public static class NetMsgQueue
{
    private static readonly Dictionary<int, EventHandler> mHandlers = new Dictionary<int, EventHandler>();
    private static readonly Queue<NetPackage> mReceived = new Queue<NetPackage>();

    public static void AddHandler(int msgId, EventHandler handler)
    {
        EventHandler old;
        mHandlers.TryGetValue(msgId, out old);
        // Combine with a null old gives the handler alone; several handlers for one id run in the
        // order they were added.
        mHandlers[msgId] = (EventHandler)Delegate.Combine(old, handler);
    }

    /// <summary>
    /// Unchecked cast: a uint above int.MaxValue becomes a negative id.
    /// </summary>
    public static void AddHandler(uint msgId, EventHandler handler) { AddHandler((int)msgId, handler); }

    public static void AddHandler(Enum msgId, EventHandler handler) { AddHandler(Convert.ToInt32(msgId), handler); }

    public static void RemoveHandler(int msgId, EventHandler handler)
    {
        EventHandler old;
        if (!mHandlers.TryGetValue(msgId, out old))
            return;
        old = (EventHandler)Delegate.Remove(old, handler);
        // Removing the last handler drops the id.
        if (old == null)
            mHandlers.Remove(msgId);
        else
            mHandlers[msgId] = old;
    }

    public static void RemoveHandler(uint msgId, EventHandler handler) { RemoveHandler((int)msgId, handler); }

    public static void RemoveHandler(Enum msgId, EventHandler handler) { RemoveHandler(Convert.ToInt32(msgId), handler); }

    /// <summary>Called from the receiving thread.</summary>
    public static void Enqueue(NetPackage package)
    {
        lock (mReceived)
            mReceived.Enqueue(package);
    }

    /// <summary>Called on the main thread each frame: hands every waiting message to its handlers.</summary>
    public static void Dispatch()
    {
        while (true)
        {
            NetPackage package;
            // The lock is held only to take one package, so handlers run without blocking Enqueue,
            // and anything enqueued meanwhile is handled in this same call.
            lock (mReceived)
            {
                if (mReceived.Count == 0)
                    return;
                package = mReceived.Dequeue();
            }
            EventHandler handler;
            // Handlers receive a null sender.
            if (mHandlers.TryGetValue(package.dataId, out handler))
                handler(null, new EventArgsNetPackage(package));
            else
                GLogger.LogInformation(1, "net", "no handler for message " + package.dataId);
        }
    }
}
