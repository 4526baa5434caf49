/*
 * Timer records for TimerManager. The base class holds the id, the next tick and the repeat
 * interval. Each subclass stores a callback with zero to three arguments, and DoAction passes them
 * back when the timer fires.
 */
using System;

namespace Common.Base
{
    /// <summary>A timer of TimerManager: its id, when it fires next (ms tick), its repeat interval (0 = once) and its call.</summary>
    public abstract class AbsTimerData
    {
        public uint NTimerId;
        public ulong UnNextTick;
        public int NInterval;

        public abstract void DoAction();
    }

    public class TimerData : AbsTimerData
    {
        public Action Action;

        public override void DoAction() { Action(); }
    }

    public class TimerData<T> : AbsTimerData
    {
        public Action<T> Action;
        public T Arg1;

        /// <summary>
        /// The argument is read when the timer fires, so changing Arg1 after scheduling changes
        /// what the call receives.
        /// </summary>
        public override void DoAction() { Action(Arg1); }
    }

    public class TimerData<T, U> : AbsTimerData
    {
        public Action<T, U> Action;
        public T Arg1;
        public U Arg2;

        public override void DoAction() { Action(Arg1, Arg2); }
    }

    public class TimerData<T, U, V> : AbsTimerData
    {
        public Action<T, U, V> Action;
        public T Arg1;
        public U Arg2;
        public V Arg3;

        public override void DoAction() { Action(Arg1, Arg2, Arg3); }
    }
}
