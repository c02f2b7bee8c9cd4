namespace Designer
{
    using CIRPub;

    /// <summary>
    /// 发布流程命令
    /// </summary>
    public class PublishFlowCommand : DesignerCommand
    {
        /// <summary>
        /// 运行命令
        /// </summary>
        public override void Run()
        {
            // Publishing is not implemented, and this command only shows this notice.
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
