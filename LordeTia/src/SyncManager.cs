/*
 * Drains a sync queue one item at a time on a background task, letting a derived class sync each
 * peeked item synchronously. A run starts only with queued items, no run in progress and a network
 * connection. The loop stops when the network drops, the queue empties, cancellation is signalled
 * or a sync throws. It then clears the in-progress flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LordeTia
{
    public abstract class SyncManager<T> : BaseSyncManager<T>
    {

        protected SyncManager() : base()
        {

        }

        protected SyncManager(List<T> syncQueueItems) : base(syncQueueItems)
        {

        }

        protected override void StartSyncQueueProcessing(bool isRetry = false)
        {
            if (!IsSyncQueueEmpty() && !isSyncInProgress && isNetworkConnected())
            {
                isSyncInProgress = true;

                if (!isRetry)
                {
                    cancelRetryProcess();
                }

                _cancellationTokenSource = new CancellationTokenSource();

                _syncQueueProcessingTask = Task.Run(() =>
                {
                    HandleProcessing();
                }, _cancellationTokenSource.Token);
            }
        }

        protected override void HandleProcessing()
        {
            T peekedSyncQueueObj = default(T);
            while (isNetworkConnected() && _queueHandler.HasAnyMoreItems())
            {
                try
                {
                    // The item is peeked, not removed, so it stays queued if its sync throws.
                    peekedSyncQueueObj = _queueHandler.PeekItem();
                    CheckIfTaskCancellationRequested();
                    PerformSyncOperation(peekedSyncQueueObj, _cancellationTokenSource.Token);
                    CheckIfTaskCancellationRequested();
                }
                catch (OperationCanceledException e)
                {
                    // Unlike the batch version, cancellation always ends the run after the derived
                    // class is told which item was in flight.
                    OnSyncQueueProcessingCancelled(e, peekedSyncQueueObj);
                    break;
                }
                catch (Exception)
                {
                    // Any other failure ends the run too; the item stays queued.
                    break;
                }
            }
            isSyncInProgress = false;
        }

        // Let the implementing call handle the action performed to sync their object
        protected abstract void PerformSyncOperation(T peekedSyncQueueObj, CancellationToken cancellationToken);

        protected abstract void OnSyncQueueProcessingCancelled(OperationCanceledException opCancelledException, T peekedSyncQueueObj);
    }

}
