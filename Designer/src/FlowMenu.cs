/*
 * Builds the flow menu in three groups split by separators: two delete items, a compile item, then
 * check-in and check-out items. Each item pairs a caption with a command object and an icon from
 * the shared icon set. Items appear in the order they are added.
 */
using WELVEMEX;
using CIRResources;
using System.Windows.Controls;
using System.Windows;

namespace Designer
{
    public class FlowMenu : CIRMenuItem
    {
        public FlowMenu()
            : base("流程(L)")
        {
            this.AddCIRMenuItem(
                "流程删除",
                Commands.CMDDeleteFlow,
                ECommonICON.BMDeleteFlow
                );

            this.AddCIRMenuItem(
                "模块删除",
                 Commands.CMDDeleteModul,
                ECommonICON.BMDeleteModul
                );

            this.AddSeparator();

            // Only this item passes MainWindowCommandBinding.F6; the two delete items pass no
            // binding argument at all.
            this.AddCIRMenuItem(
                "编译",
                Commands.CMDCompileFlow,
                ECommonICON.BMCompileFlow,
                MainWindowCommandBinding.F6
                );
            this.AddSeparator();
            //Check in
            this.AddCIRMenuItem(
                "签入",
                 Commands.CMDFlowCheckIn,
                ECommonICON.BMFlowCheckIn,
                MainWindowCommandBinding.Common
                );
            //Check out
            this.AddCIRMenuItem(
                "签出",
                 Commands.CMDFlowCheckOut,
                ECommonICON.BMFlowCheckOut,
                MainWindowCommandBinding.Common
                );




        }
    }
}
