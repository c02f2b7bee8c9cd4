using System.Collections.Generic;
using CIRData;
using WPF.MDI;
using Monitor.UI;

namespace Monitor
{
    public class RelationAndTreeToErroItemCommand : MonitorCommand
    {
        /// <summary>
        /// Moves selection to the next job of the same flow that ended in error or failure,
        /// wrapping back to the first after the last, as RelationAndTreeToNextActiveCommand does
        /// for running jobs.
        /// </summary>
        protected override void RunWithReport()
        {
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
                        if (c.RunState == EJobRunState.jrsERR || c.RunState == EJobRunState.jrsFAILED)
                        {
                            if (c.FlowName == mFlow.FlowName && c.AppName == mFlow.AppName && c.TypeName != "include")
                            {
                                return c.NodeAttr == EJobNodeAttr.jnaJobNode;
                            }
                        }
                        return false;
                    });
                    if (mJobs.Count == 0) return;
                    int index = mJobs.FindIndex(c => { return c == mCurrJob; });
                    if (index == mJobs.Count - 1)
                    {
                        mCurrJob = mJobs[0];
                    }
                    else
                    {
                        mCurrJob = mJobs[index + 1];
                    }
                    mCurrJob.Parent.SelectedJob = mCurrJob;
                    mGraphMoni.MModul = mCurrJob.Parent.Parent;
                    mGraphMoni.ToSelectItem();
                }
            }
        }
    }
}
