/*
 * Shows the modal attribute dialog for the module attached to the selected row of the current
 * resource query page. It returns early when the page, the selected row or the module is missing.
 */
using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 显示资源视图右键左侧模块属性
    ///</summary>
    public class ShowModulAttributeFromContextMenuResourceQueryPageCommand : MonitorCommand
    {
        CData_Modul mModul;
        /// <summary>
        /// 命令执行
        ///</summary>
        public override void Run()
        {
            WPF.MDI.MdiChild child = Global.MainForm.MMdiManager.CurrMidChild;
            // An exact type match is required, so content of a derived type also returns early.
            if (child.Content.GetType() != typeof(Monitor.UI.UserControlResourceQuery)) return;
            Monitor.UI.UserControlResourceQuery userControlResourceQuery = child.Content as Monitor.UI.UserControlResourceQuery;
            if (userControlResourceQuery == null) return;
            if (userControlResourceQuery.SelectItem == null) return;
            mModul = userControlResourceQuery.SelectItem.Tag as CData_Modul;
            if (mModul == null) return;
            new Monitor.UI.ModulAttributeDialogWindow() { MModul = mModul }.ShowDialog();
            // The field is cleared once the dialog closes, so no module reference stays with the
            // command.
            mModul = null;
        }
    }
}
