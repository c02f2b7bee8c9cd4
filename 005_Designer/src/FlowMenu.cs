using WELVEMEX;
using CIRResources;
using System.Windows.Controls;
using System.Windows;
using CIR.Job.Resources;
using CIR.Job.Designer;

namespace Designer
{
    /// <summary>
    /// This is the "Flow" menu. The items appear in the order they are added, with separators
    /// around Compile.
    /// </summary>
    public class FlowMenu : CIRMenuItem
    {
        public FlowMenu()
            : base("流程(L)")
        {
            this.AddCIRMenuItem(
                "流程删除",
                Commands.CMDDeleteFlow,
                ECommonICON.cmmon_delete_empty
                );

            this.AddCIRMenuItem(
                "模块删除",
                 Commands.CMDDeleteModul,
                ECommonICON.catalog_delete
                );

            this.AddSeparator();

            // Compile is the only item bound to F6. Check-in and check-out use the Common binding.
            this.AddCIRMenuItem(
                "编译",
                Commands.CMDCompileFlow,
                ECommonICON.complie_job_image,
                MainWindowCommandBinding.F6
                );
            this.AddSeparator();
            //Check in
            this.AddCIRMenuItem(
                "签入",
                 Commands.CMDFlowCheckIn,
                ECommonICON.cmmon_check_in,
                MainWindowCommandBinding.Common
                );
            //Check out
            this.AddCIRMenuItem(
                "签出",
                 Commands.CMDFlowCheckOut,
                ECommonICON.cmmon_check_out,
                MainWindowCommandBinding.Common
                );




        }
    }
}
