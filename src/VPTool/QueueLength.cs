/*
 * Keeps at most the given number of items: adding to a full queue first drops the oldest item,
 * under a lock so concurrent adds cannot both skip the drop.
 */
using System.Collections.Concurrent;

namespace VPTool
{
    public class QueueLength<T> : ConcurrentQueue<T>
    {
        private int length = 1;
        private readonly object enqueueLock = new object();
        public QueueLength(int length)
        {
            this.length = length;
        }
        public void Enqueue(T item)
        {
            lock (enqueueLock)
            {
                // Example: with length 3 and items A, B, C queued, adding D removes A, leaving B,
                // C, D.
                if (this.Count == this.length)
                {
                    T dequeueItem;
                    TryDequeue(out dequeueItem);
                }
                base.Enqueue(item);
            }
        }
    }
}
