/*
 * A command that asks the main window's navigation form to show the resource tree. This lets flows
 * be started from the tree during module or flow monitoring.
 */
using System.Windows;
using WELVEMEX;
using CIRComm;
using CIRPub;
using WPF.MDI;
using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 此类用于在模块监控或流程监控的时候显示资源树，以便能够启动相关的流程
    /// </summary>
    public class ShowModuleFlowResourceCommand : MonitorCommand
    {
        /// <summary>
        /// 此类继承自MonitorCommand
        /// 仅需重写Run方法实现改功能
        /// </summary>
        public override void Run()
        {
            // This only sets the flag; the navigation form decides how the tree is shown.
            Global.MainForm.MNavigationForm.IsShowResourceTree = true;
        }
    }
}
