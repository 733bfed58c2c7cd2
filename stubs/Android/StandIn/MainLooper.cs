// Stands in for Android's main Looper/Handler: the app's UI thread queue. Items are posted from any
// thread (or delayed), and run one at a time on the thread that drives RunUntilIdle/RunFor; its
// SynchronizationContext makes `await` continue on that thread as on a phone.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.StandIn
{
	public static class MainLooper
	{
		class Item
		{
			public long Due;
			public long Seq;
			public Action Action;
		}

		class LooperContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state)
			{
				MainLooper.Post(() => d(state));
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				if (IsMainThread)
				{
					d(state);
					return;
				}
				using (var done = new ManualResetEventSlim())
				{
					Exception error = null;
					MainLooper.Post(() =>
					{
						try { d(state); }
						catch (Exception e) { error = e; }
						finally { done.Set(); }
					});
					done.Wait();
					if (error != null)
						throw new System.Reflection.TargetInvocationException(error);
				}
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		static readonly object gate = new object();
		static readonly List<Item> items = new List<Item>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static readonly LooperContext context = new LooperContext();
		static long seq;
		static long runCount;
		static int mainThreadId = -1;

		public static SynchronizationContext Context { get { return context; } }

		public static bool IsMainThread { get { return Thread.CurrentThread.ManagedThreadId == mainThreadId; } }

		/// <summary>
		/// Android prepares the main Looper before app code runs. Here no thread is the main thread
		/// until Install records its caller, so before that IsMainThread is false everywhere and
		/// Send always goes through the queue.
		/// </summary>
		public static void Install()
		{
			mainThreadId = Thread.CurrentThread.ManagedThreadId;
			SynchronizationContext.SetSynchronizationContext(context);
		}

		public static void Post(Action action)
		{
			PostDelayed(action, TimeSpan.Zero);
		}

		public static void PostDelayed(Action action, TimeSpan delay)
		{
			if (delay < TimeSpan.Zero)
				delay = TimeSpan.Zero;
			lock (gate)
			{
				items.Add(new Item { Due = clock.ElapsedTicks + (long)(delay.TotalSeconds * Stopwatch.Frequency), Seq = seq++, Action = action });
				Monitor.PulseAll(gate);
			}
		}

		// how many items have run so far
		public static long RunCount
		{
			get { return Interlocked.Read(ref runCount); }
		}

		// true while items are queued (due now or later)
		public static bool HasPending
		{
			get { lock (gate) return items.Count > 0; }
		}

		// true while an item is due now
		public static bool HasDue
		{
			get { lock (gate) return Next(clock.ElapsedTicks) != null; }
		}

		static Item Next(long now)
		{
			Item next = null;
			foreach (var item in items)
				if (item.Due <= now && (next == null || item.Due < next.Due || (item.Due == next.Due && item.Seq < next.Seq)))
					next = item;
			return next;
		}

		static bool RunOne()
		{
			Item next;
			lock (gate)
			{
				next = Next(clock.ElapsedTicks);
				if (next == null)
					return false;
				items.Remove(next);
			}
			Interlocked.Increment(ref runCount);
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(context);
			try
			{
				next.Action();
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
			return true;
		}

		/// <summary>
		/// Unlike Android's endless loop, this returns once no item is due, leaving delayed items
		/// queued.
		/// </summary>
		public static void RunUntilIdle()
		{
			while (RunOne())
			{
			}
		}

		public static void RunFor(TimeSpan time)
		{
			long end = clock.ElapsedTicks + (long)(time.TotalSeconds * Stopwatch.Frequency);
			while (true)
			{
				RunUntilIdle();
				lock (gate)
				{
					long now = clock.ElapsedTicks;
					if (now >= end)
						return;
					long wake = end;
					foreach (var item in items)
						if (item.Due < wake)
							wake = item.Due;
					if (wake > now)
					{
						var wait = TimeSpan.FromSeconds((double)(wake - now) / Stopwatch.Frequency);
						Monitor.Wait(gate, wait < TimeSpan.FromMilliseconds(1) ? TimeSpan.FromMilliseconds(1) : wait);
					}
				}
			}
		}
	}
}
