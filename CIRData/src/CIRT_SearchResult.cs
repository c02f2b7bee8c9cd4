/*
 * Collects search results and tells listeners about changes. Clear and Add change the list first
 * and then raise ListClear or ListAdd, so handlers see the updated list. The three-argument Add
 * builds a result from a module, a line number and a message and hands it to the one-argument Add.
 * Each result reads its application, flow and module names from its module on every access. It
 * returns null for all three when it has no module.
 */
using System;
using System.Collections.Generic;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// 查找结果类
    /// </summary>
    public class CDataContainer_SearchResult
    {
        /// <summary>
        /// 清空事件
        /// </summary>
        public event EventHandler ListClear;
        private void OnListClear(CDataContainer_SearchResult Container, EventArgs e)
        {
            if (ListClear != null)
            {
                // The container itself is passed as sender.
                this.ListClear(Container, e);
            }
        }
        /// <summary>
        /// 增加事件
        /// </summary>
        public event EventHandler ListAdd;
        private void OnListAdd(CIRData_SearchResult ErrInfo, EventArgs e)
        {
            if (ListAdd != null)
            {
                // The sender is the added result, not the container, so ListAdd handlers receive
                // the new result directly but cannot reach the container through sender.
                this.ListAdd(ErrInfo, e);
            }
        }
        /// <summary>
        /// 查找结果列表
        /// </summary>
        public List<CIRData_SearchResult> List
        {
            // Live list; items added or removed through it raise no event.
            get { return mList; }
        }
        /// <summary>
        /// 清空列表
        /// </summary>
        public void Clear()
        {
            mList.Clear();
            OnListClear(this, EventArgs.Empty);
        }
        /// <summary>
        /// 添加一个查找结果
        /// </summary>
        /// <param name="info"></param>
        public void Add(CIRData_SearchResult info)
        {
            mList.Add(info);
            OnListAdd(info, EventArgs.Empty);
        }
        /// <summary>
        /// 添加一个查找结果
        /// </summary>
        public void Add(CData_Modul modul, int line, string msg)
        {
            CIRData_SearchResult info = new CIRData_SearchResult(modul, line, msg);
            Add(info);
        }
        public CDataContainer_SearchResult()
        {
            mList = new List<CIRData_SearchResult>();
        }
        /// <summary>
        /// 类私有变量
        /// </summary>
        private List<CIRData_SearchResult> mList;
    }

    /// <summary>
    /// 查找结果数据
    /// </summary>
    public class CIRData_SearchResult
    {
        /// <summary>
        /// 应用名称
        /// </summary>
        public string AppName
        {
            get
            {
                // Read from the module on each access, so the value follows later changes to the
                // module's names.
                if (mModul != null)
                {
                    return mModul.AppName;
                }
                return null;
            }
        }
        /// <summary>
        /// 流程名称
        /// </summary>
        public string FlowName
        {
            get
            {
                if (mModul != null)
                {
                    return mModul.FlowName;
                }
                return null;
            }
        }
        /// <summary>
        /// 模块名
        /// </summary>
        public string ModulName
        {
            get
            {
                if (mModul != null)
                {
                    return mModul.ModulName;
                }
                return null;
            }
        }
        /// <summary>
        /// 行号
        /// </summary>
        public int LineNo
        {
            get { return mLineNo; }
            set { mLineNo = value; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }
        /// <summary>
        /// Leaves the module null, so AppName, FlowName and ModulName all return null.
        /// </summary>
        public CIRData_SearchResult()
        { 
        }

        public CIRData_SearchResult(CData_Modul modul, int line, string msg)
        {
            mModul = modul;
            mLineNo = line;
            mMessage = msg;
        }

        //类私有变量
        private int mLineNo;
        private string mMessage;
        private CData_Modul mModul;
    }
}
