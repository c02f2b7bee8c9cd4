/*
 * Holds one row of option-page settings as plain get/set properties with no checks. Every value is
 * a string except the attached CData_CtlNode, so the retention day counts, intervals and parallel
 * limit stay as entered text. Any parsing or range check has to be done by the code that reads
 * them.
 */
using CIRData;

namespace Manager.OptionPage
{
    /// <summary>
    /// 系数参数显示内容类
    /// </summary>
    public class CAppSetShow
    {
        string mID;
        /// <summary>
        /// 用于保存数据时判断是插入还是修改
        /// id为空则是新增
        /// </summary>
        public string ID
        {
            get { return mID; }
            set { mID = value; }
        }

        string mCtlNodeName;
        public string CtlNodeName
        {
            get { return mCtlNodeName; }
            set { mCtlNodeName = value; }
        }

        /// <summary>
        /// Stored as text; nothing here checks that it is a number or in range.
        /// </summary>
        string mMaxParallel;
        public string MaxParallel
        {
            get { return mMaxParallel; }
            set { mMaxParallel = value; }
        }

        string mHisSaveDays;
        string mLogSaveDays;
        //历史数据保存天数
        public string HisSaveDays
        {
            get { return mHisSaveDays; }
            set { mHisSaveDays = value; }
        }
        //日志保存天数
        public string LogSaveDays
        {
            get { return mLogSaveDays; }
            set { mLogSaveDays = value; }
        }
        string mTimeInterval;
        public string TimeInterval
        {
            get { return mTimeInterval; }
            set { mTimeInterval = value; }
        }
        string mErrorInterval;
        public string ErrorInterval
        {
            get { return mErrorInterval; }
            set { mErrorInterval = value; }
        }
        /// <summary>
        /// Set on its own, apart from CtlNodeName; nothing in this class keeps the two in step.
        /// </summary>
        CData_CtlNode mCtlNode;
        public CData_CtlNode CtlNode
        {
            get { return mCtlNode; }
            set { mCtlNode = value; }
        }
    }
}
