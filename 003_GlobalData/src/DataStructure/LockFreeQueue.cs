namespace GlobalData.DataStructure
{
    /* Lock Free Algorithm */
    public class LockFreeQueue<T>
    {
        private SingleLinkNode<T> head;
        private SingleLinkNode<T> tail;
        public LockFreeQueue()
        {
            head = new SingleLinkNode<T>();
            tail = head;
        }

        public void Enqueue(T item)
        {
            SingleLinkNode<T> t = null;
            SingleLinkNode<T> s = null;
            SingleLinkNode<T> q = new SingleLinkNode<T> { Item = item };

            bool b_running = false;
            while (b_running == false)
            {
                t = tail;
                s = t.Next;
                if (tail == t)
                {
                    if (s == null)
                    {
                        b_running = SyncMethods.CAS<SingleLinkNode<T>>(
                            ref tail.Next, null, q);
                    }
                    else
                    {
                        SyncMethods.CAS<SingleLinkNode<T>>(ref tail, t, s);
                    }
                }
            }
            SyncMethods.CAS<SingleLinkNode<T>>(ref tail, t, q);
        }

        public bool Dequeue(out T result)
        {
            result = default(T);
            bool b_running = false;
            while (b_running == false)
            {
                SingleLinkNode<T> _head = head;
                SingleLinkNode<T> _tail = tail;
                SingleLinkNode<T> _head_next = _head.Next;
                if (_head == head)
                {
                    if (_head == _tail)
                    {
                        if (_head_next == null)
                        {
                            return false;
                        }
                        SyncMethods.CAS<SingleLinkNode<T>>(ref tail,
                            _tail, _head_next);
                    }
                    else
                    {
                        result = _head_next.Item;
                        b_running = SyncMethods.CAS<SingleLinkNode<T>>(ref head,
                            _head, _head_next);
                    }
                }
            }
            return true;
        }
    }
}
