/*
 * Answers a job-node query from the local data store. run reads the request from
 * CommInfo.mSendInfo1105 and walks every job returned by GetAllCData_Job. It keeps the jobs whose
 * application and flow names both match, copies each one into a JobInfo, and places the list with
 * a success code in CommInfo.mRecvInfo1105.
 */
using System.Collections.Generic;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 查询任务节点信息
    /// </summary>
    public class LocalDeal1105:ILocalDeal
    {
        #region ILocalDeal 成员

        public void run()
        {

            List<JobInfo> joblist = new List<JobInfo>();
            JobInfo job;

            string appname = CommInfo.mSendInfo1105.appname;
            string flowname = CommInfo.mSendInfo1105.flowname;
            string groupname = CommInfo.mSendInfo1105.groupname;
            var flag = CommInfo.mSendInfo1105.DataEnvFlag;
            
            // The whole job set is fetched and then filtered in memory. Names are compared with
            // string !=, which is exact and case-sensitive.
            List<CData_Job> datajoblist = LocalDealGlobal.CIRData.GetAllCData_Job();

            for (int i = 0; i < datajoblist.Count; i++)
            {
                CData_Job dataobj = datajoblist[i];
                // Only the jobs of the requested flow.
                if (dataobj.AppName != appname || dataobj.FlowName != flowname)
                {
                    continue;
                }
                job = new JobInfo();
                job.appname = dataobj.AppName;
                job.flowname = dataobj.FlowName;
                job.modulename = dataobj.ModulName;
                job.jobname = dataobj.Name;
                job.jobtype = dataobj.TypeName;
                job.runstate = dataobj.RunState;
                job.starttime = dataobj.StartTime;
                job.endtime = dataobj.EndTime;
                // jobattr receives NodeAttr as text through ToString.
                job.jobattr = dataobj.NodeAttr.ToString();
                job.jobid = dataobj.NodeID;
                job.jobdesc = dataobj.Comment;
                joblist.Add(job);
            }

            // The reply is success even when no job matches, so the caller gets an empty list
            // rather than the nodata code.
            CommInfo.mRecvInfo1105.list = joblist;
            CommInfo.mRecvInfo1105.XYM = ERetCode.success;
            CommInfo.mRecvInfo1105.retmsg = "查询成功";
        }

        #endregion
    }
}
