/*
 * Overrides Run so the command closes the main window directly, without RunWithReport.
 */
using System.Windows;

namespace Designer
{
    public class DesignerQuitCommand : DesignerCommand
    {
        /// <summary>
        /// 立即执行
        /// </summary>
        public override void Run()
        {
            Global.MainForm.Close();
        }
    }
}
