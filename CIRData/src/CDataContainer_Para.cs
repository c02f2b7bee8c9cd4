/*
 * Holds the named parameters of a flow or of another owner, looked up by name. When owned by a
 * CData_Flow, the container starts with a date parameter named sysdate, which the flow reads back
 * through its date-type list, and clear keeps that entry. Add refuses duplicate names, and Open
 * seeds extra entries once, when the state is ostClose.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CIRData
{
    /// <summary>
    /// App Node Flow Container.
    /// 用于App, Flow, Node.
    /// </summary>
    public class CDataContainer_Para
    {
        private List<CData_Para> mList = new List<CData_Para>();
        /// <summary>
        /// The owner's type decides what AppName and FlowName return, whether sysdate is seeded,
        /// and which entries Open adds.
        /// </summary>
        private object mParent;

        public string AppName
        {
            get
            {
                if (mParent == null)
                {
                    return null;
                }

                if (mParent is CData_Flow)
                {
                    return (mParent as CData_Flow).AppName;
                }

                return null;
            }
        }
        /// <summary>
        /// A null owner gives null, a flow gives its own name, and any other owner gives AllApp.
        /// </summary>
        public string FlowName
        {
            get
            {
                if (mParent == null)
                {
                    return null;
                }
                if (mParent is CData_Flow)
                {
                    return (mParent as CData_Flow).FlowName;
                }

                return "AllApp";
            }
        }

        private EOptionState mOptionState;

        public EOptionState OptionState
        {
            get { return mOptionState; }
        }
        #region 构造函数.
        public CDataContainer_Para(object parent)
        {
            mParent = parent;
            if (mParent is CData_Flow)//如果父亲是工程，则绑定系统时间参数
            {
                StructPara para;
                para.IsEncryption = false;
                para.ParaType = ParaType.date;
                para.ParaName = "sysdate";
                para.ParaValue = "";
                // Goes through Add, so sysdate is taken before any other parameter can claim that
                // name.
                Add(para);
            }
           
            mOptionState = EOptionState.ostOpen;
        }
        #endregion

        public List<CData_Para> List
        {
            get { return mList; }
        }


        public CData_Para GetByName(string name)
        {
            // Returns the first entry whose name matches exactly, with case counting, or null when
            // none does.
            return (from c in mList where c.ParaName == name select c).FirstOrDefault();
        }

        public void Delete(string name)
        {
          // Removes only the first match; an unknown name is ignored.
          var item = (from c in mList where c.ParaName == name select c).FirstOrDefault();
            if (item!=null)
            {
                mList.Remove(item);
            }
        }
        /// <summary>
        /// Returns null and leaves the list unchanged when the name is already taken, so a caller
        /// must check the result. Otherwise the new entry is created with this container as its
        /// owner.
        /// </summary>
        public CData_Para Add(StructPara para)
        {
            if (GetByName(para.ParaName) != null)
            {
                return null;
            }

            var item = new CData_Para(this, para);
            
            mList.Add(item);

            return item;

        }

        /// <summary>
        /// The seeding step runs only when the state is ostClose and then flips it to ostOpen, so
        /// later calls return the same list without adding anything.
        /// </summary>
        public  List<CData_Para> Open()
        {
            if (mOptionState == EOptionState.ostClose)
            {
                AddTestData();
                mOptionState = EOptionState.ostOpen;
            }
            return mList;
        }

        private void AddTestData()
        {
            // These entries are appended straight to mList, so Add's duplicate-name check does not
            // apply to them.
            if (mParent is CData_Flow)//如果父亲是工程，则绑定用户参数
            {
                StructPara para;
                para.IsEncryption = false;
                para.ParaType = ParaType.comm;
                para.ParaName = "UserName";
                para.ParaValue = "testuser";
                CData_Para item = new CData_Para(this, para);
                mList.Add(item);
                para.IsEncryption = true;
                para.ParaType = ParaType.comm;
                para.ParaName = "Password";
                para.ParaValue = "testuser";
                item = new CData_Para(this, para);
                mList.Add(item);
            }
            else
            {
                StructPara para;
                para.IsEncryption = false;
                para.ParaType = ParaType.date;
                para.ParaName = "WorkDate";
                para.ParaValue = "2012-01-01";
                var item = new CData_Para(this, para);
                mList.Add(item);
                

            }
        }

        public void clear()
        {
            // Keeps the very same sysdate object, which ends up as the only entry. A flow's
            // DateParaList therefore still has sysdate at index 0 afterwards.
            var item = GetByName("sysdate");
            
            mList.Clear();
            
            if (item!=null)
            {
                mList.Add(item);
            }
        }

        public object Parent
        {
            get { return mParent; }
        }
    }
}
