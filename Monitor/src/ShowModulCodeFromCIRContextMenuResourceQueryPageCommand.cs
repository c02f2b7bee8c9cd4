/*
 * Opens the control file dialog for a module picked in the resource query page shown in the active
 * MDI child. The module comes from the Tag of the page's selected item: a module tag is used as it
 * is, and a flow tag gives the flow's start module. Any other page, an empty selection or any
 * other tag type yields null, and no dialog opens.
 */
using CIRData;
using Monitor.Control;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 从CIR系统右键菜单的资源查询页面显示模块代码
    /// </summary>
    public class ShowModulCodeFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
    {
        public override void Run()
        {
            CData_Modul modul = GetModulFromCIRContextMenuResourceQueryPage();
            if (modul != null)
            {
                new ControlFileDialogWindow(modul).ShowDialog();
            }
        }

        /// <summary>
        /// 在CIR系统的右键菜单的资源查询页面 获取模块
        /// </summary>
        /// <returns></returns>
        private CData_Modul GetModulFromCIRContextMenuResourceQueryPage()
        {
            CData_Modul modul = null;

            WPF.MDI.MdiChild mdiChild = Global.MainForm.MMdiManager.CurrMidChild;
            // This is an exact type comparison, so content that is a subclass of
            // UserControlResourceQuery counts as a different page.
            if (mdiChild.Content.GetType() != typeof(UserControlResourceQuery))
            {
                return null;
            }
            UserControlResourceQuery resourceQuery = mdiChild.Content as UserControlResourceQuery;
            if (resourceQuery == null)
            {
                return null;
            }
            if (resourceQuery.SelectItem == null)
            {
                return null;
            }
            if (resourceQuery.SelectItem.Tag is CData_Modul)
            {
                modul = resourceQuery.SelectItem.Tag as CData_Modul;
            }
            else if(resourceQuery.SelectItem.Tag  is CData_Flow)
            {
                CData_Flow flow = resourceQuery.SelectItem.Tag as CData_Flow;
                if (flow == null)
                {
                    return null;
                }
                modul = flow.StartModul;
            }

            return modul;
        }
    }
}
