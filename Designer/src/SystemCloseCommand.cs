/*
 * A designer command whose Run simply closes the global main form.
 */
namespace Designer
{
    /// <summary>
    /// 系统关闭系统
    /// </summary>
    public class SystemCloseCommand : DesignerCommand
    {
        public override void Run()
        {
            Global.MainForm.Close();
        }
    }
}
