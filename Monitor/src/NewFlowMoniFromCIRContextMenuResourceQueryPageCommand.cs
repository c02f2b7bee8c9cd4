/*
 * Opens a flow monitoring page for the item picked in a resource query page. This works only when
 * the top MDI child holds a UserControlResourceQuery whose selected item is an App. The new page
 * gets the item's name as AppName, the resource tree is moved to the item's Tag, and the page is
 * added as an MDI child. In every other case the helper returns null and nothing opens.
 */
using WELVEMEX;

namespace Monitor
{
    public class NewFlowMoniFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
	{ 
        public string appname;
        protected override void RunWithReport()
        {
            Monitor.UI.UserControlFlowMoni page = CreateMdiWindowFromCIRContextMenuResourceQueryPage();
            if (page != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(page);
            }
        }

        #region "Mid窗口监控"

        private Monitor.UI.UserControlFlowMoni CreateMdiWindowFromCIRContextMenuResourceQueryPage()
        {
            Monitor.UI.UserControlFlowMoni mSelResult = null;
            WPF.MDI.MdiChild currMdiChild = Global.MainForm.MMdiManager.CurrMidChild;
            // The exact type is compared, so a subclass of the query page is rejected as well.
            if (currMdiChild.Content.GetType() != typeof(Monitor.UI.UserControlResourceQuery))
            {
                return null;
            }
            Monitor.UI.UserControlResourceQuery tQueryPage = currMdiChild.Content as Monitor.UI.UserControlResourceQuery;

            if (tQueryPage == null)
            {
                return null;
            }

            if (tQueryPage.SelectItem == null)
            {
                return null;
            }

            // Only App items produce a page. Any other object type leaves the result null, and the
            // tree selection is left alone.
            if (tQueryPage.SelectItem.MoniObjectType == Monitor.Model.MoniObjectType.App)
            {
                mSelResult = new Monitor.UI.UserControlFlowMoni();
                mSelResult.AppName = tQueryPage.SelectItem.Name;
            }

            if (mSelResult != null)
            {
                Global.MainForm.MResourceTree.SelectedItem = tQueryPage.SelectItem.Tag;
            }
            return mSelResult;
        }
        #endregion
	}    
}
