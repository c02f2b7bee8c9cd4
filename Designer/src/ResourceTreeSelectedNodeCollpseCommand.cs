//************************************
// 文件名：Designer/Commands/登陆与退出/ResourceTreeSelectedNodeCollpseCommand.cs
// 文件功能描述：
// 
// 全部关闭资源树
//
//************************************

using CIRData;

namespace Designer
{
    /// <summary>
    /// 全部关闭资源树
    /// </summary>
    public class ResourceTreeSelectedNodeCollpseCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {
            // Collapses the whole resource tree through CollapseAll. Unlike the expand command, it
            // does not change the selection first.
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.CollapseAll();         
        }

    }
}
