/*
 * Provides the shared machinery for a background sync loop over a queue. It holds a thread-safe
 * queue, cancellation sources for the processing task and for a retry timer, and exponential
 * backoff state. Subclasses supply the connectivity checks and the processing, and call
 * AddToSyncQueue, CancelProcessing and ScheduleRetrySync as events happen. A scheduled retry waits
 * on a background task, then counts the attempt and re-enters StartSyncQueueProcessing with
 * isRetry set.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;


namespace LordeTia
{
	public abstract class BaseSyncManager<T>
	{
		protected Task _syncQueueProcessingTask;
		protected Task _retrySchedulerTask;
		protected CancellationTokenSource _cancellationTokenSource;
		protected CancellationTokenSource _retrySchedulerCancellationTokenSource;
		protected ConcurrentQueueHandler<T> _queueHandler;

		protected bool isRetryScheduled;
		protected bool isSyncInProgress;

		private const int MaxRetryAttempts = 6;
		private const int MinRetryInterval = 30;

		/// <summary>
		/// Int32.MinValue marks that no retry delay has been handed out yet, so the next delay
		/// starts from the minimum interval.
		/// </summary>
		protected int retryInterval = Int32.MinValue;
		/// <summary>
		/// Starts at -1 rather than 0, so until resetRetry first runs, one extra attempt fits under
		/// the limit.
		/// </summary>
		protected int retryAttempts = -1;

		protected BaseSyncManager()
		{
			_queueHandler = new ConcurrentQueueHandler<T>();
		}

		protected BaseSyncManager(List<T> syncQueueItems)
		{
			// A null or empty list falls back to the parameterless queue, so _queueHandler is
			// created in both cases.
			_queueHandler = (syncQueueItems == null || syncQueueItems.Count == 0) ? new ConcurrentQueueHandler<T>() : new ConcurrentQueueHandler<T>(syncQueueItems);
		}

		protected abstract void RegisterForConnectivityChanges();

		protected abstract bool isNetworkConnected();

		protected abstract void StartSyncQueueProcessing(bool isRetry = false);

		protected abstract void HandleProcessing();

		/// <summary>
		/// Determines whether this instance is sync queue empty.
		/// </summary>
		/// <returns><c>true</c> if this instance is sync queue empty; otherwise, <c>false</c>.</returns>
		protected bool IsSyncQueueEmpty()
		{
			return _queueHandler == null || !_queueHandler.HasAnyMoreItems();
		}

		/// <summary>
		/// Dequeues the next sync object.
		/// </summary>
		/// <returns>The dequeued sync object.</returns>
		protected T DeqeueSyncObject()
		{
			return _queueHandler.GetItem();
		}

		protected void InitializeSyncQueue(List<T> syncQueueObjects)
		{
			_queueHandler.initializeQueue (syncQueueObjects);
		}

		protected void AddToSyncQueue(T syncQueueObj, bool addOnly = false)
		{
			_queueHandler.AddItem(syncQueueObj);
			if (!addOnly)
			{
				StartSyncQueueProcessing();
			}
		}

		protected void CancelProcessing()
		{
			if (_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Cancel();
			}
		}

		protected void CheckIfTaskCancellationRequested()
		{
			if (_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Token.ThrowIfCancellationRequested();
			}
		}

		protected void CheckIfRetrySchedulerTaskCancellationRequested()
		{
			if (_retrySchedulerCancellationTokenSource != null)
			{
				_retrySchedulerCancellationTokenSource.Token.ThrowIfCancellationRequested();
			}
		}

		protected void DeqeueElements(int count)
		{
			_queueHandler.DeqeueElementsTillIndex(count);
		}

		/// <summary>
		/// Schedules a retry of the sync.
		/// </summary>
		protected void ScheduleRetrySync(int maxAttempts = MaxRetryAttempts, int minRetryIntervalInSeconds = MinRetryInterval)
		{

			// Once the limit is reached no further retry is scheduled until resetRetry sets the
			// count back to 0.
			if (retryAttempts < maxAttempts)
			{
				isRetryScheduled = true;
				_retrySchedulerCancellationTokenSource = new CancellationTokenSource();
				_retrySchedulerTask = Task.Run(() => ScheduleRetry(GetExponentialBackOffRetryDuration(minRetryIntervalInSeconds)), _retrySchedulerCancellationTokenSource.Token);
			}
		}

		protected int GetExponentialBackOffRetryDuration(int minRetryIntervalInSeconds)
		{
			// Doubles the stored interval on each call: with the default 30 seconds the delays are
			// 30, 60, 120, 240, 480 and 960 seconds.
			return retryInterval = (retryInterval == Int32.MinValue) ? minRetryIntervalInSeconds : (retryInterval * 2);
		}

		protected void cancelRetryProcess()
		{
			// Clearing isRetryScheduled before cancelling means that a delay which finishes anyway
			// will not start processing.
			resetRetry();
			if (_retrySchedulerCancellationTokenSource != null)
			{
				_retrySchedulerCancellationTokenSource.Cancel();
			}
		}

		protected void resetRetry()
		{
			retryInterval = Int32.MinValue;
			retryAttempts = 0;
			isRetryScheduled = false;
		}


		private async Task ScheduleRetry(int retrySeconds)
		{
			try
			{
				await Task.Delay(TimeSpan.FromSeconds(retrySeconds), 
					_retrySchedulerCancellationTokenSource.Token);

				if (isRetryScheduled)
				{
					CheckIfRetrySchedulerTaskCancellationRequested();
					retryAttempts++;
					StartSyncQueueProcessing(isRetry: isRetryScheduled);
				}
			}
			catch (Exception)
			{
				// A cancelled delay also lands here as an exception, so both cancelled and failed
				// retries leave the retry state cleared.
				resetRetry();
			}
		}
	}
}
