using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// Thread-safe FIFO over a synchronized Queue. TryDequeue holds the queue's lock over the Count
    /// check and Dequeue, so two readers cannot both take the last item.
    /// </summary>
    public class ConcurrentQueue<T>
    {
        Queue mWrapped;

        public ConcurrentQueue()
        {
            mWrapped = Queue.Synchronized(new Queue());
        }

         
		public int Count
        {
             
			get
            {
                return mWrapped.Count;
            }
        }

        public void Enqueue(T value)
        {
            mWrapped.Enqueue(value);
        }
        public bool TryDequeue(out T value)
        {
            value = default(T);
            lock (mWrapped.SyncRoot)
            {
                if (mWrapped.Count == 0)
                    return false;
                value = (T)mWrapped.Dequeue();
                return true;
            }
        }
    }
}
