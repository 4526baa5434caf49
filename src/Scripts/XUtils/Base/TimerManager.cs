/*
 * Runs a frame-driven timer scheduler. Each public AddTimer overload packs a handler and its
 * arguments into a timer record with a new id and a due time on a shared millisecond clock, then
 * enqueues it by that due time. Tick is called every frame by TimerRunner; it advances the clock
 * by the stopwatch time since the previous Tick and runs every due record, rescheduling those with
 * a positive interval. DelTimer cancels a timer by id. Enqueue, Peek, Dequeue and Remove all run
 * under mQueueLock, and the remaining helpers format second or millisecond counts as hh:mm:ss and
 * turn Unix timestamps into local dates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Common.Base
{
	public class TimerManager
	{
		private static uint mNextTimerId;

		/// <summary>
		/// Millisecond clock that only Tick advances; every due time is compared against it.
		/// </summary>
		private static uint mUnTick;
		
		/// <summary>
		/// Pending timers keyed by id, with UnNextTick as the priority. Tick stops at the first
		/// entry that is not yet due, so it relies on Peek returning the earliest due time.
		/// </summary>
		private static KeyedPriorityQueue<uint, AbsTimerData, ulong> mQueue = new KeyedPriorityQueue<uint, AbsTimerData, ulong>();

		private static List<AbsTimerData> mNextCall = new List<AbsTimerData>();

		private static readonly object mQueueLock = new object();

		private static Stopwatch mStopWatch = new Stopwatch();

		public static long UnixTime
		{
			get
			{
				TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
				// Whole seconds since the Unix epoch in UTC, with the fraction truncated.
				return (long)timeSpan.TotalSeconds;
			}
		}

		/// <summary>
		/// Common end point of the public overloads; the returned id is the value DelTimer takes.
		/// </summary>
		private static uint AddTimer(AbsTimerData p)
		{
			lock (TimerManager.mQueueLock)
			{
				mQueue.Enqueue(p.NTimerId, p, p.UnNextTick);
			}
			return p.NTimerId;
		}

		/// <summary>
		/// An interval of zero or less makes a one-shot timer, and start is the delay in
		/// milliseconds from the current clock.
		/// </summary>
		public static uint AddTimer(uint start, int interval, Action handler)
		{
			TimerData timerData = GetTimerData<TimerData>(new TimerData(), start, interval);
			timerData.Action = handler;
			return AddTimer(timerData);
		}
		
		public static uint AddTimer<T>(uint start, int interval, Action<T> handler, T arg1)
		{
			TimerData<T> timerData = GetTimerData<TimerData<T>>(new TimerData<T>(), start, interval);
			timerData.Action = handler;
			timerData.Arg1 = arg1;
			return AddTimer(timerData);
		}
		
		public static uint AddTimer<T, U>(uint start, int interval, Action<T, U> handler, T arg1, U arg2)
		{
			TimerData<T, U> timerData = GetTimerData<TimerData<T, U>>(new TimerData<T, U>(), start, interval);
			timerData.Action = handler;
			timerData.Arg1 = arg1;
			timerData.Arg2 = arg2;
			return AddTimer(timerData);
		}
		
		public static uint AddTimer<T, U, V>(uint start, int interval, Action<T, U, V> handler, T arg1, U arg2, V arg3)
		{
			TimerData<T, U, V> timerData = GetTimerData<TimerData<T, U, V>>(new TimerData<T, U, V>(), start, interval);
			timerData.Action = handler;
			timerData.Arg1 = arg1;
			timerData.Arg2 = arg2;
			timerData.Arg3 = arg3;
			return AddTimer(timerData);
		}

		public static void DelTimer(uint timerId)
		{
			lock (TimerManager.mQueueLock)
			{
				mQueue.Remove(timerId);
			}
		}
		
		private static T GetTimerData<T>(T p, uint start, int interval) where T : AbsTimerData
		{
			p.NInterval = interval;
			// The pre-increment makes the first id 1.
			uint next = ++mNextTimerId;
			p.NTimerId = next;
			// The +1 stops a timer from firing in a Tick that adds no time. For example, clock 500
			// with start 200 gives a due time of 701, and start 0 fires on the first later Tick
			// that adds at least 1 ms.
			p.UnNextTick = mUnTick + 1 + start;
			return p;
		}

		//遍历事件，执行每一项事件
		public static void Tick()
		{
			// The stopwatch is reset and started only here, so the first Tick adds nothing and
			// each later Tick adds the time since the one before.
			mUnTick += (uint)mStopWatch.ElapsedMilliseconds;
			mStopWatch.Reset();
			mStopWatch.Start();

			while (mQueue.Count != 0)
			{
				AbsTimerData peek;
				lock (TimerManager.mQueueLock)
				{
					peek = mQueue.Peek();
				}

				if (mUnTick < peek.UnNextTick)
				{
					break;
				}
				lock (TimerManager.mQueueLock)
				{
					mQueue.Dequeue();
				}
					
				if (peek.NInterval > 0)
				{
					// The next due time counts from the scheduled time, not from now, so after a
					// long frame the loop runs the timer again. With interval 100, due 701 and
					// clock 950, it runs for 701, 801 and 901 in one Tick and waits at 1001.
					peek.UnNextTick += (ulong)peek.NInterval;
					// The timer is put back in the queue before DoAction, so a DelTimer called
					// from inside the handler still removes it.
					lock (TimerManager.mQueueLock)
					{
						mQueue.Enqueue(peek.NTimerId, peek, peek.UnNextTick);
					}
					peek.DoAction();
					
				}
				else
				{
					peek.DoAction();
				}
			}

			//执行不需要加入到执行队列的回调方法（不然会导致死循环）
			for (int i = 0; i < mNextCall.Count; i++)
			{
				mNextCall[i].DoAction();
			}
			//清掉
			mNextCall.Clear();
		}

		public static void Clear()
		{
			// The clock and the id counter keep their values.
			mQueue.Clear();
			mNextCall.Clear();
		}
		
		/// <summary>
		/// 根据秒数返回时间格式"07:08:19" 
		/// </summary>
		/// <param name="second"> Second. </param> 
		public static string FormatTimeBySecond(uint second)
		{
			// Hours do not wrap at 24, so 90000 gives "25:00:00". For 25699, the parts are 7, 8
			// and 19, giving "07:08:19".
			float hour = (float)(second / 3600);
			float min = (float)(second % 3600 / 60);
			float sec =  (float)(second % 3600 % 60);
			
			string strSec = sec >= 10 ? Convert.ToString(sec) :  "0" + sec;
			string strMin = min >= 10 ? Convert.ToString(min) :  "0" + min;
			string strHour = hour >= 10 ? Convert.ToString(hour) :  "0" + hour;
			
			return string.Format("{0}:{1}:{2}", strHour, strMin, strSec);
		}
		
		/// <summary>
		/// 根据毫秒数返回时间格式"07:08:19" 
		/// </summary>
		/// <param name="ms"> Milliseconds. </param> 
		public static string FormatTimeByMS(uint ms)
		{
			// Integer division drops the remainder, so 1999 ms shows as "00:00:01".
			uint second = ms/1000;
			return FormatTimeBySecond(second);
		}
		
		public static DateTime UnixConvertDate(string timeStamp)
		{
			// The epoch converted to the local zone, so the returned date is in local time.
			DateTime dtStar = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			// Appending seven zeros turns seconds into 100-ns ticks, so "60" becomes 600000000
			// ticks, which is 60 seconds. Text that is not a whole number makes long.Parse throw.
			long lTime = long.Parse(new System.Text.StringBuilder().Append(timeStamp).Append("0000000").ToString());
			TimeSpan toNow = new TimeSpan(lTime);
			return dtStar.Add(toNow);
		}
	}

	public class TimerRunner : MonoSingleton<TimerRunner>
	{
		
		private void Update()
		{
			// This is the only caller of Tick shown, so timers advance once per frame of this
			// singleton.
			TimerManager.Tick();
		}
	}
}
