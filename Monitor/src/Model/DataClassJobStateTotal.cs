/*
 * Holds one flow, module or application, together with the number of its items in each run state.
 * Monitor pages use it as the row type of their lists. Commands read the wrapped object back
 * through Info. Every count is a string that starts as "0", so an object whose counts were never
 * filled in shows zero in each state.
 */
using CIRData;

namespace Monitor.Model
{
    /// <summary>
    /// 此类用于存储流程、模块和任务在各个状态下集合的个数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataClassJobStateTotal<T>
    {
        private T info;
        /// <summary>
        /// 流程、模块或任务的数据对象
        /// </summary>
        public T Info { get { return info; } set { info = value; } }

        /// <summary>
        /// Counts are kept as text, so callers must format them before setting them, and cannot do
        /// arithmetic on them without parsing.
        /// </summary>
        private string totalCount = "0";
        /// <summary>
        /// 流程、模块或任务数据集合中数据对象个数
        /// </summary>
        public string TotalCount { get { return totalCount; } set { totalCount = value; } }


        private string norunCount = "0";
        /// <summary>
        /// 流程、模块或任务未运行的个数
        /// </summary>
        public string NorunCount { get { return norunCount; } set { norunCount = value; } }


        private string runningCount = "0";
        /// <summary>
        /// 流程、模块或任务正在运行的个数
        /// </summary>
        public string RunningCount { get { return runningCount; } set { runningCount = value; } }


        private string errorCount = "0";
        /// <summary>
        /// 流程、模块或任务异常的个数
        /// </summary>
        public string ErrorCount { get { return errorCount; } set { errorCount = value; } }


        private string failCount = "0";
        /// <summary>
        /// 流程、模块或任务失败的个数
        /// </summary>
        public string FailCount { get { return failCount; } set { failCount = value; } }


        private string successCount = "0";
        /// <summary>
        /// 流程、模块或任务成功的个数
        /// </summary>
        public string SuccessCount { get { return successCount; } set { successCount = value; } }


        private string otherCount = "0";
        /// <summary>
        /// 流程、模块或任务正在暂停、等待或挂起的个数
        /// </summary>
        public string OtherCount { get { return otherCount; } set { otherCount = value; } }

        /// <summary>
        /// Only the wrapped object is set here; the count fields keep their "0" defaults until they
        /// are assigned.
        /// </summary>
        public DataClassJobStateTotal(T t)
        {
            info = t;
        }
    }
}
