using CIRPub;

namespace Monitor
{
    /// <summary>
    /// 历史查询. Run only shows an information message, as the other unbuilt entries do.
    /// </summary>
    public class ShowHistoryCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
