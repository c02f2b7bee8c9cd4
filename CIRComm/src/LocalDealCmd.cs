/*
 * Keeps two separate FlowCmd lists. Add, List and Delete work on the private mFlowCmd list.
 * DeleteByCmd, Update and LogCmdInfo work on the public mFlow list, which Add never fills, so
 * callers must populate mFlow directly. Matching is by appname and flowname, plus cmd for the
 * mFlow methods, and each lookup acts on the first match only.
 */
using System.Collections.Generic;

namespace CIRComm
{
    /// <summary>
    /// 本地命令处理
    /// </summary>
    public class LocalDealCmd
    {
        /// <summary>
        /// 命令列表
        /// </summary>
        private List<FlowCmd> mFlowCmd = new List<FlowCmd>();
        /// <summary>
        /// 便利所用命令集合，增加时无用
        /// </summary>
        public List<FlowCmd> mFlow = new List<FlowCmd>();
        /// <summary>
        /// 增加流程命令
        /// </summary>
        /// <param name="fcmd"></param>
        public void Add(FlowCmd fcmd)
        {
            // Duplicates are accepted, so the same project and flow can be listed more than once.
            mFlowCmd.Add(fcmd);

        }

        /// <summary>
        /// 取列表
        /// </summary>
        public List<FlowCmd> List
        {
            get
            {
                // Returns the list itself, not a copy, so changes made by callers show up here.
                return mFlowCmd;
            }
        }
       /// <summary>
       /// 删除已经操作的命令
       /// </summary>
       /// <param name="fcmd"></param>
        public void Delete(FlowCmd fcmd)
        {
            for (int i = 0; i < mFlowCmd.Count; i++)
            {
                // String == compares values; two null names count as equal.
                if (fcmd.appname == mFlowCmd[i].appname
                    && fcmd.flowname == mFlowCmd[i].flowname)
                {
                    // break stops after the first match; later duplicates remain in the list.
                    mFlowCmd.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// 按工程、流程和命令删除命令
        /// </summary>
        /// <param name="fcmd"></param>
        public void DeleteByCmd(FlowCmd fcmd)
        {
            // Here cmd must match as well, so one flow can hold several commands and only the one
            // with this cmd goes.
            for (int i = 0; i < mFlow.Count; i++)
            {
                if (fcmd.appname == mFlow[i].appname
                    && fcmd.flowname == mFlow[i].flowname
                    && fcmd.cmd == mFlow[i].cmd)
                {
                    mFlow.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// 修改本地命令产生状态
        /// </summary>
        /// <param name="fcmd"></param>
        public void Update(FlowCmd fcmd)
        {
            for (int i = 0; i < mFlow.Count; i++)
            {
                if (fcmd.appname == mFlow[i].appname
                    && fcmd.flowname == mFlow[i].flowname
                    && fcmd.cmd == mFlow[i].cmd)
                {
                    // Only state and both times are copied. When nothing matches, the method
                    // changes nothing.
                    mFlow[i].state = fcmd.state;
                    mFlow[i].starttime = fcmd.starttime;
                    mFlow[i].endtime = fcmd.endtime;
                    break;
                }
                
            }
          

        }
       /// <summary>
        /// 记录命令信息
       /// </summary>
        public void LogCmdInfo()
        {
            for (int i = 0; i < mFlow.Count; i++)
            {
                // The number logged is the position in mFlow, which shifts after earlier entries
                // are removed.
                string info = "命令编号: " + i + " 工程: " + mFlow[i].appname
                    + " 流程: " + mFlow[i].flowname
                    + " 命令: " + mFlow[i].cmd
                    + " 状态: " + mFlow[i].state;

                LocalIOControl.Log(info);
            }
        }
    }

    

}
