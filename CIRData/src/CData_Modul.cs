/*
 * Holds one module's name, description and job-definition XML, along with its parent container and
 * a job container built from that XML. The ModulName, Desc and XMLString setters validate or
 * compare the new value before storing it. They then raise ModulChanged with the field ID and the
 * old and new values, but only when the host has turned on IsModulChangeEventActive and a handler
 * is attached. The XML is tracked against a saved snapshot: the setter marks it changed, and
 * IsSave either commits the current text or rolls back to the snapshot. CIRModulCompile1.Compile
 * reads XMLString to clear and rebuild DataContainer_Job.
 */
using System;
using System.Collections.Generic;
using CIRPub;


namespace CIRData
{
    public class CData_Modul : IDisposable
    {


        /// <summary>
        /// Starts false and is checked by every setter that raises ModulChanged, so changes made
        /// before the host switches it on are silent.
        /// </summary>
        private bool mIsModulChangeEventActive;

        /// <summary>
        /// 如果XML内容变化，设定该变为真
        /// </summary>
        private bool mIsXMLChanged;

        /// <summary>
        /// 模块变化事件
        /// </summary>
        public event EventHandler ModulChanged;

        /// <summary>
        /// 如果主程序将该值设为真，则自该至后
        /// 模块中的属性变化都会触发模块变化事件
        /// </summary>
        public bool IsModulChangeEventActive
        {
            get
            {
                return mIsModulChangeEventActive;
            }
            set
            {
                mIsModulChangeEventActive = value;
            }
        }

        /// <summary>
        /// 获取上一次被激活的模块
        /// </summary>
        public CData_Modul LastModul
        {
            // The stored module is returned only while this module has a parent and that parent's
            // IsThisFlow accepts it; otherwise the getter gives null, even though the field still
            // holds the reference. The setter stores any value without checking.
            get
            {
                if (mLastModul != null && this.Parent != null
                    && Parent.IsThisFlow(mLastModul))
                {
                    return mLastModul;
                }
                return null;
            }
            set
            {
                mLastModul = value;
            }
        }

        /// <summary>
        /// XML内容
        /// </summary>
        private string mXMLString = string.Empty;

        /// <summary>
        /// Snapshot of the last loaded or committed XML; IsSave = false copies it back into
        /// mXMLString.
        /// </summary>
        private string mOldXMLString = string.Empty;

        /// <summary>
        /// 模块名称，模块名称在流程中必须唯一
        /// </summary>
        private string mModulName;

        /// <summary>
        /// 该模块属于的流程
        /// </summary>
        private CDataContainer_Modul mParent;

        /// <summary>
        /// 存储该模块中的作业属性信息
        /// </summary>
        private CDataContainer_Job mDataContainer_Job;

        private string mDesc = string.Empty;

