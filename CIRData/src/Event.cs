using System;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// Modul模块属性改变事件
    /// </summary>
    public class EventModulFieldValueChangeArgs : EventArgs
    {
        /// <summary>
        /// Values are carried as strings whatever the field's type.
        /// </summary>
        public EModulFieldID ModulFieldID { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
    }

    /// <summary>
    /// Modul模块数量改变事件
    /// </summary>
    public class EventModulCountChangedArgs : EventArgs
    {
        /// <summary>
        /// The module that was added or removed, with ModulChangeType telling which.
        /// </summary>
        public CData_Modul ChangeModul { get; set; }
        public EModulChangeType ModulChangeType { get; set; }
    }

    /// <summary>
    /// Job作业属性改变事件
    /// </summary>
    public class EventJobFieldValueChangeArgs : EventArgs
    {
        /// <summary>
        /// Values are carried as the field's own type (string, CAttrValue, EJobRunState, bool).
        /// </summary>
        public EJobFieldID JobFieldID { get; set; }
        public object NewValue { get; set; }
        public object OldValue { get; set; }
    }

    /// <summary>
    /// Job作业关系改变事件
    /// </summary>
    public class EventRelationChangedArgs : EventArgs
    {
        /// <summary>
        /// Add: FromPos is the target, ChangeJobTreeNode the new node. Move: FromPos is the moved
        /// node, ToPos the target. Delete: ChangeJobTreeNode is the removed node. JobInsertWay says
        /// where, relative to the target, the node went.
        /// </summary>
        public ERelationChangeFlag RelationChangeFlag { get; set; }
        public CTreeListNode<CData_Job> FromPos { get; set; }
        public CTreeListNode<CData_Job> ToPos { get; set; }
        public CTreeListNode<CData_Job> ChangeJobTreeNode { get; set; }
        public EJobInsertWay JobInsertWay { get; set; }
    }
}
