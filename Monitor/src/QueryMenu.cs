/*
 * Builds the Query menu, titled "查询(Q)", by creating all of its items in the constructor. The
 * entries cover flow attributes, flow variables, module code, job attributes, job and dispatching
 * logs, history and resource query, and separators split them into four groups. Each item pairs a
 * command with an icon and usually a key binding, so the menu holds no logic of its own.
 */
using WELVEMEX;
using CIRResources;
using Monitor.Control;

namespace Monitor
{
    /// <summary>
    /// 查询菜单
    /// </summary>
    public class QueryMenu : CIRMenuItem 
    {
        private CIRMenuItem mFlowAttributeMenuItem;
        private CIRMenuItem mFlowVariableMenuItem;
        private CIRMenuItem mControlFileMenuItem;
        private CIRMenuItem mJobAttributeMenuItem;
        private CIRMenuItem mJobLogMenuItem;
        private CIRMenuItem mDispatchingLogMenuItem;
        private CIRMenuItem mHistoryMenuItem;
        private CIRMenuItem mResourceQueryMenuItem;

        private void InitMenu()
        {
            mFlowAttributeMenuItem = AddCIRMenuItem("流程属性", Commands.CMDShowFlowAttributeFromMoniPage, ECommonICON.BMFlowAttribute, MainWindowCommandBinding.Common);
            mFlowVariableMenuItem = AddCIRMenuItem("流程变量", Commands.CMDShowFlowVariableFromMoniPage, ECommonICON.BMFlowVariable, MainWindowCommandBinding.Common);
            // Module code is bound to F12, the same command and binding that the graph context
            // menu uses for viewing code.
            mControlFileMenuItem = AddCIRMenuItem("模块代码", Commands.CMDShowModulCodeFromMoniPage, ECommonICON.BMModulCode, MainWindowCommandBinding.F12);
            mJobAttributeMenuItem = AddCIRMenuItem("任务属性", Commands.CMDShowJobAttribute, ECommonICON.BMJobAttribute, MainWindowCommandBinding.Common);
            AddSeparator();
            mJobLogMenuItem = AddCIRMenuItem("任务日志", Commands.CMDShowJobLog, ECommonICON.BMJobLog, MainWindowCommandBinding.Common);
            mDispatchingLogMenuItem = AddCIRMenuItem("调度日志", Commands.CMDShowDispatchingLog, ECommonICON.BMDispatchingLog, MainWindowCommandBinding.Common);
            AddSeparator();
            // Unlike the other items, history gets its own new ShowHistoryCommand instance and is
            // given no key binding argument.
            mHistoryMenuItem = AddCIRMenuItem("历史查询", new ShowHistoryCommand(), ECommonICON.BMHistory);
            AddSeparator();
            // Resource query takes the Ctrl+F binding.
            mResourceQueryMenuItem = AddCIRMenuItem("资源查询", Commands.CMDShowResourceQueryMdiChild, ECommonICON.BMResourceSearch, MainWindowCommandBinding.CTRL_F);
        }

        public QueryMenu() : base("查询(Q)")
        {
            InitMenu();
        }
    }
}
