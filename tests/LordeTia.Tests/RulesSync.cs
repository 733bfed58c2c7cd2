/*
 * Tests the sync managers: a batching subclass and a one-by-one subclass of the sync base classes,
 * the concurrent queue they draw from, the retry back-off, and the app's event sync manager driven
 * through fake network changes and scripted server answers. Each test starts a run, waits until
 * the in-progress flag clears, and inspects what was sent. The event tests use the shared rig and
 * database, so they first flush and clear what earlier tests left.
 */
using System.Net;
using Plugin.Connectivity;
using Xunit;

namespace LordeTia.Tests
{
	[Collection("Rules")]
	public class RulesSync
	{
		/// <summary>
		/// Records each batch it is handed and takes those items off the queue itself. Online is
		/// what the base sees as connectivity, and AfterBatch runs a step between batches.
		/// </summary>
		class Batcher : SyncListManager<int>
		{
			public readonly List<List<int>> Batches = new List<List<int>>();

			public bool Online = true;
			public Action AfterBatch = () => { };

			public Batcher(List<int> items) : base(items) { }

			public void Start() { StartSyncQueueProcessing(); }
			public bool Busy { get { return isSyncInProgress; } }
			public int NextBackOff() { return GetExponentialBackOffRetryDuration(30); }
			public void Reset() { resetRetry(); }

			protected override async Task<bool> PerformSyncOperationForList(List<int> batch, CancellationToken token)
			{
				Batches.Add(batch);
				// The batch is removed from the queue here, so the next batch begins after it; the
				// expected order of items depends on this.
				DeqeueElements(batch.Count);
				AfterBatch();
				return true;
			}

			protected override bool isNetworkConnected() { return Online; }
			protected override void RegisterForConnectivityChanges() { }
			protected override void OnSyncQueueProcessingCancelled(OperationCanceledException e, List<int> batch) { }
		}

		[Fact]
		public void QueueIsSentInOrderedBatchesOfAtMostHundred()
		{
			var sync = new Batcher(Enumerable.Range(0, 250).ToList());
			sync.Start();
			Rig.WaitFor(() => !sync.Busy);
			// 250 items go out as 100, 100 and then the 50 left over.
			Assert.Equal(new[] { 100, 100, 50 }, sync.Batches.Select(b => b.Count));
			Assert.Equal(Enumerable.Range(0, 250), sync.Batches.SelectMany(b => b));
		}

		class OneByOne : SyncManager<int>
		{
			public readonly List<int> Sent = new List<int>();
			public bool FailNext;

			public OneByOne(List<int> items) : base(items) { }

			public void Start() { StartSyncQueueProcessing(); }
			public bool Busy { get { return isSyncInProgress; } }

			protected override void PerformSyncOperation(int item, CancellationToken token)
			{
				if (FailNext)
				{
					FailNext = false;
					throw new InvalidOperationException("server error");
				}
				// DeqeueSyncObject removes and returns the head item. A failing call throws before
				// this line, so its item stays queued.
				Sent.Add(DeqeueSyncObject());
			}

			protected override bool isNetworkConnected() { return true; }
			protected override void RegisterForConnectivityChanges() { }
			protected override void OnSyncQueueProcessingCancelled(OperationCanceledException e, int item) { }
		}

		[Fact]
		public void ARunEndedByNetworkLossOrAnErrorLetsTheNextStartSendTheRest()
		{
			var batches = new Batcher(Enumerable.Range(0, 150).ToList());
			// Going offline after the first batch ends the run with 50 items still queued.
			batches.AfterBatch = () => batches.Online = false;
			batches.Start();
			Rig.WaitFor(() => !batches.Busy);
			batches.Online = true;
			batches.Start();
			Rig.WaitFor(() => !batches.Busy);
			// The second start sends the remaining 50, so both runs together give 100 and then 50.
			Assert.Equal(new[] { 100, 50 }, batches.Batches.Select(b => b.Count));

			var single = new OneByOne(new List<int> { 1, 2 }) { FailNext = true };
			single.Start();
			Rig.WaitFor(() => !single.Busy);
			// The first call threw, so nothing was sent and the run ended; the next start sends 1
			// and then 2.
			Assert.Empty(single.Sent);
			single.Start();
			Rig.WaitFor(() => !single.Busy);
			Assert.Equal(new[] { 1, 2 }, single.Sent);
		}

		[Fact]
		public void ItemsAddedWhileASentBatchIsRemovedAreKept()
		{
			var queue = new ConcurrentQueueHandler<int>();
			bool adding = true;
			int removed = 0;
			var started = new ManualResetEventSlim();
			// As the sync does: peek a batch of at most a hundred, then remove that many.
			var sender = Task.Run(() =>
			{
				started.Set();
				// The sender loops while items are still being added or any remain queued. removed
				// is only written on this thread and read after Wait.
				while (Volatile.Read(ref adding) || queue.HasAnyMoreItems())
				{
					var batch = queue.PeekAllTillIndex(100);
					if (batch != null)
					{
						queue.DeqeueElementsTillIndex(batch.Count);
						removed += batch.Count;
					}
				}
			});
			started.Wait();
			for (int i = 0; i < 200_000; i++)
			{
				queue.AddItem(i);
				// The short spin spaces out the adds so that they interleave with the sender's
				// peeks and removals.
				Thread.SpinWait(20);
			}
			Volatile.Write(ref adding, false);
			sender.Wait();
			// The total matches only if no item added between a peek and its removal was lost.
			Assert.Equal(200_000, removed);
		}

