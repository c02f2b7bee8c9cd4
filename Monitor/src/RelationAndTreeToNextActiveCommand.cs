/*
 * Moves the graph monitor's job selection to the next job in the same flow whose run state
 * IsWantedState accepts, wrapping to the first after the last. It acts only when the top MDI
 * child's current page is a graph monitor. It scans every job in Global.CIRData, so the step can
 * land in another module of the flow, and the graph is then switched to that module.
 */
using System.Collections.Generic;
using CIRData;
using WPF.MDI;
using Monitor.UI;

namespace Monitor
{
    public class RelationAndTreeToNextActiveCommand : MonitorCommand
    {
        /// <summary>
        /// The states jumped to: running or cycling. RelationAndTreeToErroItemCommand jumps to
        /// error and failure instead.
        /// </summary>
        protected virtual bool IsWantedState(EJobRunState state)
        {
            return state == EJobRunState.jrsRUNNING || state == EJobRunState.jrsCYCLE;
        }

        protected override void RunWithReport()
        {
            // Uses the topmost child from the MDI container rather than CurrMidChild.
            CIRMdiChild mMdiChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
            if (mMdiChild != null)
            {
                MoniWindowBase mCurrMoniWindow = mMdiChild.GetCurrPage();
                if (mCurrMoniWindow == null) return;
                if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniGraph)
                {
                    UserControlGraphMoni mGraphMoni = mCurrMoniWindow as UserControlGraphMoni;
                    CData_Flow mFlow = mGraphMoni.MModul.Parent.Parent;
                    CData_Job mCurrJob = mGraphMoni.MModul.DataContainer_Job.SelectedJob;
                    List<CData_Job> mJobs = Global.CIRData.GetAllCData_Job().FindAll(c =>
                    {
                        // Only jobs in a wanted state (IsWantedState) of this flow that are job
                        // nodes and not of type include are candidates.
                        if (IsWantedState(c.RunState))
                        {
                            if (c.FlowName == mFlow.FlowName && c.AppName == mFlow.AppName && c.TypeName != "include")
                            {
                                return c.NodeAttr == EJobNodeAttr.jnaJobNode;
                            }
                        }
                        return false;
                    });
                    if (mJobs.Count == 0) return;
                    // With three candidates and the current job at index 2, the next is index 0.
                    // If the current job is not a candidate, FindIndex gives -1, so index 0 is
                    // chosen.
                    int index = mJobs.FindIndex(c => { return c == mCurrJob; });
                    if (index == mJobs.Count - 1)
                    {
                        mCurrJob = mJobs[0];
                    }
                    else
                    {
                        mCurrJob = mJobs[index + 1];
                    }
                    // The job is selected on its own container before the graph is pointed at the
                    // job's module, so ToSelectItem works on the new selection.
                    mCurrJob.Parent.SelectedJob = mCurrJob;
                    mGraphMoni.MModul = mCurrJob.Parent.Parent;
                    mGraphMoni.ToSelectItem();
                }
            }
        }
    }
}
