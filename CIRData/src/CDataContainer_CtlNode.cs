/*
 * Keeps the list of control nodes for one CIRData parent, with each node found by name or by
 * CtlID. Add rejects a node whose name or positive ID is already taken. It gives a node with no
 * positive ID the smallest free one. GetByName and GetByID are the linear lookups behind both
 * checks. Open empties the list and refills it with a fixed set of seven sample nodes through Add,
 * so they receive IDs 1 to 7 in the order added. The List property returns the live list, so
 * callers that add to it directly skip the name and ID checks.
 */
using System.Collections.Generic;
using System.Linq;
using CIRPub;
using System.Xml.Linq;

namespace CIRData
{
    /// <summary>
    /// 容器类
    /// </summary>
    public class CDataContainer_CtlNode
    {
        /// <summary>
        /// Returns the smallest positive ID not used by any node, scanning the whole list for each
        /// candidate; with IDs {1, 2, 4} it tries 1 and 2, finds both taken, and returns 3.
        /// </summary>
        private int GenCtlID()
        {
            int tmp = 1;
            while (true)
            {
                int Exist = 0;
                for (int i = 0; i < mList.Count; i++)
                {
                    if (mList[i].CtlID == tmp)
                    {
                        Exist = 1;
                        break;
                    }
                }
                if (Exist == 0)
                {
                    return tmp;
                }
                tmp++;
            }
        }
        /// <summary>
        /// 获取打开状态
        /// </summary>
        public EOptionState OptionState
        {
            get { return mOptionState; }
        }
        /// <summary>
        /// CIRData引用
        /// </summary>
        public CIRData Parent
        {
            get { return mParent; }
        }

        /// <summary>
        /// 容器列表
        /// </summary>
        public List<CData_CtlNode> List
        {
            get { return mList; }
        }

        /// <summary>
        /// 根据节点名字查找数据定义
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CData_CtlNode GetByName(string name)
        {
            // Exact, case-sensitive comparison on the stored name; returns null when no node
            // matches.
            return mList.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// 根据节点id查找节点数据定义
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CData_CtlNode GetByID(int id)
        {
            return mList.FirstOrDefault(c => c.CtlID == id);
        }

        /// <summary>
        /// 添加节点数据定义
        /// </summary>
        /// <param name="ctlnode"></param>
        public void Add(CData_CtlNode ctlnode)
        {
            //其名称已存在
            if (GetByName(ctlnode.Name) != null)
            {
                // A name clash drops the node silently, leaving its Parent and CtlID as they were.
                return;
            }

            // Parent is set before the ID check, so a node rejected below for a duplicate ID still
            // points at this container.
            ctlnode.Parent = this;

            //小于0,重新分配ID
            if (ctlnode.CtlID <= 0)
            {
                ctlnode.CtlID = GenCtlID();
            }
            //大于0,检查其是否已存在
            else if (GetByID(ctlnode.CtlID) != null)
            {
                // A positive ID already in use rejects the node silently; Add returns nothing, so
                // the caller cannot tell whether the node was stored.
                return;
            }

            mList.Add(ctlnode);
        }

        /// <summary>
        /// 移除节点数据定义
        /// </summary>
        /// <param name="ctlnode"></param>
        public void Remove(CData_CtlNode ctlnode)
        {
            // The guard only checks that some node carries this name; the removal itself matches
            // by reference, so a different object with the same name leaves the list unchanged.
            if (GetByName(ctlnode.Name) == null)
            {
                return;
            }
            mList.Remove(ctlnode);
            ctlnode = null;
        }

        /// <summary>
        /// 打开控制节点
        /// </summary>
        /// <returns></returns>
        public List<CData_CtlNode> Open()
        {
            // Clearing first makes Open a full reset, so the sample nodes below start from an
            // empty list and take IDs 1 to 7 in the order they are added.
            mList.Clear();
            // mOptionState is never given any value other than ostOpen in this class, so this
            // branch runs on every call.
            if (mOptionState == EOptionState.ostOpen)
            {
                //中控
                CData_CtlNode ctlnode = new CData_CtlNode(this);
                // The sample nodes go through Add, so each one gets a generated CtlID.
                ctlnode.Name = "emnode";               
                Add(ctlnode);

                //服务器1
                ctlnode = new CData_CtlNode(this);
                ctlnode.Name = "server1";
                Add(ctlnode);
                //服务器2
                ctlnode = new CData_CtlNode(this);
                ctlnode.Name = "server2";
                Add(ctlnode);

                //管控服务器1的管理员
                ctlnode = new CData_CtlNode(this);
                ctlnode.Name = "magent11";
                Add(ctlnode);

                //管控服务器2的管理员
                ctlnode = new CData_CtlNode(this);
                ctlnode.Name = "magent12";
                Add(ctlnode);

                //作业执行代理
                ctlnode = new CData_CtlNode(this);
                ctlnode.Name = "sagent111";
                Add(ctlnode);

                //作业执行代理
                ctlnode = new CData_CtlNode(this);
                ctlnode.Name = "sagent112";
                Add(ctlnode);
            }
            mOptionState = EOptionState.ostOpen;
            return mList;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CDataContainer_CtlNode(CIRData parent)
        {
            mParent = parent;
        }

        /// <summary>
        /// The container's own node list; Add and Open keep names and CtlIDs unique within it.
        /// </summary>
        private List<CData_CtlNode> mList = new List<CData_CtlNode>();
        private EOptionState mOptionState = EOptionState.ostOpen;
        private CIRData mParent;
    }
}
