/*
 * Opens a modal module code dialog for the module shown in a graph monitoring page, or for the row
 * selected in a module monitoring page. Run and CanExecute both go through the current MDI child's
 * current page, and any other page type does nothing.
 */
using CIRComm;
using CIRData;
using Monitor.Control;
using Monitor.UI;
using Monitor.Model;
using WPF.MDI;

namespace Monitor
{
    public class ShowModulCodeFromMoniPageCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMdiChild c = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;

            if (c == null)
                return;

            MoniWindowBase mBase = c.GetCurrPage();
            if (mBase.PageType == EMoniWindowsType.MoniGraph)
            {
                // A graph page shows a single module, so that module is used as is.
                CData_Modul modul = (mBase as UserControlGraphMoni).MModul;
                new ControlFileDialogWindow(modul).ShowDialog();

            }
            else if (mBase.PageType == EMoniWindowsType.MoniModul)
            {

                // In a module view each row wraps a module; nothing opens when no row is selected.
                DataClassJobStateTotal<CData_Modul> d = mBase.SelectItem as DataClassJobStateTotal<CData_Modul>;

                if (d == null)
                    return;

                // The row object wraps the module in Info; a row without one opens nothing.
                CData_Modul modul = d.Info;
                if (modul == null)
                    return;

                new ControlFileDialogWindow(modul).ShowDialog();
            }
            else
                return;
        }

        /// <summary>
        /// Enabled only for a graph or module monitoring page.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                CIRMdiChild c = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;

                if (c == null)
                    return false;

                // With no current page the command is disabled.
                MoniWindowBase mBase = c.GetCurrPage();
                if (mBase == null)
                    return false;

                if (mBase.PageType == EMoniWindowsType.MoniGraph || mBase.PageType == EMoniWindowsType.MoniModul)
                    return true;
                else
                    return false;


            }
        }
    }
}
