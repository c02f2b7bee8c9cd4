/*
 * Toggles the overview panel of the page shown in the current MDI child. It does nothing when that
 * child is not a CIRMdiChild or has no current page.
 */
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 显示/隐藏全览面板
    /// </summary>
    public class MdiPageIsShowTotalPanelCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMdiChild cIRMdiChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;

            if (cIRMdiChild == null) //只有当前是监控窗体才生效
            {
                return;
            }
            MoniWindowBase moniWind = cIRMdiChild.GetCurrPage();
            if (moniWind != null)
            {
                // Flips the flag, so two runs restore the original state.
                if (moniWind.IsShowTotalPanel)
                {
                    moniWind.IsShowTotalPanel = false;
                }
                else
                {
                    moniWind.IsShowTotalPanel = true;
                }
            }
        }
    }
}
