using System.Collections.Generic;

namespace CIRPub
{
    /// <summary>
    /// Node of a CTreeList: its data, its parent (null for the root) and its children in the order
    /// they were added.
    /// </summary>
    public class CTreeListNode<T>
    {
        private T mData;
        private CTreeListNode<T> mParent;
        private List<CTreeListNode<T>> mChilds = new List<CTreeListNode<T>>();

        public CTreeListNode(CTreeListNode<T> parent, T data)
        {
            mParent = parent;
            mData = data;
        }

        public T Data
        {
            get { return mData; }
        }

        public CTreeListNode<T> Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        public List<CTreeListNode<T>> Childs
        {
            get { return mChilds; }
        }
    }

    /// <summary>
    /// Tree with one root. Add(null, data) on an empty tree makes the root (data may be null for a
    /// data-less root); Add(father, data) appends a child to father.
    /// </summary>
    public class CTreeList<T>
    {
        private CTreeListNode<T> mRoot;

        public CTreeListNode<T> Root
        {
            get { return mRoot; }
        }

        /// <summary>
        /// Adds data as the last child of father and returns the new node. With father null the
        /// node becomes the root of an empty tree, or a child of the root when the tree has one.
        /// </summary>
        public CTreeListNode<T> Add(CTreeListNode<T> father, T data)
        {
            if (father == null)
            {
                if (mRoot == null)
                {
                    mRoot = new CTreeListNode<T>(null, data);
                    return mRoot;
                }
                father = mRoot;
            }
            CTreeListNode<T> node = new CTreeListNode<T>(father, data);
            father.Childs.Add(node);
            return node;
        }

        /// <summary>
        /// Removes every node, the root included.
        /// </summary>
        public void Clear()
        {
            mRoot = null;
        }

        /// <summary>
        /// The data of every node except the root, parents before their children and children in
        /// the order they were added (depth first).
        /// </summary>
        public List<T> ToList()
        {
            List<T> list = new List<T>();
            if (mRoot != null)
            {
                AddChildsToList(mRoot, list);
            }
            return list;
        }

        private void AddChildsToList(CTreeListNode<T> node, List<T> list)
        {
            foreach (CTreeListNode<T> child in node.Childs)
            {
                list.Add(child.Data);
                AddChildsToList(child, list);
            }
        }

        /// <summary>
        /// The first node, depth first from the root, whose data equals data; null if none.
        /// </summary>
        public CTreeListNode<T> FindNode(T data)
        {
            return FindNode(mRoot, data);
        }

        private CTreeListNode<T> FindNode(CTreeListNode<T> node, T data)
        {
            if (node == null)
            {
                return null;
            }
            if (EqualityComparer<T>.Default.Equals(node.Data, data))
            {
                return node;
            }
            foreach (CTreeListNode<T> child in node.Childs)
            {
                CTreeListNode<T> found = FindNode(child, data);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
