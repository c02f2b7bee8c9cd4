/*
 * Opens a new flow monitor page inside the topmost MDI child by passing a fresh
 * UserControlFlowMoni to that child's NewPage. If there is no top child, or it is not a
 * CIRMdiChild, nothing is opened.
 */
using System;
using Monitor.Control;
using System.Windows;
using CIRPub;
using Monitor.UI;


namespace Monitor
{
    /// <summary>
    /// 新建流程监控Mdi子页面
    /// </summary>
    public class NewFlowMoniPageCommand : MonitorCommand 
    {
        public String appname = null;
        protected override void RunWithReport()
        {
            WPF.MDI.CIRMdiChild mdichild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as WPF.MDI.CIRMdiChild;
            UserControlFlowMoni flowMoni = new UserControlFlowMoni();
            if (mdichild != null)
            {
                mdichild.NewPage(flowMoni);
            }
        }
    }
}
