/*
 * Keeps one instance that loads stored events into the sync queue, enqueues each newly generated
 * event and starts processing. It stops or restarts processing on app background, foreground and
 * connectivity changes. A batch is serialized to the server format and sent. On success or a
 * BadRequest the same number of items is trimmed from the front of the queue and removed from the
 * local store. Other response failures schedule a backoff retry.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace LordeTia
{
	/// <summary>
	/// Sends queued FENNODEXEvent batches to the server; the queue is seeded from the local store so
	/// unsent events survive restarts.
	/// </summary>
	public class FENNODEXSyncManager : SyncListManager<FENNODEXEvent>
	{
		private static FENNODEXSyncManager _syncManager;
		private bool isNetworkConnectivityCallbackRegistered;

		public static FENNODEXSyncManager getInstance()
		{
			if (_syncManager == null)
			{
				_syncManager = new FENNODEXSyncManager();
			}
			return _syncManager;
		}

		public void OnEventAdded(Object sender, FENNODEXEventArgument eventArg)
		{
			AddToSyncQueue(eventArg.eventGenerated);
		}

		public void Cancel()
		{
			CancelProcessing();
		}

		private FENNODEXSyncManager() : base(new DBTansactionHandler().GetAllEvents())
		{
			RegisterForConnectivityChanges();
			// Going to the background stops current work, drops any pending retry and stops
			// listening for connectivity, so nothing restarts until the foreground handler runs.
			App.onAppEnteredBackground += delegate
			{
				CancelProcessing();
				cancelRetryProcess();
				UnRegisterForConnectivityChanges();
			};

			App.onAppEnteredForeground += delegate
			{
				StartSyncQueueProcessing();
				if(!isNetworkConnectivityCallbackRegistered)
				{
					RegisterForConnectivityChanges();
				}
			};

			EventGenerator.getInstance().OnEventGeneration += OnEventAdded;
		}

		private void HandleConnectivityChanges(bool isConnected)
		{
			if (isConnected)
			{
				StartSyncQueueProcessing();
			}
			else
			{
				CancelProcessing();
			}
		}


		protected override async Task<bool> PerformSyncOperationForList(List<FENNODEXEvent> peekedSyncQueue, CancellationToken cancellationToken)
		{
			bool isSuccessful = false;
			try
			{
				string peekedSyncQueueObj = JsonConvert.SerializeObject(FENNODEXEventCreator.GetEventsInServerFormat(peekedSyncQueue));
				isSuccessful = await App.fennodexAPIManager.SendEventToServer(peekedSyncQueueObj);
				if (isSuccessful)
				{
					OnEventSuccessfulSync(peekedSyncQueue);
				}
			}
			catch (FENNODEXOperatorAppException e)
			{
				if (e is NetworkUnAvailableException)
				{
					CancelProcessing();
				}
				else if (e is ResponseUnsuccesfulException && ((ResponseUnsuccesfulException)e).statusCode == HttpStatusCode.BadRequest)
				{
					OnEventSuccessfulSync(peekedSyncQueue);
				}
				else if (e is ResponseUnsuccesfulException || e is AccessTokenRetrievalException)
				{
					CancelProcessing();
					ScheduleRetrySync();
				}
			}
			// Any other FENNODEXOperatorAppException subtype ends here with false and no retry
			// scheduled.
			return isSuccessful;
		}

		public void OnEventSuccessfulSync(List<FENNODEXEvent> peekedSyncQueue)
		{
			try
			{
				if (peekedSyncQueue == null || peekedSyncQueue.Count <= 0)
				{
					return;
				}
				resetRetry();
				// Trims by count, which removes the right items only when the batch was taken from
				// the front of the queue.
				DeqeueElements(peekedSyncQueue.Count);
				// If removal from the store throws DatabaseException, the queue is already trimmed
				// while the events stay stored, and they are loaded again when the manager is next
				// constructed.
				new DBTansactionHandler().RemoveEvents(peekedSyncQueue);
			}
			catch (DatabaseException)
			{
			}
		}

		protected override void OnSyncQueueProcessingCancelled(OperationCanceledException opCancelledException, List<FENNODEXEvent> peekedSyncListQueueObj)
		{
		}

		protected override void RegisterForConnectivityChanges()
		{
			isNetworkConnectivityCallbackRegistered = true;
			CrossConnectivity.Current.ConnectivityChanged += onConnectivityChanged;
		}

		protected void UnRegisterForConnectivityChanges()
		{
			isNetworkConnectivityCallbackRegistered = false;
			CrossConnectivity.Current.ConnectivityChanged -= onConnectivityChanged;
		}

		private void onConnectivityChanged(object sender, ConnectivityChangedEventArgs args)
		{
			HandleConnectivityChanges(args.IsConnected);
		}

		protected override bool isNetworkConnected()
		{
			return CrossConnectivity.Current.IsConnected;
		}
	}
}
