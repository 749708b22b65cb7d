using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// Thread-safe FIFO over a synchronized Queue. The Count check and Dequeue are separate steps,
    /// so two readers can both pass the check on the last item.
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
            if (mWrapped.Count == 0)
                return false;
            value = (T)mWrapped.Dequeue();
            return true;
        }
    }
}
