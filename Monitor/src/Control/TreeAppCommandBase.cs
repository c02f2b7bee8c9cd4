/*
 * Base for commands that act on the application owning the current resource tree selection. It can
 * execute only while that selection resolves to an app.
 */
using System.Windows;
using CIRPub;
using CIRData;
using CIRComm;

namespace Monitor.Control
{
    /// <summary>
    /// 选中树的命令
    /// </summary>
    public class TreeAppCommandBase : MonitorCommand
    {
        /// <summary>
        /// 是否允许命令执行
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                // Enablement follows the selection, so it changes whenever the tree's selected
                // item changes type or is cleared.
                return GetAppFromResourceTree() != null;
            }
        }

        /// <summary>
        /// 获取App
        /// </summary>
        /// <returns></returns>
        public CData_App GetAppFromResourceTree()
        {
            // The selected node is mapped to its app by walking Parent links: none for an app, two
            // hops from a flow, four from a module and six from a job. Any other selection, or
            // none, returns null.
            CData_App app = null;

            if (Global.MainForm.MResourceTree.SelectedItem is CData_App)
            {
                app = Global.MainForm.MResourceTree.SelectedItem as CData_App;
            }
            else if (Global.MainForm.MResourceTree.SelectedItem is CData_Flow)
            {
                app = (Global.MainForm.MResourceTree.SelectedItem as CData_Flow).Parent.Parent;  
            }
            else if (Global.MainForm.MResourceTree.SelectedItem is CData_Modul)
            {
                app = (Global.MainForm.MResourceTree.SelectedItem as CData_Modul).Parent.Parent.Parent.Parent;
            }
            else if (Global.MainForm.MResourceTree.SelectedItem is CData_Job)
            {
                app = (Global.MainForm.MResourceTree.SelectedItem as CData_Job).Parent.Parent.Parent.Parent.Parent.Parent;
            }

            return app;
        }
    }
}
