/*
 * Sends a condition-analysis request for the job in the current MDI window and reports the result.
 * Request fields go into the shared CommInfo 3210 send buffer, the adapter runs, and the reply is
 * read from the shared receive buffer.
 */
using System.Windows.Controls;
using System.Windows;
using CIRData;
using WPF.MDI;
using CIRPub;
using CIRComm;

namespace Monitor.Control
{
    /// <summary>
    /// 程序分析-命令类
    /// </summary>
    public class JobAnalyseCommand:MdiJobCommandBase
    {
        protected override void RunWithReport()
        {
            // A null job ends the run with no text or message. Otherwise the server and project
            // come from the job's sixth ancestor and the flow from its fourth.
            CData_Job mJob = GetJobFromMdi();
            if (mJob == null)
            {
                return;
            }
            //条件分析
            CommInfo.mSendInfo3210.svrid = mJob.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;  //服务器
            CommInfo.mSendInfo3210.appid = mJob.Parent.Parent.Parent.Parent.Parent.Parent.AppID;  //工程
            CommInfo.mSendInfo3210.flowid = mJob.Parent.Parent.Parent.Parent.FlowID; //流程
            CommInfo.mSendInfo3210.jobname = mJob.Name; //任务名称
            CommInfo.mSendInfo3210.modulname = mJob.ModulName; //模块名称
            CIRAdapters.MAdapter3210.Run();
           
            if (CommInfo.mRecvInfo3210.XYM != ERetCode.success)
            {
                //作业操作失败
                this.EndText = "条件分析操作失败:" + CommInfo.mRecvInfo3210.retmsg;
            }
            else
            {
                this.EndText = "条件分析操作成功";
            }
            CIRPub.CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3210.retmsg);
        }

    }
}
