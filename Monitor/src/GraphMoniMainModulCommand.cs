/*
 * Three graph-monitor navigation commands each take the top MDI child's current page and act only
 * when it is a graph monitoring page. They change which module the page shows by assigning MModul.
 * The first jumps to the flow's start module, the second follows an include job into the module it
 * names, and the third steps back to MModul.LastModul. When there is no page, no target or no
 * matching module, the view stays as it was.
 */
using CIRComm;
using CIRData;
using Monitor.Control;
using Monitor.UI;
using WPF.MDI;

namespace Monitor
{
    public class GraphMoniMainModulCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            CIRMdiChild mChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;

            if (mChild != null)
            {
                MoniWindowBase mBase = mChild.GetCurrPage();
                if (mBase == null) return;

                if (mBase.PageType == EMoniWindowsType.MoniGraph)
                {
                    UserControlGraphMoni mMoni = mBase as UserControlGraphMoni;
                    if (mMoni.MModul != null)
                    {
                        // The module's grandparent is taken as its flow; with no start module the
                        // view is left unchanged.
                        CData_Flow flow = mMoni.MModul.Parent.Parent;
                        if (flow.StartModul == null) return;
                        mMoni.MModul = flow.StartModul;
                    }
                }
            }
            return;
        }
    }
    /// <summary>
    /// 下一个模块编辑命令
    /// </summary>
    public class GraphMoniNextModulCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            CIRMdiChild cirChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
            if (cirChild != null)
            {
                MoniWindowBase moniBase = cirChild.GetCurrPage();
                if (moniBase == null)
                {
                    return;
                }
                if (moniBase.PageType == EMoniWindowsType.MoniGraph)
                {
                    Monitor.UI.UserControlGraphMoni graphMoni = moniBase as Monitor.UI.UserControlGraphMoni;
                    // The job selected in the module's job data container decides the target.
                    var job = graphMoni.MModul.DataContainer_Job.SelectedJob;
                    if (job.NodeAttr == CIRData.EJobNodeAttr.jnaJobNode)
                    {
                        // Only a job node whose TypeName is exactly "include" leads anywhere; any
                        // other job does nothing.
                        if (job.TypeName == "include")
                        {
                            // The module is looked up by the job's name in the ancestor three
                            // Parent levels above the job; a miss shows a message and keeps the
                            // current module.
                            var container = job.Parent.Parent.Parent;
                            CIRData.CData_Modul md = container.GetByName(job.Name);
                            if (md == null)
                            {
                                CIRPub.CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                                return;
                            }
                            graphMoni.MModul = md;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 上一个模块编辑命令
    /// </summary>
    public class GraphMoniLastModulCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            CIRMdiChild cirChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
            if (cirChild != null)
            {
                MoniWindowBase moniBase = cirChild.GetCurrPage();
                if (moniBase == null)
                {
                    return;
                }
                if (moniBase.PageType == EMoniWindowsType.MoniGraph)
                {
                    Monitor.UI.UserControlGraphMoni graphMoni = moniBase as Monitor.UI.UserControlGraphMoni;
                    // With no module, or no LastModul, the page keeps its current module.
                    if (graphMoni.MModul != null && graphMoni.MModul.LastModul != null)
                    {
                        graphMoni.MModul = graphMoni.MModul.LastModul;
                    }
                }
            }
        }
    }
}
