namespace Monitor.Control
{
    /// <summary>
    /// 锁定任务命令: JobLockCancelCommand's 3205 request with flag "1", which locks the job.
    /// </summary>
    public class JobLockCommand : JobLockCancelCommand
    {
        public JobLockCommand()
        {
            mLock = true;
            BeginText = "正在锁定任务...";
            EndText = "锁定任务成功";
        }
    }
}
