//************************************
// 文件名：Designer/Commands/登陆与退出/DesignerLoginOffCommand.cs
// 文件功能描述：Designer命令类
//
// 注销登陆
//
//************************************

using CIRData;
using CIRPub;

namespace Designer
{
    /// <summary>
    /// Designer命令类
    /// </summary>
    public class DesignerLoginOffCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {
        }
    }


}
