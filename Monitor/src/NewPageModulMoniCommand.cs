/*
 * Opens a module monitor as a new page inside the active MDI child, filtered by the row selected
 * on the child's current page. The page type decides which DataClassJobStateTotal item type the
 * selection is cast to and which filter properties are copied onto the new UserControlModulMoni.
 */
using CIRPub;
using CIRData;
using Monitor.Model;
using WPF.MDI;
using Monitor.UI;

namespace Monitor
{
    public class NewPageModulMoniCommand : MonitorCommand
    {
        /// <summary>
        /// Opens a modul monitor page filtered by the row selected in the current flow, app or label
        /// page.
        /// </summary>
        protected override void RunWithReport()
        {
            CIRMdiChild mMdiChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            // A current child that is not a CIRMdiChild, or a page of any other type, leaves
            // everything unchanged.
            if (mMdiChild != null)
            {
                MoniWindowBase mCurrMoniWindow = mMdiChild.GetCurrPage();
                if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniFlow)
                {
                    DataClassJobStateTotal<CData_Flow> mAppJobStateTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<CData_Flow>;
                    // A selection that is missing or of another item type returns without opening
                    // a page.
                    if (mAppJobStateTotal == null) return;
                    UserControlModulMoni mModulMoni = new UserControlModulMoni();
                    // A flow row filters by both app and flow name, narrowing the new page to that
                    // one flow.
                    mModulMoni.AppName = mAppJobStateTotal.Info.AppName;
                    mModulMoni.FlowName = mAppJobStateTotal.Info.FlowName;
                    mMdiChild.NewPage(mModulMoni);
                }
                else if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniApp)
                {
                    DataClassJobStateTotal<CData_App> mAppJobStateTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<CData_App>;
                    if (mAppJobStateTotal == null) return;
                    UserControlModulMoni mModulMoni = new UserControlModulMoni();
                    // An app row sets only the app name and leaves the flow name unset.
                    mModulMoni.AppName = mAppJobStateTotal.Info.AppName;
                    mMdiChild.NewPage(mModulMoni);
                }
                else if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniTitle)
                {
                    DataClassJobStateTotal<DataClassMoniTitle> mAppJobStateTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<DataClassMoniTitle>;
                    if (mAppJobStateTotal == null) return;
                    UserControlModulMoni mModulMoni = new UserControlModulMoni();
                    // A label row filters by monitor title instead of app or flow name.
                    mModulMoni.MoniTitle = mAppJobStateTotal.Info.MoniTitle;
                    mMdiChild.NewPage(mModulMoni);
                }
            }
        }
    }
}
