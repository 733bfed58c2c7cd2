/*
 * Drains a sync queue in batches on a background task, handing each batch of up to MaxArrayCount
 * peeked items to a derived class to sync. StartSyncQueueProcessing starts a run only when items
 * are queued, no run is active and the network is up. HandleProcessing then loops until the queue
 * is empty, cancellation is requested, the network drops, a batch fails or another exception
 * occurs. Finally it clears the in-progress flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LordeTia
{
    public abstract class SyncListManager<T> : BaseSyncManager<T>
    {
        private const int MaxArrayCount = 100;

        protected SyncListManager() : base()
        {

        }

        protected SyncListManager(List<T> syncQueueItems) : base(syncQueueItems)
        {

        }

        protected override void StartSyncQueueProcessing(bool isRetry = false)
        {
            if (!IsSyncQueueEmpty() && !isSyncInProgress && isNetworkConnected())
            {
                // Set before the task starts so that a second call cannot start a parallel run.
                isSyncInProgress = true;

                if (!isRetry)
                {
                    // A fresh start stops any pending retry; a retry call leaves it alone.
                    cancelRetryProcess();
                }

                // Each run gets its own token source, which HandleProcessing checks between
                // batches.
                _cancellationTokenSource = new CancellationTokenSource();

                _syncQueueProcessingTask = Task.Run(() =>
                {
                    HandleProcessing();
                }, _cancellationTokenSource.Token);
            }
        }

        protected override async void HandleProcessing()
        {
            while (_queueHandler.HasAnyMoreItems() && !_cancellationTokenSource.IsCancellationRequested)
            {
                // Items are only peeked here; this loop does not remove them from the queue.
                var SyncList = _queueHandler.PeekAllTillIndex(MaxArrayCount);

                if (SyncList != null && isNetworkConnected())
                {
                    try
                    {
                        CheckIfTaskCancellationRequested();
                        if (!await PerformSyncOperationForList(SyncList, _cancellationTokenSource.Token))
                        {
                            break;
                        }
                        CheckIfTaskCancellationRequested();
                    }
                    catch (OperationCanceledException e)
                    {
                        // After a cancellation the loop re-checks IsCancellationRequested and
                        // leaves if the token was cancelled.
                        OnSyncQueueProcessingCancelled(e, SyncList);
                    }
                    catch (Exception)
                    {
                        // Any other failure ends this run like a failed batch.
                        break;
                    }
                }
                else
                {
                    // No network: the run ends, and the items wait for the next start.
                    break;
                }
            }
            isSyncInProgress = false;
        }

        protected abstract void OnSyncQueueProcessingCancelled(OperationCanceledException opCancelledException, List<T> peekedSyncListQueueObj);

        protected abstract Task<bool> PerformSyncOperationForList(List<T> peekedSyncQueue, CancellationToken cancellationToken);
    }
}
