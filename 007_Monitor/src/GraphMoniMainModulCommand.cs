using CIRComm;
using CIRData;
using Monitor.Control;
using Monitor.UI;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// Moves the top graph view back to the start module of its flow.
    /// </summary>
    public class GraphMoniMainModulCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            CIRMdiChild mChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;

            if (mChild != null)
            {
                MoniWindowBase mBase = mChild.GetCurrPage();
                if (mBase == null) return;

                if (mBase.PageType == EMoniWindowsType.GraphMoni)
                {
                    UserControlGraphMoni mMoni = mBase as UserControlGraphMoni;
                    if (mMoni.MModul != null)
                    {
                        // The flow is the module's grandparent in the data tree.
                        CData_Flow flowname = mMoni.MModul.Parent.Parent;
                        // When the flow has no start module, the view is left unchanged.
                        if (flowname.StartModul == null) return;
                        mMoni.MModul = flowname.StartModul;
                    }
                }
            }
            return;
        }
    }
}
