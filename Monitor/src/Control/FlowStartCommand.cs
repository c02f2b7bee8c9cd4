using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 从子窗口启动流程: the same confirmed 3101 start as FlowStartFromResourceTreeCommand, for the
    /// flow selected in the active MDI page.
    /// </summary>
    public class FlowStartCommand : FlowStartFromResourceTreeCommand
    {
        private MdiFlowCommandBase mMdiFlow = new MdiFlowCommandBase();

        public override CData_Flow GetSelectedFlow()
        {
            return mMdiFlow.GetSelectedFlowFromMdi();
        }
    }
}
