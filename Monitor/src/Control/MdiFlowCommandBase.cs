/*
 * Finds the flow that the active MDI child window has selected, so that flow commands are enabled
 * only when such a flow exists. It first checks a resource query page whose selected item is a
 * flow. It then checks a CIRMdiChild showing a graph monitor page or a flow monitor page. Any
 * other window or selection yields null.
 */
using System.Windows;
using WELVEMEX;
using WPF.MDI;
using CIRData;
using Monitor.Model;

namespace Monitor.Control
{
    /// <summary>
    /// 子窗口流程基类
    /// </summary>
    public class MdiFlowCommandBase : MonitorCommand
    {
        /// <summary>
        /// 重写命令执行策略
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                // This runs the full lookup each time the command state is queried, so enabling
                // follows the current window and selection.
                return GetSelectedFlowFromMdi() != null;
            }
        }

        /// <summary>
        /// 从选中的子窗口中获取选中的流程对象
        /// </summary>
        public virtual CData_Flow GetSelectedFlowFromMdi()
        {
            CData_Flow flow = null;

            // With no active child window there is nothing to inspect, so null is returned at
            // once.
            MdiChild mch = Global.MainForm.MMdiManager.CurrMidChild;
            if (mch == null)
            {
                return null;
            }

            //资源管理器子窗口
            UI.UserControlResourceQuery resourceQuery = mch.Content as UI.UserControlResourceQuery;
            // The item's type is checked before its Tag is cast, so a selected job or module in
            // the resource tree does not count as a flow.
            if (resourceQuery != null && resourceQuery.SelectItem != null && resourceQuery.SelectItem.MoniObjectType == MoniObjectType.Flow)
            {
                flow = resourceQuery.SelectItem.Tag as CData_Flow;
                return flow;
            }

            //流程或模块监控中双击图行监控子窗口
            CIRMdiChild cirm = mch as CIRMdiChild;
            if (cirm != null)
            {
                // GetCurrPage is called again in each branch, so both tests read the page that is
                // current at that moment.
                if (cirm.GetCurrPage() is UI.UserControlGraphMoni)
                {
                    UI.UserControlGraphMoni gm = cirm.GetCurrPage() as UI.UserControlGraphMoni;
                    // A graph monitor holds a module, not a flow, so the flow is looked up again
                    // by the module's application name and flow name.
                    flow = Global.CIRData.GetDataObject_Flow(gm.MModul.AppName, gm.MModul.FlowName);
                }
                else if (cirm.GetCurrPage() is UI.UserControlFlowMoni)
                {
                    UI.UserControlFlowMoni flowMoni = cirm.GetCurrPage() as UI.UserControlFlowMoni;
                    // Flow monitor rows wrap each flow in a state-count record, and the flow
                    // itself is read from its Info.
                    DataClassJobStateTotal<CData_Flow> data = flowMoni.SelectItem as DataClassJobStateTotal<CData_Flow>;
                    if (data != null)
                    {
                        flow = data.Info;
                    }
                }
            }

            // Null here means the child window was neither page type, or it had no usable
            // selection.
            return flow;
        }
    }
}
