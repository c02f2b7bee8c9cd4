/*
 * Builds in-process one text describing the state of every flow whose Parent.Parent.CtlNode.CtlID
 * equals the requested svrid, and stores it in CommInfo.mRecvInfo1202.flowstateinfo. run copies
 * svrid into a field, and GetFlowStateInfo then walks flow, module and job in that order. Each
 * flow contributes a header of app name, flow name and numeric state, followed by one record per
 * job of each of its modules, with fixed marker strings between the parts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 获取流程状态交易(本地接口交易)
    /// </summary>
    public class LocalDeal1202 : ILocalDeal
    {
        int svrid;

        void GetFlowStateInfo()
        {
            StringBuilder sb = new StringBuilder();

            // Flows with a different CtlID are skipped; when nothing matches, the result is an
            // empty string that is still reported as success.
            List<CIRData.CData_Flow> flowlist = LocalDealGlobal.CIRData.GetAllCData_Flow().Where(c => c.Parent.Parent.CtlNode.CtlID == svrid).ToList();

            for (int i = 0; i < flowlist.Count; i++)
            {
                CIRData.CData_Flow flow = flowlist[i];

                sb.Append(flow.AppName); 
                sb.Append("|");
                sb.Append(flow.FlowName); 
                sb.Append("|");
                sb.Append((int)flow.State);
                // This marker ends the header; each job record ends with a second marker, and the
                // flow ends with this marker again followed by a third.
                sb.Append("0B57E56505C2");

                for (int j = 0; j < flowlist[i].DataContainer_Modul.List.Count; j++)
                {
                    CIRData.CData_Modul modul = flowlist[i].DataContainer_Modul.List[j];
                    List<CData_Job> jobs = modul.DataContainer_Job.ToListNode();
                    for (int k = 0; k < jobs.Count; k++)
                    {
                        CIRData.CData_Job job = jobs[k];

                        // Each job record has 13 '|'-separated fields; fields 4 and 7 to 10 are
                        // always empty, 11 to 13 are the IsEnable, IsPause and IsPeriodEnb flags.
                        sb.Append(modul.ModulName); 
                        sb.Append("|");
                        sb.Append(job.Name);
                        sb.Append("|");
                        // The run state is written as the enum's integer value, as the flow state
                        // is above.
                        sb.Append((int)job.RunState);
                        sb.Append("|");
                        sb.Append("|");
                        // 24-hour times, e.g. 14:05:09 on 2024-03-01 gives "20240301140509".
                        sb.Append(job.StartTime.ToString("yyyyMMddHHmmss"));
                        sb.Append("|");
                        sb.Append(job.EndTime.ToString("yyyyMMddHHmmss"));
                        sb.Append("|");
                        sb.Append("|");
                        sb.Append("|");
                        sb.Append("|");
                        sb.Append("|");
                        sb.Append(job.IsEnable ? "1" : "0");
                        sb.Append("|");
                        sb.Append(job.IsPause ? "1" : "0");
                        sb.Append("|");                       
                        sb.Append(job.IsPeriodEnb ? "1" : "0");
                        sb.Append("0B57E56505C3");
                    }
                }

                sb.Append("0B57E56505C2");
                sb.Append("0B57E56505C1");
            }


            CommInfo.mRecvInfo1202.flowstateinfo = sb.ToString();
            CommInfo.mRecvInfo1202.XYM = ERetCode.success;
            CommInfo.mRecvInfo1202.retmsg = "交易成功";
        }

        public void run()
        {
            svrid = CommInfo.mSendInfo1202.svrid;

            GetFlowStateInfo();
        }
    }
}
