using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 从资源树取消暂停流程: the same confirmed 3103 (opflag 0) request as FlowUnPauseCommand, for
    /// the flow selected in the resource tree.
    /// </summary>
    public class FlowUnPauseFromResourceTreeCommand : FlowUnPauseCommand
    {
        private TreeFlowCommandBase mTreeFlow = new TreeFlowCommandBase();

        public override CData_Flow GetSelectedFlowFromMdi()
        {
            return mTreeFlow.GetSelectedFlow();
        }
    }
}
