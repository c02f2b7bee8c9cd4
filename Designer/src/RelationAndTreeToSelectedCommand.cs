//************************************
// 文件名：Designer/Commands/DrawFlow/RelationAndTreeToSelectedCommand.cs
// 文件功能描述：
// 
// 将四个视图中定位的项集中到关系图上
//
//************************************

using AvalonDock;

namespace Designer
{
    /// <summary>
    /// 将四个视图中定位的项集中到关系图上
    /// </summary>
    public class RelationAndTreeToSelectedCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {  
            ManagedContent activedoc = Global.MainForm.dockManager.ActiveDocument;

            // Any other active document type, or no document at all, makes the command do nothing.
            if (activedoc is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner activeContent = activedoc as DocumentContentModulDesigner;

                // The relation diagram scrolls to its selected item first. Then the tree view is
                // moved to its own selected item, so both views show the current job.
                activeContent.ModulDesigner.RelationForm.ScrollToSelected();
                activeContent.ModulDesigner.TreeForm.MTreeView.ToSelectedItem();
            }
            
        }
    }
}
