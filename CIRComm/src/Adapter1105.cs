/*
 * Turns CommInfo.mSendInfo1105 into a '|'-delimited request sent under code 1105, and turns the
 * reply held by SocketComm into a list of JobInfo records stored in CommInfo.mRecvInfo1105. The
 * two overrides are hooks of AdapterBase. Each one calls the base version first, then reads or
 * writes the shared CommInfo and SocketComm state. The reply carries a job count and, after a
 * header, '&'-separated job records whose twelve '|'-separated fields are read in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CIRPub;
namespace CIRComm
{
    public class Adapter1105 : AdapterBase
    {
        /// <summary>
        /// One list is reused for every reply. It is cleared at the start of each parse and handed
        /// to mRecvInfo1105.list by reference, so the list a caller received is emptied and
        /// refilled by the next parse.
        /// </summary>
        List<JobInfo> mJobInfoList = new List<JobInfo>();

        public Adapter1105(ILocalDeal localDeal) : base(localDeal) { }
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            mJobInfoList.Clear();

            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo1105.XYM = ERetCode.success;
                CommInfo.mRecvInfo1105.retmsg = SocketComm.RetMsg;
                
                //获取数据
                int count = int.Parse(PubBase.base_GetValue(SocketComm.RecvBody, '|', 4));
                // Job records begin just after the character position returned for the sixth '|';
                // everything after it is the '&'-joined job list.
                int datapos = PubBase.base_GetCharPos(SocketComm.RecvBody, '|', 6);
                string jobinfodata = SocketComm.RecvBody.Substring(datapos+1);

                // Positions are 1-based in this loop. With a count of 3, the records at positions
                // 1, 2 and 3 of jobinfodata are read.
                for (int i = 1; i <= count; i++)
                {
                    string job = PubBase.base_GetValue(jobinfodata, '&', i);

                    JobInfo jobinfo = new JobInfo();
                    jobinfo.jobid = int.Parse(PubBase.base_GetValue(job, '|', 1));
                    jobinfo.jobname = PubBase.base_GetValue(job, '|', 2);
                    jobinfo.lastjobname = PubBase.base_GetValue(job, '|', 3);
                    jobinfo.jobattr = PubBase.base_GetValue(job, '|', 4);
                    jobinfo.jobtype = PubBase.base_GetValue(job, '|', 5);
                    // The enum cast accepts any integer, including one that names no EJobRunState
                    // member. A non-numeric field makes int.Parse throw.
                    jobinfo.runstate = (CIRData.EJobRunState)int.Parse(PubBase.base_GetValue(job, '|', 6));
                    jobinfo.retvalue = int.Parse(PubBase.base_GetValue(job, '|', 7));
                    // The current time serves only as a scratch value. The JobInfo time field is
                    // assigned only when base_GetSvrDateTime reports success; otherwise it keeps
                    // its default.
                    DateTime starttime = System.DateTime.Now;
                    if (PubBase.base_GetSvrDateTime(PubBase.base_GetValue(job, '|', 8), ref starttime))
                    {
                        jobinfo.starttime = starttime;
                    }
                    DateTime endtime = System.DateTime.Now;
                    if (PubBase.base_GetSvrDateTime(PubBase.base_GetValue(job, '|', 9), ref endtime))
                    {
                        jobinfo.endtime = endtime;
                    }

                    // Durations arrive as whole seconds. For example, "90" becomes a TimeSpan of 1
                    // minute 30 seconds.
                    jobinfo.lasttc = TimeSpan.FromSeconds(int.Parse(PubBase.base_GetValue(job, '|', 10)));
                    jobinfo.avgtc = TimeSpan.FromSeconds(int.Parse(PubBase.base_GetValue(job, '|', 11)));
                    jobinfo.jobdesc = PubBase.base_GetValue(job, '|', 12);
                    mJobInfoList.Add(jobinfo);
                }
                CommInfo.mRecvInfo1105.list = mJobInfoList;
            }
            else
            {
                CommInfo.mRecvInfo1105.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1105.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            //环境标志
            int dataenvflag = 0;
            // Environment flag on the wire: flowcfg is 1, work is 2, hostory is 3 and enterp is 4.
            // Any other value is sent as 0.
            if (CommInfo.mSendInfo1105.DataEnvFlag == EDataEnvFlag.flowcfg) { dataenvflag = 1; }
            else if (CommInfo.mSendInfo1105.DataEnvFlag == EDataEnvFlag.work) { dataenvflag = 2; }
            else if (CommInfo.mSendInfo1105.DataEnvFlag == EDataEnvFlag.hostory) { dataenvflag = 3; }
            else if (CommInfo.mSendInfo1105.DataEnvFlag == EDataEnvFlag.enterp) { dataenvflag = 4; }

            // The body is svrid|appid|flowid|groupname|envflag|bussdate| with a trailing '|'. For
            // example, svrid 1, appid 2, flowid 3, group "g" and env work give "1|2|3|g|2|",
            // followed by bussdate and '|'.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo1105.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1105.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1105.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1105.groupname);
            strb.Append("|");
            strb.Append(dataenvflag);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1105.bussdate);
            strb.Append("|");
            SocketComm.SetSendMsg(1105, strb.ToString());
        }

    }
}
