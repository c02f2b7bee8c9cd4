using System;
using System.Linq;
using System.Windows;

using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.UI
{
    /// <summary>
    /// 历史查询对话框: 1105 for the flow on a business date, the job rows listed read-only.
    /// </summary>
    public partial class HistoryDialogWindow : DialogWindowBase
    {
        private CData_Flow mFlow;

        /// <summary>
        /// The title uses flow.FlowName, so flow must not be null.
        /// </summary>
        public HistoryDialogWindow(CData_Flow flow)
            : base(string.Format("历史查询窗口-{0}", flow.FlowName))
        {
            InitializeComponent();
            mFlow = flow;
            txtBussDate.Text = DateTime.Today.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Ids and names as DispatchingLogDialogWindow takes them (server and app from the flow's
        /// grandparent); JobInfo has fields, not properties, so the rows are bound as copies.
        /// </summary>
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            CommInfo.mSendInfo1105.svrid = mFlow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo1105.appid = mFlow.Parent.Parent.AppID;
            CommInfo.mSendInfo1105.flowid = mFlow.FlowID;
            CommInfo.mSendInfo1105.srvname = mFlow.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo1105.appname = mFlow.AppName;
            CommInfo.mSendInfo1105.flowname = mFlow.FlowName;
            CommInfo.mSendInfo1105.DataEnvFlag = EDataEnvFlag.hostory;
            CommInfo.mSendInfo1105.bussdate = txtBussDate.Text;
            CIRAdapters.MAdapter1105.Run();
            if (CommInfo.mRecvInfo1105.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo1105.retmsg);
                return;
            }
            dataGrid.ItemsSource = CommInfo.mRecvInfo1105.list.Select(j => new { j.jobname, j.flowname, j.modulename, j.runstate, j.starttime, j.endtime, j.lasttc, j.avgtc }).ToList();
        }
    }
}
