namespace Monitor.Control
{
    /// <summary>
    /// 启用任务命令: JobDisableCommand's 3208 request with flag "1", which enables the job.
    /// </summary>
    public class JobEnableCommand : JobDisableCommand
    {
        public JobEnableCommand()
        {
            mEnable = true;
            BeginText = "正在启用任务...";
            EndText = "启用任务成功";
        }
    }
}