        /// <summary>
        /// 上一次激活的模块
        /// </summary>
        private CData_Modul mLastModul = null;

        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModulName
        {
            get { return mModulName; }
            // A non-empty value is trimmed first, so "  A  " is stored as "A". A trimmed value
            // longer than M_FLEN_MODUL_Name is dropped silently, with no message. Null, empty or
            // whitespace-only input ends up empty and is rejected with a message box.
            set
            {
                string modulname;
                if (string.IsNullOrEmpty(value))
                {
                    modulname = value;
                }
                else
                {
                    modulname = value.Trim();
                    if (modulname.Length > CIRModulFieldLen.M_FLEN_MODUL_Name)
                        return;
                }
                if (string.IsNullOrEmpty(modulname))
                {
                    CIRPub.CIRMessageBox.ShowInfo("模块名称不能为空");
                    return;
                }
                // The uniqueness check only runs when there is a parent; a match on this same
                // instance is allowed, so re-setting the current name passes.
                if (mParent != null)
                {
                    CData_Modul aModul = mParent.GetByName(modulname);
                    if (aModul != null && aModul != this)
                    {
                        CIRPub.CIRMessageBox.ShowInfo("模块名称不能与该流程下其它模块名称重复");
                        return;
                    }
                }
                // The old value is captured before the field is overwritten. The event is raised
                // even when the new name equals the old one.
                EventModulFieldValueChangeArgs e
                    = new EventModulFieldValueChangeArgs();
                e.ModulFieldID = EModulFieldID.ModulName;
                e.NewValue = modulname;
                e.OldValue = mModulName;
                mModulName = modulname;
                if (ModulChanged != null)
                {
                    if (mIsModulChangeEventActive)
                        ModulChanged(this, e);
                }
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Desc
        {
            get { return mDesc; }
            // Unlike ModulName, null or empty is accepted and stored as given, so Desc can become
            // null. A trimmed value longer than M_FLEN_MODUL_Desc is ignored without notice.
            set
            {
                string desc;
                if (string.IsNullOrEmpty(value))
                {
                    desc = value;
                }
                else
                {
                    desc = value.Trim();
                    if (desc.Length > CIRModulFieldLen.M_FLEN_MODUL_Desc)
                        return;
                }
                EventModulFieldValueChangeArgs e
                    = new EventModulFieldValueChangeArgs();
                e.ModulFieldID = EModulFieldID.Desc;
                e.NewValue = desc;
                e.OldValue = mDesc;
                mDesc = desc;
                if (ModulChanged != null)
                {
                    if (mIsModulChangeEventActive)
                        ModulChanged(this, e);
                }
            }
        }
        /// <summary>
        /// 系统名称
        /// </summary>
        public string AppName
        {
            // Both AppName and FlowName read through the parent and give null while the module has
            // no parent.
            get
            {
                if (mParent == null)
                    return null;
                return mParent.AppName;
            }
        }

        /// <summary>
        /// 流程名称
        /// </summary>
        public string FlowName
        {
            get
            {
                if (mParent == null)
                    return null;
                return mParent.FlowName;
            }
        }

        /// <summary>
        /// 该流程模块是否在流程模块容器中
        /// </summary>
        public bool IsInContainer
        {
            // Having a Parent does not imply membership; this checks that the parent's List
            // actually contains this instance.
            get
            {
                if (Parent == null)
                    return false;
                if (Parent.List.IndexOf(this) >= 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 该模块所属的容器(一般为流程）
        /// </summary>
        public CDataContainer_Modul Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        /// <summary>
        /// 作业信息内容是否发生改变
        /// </summary>
        public bool IsXMLChanged
        {
            get
            {
                return mIsXMLChanged;
            }
        }

        /// <summary>
        /// Write-only switch: true commits the current XML as the saved snapshot, false discards
        /// edits by restoring the snapshot. Either way the changed flag is cleared.
        /// </summary>
        public bool IsSave
        {
            set
            {
                if (value)
                    mOldXMLString = mXMLString;
                else
                    mXMLString = mOldXMLString;
                mIsXMLChanged = false;
            }
        }

        /// <summary>
        /// 输入输出容器
        /// </summary>
        public CDataContainer_Job DataContainer_Job
        {
            get { return mDataContainer_Job; }
        }

        /// <summary>
        /// 作业信息内容
        /// </summary>
        public string XMLString
        {
            get { return mXMLString; }
            // Assigning the same string does nothing. When the current text is null or empty, the
            // assignment counts as an initial load: both strings are set, and no flag or event
            // results. For example, "" to "<serial/>" sets the snapshot too, while a later change
            // to "<serial>…</serial>" sets IsXMLChanged and fires the event.
            set
            {
                if (value != mXMLString)
                {
                    if (!string.IsNullOrEmpty(mXMLString))
                    {
                        EventModulFieldValueChangeArgs e
                            = new EventModulFieldValueChangeArgs();
                        e.ModulFieldID = EModulFieldID.XMLString;
                        e.NewValue = value;
                        e.OldValue = mXMLString;
                        mXMLString = value;
                        mIsXMLChanged = true;
                        if (ModulChanged != null)
                        {
                            if (mIsModulChangeEventActive)
                                ModulChanged(this, e);
                        }
                    }
                    else
                    {
                        mXMLString = value;
                        mOldXMLString = value;
                    }
                }
            }
        }

        public string OldXMLString
        {
            get { return mOldXMLString; }
        }

        /// <summary>
        /// Replaces the text and the snapshot together and clears the changed flag without raising
        /// ModulChanged, for loading content that should not count as an edit.
        /// </summary>
        public void SetXMLInfo(string xmlinfo)
        {
            mXMLString = xmlinfo;
            mOldXMLString = xmlinfo;
            mIsXMLChanged = false;
        }

        /// <summary>
        /// Fields are assigned directly, so the name skips the length, empty and duplicate checks
        /// and no event is raised. The job container is created here with this module as its owner.
        /// </summary>
        public CData_Modul(CDataContainer_Modul parent,
                           string name, string xmlstring)
        {
            mParent = parent;
            mModulName = name;
            mXMLString = xmlstring;
            mOldXMLString = xmlstring;

            mDataContainer_Job = new CDataContainer_Job(this);
        }

        public void Dispose()
        {
        }

        /// <summary>The name a grid shows for the module.</summary>
        public override string ToString()
        {
            // Can return null, because the constructor stores the name unchecked.
            return ModulName;
        }


    }
}
