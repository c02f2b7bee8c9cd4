/*
 * Shows the module attribute dialog for the current page of the active MDI child. On a graph
 * monitor page the page's own module is used. On a module list page the module comes from the
 * selected item, which is wrapped in DataClassJobStateTotal. CanExecute enables the command only
 * when the active child is a CIRMdiChild whose current page has one of these two types, and Run
 * depends on this when it casts the graph page.
 */
using Monitor.UI;
using CIRData;
using WPF.MDI;
using Monitor.Model;

namespace Monitor
{
    /// <summary>
    /// 从Mdi子页面显示模块属性
    /// </summary>
    public class ShowModulAttributeFromMoniPageCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMdiChild childWind = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (childWind != null)
            {
                MoniWindowBase monipage = childWind.GetCurrPage();

                if (monipage.PageType == EMoniWindowsType.MoniGraph)
                {
                    //模块属性页
                    CData_Modul modul = (monipage as UserControlGraphMoni).MModul;
                    new ModulAttributeDialogWindow() { MModul = modul }.ShowDialog();
                }
                else if (monipage.PageType == EMoniWindowsType.MoniModul)
                {
                    //模块列表页
                    DataClassJobStateTotal<CData_Modul> itemClass = monipage.SelectItem as DataClassJobStateTotal<CData_Modul>;
                    if (itemClass == null)
                    {
                        return;
                    }
                    CData_Modul modul = itemClass.Info;
                    if (modul == null)
                    {
                        return;
                    }
                    new ModulAttributeDialogWindow() { MModul = modul }.ShowDialog();
                }
            }
        }

        public override bool CanExecute
        {
            get
            {
                CIRMdiChild childWind = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;

                if (childWind == null)
                {
                    return false;
                }
                MoniWindowBase monipage = childWind.GetCurrPage();
                if (monipage == null)
                {
                    return false;
                }
                return monipage.PageType == EMoniWindowsType.MoniGraph || monipage.PageType == EMoniWindowsType.MoniModul;
            }
        }
    }
}
