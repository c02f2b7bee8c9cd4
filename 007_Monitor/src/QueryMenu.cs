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

        /// <summary>
        /// Items appear in call order and separators split them into groups; F12 and Ctrl+F bind
        /// module code and resource query.
        /// </summary>
        private void InitMenu()
        {
            mFlowAttributeMenuItem = AddCIRMenuItem("流程属性", Commands.CMDShowFlowAttributeFromMoniPage, ECommonICON.microsoft_excel_app, MainWindowCommandBinding.Common);
            mFlowVariableMenuItem = AddCIRMenuItem("流程变量", Commands.CMDShowFlowVariableFromMoniPage, ECommonICON.vector, MainWindowCommandBinding.Common);
            mControlFileMenuItem = AddCIRMenuItem("模块代码", Commands.CMDShowModulCodeFromMoniPage, ECommonICON.file0, MainWindowCommandBinding.F12);
            mJobAttributeMenuItem = AddCIRMenuItem("任务属性", Commands.CMDShowJobAttribute, ECommonICON.vector, MainWindowCommandBinding.Common);
            AddSeparator();
            mJobLogMenuItem = AddCIRMenuItem("任务日志", Commands.CMDShowJobLog, ECommonICON.vector, MainWindowCommandBinding.Common);
            mDispatchingLogMenuItem = AddCIRMenuItem("调度日志", Commands.CMDShowDispatchingLog, ECommonICON.vector, MainWindowCommandBinding.Common);
            AddSeparator();
            // History uses a fresh command instance and has no shortcut binding, unlike the shared
            // Commands entries.
            mHistoryMenuItem = AddCIRMenuItem("历史查询", new ShowHistoryCommand(), ECommonICON.vector);
            AddSeparator();
            mResourceQueryMenuItem = AddCIRMenuItem("资源查询", Commands.CMDShowResourceQueryMdiChild, ECommonICON.search, MainWindowCommandBinding.CTRL_F);
        }

        public QueryMenu() : base("查询(Q)")
        {
            InitMenu();
        }
    }
}
