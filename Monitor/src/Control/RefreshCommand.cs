/*
 * Declares a refresh command whose Run override does nothing.
 */
using Monitor.UI;
namespace Monitor.Control
{
    /// <summary>
    /// 刷新命令
    /// </summary>
    class RefreshCommand:MonitorCommand
    {
        public override void Run()
        {

        }
    }
}
