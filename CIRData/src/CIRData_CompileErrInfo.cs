/*
 * Holds one compile message: the app, flow and module names, the line number, the message kind and
 * text, and the object the message is about in DataObject. The module constructor copies the names
 * when the record is created, so renaming the module later does not change a stored record.
 */
using System.Windows.Controls;

namespace CIRData
{
    public class CIRData_CompileErrInfo
    {

        private string mAppName;
        private string mFlowName;
        private string mModulName;
        private int mLineNo;
        private EComileInfoType mInfoType;
        private string mMessage;
        /// <summary>
        /// CDataContainer_CompileErrInfo.ClearByDataObject decides whether to remove the record by
        /// checking whether this is a CData_Flow or a CData_Modul and whether that object is still
        /// in its container.
        /// </summary>
        private object dataobject;
        /// <summary>
        /// 构造函数.
        /// </summary>
        public CIRData_CompileErrInfo()
        {

        }

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="type"></param>
        /// <param name="msg"></param>
        public CIRData_CompileErrInfo(CData_Modul modul, int line, EComileInfoType type, string msg)
        {
            // With a null module the names and DataObject stay null, while the line, kind and text
            // are still stored.
            if (modul != null)
            {
                mAppName = modul.AppName;
                mFlowName = modul.FlowName;
                mModulName = modul.ModulName;
                dataobject = modul;
            }
           
            mLineNo = line;
            mInfoType = type;
            mMessage = msg;
        }

        private Image mICON;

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

        public string ModulName
        {
            get { return mModulName; }
            set { mModulName = value; }
        }
        public int LineNo
        {
            get { return mLineNo; }
            set { mLineNo = value; }
        }
        /// <summary>
        /// 信息类型.
        /// </summary>
        public EComileInfoType InfoType
        {
            get { return mInfoType; }
            set { mInfoType = value; }
        }
        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }
        public object DataObject
        {
            get
            {
                return dataobject;
            }
            set
            {
                dataobject = value;
            }
        }
    }
}
