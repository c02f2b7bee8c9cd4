//************************************
// 文件名：Designer/Commands/登陆与退出/ResourceTreeRootNodeExpandCommand.cs
// 文件功能描述：
// 
// 全部展开资源树
//
//************************************

using CIRData;

namespace Designer
{
    /// <summary>
    /// 全部展开资源树
    /// </summary>
    public class ResourceTreeRootNodeExpandCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {
            // Selecting the root node first leaves the resource tree's selection at the top when
            // everything is expanded.
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.RootTreeViewItem.IsSelected = true;
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.ExpandAll();
        }
    }
}
