/*
 * Declares a designer command whose Run override does nothing.
 */
using CIRData;

namespace Designer
{
    /// <summary>
    /// 重新登陆
    /// </summary>
    public class SystemReLoginCommand : DesignerCommand
    {
        public override void Run()
        {
        }
    }
}