		[Fact]
		public void BackOffDoublesFromThirtyAndResets()
		{
			// Only the back-off is used here, so no list of items is needed.
			var sync = new Batcher(null);
			// Each call doubles the previous delay, and Reset starts over at 30.
			Assert.Equal(new[] { 30, 60, 120, 240 }, Enumerable.Range(0, 4).Select(i => sync.NextBackOff()));
			sync.Reset();
			Assert.Equal(30, sync.NextBackOff());
		}

		public enum Answer { Accepted, BadRequest, ServerError, Offline }

		static FENNODEXSyncManager Manager()
		{
			FENNODEXController.getInstance();   // caches each event, as in the app
			return FENNODEXSyncManager.getInstance();
		}

		static bool Busy()
		{
			// isSyncInProgress is a private field of BaseSyncManager, so it is read by reflection.
			return Rig.Field<bool>(Manager(), typeof(BaseSyncManager<FENNODEXEvent>), "isSyncInProgress");
		}

		/// <summary>The network goes off and on again, which restarts the sending.</summary>
		static void NetworkReturns()
		{
			// Going off and then on again makes the manager start sending; the wait covers the
			// whole run.
			CrossConnectivity.OnNetworkChanged(false);
			CrossConnectivity.OnNetworkChanged(true);
			Rig.WaitFor(() => !Busy());
		}

		static int Cached()
		{
			return new DBTansactionHandler().GetAllEvents().Count;
		}

		/// <summary>
		/// Each row gives the server's answer, whether the two events stay cached, and whether a
		/// retry is scheduled. Accepted and bad request drop the events, a server error keeps them
		/// and schedules a retry, and offline keeps them without one.
		/// </summary>
		[Theory]
		[InlineData(Answer.Accepted, false, false)]
		[InlineData(Answer.BadRequest, false, false)]
		[InlineData(Answer.ServerError, true, true)]
		[InlineData(Answer.Offline, true, false)]
		public void EachServerAnswerDecidesWhatIsKept(Answer answer, bool kept, bool retry)
		{
			Rig.Init();
			Rig.SignIn(DateTime.Now.AddHours(1));
			Manager();
			// Leftovers from earlier tests are sent first, then the table and the record are
			// cleared, so the counts below start at zero.
			Rig.Rest.Answer = () => true;
			NetworkReturns();   // sends whatever an earlier test left
			new DBTansactionHandler().ClearTable<FENNODEXEvent>();
			lock (Rig.Rest.Sent) Rig.Rest.Sent.Clear();
			// A bad request gives status 400 and a server error 500, both thrown as
			// ResponseUnsuccesfulException; offline throws NetworkUnAvailableException.
			Rig.Rest.Answer = () => answer switch {
				Answer.Accepted => true,
				Answer.BadRequest => throw new ResponseUnsuccesfulException("bad", HttpStatusCode.BadRequest, ""),
				Answer.ServerError => throw new ResponseUnsuccesfulException("down", HttpStatusCode.InternalServerError, ""),
				_ => throw new NetworkUnAvailableException(NetworkUnAvailableException.networkError),
			};

			// Two events recorded while offline go out together when the network returns.
			CrossConnectivity.OnNetworkChanged(false);
			foreach (var uid in new[] { "A1", "A2" })
				EventGenerator.getInstance().OnEventGeneration(null, new FENNODEXEventArgument(new FENNODEXEvent {
					AssetUID = uid, EventType = "LOAD", EventTime = DateTime.Now.ToString(StringConstants.EventDateTimeFormat) }));
			// Nothing is sent while the network is off.
			Assert.Equal(0, Rig.Rest.SentCount);
			NetworkReturns();

			// Both events go out in one call, with A1 before A2 in the JSON.
			Assert.Equal(1, Rig.Rest.SentCount);
			Assert.True(Rig.Rest.Sent[0].IndexOf("A1") < Rig.Rest.Sent[0].IndexOf("A2"));
			Assert.Equal(kept ? 2 : 0, Cached());
			Assert.Equal(retry, Rig.Field<bool>(Manager(), typeof(BaseSyncManager<FENNODEXEvent>), "isRetryScheduled"));

			// Kept events are still queued and go out on the next start; removed ones do not.
			Rig.Rest.Answer = () => true;
			NetworkReturns();
			// Kept events are sent a second time, while dropped ones leave the count at one.
			Assert.Equal(kept ? 2 : 1, Rig.Rest.SentCount);
			// The cache ends empty either way.
			Assert.Equal(0, Cached());
		}

		/// <summary>
		/// With 30 seconds left the token is inside the one-minute margin and is refreshed first;
		/// with 120 seconds left it is used as it is.
		/// </summary>
		[Theory]
		[InlineData(30, true)]
		[InlineData(120, false)]
		public async Task TokenIsRefreshedBeforeTheCallWhenItExpiresWithinAMinute(int secondsLeft, bool refreshed)
		{
			Rig.Init();
			Rig.SignIn(DateTime.Now.AddSeconds(secondsLeft));
			// The rig's counters are shared, so they are reset before the call.
			Rig.Rest.Refreshes = 0;
			Rig.Rest.TokensUsed.Clear();

			await App.fennodexAPIManager.getCustomerList();

			Assert.Equal(refreshed ? 1 : 0, Rig.Rest.Refreshes);
			// The customer call is made exactly once, with the refreshed token when a refresh
			// happened.
			Assert.Equal(new[] { refreshed ? "new" : "old" }, Rig.Rest.TokensUsed);
			// The refreshed token is saved in the database, where later calls read it.
			Assert.Equal(refreshed ? "new" : "old", new DBTansactionHandler().GetUserDetail().access_token);
		}
	}
}
