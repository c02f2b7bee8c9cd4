/*
 * Defines a command that fetches control point information, plus a static holder of shared command
 * instances that pages run directly, such as the update command the option pages call.
 * GetCtlInfoCommand sets its wait text at construction and, when run with reporting, hands the
 * work to a communications adapter.
 */
using CIRComm;
using CIRData;

namespace Manager
{
    /// <summary>
    /// 获取控制点信息
    /// </summary>
    public class GetCtlInfoCommand : AdminCommand
    {
        public GetCtlInfoCommand()
        {
            WaitText = "正在获取数据";
        }

        protected override void RunWithReport()
        {
            CIRAdapters.MAdapter8010.Run();
        }
    }

    /// <summary>
    /// Each field is created once, when the class is first used, so every caller shares the same
    /// command object and any state it holds.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// 注册许可
        /// </summary>
        public static RegistLicenseCommand CMALicenseCommand = new RegistLicenseCommand();

        /// <summary>
        /// 帮助
        /// </summary>
        public static AdminHelpCommand CMAHempCommand = new AdminHelpCommand();

        /// <summary>
        /// 关于
        /// </summary>
        public static AboutCommand CMAAboutCommand = new AboutCommand();

        /// <summary>
        /// 页面导航命令
        /// </summary>
        public static FrameNavigatingCommand CMAFrameNavigationCommand = new FrameNavigatingCommand();

        /// <summary>
        /// 更新命令
        /// </summary>
        public static UpdateCommand CMAUpdateCommand = new UpdateCommand();

        /// <summary>
        /// 获取控制点信息
        /// </summary>
        public static GetCtlInfoCommand CMACtlInfoCommand = new GetCtlInfoCommand();

        //控制点状态命令
        public static CtlNodeStatusCommand CMACtlNodeStatusCommand = new CtlNodeStatusCommand();

        //绘制拓扑命令
        public static DrawCtlNodeCommand CMADrawCtlNodeCommand = new DrawCtlNodeCommand();
    }

}
