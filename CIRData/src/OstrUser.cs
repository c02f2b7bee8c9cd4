/*
 * Holds an application name, a flow name and a job name as three plain settable strings, with no
 * checks or behaviour of their own.
 */
namespace CIRData
{
    public class OstrUser
    {
        public string AppName
        {
            get { return mAppName; }
            set { mAppName = value; }
        }
        public string FlowName
        {
            get { return mFlowName; }
            set { mFlowName = value; }
        }
        public string JobName
        {
            get { return mJobName; }
            set { mJobName = value; }
        }

        private string mAppName;
        private string mFlowName;
        private string mJobName;
    }
}
