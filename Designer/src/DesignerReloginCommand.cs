/*
 * Declares a designer command type whose Run override does nothing when invoked.
 */
using CIRComm;
using CIRData;

namespace Designer
{
    /// <summary>
    /// 重新登陆，设计器重启
    /// </summary>
    public class DesignerReloginCommand : DesignerCommand
    {
        public override void Run()
        {
        }
    }
}
