/*
 * Logoff command whose Run only shows a not-yet-implemented message.
 */
using System.Windows;
using System.Windows.Controls;
using CIRData;
using CIRPub;

namespace Monitor.Control
{
    public class SystemLoginoffCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
