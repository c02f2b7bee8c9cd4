/*
 * Opens a job attribute dialog from the resource search page's context menu. The active MDI child
 * must hold a UserControlResourceQuery whose selected item has a Tag that is either a job or a
 * module with a selected job. In every other case no window is built and Run does nothing.
 */
using CIRData;
using System;
using System.Windows;
using System.Windows.Controls;
using Monitor.UI;
using CIRPub;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 从资源搜索界面的右键菜单“属性”按钮获取一个作业属性对话框。
    /// </summary>
    public class ShowJobAttributeFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
    {
        /// <summary>
        /// 获取或设置发送者类型。
        /// </summary>
        public Type SenderType { get; set; }
        
        /// <summary>
        /// 运行命令。
        /// </summary>
        public override void Run()
        {
            // Building and showing are split, so a null window, meaning nothing usable is
            // selected, skips the dialog.
            JobAttributeDialogWindow window = CreateDialogWindowFromCIRContextMenuResourceQueryPage();
            if(window != null)
            {
                window.ShowDialog();
            }
        }

        /// <summary>
        /// 从资源搜索界面的右键菜单“属性”按钮获取一个作业属性对话框。
        /// </summary>
        /// <returns>作业属性对话框。</returns>
        JobAttributeDialogWindow CreateDialogWindowFromCIRContextMenuResourceQueryPage()
        {
            JobAttributeDialogWindow window = null;

            // The child's Content is read directly here rather than through a CIRMdiChild page.
            MdiChild child = Global.MainForm.MMdiManager.CurrMidChild;
            if (child == null || child.Content == null)
            {
                return null;
            }
            // The type comparison is exact, so a control derived from UserControlResourceQuery is
            // rejected as well.
            if (child.Content.GetType() != typeof(UserControlResourceQuery))
            {
                return null;
            }
            UserControlResourceQuery resourceQuery = child.Content as UserControlResourceQuery;
            if (resourceQuery == null)
            {
                return null;
            }
            if (resourceQuery.SelectItem == null)
            {
                return null;
            }
            if (resourceQuery.SelectItem.Tag is CData_Job)
            {
                CData_Job job = resourceQuery.SelectItem.Tag as CData_Job;
                if (job == null)
                {
                    return null;
                }
                window = new JobAttributeDialogWindow(job);
            }
            else if (resourceQuery.SelectItem.Tag is CData_Modul)
            {
                CData_Modul modul = resourceQuery.SelectItem.Tag as CData_Modul;
                if (modul == null)
                {
                    return null;
                }
                // A module Tag opens the job currently selected in that module's job container,
                // not the module itself.
                if (modul.DataContainer_Job.SelectedJob == null)
                {
                    return null;
                }
                window = new JobAttributeDialogWindow(modul.DataContainer_Job.SelectedJob);
            }
            
            // The window stays null when the Tag is neither a job nor a module.
            return window;
        }
    }
}
