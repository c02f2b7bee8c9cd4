using System;
using System.Collections.Generic;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// The job tree of one module. Its root holds no data; under it come the XML declaration and
    /// comments, then the module's root group (RootNode), whose children are the jobs and groups.
    /// Add(father, job) is the compiler's plain add and raises nothing; the insert, move and delete
    /// forms raise RelationChanged.
    /// </summary>
    public class CDataContainer_Job
    {
        private CData_Modul mParent;
        private CTreeList<CData_Job> mTreeList = new CTreeList<CData_Job>();
        private EOptionState mOptionState = EOptionState.ostOpen;
        private CData_Job mSelectedJob;

        /// <summary>
        /// 作业属性改变事件, sender是改变的CData_Job, e是EventJobFieldValueChangeArgs
        /// </summary>
        public event EventHandler JobChanged;

        /// <summary>
        /// 作业关系(增加、移动、删除)改变事件, e是EventRelationChangedArgs
        /// </summary>
        public event EventHandler RelationChanged;

        /// <summary>
        /// 选中的作业改变事件
        /// </summary>
        public event EventHandler SelectedChange;

        public CDataContainer_Job(CData_Modul parent)
        {
            mParent = parent;
        }

        internal void OnJobChanged(CData_Job job, EventJobFieldValueChangeArgs e)
        {
            if (JobChanged != null)
            {
                JobChanged(job, e);
            }
        }

        private void OnRelationChanged(ERelationChangeFlag flag, CTreeListNode<CData_Job> from,
            CTreeListNode<CData_Job> to, CTreeListNode<CData_Job> node, EJobInsertWay way)
        {
            if (RelationChanged != null)
            {
                EventRelationChangedArgs e = new EventRelationChangedArgs();
                e.RelationChangeFlag = flag;
                e.FromPos = from;
                e.ToPos = to;
                e.ChangeJobTreeNode = node;
                e.JobInsertWay = way;
                RelationChanged(this, e);
            }
        }

        #region 属性
        /// <summary>
        /// 所属模块
        /// </summary>
        public CData_Modul Parent
        {
            get { return mParent; }
        }

        public EOptionState OptionState
        {
            get { return mOptionState; }
        }

        public CTreeList<CData_Job> TreeList
        {
            get { return mTreeList; }
        }

        public CData_Job SelectedJob
        {
            get { return mSelectedJob; }
            set
            {
                if (value == mSelectedJob)
                    return;
                mSelectedJob = value;
                if (SelectedChange != null)
                {
                    SelectedChange(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        /// <summary>
        /// The jobs are filled in by compiling the module, so opening only marks the container
        /// open.
        /// </summary>
        public void Open()
        {
            mOptionState = EOptionState.ostOpen;
        }

        /// <summary>
        /// Removes every node, the data-less root included, and drops the selection.
        /// </summary>
        public void Clear()
        {
            mTreeList.Clear();
            SelectedJob = null;
        }

        #region 查询
        /// <summary>
        /// Every job of the tree except the data-less root, parents before children.
        /// </summary>
        public List<CData_Job> ToListNode()
        {
            return mTreeList.ToList();
        }

        public CData_Job GetByName(string name)
        {
            foreach (CData_Job job in mTreeList.ToList())
            {
                if (job != null && job.Name == name)
                    return job;
            }
            return null;
        }

        public CData_Job GetByID(int NodeID)
        {
            foreach (CData_Job job in mTreeList.ToList())
            {
                if (job != null && job.NodeID == NodeID)
                    return job;
            }
            return null;
        }
        #endregion

        #region 树导航
        /// <summary>
        /// The module's root group: the first group node under the data-less root, or null.
        /// </summary>
        public CTreeListNode<CData_Job> RootNode()
        {
            if (mTreeList.Root == null)
                return null;
            foreach (CTreeListNode<CData_Job> node in mTreeList.Root.Childs)
            {
                if (node.Data != null && node.Data.NodeAttr == EJobNodeAttr.jnaGroupNode)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Comments and the XML declaration are kept in the tree so that they are written back,
        /// but they are no jobs: the navigation below steps over them.
        /// </summary>
        private static bool IsJobNode(CTreeListNode<CData_Job> node)
        {
            return node.Data != null
                && node.Data.NodeAttr != EJobNodeAttr.jnaComment
                && node.Data.NodeAttr != EJobNodeAttr.jnaXmlDeclaration;
        }

        /// <summary>
        /// The job and group children of node, in order.
        /// </summary>
        public List<CTreeListNode<CData_Job>> ChildNodes(CTreeListNode<CData_Job> node)
        {
            return node.Childs.FindAll(IsJobNode);
        }

        public CTreeListNode<CData_Job> FirstChildNode(CTreeListNode<CData_Job> node)
        {
            return node.Childs.Find(IsJobNode);
        }

        public CTreeListNode<CData_Job> TailChildNode(CTreeListNode<CData_Job> node)
        {
            return node.Childs.FindLast(IsJobNode);
        }

        /// <summary>
        /// The next job or group sibling, or null for the last one.
        /// </summary>
        public CTreeListNode<CData_Job> NextNode(CTreeListNode<CData_Job> node)
        {
            if (node.Parent == null)
                return null;
            List<CTreeListNode<CData_Job>> list = ChildNodes(node.Parent);
            int pos = list.IndexOf(node);
            if (pos < 0 || pos + 1 >= list.Count)
                return null;
            return list[pos + 1];
        }

        /// <summary>
        /// The previous job or group sibling, or null for the first one.
        /// </summary>
        public CTreeListNode<CData_Job> PrevNode(CTreeListNode<CData_Job> node)
        {
            if (node.Parent == null)
                return null;
            List<CTreeListNode<CData_Job>> list = ChildNodes(node.Parent);
            int pos = list.IndexOf(node);
            if (pos <= 0)
                return null;
            return list[pos - 1];
        }

        /// <summary>
        /// The parent job node; null at the module's root group, whose parent holds no data.
        /// </summary>
        public CTreeListNode<CData_Job> ParentNode(CTreeListNode<CData_Job> node)
        {
            if (node.Parent == null || node.Parent.Data == null)
                return null;
            return node.Parent;
        }
        #endregion

        #region 增加、移动、删除
        /// <summary>
        /// Appends job as the last child of father; Add(null, null) on an empty container makes the
        /// data-less root. Raises no event.
        /// </summary>
        public CTreeListNode<CData_Job> Add(CTreeListNode<CData_Job> father, CData_Job job)
        {
            CTreeListNode<CData_Job> node = mTreeList.Add(father, job);
            if (job != null)
            {
                job.Parent = this;
                job.TreeNode = node;
            }
            return node;
        }

        /// <summary>
        /// Puts node under the new parent that target and way give: before target (Insert_Up),
        /// after it (Insert_Down) or as its last child (Insert_Childs).
        /// </summary>
        private void InsertNode(CTreeListNode<CData_Job> node, CTreeListNode<CData_Job> target, EJobInsertWay way)
        {
            CTreeListNode<CData_Job> father;
            int pos;
            if (way == EJobInsertWay.Insert_Childs)
            {
                father = target;
                pos = father.Childs.Count;
            }
            else
            {
                father = target.Parent;
                pos = father.Childs.IndexOf(target);
                if (way == EJobInsertWay.Insert_Down)
                    pos++;
            }
            father.Childs.Insert(pos, node);
            node.Parent = father;
        }

        /// <summary>
        /// A name of the form typename + number that no job of the flow (or of this module, when it
        /// belongs to no flow) uses yet.
        /// </summary>
        private string NewJobName(string nodetype)
        {
            for (int i = 1; ; i++)
            {
                string name = nodetype + i.ToString();
                bool used = false;
                if (mParent != null && mParent.Parent != null)
                {
                    foreach (CData_Modul modul in mParent.Parent.List)
                    {
                        if (modul.DataContainer_Job.GetByName(name) != null)
                        {
                            used = true;
                            break;
                        }
                    }
                }
                else
                {
                    used = GetByName(name) != null;
                }
                if (!used)
                    return name;
            }
        }

        /// <summary>
        /// Creates a job of type nodetype ("serial", "parallel" or a job type name) at the place
        /// target and way give, with a new unique name, and raises RelationChanged (Add, FromPos =
        /// target, ChangeJobTreeNode = the new node).
        /// </summary>
        public CTreeListNode<CData_Job> Add(CTreeListNode<CData_Job> target, EJobInsertWay way, string nodetype)
        {
            CTreeListNode<CData_Job> father = (way == EJobInsertWay.Insert_Childs) ? target : target.Parent;
            CData_Job job;
            if (father.Data == null)
                job = new CData_Job();
            else
                job = father.Data.Inherit();
            if (nodetype == "serial")
            {
                job.NodeAttr = EJobNodeAttr.jnaGroupNode;
                job.RunAttr = EJobRunAttr.jraSerial;
            }
            else if (nodetype == "parallel")
            {
                job.NodeAttr = EJobNodeAttr.jnaGroupNode;
                job.RunAttr = EJobRunAttr.jraParallel;
            }
            else
            {
                job.NodeAttr = EJobNodeAttr.jnaJobNode;
                job.RunAttr = EJobRunAttr.jraJobNode;
                CData_JobType jobtype = SDataContainerJobType.MCDataContainer_JobType == null
                    ? null : SDataContainerJobType.MCDataContainer_JobType.GetByName(nodetype);
                if (jobtype != null)
                {
                    CAttrValue<string> value = new CAttrValue<string>();
                    value.vflag = EValueFlag.vfDefault;
                    if (PubBase.base_StrLen(job.Para.value) <= 0)
                    {
                        value.value = jobtype.DefaultPara;
                        job.Para = value;
                    }
                    if (PubBase.base_StrLen(job.ExpPara.value) <= 0)
                    {
                        value.value = jobtype.DefaultExpPara;
                        job.ExpPara = value;
                    }
                }
            }
            job.TypeName = nodetype;
            job.Name = NewJobName(nodetype);

            CTreeListNode<CData_Job> node = new CTreeListNode<CData_Job>(null, job);
            InsertNode(node, target, way);
            job.Parent = this;
            job.TreeNode = node;

            OnRelationChanged(ERelationChangeFlag.Add, target, target, node, way);
            return node;
        }

        /// <summary>
        /// Moves fromnode, with its whole subtree, to the place tonode and way give, and raises
        /// RelationChanged (Move, FromPos = the moved node, ToPos = tonode).
        /// </summary>
        public void MoveTo(CTreeListNode<CData_Job> fromnode, CTreeListNode<CData_Job> tonode, EJobInsertWay way)
        {
            fromnode.Parent.Childs.Remove(fromnode);
            InsertNode(fromnode, tonode, way);

            OnRelationChanged(ERelationChangeFlag.Move, fromnode, tonode, fromnode, way);
        }

        /// <summary>
        /// Removes the job with its subtree and raises RelationChanged (Delete, ChangeJobTreeNode =
        /// the removed node). A job that is not in the tree, or the data-less root, is left alone.
        /// A deleted selection is dropped.
        /// </summary>
        public void Delete(CData_Job job)
        {
            if (job == null)
                return;
            CTreeListNode<CData_Job> node = mTreeList.FindNode(job);
            if (node == null || node.Parent == null)
                return;
            CTreeListNode<CData_Job> father = node.Parent;
            father.Childs.Remove(node);

            if (mSelectedJob != null && mTreeList.FindNode(mSelectedJob) == null)
            {
                SelectedJob = null;
            }

            OnRelationChanged(ERelationChangeFlag.Delete, father, father, node, default(EJobInsertWay));
        }
        #endregion
    }
}
