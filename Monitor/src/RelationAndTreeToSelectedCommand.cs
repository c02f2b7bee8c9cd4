using WPF.MDI;
using Monitor.UI;


namespace Monitor
{
    /// <summary>
    /// 图形监控及简略树、叶子节点自动定位
    /// </summary>
    public class RelationAndTreeToSelectedCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            //取得当前监控窗体
            CIRMdiChild mdiChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
            if (mdiChild != null)
            {
                MoniWindowBase mw = mdiChild.GetCurrPage();
                if (mw == null)
                {
                    return;
                }
                if (mw.PageType == EMoniWindowsType.MoniGraph) //图形监控
                {
                    // The PageType check is what permits this cast. A MoniGraph page must be a
                    // UserControlGraphMoni, or ToSelectItem throws.
                    UserControlGraphMoni wind = mw as UserControlGraphMoni;
                    wind.ToSelectItem();
                }
            }
        }
    }
}
