/*
 * Keeps a first-in, first-out list of linked nodes that threads change through SyncMethods.CAS
 * calls instead of locks. head points at a placeholder node, and the oldest item sits in the node
 * after it. tail points at the last node or one node behind it. Enqueue links a node at the end,
 * and Dequeue moves head forward. Each method moves a lagging tail forward before it goes on.
 */
namespace GlobalData.DataStructure
{
    /* Lock Free Algorithm */
    public class LockFreeQueue<T>
    {
        private SingleLinkNode<T> head;
        private SingleLinkNode<T> tail;
        public LockFreeQueue()
        {
            // The placeholder means head and tail are never null, so an empty queue is head ==
            // tail with a null Next.
            head = new SingleLinkNode<T>();
            tail = head;
        }

        public void Enqueue(T item)
        {
            SingleLinkNode<T> _tail = null;
            SingleLinkNode<T> _tail_next = null;
            SingleLinkNode<T> _node = new SingleLinkNode<T> { Item = item };

            bool b_done = false;
            while (b_done == false)
            {
                _tail = tail;
                _tail_next = _tail.Next;
                // Goes on only if tail has not moved since it was read, so the snapshot is
                // consistent.
                if (tail == _tail)
                {
                    if (_tail_next == null)
                    {
                        b_done = SyncMethods.CAS<SingleLinkNode<T>>(
                            ref tail.Next, null, _node);
                    }
                    else
                    {
                        // Another thread linked a node but has not moved tail yet, so this thread
                        // moves it forward and retries.
                        SyncMethods.CAS<SingleLinkNode<T>>(ref tail, _tail, _tail_next);
                    }
                }
            }
            // If this fails, another thread has already moved tail past the new node.
            SyncMethods.CAS<SingleLinkNode<T>>(ref tail, _tail, _node);
        }

        public bool Dequeue(out T result)
        {
            result = default(T);
            bool b_done = false;
            while (b_done == false)
            {
                SingleLinkNode<T> _head = head;
                SingleLinkNode<T> _tail = tail;
                SingleLinkNode<T> _head_next = _head.Next;
                if (_head == head)
                {
                    // If head equals tail but Next is not null, tail is lagging, so it is moved
                    // forward before retrying.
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
                        // The item is read before the CAS, and that node becomes the new
                        // placeholder.
                        result = _head_next.Item;
                        b_done = SyncMethods.CAS<SingleLinkNode<T>>(ref head,
                            _head, _head_next);
                    }
                }
            }
            return true;
        }
    }
}
