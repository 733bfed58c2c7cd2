/*
 * Wraps a Queue<T> so that every read and write happens under one lock, letting sync code enqueue,
 * take and trim items from different threads.
 */
using System.Collections.Generic;
using System.Linq;


namespace LordeTia
{
	/// <summary>
	/// Concurrent queue handler
	/// </summary>
	public class ConcurrentQueueHandler<T>
	{
		private Queue<T> _queue;
		private object _queueLock = new object();

		public ConcurrentQueueHandler(List<T> itemlist)
		{
			initializeQueue(itemlist);
		}

		public ConcurrentQueueHandler()
		{
			_queue = new Queue<T>();
		}

		public void initializeQueue(List<T> itemlist)
		{
			if (itemlist != null)
			{
				lock (_queueLock)
				{
					_queue = new Queue<T>(itemlist);
				}
			}
		}

		public void AddItem(T item)
		{
			// Null items are dropped, so for reference types a default result from GetItem or
			// PeekItem means the queue was empty.
			if (item != null)
			{
				lock (_queueLock)
				{
					_queue.Enqueue(item);
				}
			}
		}

		public bool HasAnyMoreItems()
		{
			bool moreItems = false;
			lock (_queueLock)
			{
				moreItems = _queue.Count > 0;
			}
			return moreItems;
		}

		public T GetItem()
		{
			T syncObj = default(T);
			lock (_queueLock)
			{
				if (_queue.Count > 0)
				{
					syncObj = _queue.Dequeue();
				}
			}
			return syncObj;
		}

		public T PeekItem()
		{
			T syncObj = default(T);
			lock (_queueLock)
			{
				if (_queue.Count > 0)
				{
					syncObj = _queue.Peek();
				}
			}
			return syncObj;
		}

		public List<T> PeekAllTillIndex(int index)
		{
			List<T> items = null;
			lock (_queueLock)
			{
				if (_queue != null && _queue.Count > 0)
				{
					items = new List<T>(_queue.ToArray());
				}
			}
			// Returns null for an empty queue, otherwise a snapshot of at most index items from
			// the front, since Take stops at the end.
			return items == null ? items : items.Take(index).ToList();
		}

		public void DeqeueElementsTillIndex(int index)
		{
			lock (_queueLock)
			{
				// Rebuilds the queue without its first index items, and if fewer than index
				// remain, nothing is removed.
				if (_queue.Count >= index)
				{
					_queue = new Queue<T>(_queue.Skip(index));
				}
			}
		}
	}
}
