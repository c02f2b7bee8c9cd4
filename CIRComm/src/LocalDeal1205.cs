/*
 * Answers a job query locally. It walks every job returned by the global data and keeps those
 * whose flow name equals the requested flowname. It copies their fields into JobInfo entries for
 * mRecvInfo1205. An empty result is reported as failed with a message. Otherwise the list is
 * stored and success is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 查询Job信息
    /// </summary>
    public class LocalDeal1205 : ILocalDeal
    {
        public void run()
        {
            List<JobInfo> list = new List<JobInfo>();
            string flowname = CommInfo.mSendInfo1205.flowname;
            JobInfo info;
            List<CData_Job> jobs = LocalDealGlobal.CIRData.GetAllCData_Job();
            for (int i = 0; i < jobs.Count; i++)
            {
                CData_Job job = jobs[i];
                info = new JobInfo();
                info.appname = job.AppName;
                info.flowname = job.FlowName;
                // Exact, case-sensitive string comparison. The app and flow names are filled in
                // before this check, but a non-matching JobInfo is simply dropped.
                if (job.FlowName != flowname)
                {
                    continue;
                }
                info.modulename = job.ModulName;

                info.jobname = job.Name;
                info.jobtype = job.TypeName;
                info.runstate = job.RunState;
                info.starttime = job.StartTime;
                info.endtime = job.EndTime;
                // NodeAttr is sent as its string form, while NodeID is copied as is.
                info.jobattr = job.NodeAttr.ToString();
                info.jobid = job.NodeID;
                info.jobdesc = job.Comment;
                list.Add(info);
            }
            // When nothing matches, mRecvInfo1205.list is not assigned and keeps its previous
            // value.
            if (list.Count <= 0)
            {
                CommInfo.mRecvInfo1205.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1205.retmsg = "没有满足条件的记录信息";
                return;
            }
            CommInfo.mRecvInfo1205.list = list;
            CommInfo.mRecvInfo1205.XYM = ERetCode.success;
            CommInfo.mRecvInfo1205.retmsg = "查询成功";
        }
    }
}
