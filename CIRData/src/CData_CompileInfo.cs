/*
 * Records compile progress messages, each with a flow name and a display delay, and notifies
 * subscribers as each one arrives. Every Add overload funnels into the three-argument form. That
 * form stores a FlowCompileInfo and raises AddCompileInfo carrying the same values in an
 * EventAddCompileInfoArgs.
 */
using System.Collections.Generic;

namespace CIRData
{
    /// <summary>
    /// 发送通知事件的参数类.
    /// </summary>
    public class EventAddCompileInfoArgs : System.EventArgs
    {
        /// <summary> 所属工程名. 若为空字符串则表示是编译的node node为定义在配置文件中的节点. </summary>
        public string flowname = string.Empty;
        //具体的编译信息.
        public string msg;
        //间隔为delay后再显示.
        public int delay;
    }


    /// <summary>
    /// 编译信息.
    /// </summary>
    public class FlowCompileInfo
    {
        /// <summary> 所属工程名. 若为空字符串则表示是编译的node node为定义在配置文件中的节点. </summary>
        public string flowname = string.Empty;
        //具体的编译信息.
        public string msg;
        //间隔为delay后再显示.
        public int delay;
    }    
    
    public class CData_CompileInfo
    {      
        #region 事件定义
        //增加编译信息.
        public event System.EventHandler AddCompileInfo;

        #endregion

        /// <summary>
        /// Grows by one with each Add; Clear empties it without raising any event.
        /// </summary>
        public List<FlowCompileInfo> mInfoList = new List<FlowCompileInfo>();

        public void Clear()
        {
            mInfoList.Clear();
        }

        public void Add(string flowname, string info, int delay)
        {
            // The event args and the stored record are separate objects holding the same three
            // values, and the event's sender is this object.
            EventAddCompileInfoArgs args = new EventAddCompileInfoArgs();
            FlowCompileInfo compileinfo = new FlowCompileInfo();
            args.flowname = flowname;
            args.delay = delay;
            args.msg = info;
            compileinfo.delay = delay;
            compileinfo.flowname = flowname;
            compileinfo.msg = info;
            mInfoList.Add(compileinfo);
            if (AddCompileInfo != null)
            {
                AddCompileInfo(this, args);
            }
        }
        public void Add(string info, int delay)
        {
            // Leaves the flow name empty for both the stored record and the event.
            Add(string.Empty, info,delay);
        }

        /// <summary>
        /// A message given with its kind rather than a delay is shown at once.
        /// </summary>
        public void Add(string flowname, string info, EComileInfoType type)
        {
            // Both the stored record and the event args get a delay of 0.
            Add(flowname, info, 0);
        }

        public void Add(string info, EComileInfoType type)
        {
            Add(string.Empty, info, 0);
        }
    }
}
