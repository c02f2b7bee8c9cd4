using System.Collections.Generic;

namespace CIRPub
{
    /// <summary>
    /// Node of a Dublist.
    /// </summary>
    public class DubListNode<T>
    {
        public T data;
        public DubListNode<T> next;
        public DubListNode<T> prev;

        public DubListNode(T data)
        {
            this.data = data;
        }
    }

    /// <summary>
    /// Doubly linked list with public head, tail and count.
    /// </summary>
    public class Dublist<T>
    {
        public DubListNode<T> head;
        public DubListNode<T> tail;
        public int count;

        public void AddHead(T data)
        {
            DubListNode<T> node = new DubListNode<T>(data);
            node.next = head;
            if (head != null)
            {
                head.prev = node;
            }
            else
            {
                tail = node;
            }
            head = node;
            count++;
        }

        public void AddTail(T data)
        {
            DubListNode<T> node = new DubListNode<T>(data);
            node.prev = tail;
            if (tail != null)
            {
                tail.next = node;
            }
            else
            {
                head = node;
            }
            tail = node;
            count++;
        }

        /// <summary>
        /// Inserts data right after node, which must belong to this list.
        /// </summary>
        public void InsertAfter(DubListNode<T> node, T data)
        {
            if (node == tail)
            {
                AddTail(data);
                return;
            }
            DubListNode<T> newnode = new DubListNode<T>(data);
            newnode.prev = node;
            newnode.next = node.next;
            node.next.prev = newnode;
            node.next = newnode;
            count++;
        }

        public void Clear()
        {
            head = null;
            tail = null;
            count = 0;
        }

        /// <summary>
        /// The first node holding data, or null.
        /// </summary>
        public DubListNode<T> GetNodeByData(T data)
        {
            for (DubListNode<T> node = head; node != null; node = node.next)
            {
                if (EqualityComparer<T>.Default.Equals(node.data, data))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 0-based position of the first node holding data, or -1.
        /// </summary>
        public int Index(T data)
        {
            int i = 0;
            for (DubListNode<T> node = head; node != null; node = node.next, i++)
            {
                if (EqualityComparer<T>.Default.Equals(node.data, data))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The node at 0-based position index, or null when there is none (index -1 included).
        /// </summary>
        public DubListNode<T> IndexOf(int index)
        {
            if (index < 0)
            {
                return null;
            }
            DubListNode<T> node = head;
            for (int i = 0; node != null && i < index; i++)
            {
                node = node.next;
            }
            return node;
        }

        /// <summary>
        /// Removes node and every node after it (the forward history of a browser).
        /// </summary>
        public void RemovFrom(DubListNode<T> node)
        {
            if (node == null)
            {
                return;
            }
            int removed = 0;
            for (DubListNode<T> n = node; n != null; n = n.next)
            {
                removed++;
            }
            tail = node.prev;
            if (tail != null)
            {
                tail.next = null;
            }
            else
            {
                head = null;
            }
            node.prev = null;
            count -= removed;
        }
    }
}
