using System.Collections.Generic;

namespace CIRData
{
    /// <summary>
    /// 互斥资源: a named resource and the jobs that use it.
    /// </summary>
    public class CData_OstrInfo
    {
        private string mOstrName;
        private List<OstrUser> mOstrUserList = new List<OstrUser>();

        public string OstrName
        {
            get { return mOstrName; }
            set { mOstrName = value; }
        }

        public List<OstrUser> OstrUserList
        {
            get { return mOstrUserList; }
        }
    }

    /// <summary>
    /// The resources (ostr) of one control node, kept in memory.
    /// </summary>
    public class CDataContainer_OstrInfo
    {
        private CData_CtlNode mParent;
        private List<CData_OstrInfo> mList = new List<CData_OstrInfo>();

        public CDataContainer_OstrInfo(CData_CtlNode parent)
        {
            mParent = parent;
        }

        public List<CData_OstrInfo> List
        {
            get { return mList; }
        }

        public CData_OstrInfo GetByName(string name)
        {
            return mList.Find(o => o.OstrName == name);
        }

        /// <summary>
        /// The name of the application on this node that holds flowname, or null.
        /// </summary>
        private string GetAppName(string flowname)
        {
            if (mParent == null || mParent.Parent == null || mParent.Parent.Parent == null)
                return null;
            foreach (CData_App app in mParent.Parent.Parent.DataContainer_App.List)
            {
                if (app.CtlNode == mParent && app.DataContainer_Flow.GetByName(flowname) != null)
                    return app.AppName;
            }
            return null;
        }

        /// <summary>
        /// Creates the resource if it does not exist yet. With a flow and job name, that job is
        /// recorded as a user of the resource (once).
        /// </summary>
        public CData_OstrInfo AddOstr(string name, string flowname, string jobname)
        {
            CData_OstrInfo ostr = GetByName(name);
            if (ostr == null)
            {
                ostr = new CData_OstrInfo();
                ostr.OstrName = name;
                mList.Add(ostr);
            }
            if (flowname != null && jobname != null)
            {
                if (!ostr.OstrUserList.Exists(u => u.FlowName == flowname && u.JobName == jobname))
                {
                    OstrUser user = new OstrUser();
                    user.AppName = GetAppName(flowname);
                    user.FlowName = flowname;
                    user.JobName = jobname;
                    ostr.OstrUserList.Add(user);
                }
            }
            return ostr;
        }

        public void DelOstr(string name)
        {
            CData_OstrInfo ostr = GetByName(name);
            if (ostr != null)
            {
                mList.Remove(ostr);
            }
        }

        /// <summary>
        /// Removes the job from the users of the resource; the resource itself stays.
        /// </summary>
        public void DelUserOstr(string name, string flowname, string jobname)
        {
            CData_OstrInfo ostr = GetByName(name);
            if (ostr == null)
                return;
            ostr.OstrUserList.RemoveAll(u => u.FlowName == flowname && u.JobName == jobname);
        }
    }
}
