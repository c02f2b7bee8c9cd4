/*
 * Builds the flow management menu from six command items for starting, stopping, pausing,
 * unpausing, reloading and resetting a flow, split into three groups by separators. The
 * constructor sets the header and calls InitMenu, and every item is registered with the Common
 * command binding.
 */
using WELVEMEX;
using CIRPub;
using CIRResources;
using CIRData;
using Monitor.Control;

namespace Monitor
{
    /// <summary>
    /// 监视模块流程菜单
    ///</summary>
    public class FlowMenu : WELVEMEX.CIRMenuItem
    {
        #region 初始化菜单项私有字段

        /// <summary>
        /// These fields keep the created items; InitMenu assigns each of them once.
        /// </summary>
        WELVEMEX.CIRMenuItem mFlowStartMenuItem;//启动

        WELVEMEX.CIRMenuItem mFlowStopMenuItem;//停止

        WELVEMEX.CIRMenuItem mFlowPauseMenuItem;//暂停

        WELVEMEX.CIRMenuItem mFlowRestoreMenuItem;//取消暂停

        WELVEMEX.CIRMenuItem mFlowReloadMenuItem;//重载

        WELVEMEX.CIRMenuItem mFlowResetMenuItem;//重置

        #endregion

        #region 方法

        /// <summary>
        /// 初始化菜单项
        ///</summary>
        private void InitMenu()
        {
            // Each item's command comes from the shared Commands class, and the order of the
            // AddCIRMenuItem and AddSeparator calls is the order shown in the menu.
            this.mFlowStartMenuItem = this.AddCIRMenuItem("启动", Commands.CMDFlowStart, ECommonICON.BMFlowStart, MainWindowCommandBinding.Common);

            this.mFlowStopMenuItem = this.AddCIRMenuItem("停止", Commands.CMDFlowStop, ECommonICON.BMFlowStop, MainWindowCommandBinding.Common);

            this.AddSeparator();

            this.mFlowPauseMenuItem = this.AddCIRMenuItem("暂停", Commands.CMDFlowPause, ECommonICON.BMFlowPause, MainWindowCommandBinding.Common);

            this.mFlowRestoreMenuItem = this.AddCIRMenuItem("暂停取消", Commands.CMDFlowUnPause, ECommonICON.BMFlowUnPause, MainWindowCommandBinding.Common);

            this.AddSeparator();

            this.mFlowReloadMenuItem = this.AddCIRMenuItem("重载", Commands.CMDFlowReload, ECommonICON.BMFlowReload, MainWindowCommandBinding.Common);

            this.mFlowResetMenuItem = this.AddCIRMenuItem("重置", Commands.CMDFlowReset, ECommonICON.BMFlowReset, MainWindowCommandBinding.Common);
        }

        #endregion

        #region 重写

        //构造实例
        public FlowMenu()
            : base("流程管理(F)")
        {
            InitMenu();
        }
        #endregion
    }
}
