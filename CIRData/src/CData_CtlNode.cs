/*
 * Models one control node: its CtlID and Name, network endpoint, limits and intervals, drawing
 * positions and a link to a source node. The Name, Desc and IP setters trim their input. They
 * silently keep the old value when the trimmed text is longer than the matching CIRCtlNodeFieldLen
 * limit, and store null or empty input as given. Each node creates and owns its own parameter
 * container and CDataContainer_OstrInfo container, passing itself as their owner. The
 * back-reference to the node container comes from the first constructor or is set by that
 * container's Add.
 */
using System;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// 控制节点类
    /// </summary>
    public class CData_CtlNode
    {
        /// <summary>
        /// 节点ID
        /// </summary>
        public int CtlID { get; set; }
        /// <summary>
        /// 是否需要自动扩展节点前端连接线
        /// </summary>        
        public bool IsDrawTail { get; set; }
        /// <summary>
        /// 控制节点最大并行数
        /// </summary>
        public int MaxParallel { get; set; }
        /// <summary>
        /// 控制节点复位错误作业的间隔时间
        /// </summary>
        public int ResetErrorInterval { get; set; }
        /// <summary>
        /// 扫描作业进程的间隔时间(-1是在代理中有些JOB执行失败避免与JOB执行冲突)
        /// </summary>
        public int ScanProcInterval { get; set; }
        /// <summary>
        /// 日志的保留天数
        /// </summary>
        public int LogSaveDays { get; set; }
        /// <summary>
        /// JOB历史数据的保留天数
        /// </summary>
        public int HisSaveDays { get; set; }
        /// <summary>
        /// Stored trimmed; a later change is not checked against other names in the parent
        /// container, which tests uniqueness only when a node is added.
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    // Over-long input is ignored rather than cut, so assigning a too-long name
                    // leaves the previous name in place.
                    if (tmpstr.Length > CIRCtlNodeFieldLen.M_FLEN_CTLNODE_Name) return;
                }
                else
                {
                    // Null and empty are stored untouched; mName also starts as null, so Name can
                    // be null until a valid name is assigned.
                    tmpstr = value;
                }
                mName = tmpstr;
            }
        }
        /// <summary>
        /// Same trim-and-limit rule as Name, checked against the description limit; mDesc starts as
        /// an empty string, unlike Name and IP, which start null.
        /// </summary>
        public string Desc
        {
            get
            {
                return mDesc;
            }
            set
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRCtlNodeFieldLen.M_FLEN_CTLNODE_Desc) return;
                }
                else
                {
                    tmpstr = value;
                }
                mDesc = tmpstr;
            }
        }
        /// <summary>
        /// 控制节点的IP
        /// </summary>
        public string IP
        {
            get { return mIP; }
            // Trimmed and capped at the IP field limit in the same way as Name; over-long input
            // keeps the old value.
            set
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRCtlNodeFieldLen.M_FLEN_CTLNODE_IP) return;
                }
                else
                {
                    tmpstr = value;
                }
                mIP = tmpstr;
            }
        }
        /// <summary>
        /// 控制节点的端口
        /// </summary>
        public int Port
        {
            get { return mPort; }
            // No range check: any int, including zero or negatives, is stored.
            set { mPort = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public ECtlNodeState State
        {
            get { return mState; }
            set { mState = value; }
        }
        /// <summary>
        /// 源节点
        /// </summary>
        public CData_CtlNode LastCtlNode
        {
            get
            {
                return mLastNode;
            }
            set
            {
                // Any node can be linked here, including this node itself; the setter makes no
                // check on what it receives.
                mLastNode = value;
            }
        }
        /// <summary>
        /// 控制节点位置
        /// </summary>
        public CPoint Pos { get; set; }
        /// <summary>
        /// Drawpos为DrawLine使用
        /// </summary>        
        public CPoint DrawPos { get; set; }
        /// <summary>
        /// 主调度服务器的最大管控服务器的下线,下线+1显示
        /// </summary>
        public int MaxLimit { get; set; }
        /// <summary>
        /// 父容器
        /// </summary>
        public CDataContainer_CtlNode Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        /// <summary>
        /// The container is created once in each constructor and never replaced, so this property
        /// does not return null.
        /// </summary>
        public CDataContainer_Para DataContainer_CtlNodePara
        {
            get 
            {
                return mDataContainer_CtlNodePara;
            }
        }

        public CDataContainer_OstrInfo DataContainer_OstrInfo
        {
            get
            {
                return mDataContainer_OstrInfo;
            }
        }
        /// <summary>
        /// 控制节点类型
        /// </summary>
        public ECtlNodeType CtlNodeType
        {
            get
            {
                return mCtlNodeType;
            }
            set
            {
                mCtlNodeType = value;
            }            
        }

        //类私有变量
        private string mName;
        private string mDesc = string.Empty;
        private string mIP;
        private int mPort;
        private ECtlNodeState mState;
        private CData_CtlNode mLastNode;
        private CDataContainer_CtlNode mParent;
        private CDataContainer_Para mDataContainer_CtlNodePara;
        private CDataContainer_OstrInfo mDataContainer_OstrInfo;
        private ECtlNodeType mCtlNodeType;
        /// <summary>
        /// 构造函数
        /// </summary>        
        public CData_CtlNode(CDataContainer_CtlNode parent)
        {
            // This constructor links the node to its container at once; the parameterless one
            // leaves Parent null until CDataContainer_CtlNode.Add sets it.
            mParent = parent;
            mDataContainer_CtlNodePara = new CDataContainer_Para(this);
            mDataContainer_OstrInfo = new CDataContainer_OstrInfo(this);
        }
        public CData_CtlNode()
        {
            mDataContainer_CtlNodePara = new CDataContainer_Para(this);
            mDataContainer_OstrInfo = new CDataContainer_OstrInfo(this);
        }
    }
}
