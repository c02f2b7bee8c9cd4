/*
 * Base wrapper that exposes a job attribute as Value and Flag properties and changes their
 * read-only state at run time. SetValue binds the job and locks both properties when the job's
 * flow is not checked out. The Flag getter recomputes the locks on every read, from the flow's
 * checkout state and the value flag. SetPropertyReadOnly changes the ReadOnlyAttribute seen
 * through TypeDescriptor by using reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using CIRData;

namespace Designer
{
    public class SpellingStringBase
    {
        public CData_Job mJob;
        /// <summary>
        /// Never assigned in this class; Flag and Value both dereference it, so it must be set
        /// before either is read.
        /// </summary>
        protected CAttrValue<string> mAttrValue;

        //所有的子类均可访问该方法
        public virtual EValueFlag Flag
        {
            get
            {
                // The flow is looked up by the job's app and flow names, so mJob must be set
                // through SetValue before Flag is read.
                CData_Flow flow = Global.CIRData.GetDataObject_Flow(mJob.AppName, mJob.FlowName);
                if (!flow.IsCheckOut)
                {
                    //只读，把值属性彻底只读
                    SetPropertyReadOnly("Value", true);
                    SetPropertyReadOnly("Flag", true);
                    return mAttrValue.vflag;
                }
                
                // Example for a checked-out flow: with vflag vfSelf, both Flag and Value are
                // editable; with any other flag, Flag is editable and Value is read-only.
                SetPropertyReadOnly("Flag", false);

                // Value is editable only when the flag is vfSelf.
                if (mAttrValue.vflag != EValueFlag.vfSelf)
                {
                    //非自定义取值，把值属性设置为只读
                    SetPropertyReadOnly("Value", true);

                }
                else
                {
                    //表示可编辑，把值属性彻底设置为不只读
                    SetPropertyReadOnly("Value", false);
                }
                return mAttrValue.vflag;
            }
            set
            {
                mAttrValue.vflag = value;
            }
        }

        //所有的子类均可访问该方法
        public virtual string Value
        {
            get
            {
                return mAttrValue.value;
            }
            set
            {
                mAttrValue.value = value;
            }
        }


        public virtual void SetValue(CData_Job job)
        {
            mJob = job;
            mJob = job;

            //流程未签出
            if (job.Parent != null && job.Parent.Parent != null && job.Parent.Parent.Parent != null && job.Parent.Parent.Parent.Parent != null && !job.Parent.Parent.Parent.Parent.IsCheckOut)
            {
                //表示属性值的值、类型、和取值方式都是不可编辑状态
                SetPropertyReadOnly("Value", true);
                SetPropertyReadOnly("Flag", true);
            }
        }


        /// <summary>
        /// Writes the private isReadOnly field of the ReadOnlyAttribute instance that the named
        /// property's descriptor returns. propertyName must name a property of this object, or
        /// props[propertyName] is null.
        /// </summary>
        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            Type descriptor = typeof(ReadOnlyAttribute);
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            AttributeCollection attributes = props[propertyName].Attributes;
            FieldInfo fld = descriptor.GetField("isReadOnly", BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic);
            fld.SetValue(attributes[descriptor], readOnly);
        }
    
    }
}
