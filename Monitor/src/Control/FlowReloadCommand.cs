using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 从子窗口重载流程: the same 2602 reload as FlowReloadFromResourceTreeCommand, for the flow
    /// selected in the active MDI page.
    /// </summary>
    public class FlowReloadCommand : FlowReloadFromResourceTreeCommand
    {
        private MdiFlowCommandBase mMdiFlow = new MdiFlowCommandBase();

        public override bool CanExecute
        {
            get { return mMdiFlow.GetSelectedFlowFromMdi() != null; }
        }

        protected override CData_Flow GetSelectedFlowFromTree()
        {
            return mMdiFlow.GetSelectedFlowFromMdi();
        }
    }
}
