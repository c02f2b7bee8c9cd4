using CDLR;
using CIRData;
using CIRPub;
using CIRPub.Logs;
using CommandTreeLib;
using CommandTreeLib.MVC.Device;
using Monitor.Cmdlet;
using Monitor.UI.CCP.CCPItem;
using Monitor.UI.Controls;
using Monitor.UI.XFP;
using SecondPage;
using SecondPage.UI;
using SecondPage.XMLEditor;
using Support;
using WPF.MDI;
using System.Windows;
using System.Windows.Forms;
using Monitor.UI;
using SecondPage.UI.Dialogs.Dialog;
using CIRBase.Component;
using CIRBase.Engine;
using WELVEMEX.Controls.Editors.XMLControl.XMLEditor;

namespace Monitor
{
    /// <summary>
    /// 下一个模块编辑命令
    /// </summary>
    public class GraphMoniNextModulCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            // The command acts only on the topmost MDI child, and only when it is a CIRMdiChild.
            CIRMdiChild cirChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
            if (cirChild != null)
            {
                MoniWindowBase moniBase = cirChild.GetCurrPage();
                if (moniBase == null)
                {
                    return;
                }
                // Only graphical program pages take part in module navigation.
                if (moniBase.PageType == EMoniWindowsType.程序图形)
                {
                    Monitor.UI.UserControlGraphMoni graphMoni = moniBase as Monitor.UI.UserControlGraphMoni;
                    var job = graphMoni.MModul.DataContainer_Job.SelectedJob;
                    // Only an "include" statement node leads to another module; any other
                    // selection does nothing.
                    if (job.NodeAttr == CIRData.EJobNodeAttr.Statements)
                    {
                        if (job.TypeName == "include")
                        {
                            // The module list is looked up three parent levels above the
                            // statement, and the include statement's name is used as the module
                            // name.
                            var container = job.Parent.Parent.Parent;
                            CIRData.CData_Modul md = container.GetByName(job.Name);
                            // If no module has that name, the user is told and the current module
                            // stays shown.
                            if (md == null)
                            {
                                CIRPub.CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                                return;
                            }
                            // Assigning MModul switches the graph view to the included module.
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
                if (moniBase.PageType == EMoniWindowsType.程序图形)
                {
                    Monitor.UI.UserControlGraphMoni graphMoni = moniBase as Monitor.UI.UserControlGraphMoni;
                    // With no current module or no LastModul recorded, there is nothing to return
                    // to and the view is left as is.
                    if (graphMoni.MModul != null && graphMoni.MModul.LastModul != null)
                    {
                        graphMoni.MModul = graphMoni.MModul.LastModul;
                    }
                }
            }
        }
    }
}
