/*
 * Queue that keeps at most Limit items by dropping the oldest before each Enqueue.
 */
using System.Collections.Generic;


namespace NortaVia.Utilidades
{
    public class LimitedQueue<T> : Queue<T>
    {
        public int Limit { get; set; }

        public LimitedQueue(int limit) : base(limit)
        {
            Limit = limit;
        }

        /// <summary>
        /// Hides rather than overrides the base method, so the limit applies only through a
        /// LimitedQueue reference.
        /// </summary>
        new public void Enqueue(T item)
        {
            while (Count >= Limit)
            {
                Dequeue();
            }

            base.Enqueue(item);
        }
    }
}
