/*
 * Switches a module to its job relation view. If the active document is a module designer, the
 * document is brought forward and its IsShowView is set. Otherwise the module selected in the
 * resource tree is passed to the dock control to show its job relation view. Finally, whichever
 * document is then active gets focus.
 */
using System.Windows.Forms;

using CIRComm;
using CIRData;
using CIRPub;

using WELVEMEX;
using AvalonDock;
using CIRResources;

using System.Windows;

namespace Designer
{
    // 模块工作流布局
    public class ShowModulJobRelationCommand : DesignerCommand
    {
        public ShowModulJobRelationCommand()
        {
            WaitText = "正在加载...";
        }
        protected override void RunWithReport()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner activeModules = Global.MainForm.dockManager.ActiveDocument as
                    DocumentContentModulDesigner;

                // The document is shown before IsShowView is turned on.
                activeModules.Show();
                activeModules.ModulDesigner.IsShowView = true;
            }
            else
            {
                UserControlResourceTree resourceTree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;


                CData_Modul activeModul = resourceTree.SelectedModul;
                // When the tree has no module selected, nothing is opened.
                if (activeModul != null)
                {
                    Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(activeModul);
                }
            }

            // No document is active when the tree has no module selected and no document is open.
            if (Global.MainForm.dockManager.ActiveDocument != null)
                Global.MainForm.dockManager.ActiveDocument.Focus();
        }

    }
}
