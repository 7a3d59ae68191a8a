using System.Collections.Generic;
using System.Threading;

namespace GlobalData.DataStructure
{
    /* Lock Free Algorithm Based Wait Free Queue Wrapper */
    public class WaitFreeQueue<T>
    {
        private LockFreeQueue<T> m_Queue = new LockFreeQueue<T>();
        private AutoResetEvent m_AutoReset = new AutoResetEvent(false);
        public WaitFreeQueue()
        {
        }

        public void Push(T item)
        {
            m_Queue.Enqueue(item);

            // Send Signal For Wake Up 
            m_AutoReset.Set();
        }

        public T Pop()
        {
            T item;

            while (m_Queue.Dequeue(out item) == false)
            {
                // 지정된 1ms Signal 을 기다린다.
                m_AutoReset.WaitOne(1);
            }
            return item;
        }

        public void LANDisconnected()
        {
            T item;

            // Dequeue 하여 모두 삭제
            while (m_Queue.Dequeue(out item));
        }
    }
}
