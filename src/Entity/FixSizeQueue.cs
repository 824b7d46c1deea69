using System.Collections.Generic;

namespace RenroTec.Entity
{
    /// <summary>
    /// Bounded queue that drops the oldest item to make room for a new one.
    /// </summary>
    public class FixSizeQueue<T> : Queue<T>
    {
        private int length = 1;
        public FixSizeQueue(int length) : base(length)
        {
            this.length = length;
        }
       
        /// <summary>
        /// This hides Queue&lt;T&gt;.Enqueue instead of overriding it, so a call through a
        /// Queue&lt;T&gt; reference skips the size limit. A queue of length 0 keeps just the
        /// newest item.
        /// </summary>
        public void Enqueue(T item)
        {
            if (Count > 0 && Count >= length)
            {
                Dequeue();
            }
            base.Enqueue(item);
        }
    }

    
}
