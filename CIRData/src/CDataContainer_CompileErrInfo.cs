/*
 * Keeps the compile error and warning records for flows and modules, and tells listeners when
 * records are added or cleared. Add and the module overload append a record and raise ListAdd with
 * the record itself as sender, while Clear and ClearByDataObject raise ListClear with the
 * container as sender. ClearByDataObject first prunes records whose flow or module has left its
 * container, then drops those that belong to the object being recompiled. Each pass runs over a
 * snapshot copy, so removals do not disturb the loop.
 */
using System;
using System.Collections.Generic;

namespace CIRData
{
    public class CDataContainer_CompileErrInfo
    {
        /// <summary>
        /// Handed out directly through List, so callers that change it there raise neither event.
        /// </summary>
        private List<CIRData_CompileErrInfo> mList;

        #region 构造函数
        public CDataContainer_CompileErrInfo()
        {
            mList = new List<CIRData_CompileErrInfo>();

        }
        #endregion


        #region 事件定义

        //清除所有元素.
        public event System.EventHandler ListClear;
        private void OnListClear(CDataContainer_CompileErrInfo Container, System.EventArgs e)
        {
            if (ListClear != null)
            {
                ListClear(Container, e);
            }
        }

        //增加一个元素.
        public event System.EventHandler ListAdd;
        /// <summary>
        /// Listeners get the added record as sender, not the container, so a handler must cast
        /// sender to CIRData_CompileErrInfo to read it.
        /// </summary>
        private void OnListAdd(CIRData_CompileErrInfo ErrInfo, System.EventArgs e)
        {
            if (ListAdd != null)
            {
                ListAdd(ErrInfo, e);
            }
        }
        #endregion

        #region 属性....

        public List<CIRData_CompileErrInfo> List
        {
            get { return mList; }
        }
        #endregion
        /// <summary>
        /// Scratch copy that BakListToTmp refills before each pass of ClearByDataObject. Removing
        /// from mList while looping over this copy keeps every loop index valid.
        /// </summary>
        private List<CIRData_CompileErrInfo> mTmpList = new List<CIRData_CompileErrInfo>();

        private void BakListToTmp()
        {
            mTmpList.Clear();

            for (int jj = 0; jj < mList.Count; jj++)
            {
                mTmpList.Add(mList[jj]);
            }
        }

        /// <summary>
        /// The first pass drops a record when its flow is out of its container, when its module is
        /// out of its container, when the module's Parent.Parent flow is out of its container, or
        /// when the module lacks a Parent or Parent.Parent. Records holding any other DataObject,
        /// including null, survive this pass.
        /// </summary>
        public void ClearByDataObject(object dataobject)
        {
            //如果编译信息中有工程或者模块被删除了.则在编译中删除相应信息.    

            BakListToTmp();
            for (int jj = 0; jj < mTmpList.Count; jj++)
            {
                if (mTmpList[jj].DataObject is CData_Flow)
                {
                    if (!(mTmpList[jj].DataObject as CData_Flow).IsInContainer)
                    {
                        List.Remove(mTmpList[jj]);
                    }
                }
                else if (mTmpList[jj].DataObject is CData_Modul)
                {
                    if (!(mTmpList[jj].DataObject as CData_Modul).IsInContainer)
                    {
                        List.Remove(mTmpList[jj]);
                    }
                    else
                    {
                        CData_Modul module = mTmpList[jj].DataObject as CData_Modul;
                        if ((module.Parent != null) && (module.Parent.Parent != null))
                        {
                            CData_Flow objflow = module.Parent.Parent;
                            if (!objflow.IsInContainer)
                            {
                                List.Remove(mTmpList[jj]);
                            }
                        }
                        else
                        {
                            List.Remove(mTmpList[jj]);
                        }
                    }
                }
            }


            //如果新编译时是整个工程被重新编译，则要把之前的编译信息删除.
            BakListToTmp();
            // The second pass runs on a fresh snapshot of what the first pass kept. For a flow, it
            // drops records on that flow and on modules whose Parent.Parent is that flow. For a
            // module, it drops only records on that same module. Any other argument, including
            // null, removes nothing here.
            if (dataobject is CData_Flow)
            {
                CData_Flow flow = dataobject as CData_Flow;
                for (int jj = 0; jj < mTmpList.Count; jj++)
                {

                    if (mTmpList[jj].DataObject is CData_Flow)
                    {
                        if (mTmpList[jj].DataObject == flow)
                        {
                            List.Remove(mTmpList[jj]);
                        }

                    }
                    else if (mTmpList[jj].DataObject is CData_Modul)
                    {

                        if ((mTmpList[jj].DataObject as CData_Modul).Parent.Parent == flow)
                        {
                            List.Remove(mTmpList[jj]);
                        }
                    }
                }
            }
            else if (dataobject is CData_Modul)
            {
                CData_Modul modul = dataobject as CData_Modul;
                for (int jj = 0; jj < mTmpList.Count; jj++)
                {
                    if (mTmpList[jj].DataObject is CData_Modul)
                    {
                        if ((mTmpList[jj].DataObject as CData_Modul) == modul)
                        {
                            List.Remove(mTmpList[jj]);
                        }
                    }

                }
            }
            mTmpList.Clear();

            // Raised even when no record was removed.
            OnListClear(this, System.EventArgs.Empty);
        }

        public void Clear()
        {
            mList.Clear();
            OnListClear(this, System.EventArgs.Empty);
        }

        public void Add(CIRData_CompileErrInfo info)
        {
            mList.Add(info);
            OnListAdd(info, System.EventArgs.Empty);
        }

        /// <summary>
        /// With a null module the record keeps null names and no DataObject, so ClearByDataObject
        /// never removes it; only Clear does.
        /// </summary>
        public void Add(CData_Modul modul, int line, EComileInfoType type, string msg)
        {
            var info = new CIRData_CompileErrInfo(modul, line, type, msg);
            Add(info);
        }
    }


}
