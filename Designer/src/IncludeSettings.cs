/*
 * Wraps one include job node as an object for a property grid: the read-only entries pass straight
 * through to the job, JobDesc writes back to it, and Name maps the job's referenced module to an
 * index in a list of the modules in the same container. The constructor stores the job's name,
 * decides editability from whether the job's flow is checked out, and fills the module list; if
 * the flow cannot be found it stops before both steps. The ReadOnly state of JobDesc and Name is
 * changed at run time through SetPropertyReadOnly.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Reflection;

using WELVEMEX;
using CIRData;


namespace Designer
{
    /// <summary>
    /// 引用节点属性
    /// </summary>
    [DefaultProperty("Name")]
    public class IncludeSettings
    {
        private CData_Job mJobObject;
        private SpellingMoniTitle mMoniTitle;

        [Category("基本属性"), Description("应用工程名称【只读】"), ReadOnly(true)]
        public string AppName
        {
            get { return mJobObject.AppName; }
            // The setter is empty, so writes are discarded; ReadOnly(true) keeps the grid from
            // offering an edit. The same holds for FlowName, ModulName and TypeName.
            set { }
        }

        [Description("流程名称【只读】"), Category("基本属性"), ReadOnly(true)]
        public string FlowName
        {
            get { return mJobObject.FlowName; }
            set { }
        }

        [Category("基本属性"), Description("模块名称【只读】"), ReadOnly(true)]
        public string ModulName
        {
            get { return mJobObject.ModulName; }
            set { }
        }

        [Description("流程节点描述"), ReadOnly(false), Category("基本属性")]
        public string JobDesc
        {
            get { return mJobObject.Desc; }
            set { mJobObject.Desc = value; }
        }

        [Category("基本属性"), Description("任务节点程序类型"), ReadOnly(true)]
        public string TypeName
        {
            get { return mJobObject.TypeName; }
            set { }
        }

        /// <summary>
        /// Keeps the job's name only while it matches no module in the list; the constructor
        /// empties it otherwise, and Name uses it to choose between two index layouts.
        /// </summary>
        private string mJobInitName;//任务创建时的名称。

        [TypeConverter(typeof(PropertyGridComboBoxItemName))]
        [Description("引用模块名称"), Category("基本属性"), ReadOnly(false)]
        public int Name
        {
            get
            {
                // When the name matched a module, indexes equal list positions: modules [A, B, C]
                // and job name B give 1. When it matched none, positions are shifted up by one and
                // 0 stays free, so job name X reads 0 until a module is chosen.
                if (string.IsNullOrEmpty(mJobInitName))
                {
                    for (int i = 0; i < modullist.Count; i++)
                    {
                        if (modullist[i].ModulName == mJobObject.Name)
                        {
                            return i;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < modullist.Count; i++)
                    {
                        if (modullist[i].ModulName == mJobObject.Name)
                        {
                            return i + 1;
                        }
                    }
                }
                // No matching module, or an empty list, reads as 0.
                return 0;

            }
            set
            {
                // In the unshifted layout the value indexes the list directly; in the shifted
                // layout 0 leaves the name unchanged and 2 with [A, B, C] selects B.
                if (string.IsNullOrEmpty(mJobInitName))
                {
                    if (modullist.Count > 0)
                    {
                        mJobObject.Name = modullist[value].ModulName;
                    }
                }
                else
                {
                    if (value > 0 && modullist.Count > 0)
                    {
                        mJobObject.Name = modullist[value - 1].ModulName;
                    }
                }
            }
        }

        [Description("任务(组)节点监控标签。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingMoniTitle MoniTitle
        {
            get
            {
                // Each read refreshes the one SpellingMoniTitle from the job, so the grid shows
                // current values; there is no setter.
                mMoniTitle.SetValue(mJobObject);//========在查看属性时检查更新属性信息。
                return mMoniTitle;
            }

        }

        //设置属性是否只读====================================//
        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            Type descriptor = typeof(ReadOnlyAttribute);
            // Finds this object's property descriptor by name and writes the non-public isReadOnly
            // field of its ReadOnlyAttribute through reflection, which changes what the grid
            // reports for that property; the name must be a property carrying a ReadOnlyAttribute,
            // as JobDesc and Name do.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this);
            AttributeCollection att = pdc[propertyName].Attributes;
            FieldInfo fd = descriptor.GetField("isReadOnly", BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic);
            fd.SetValue(att[descriptor], readOnly);
        }


        private List<CData_Modul> modullist = new List<CData_Modul>();
        //构造================================================//
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="job"></param>
        public IncludeSettings(CData_Job job)
        {
            mJobObject = job;
            mMoniTitle = new SpellingMoniTitle();
            mJobInitName = job.Name;


            CData_Flow flow = Global.CIRData.GetDataObject_Flow(mJobObject.AppName, mJobObject.FlowName);
            // Without the flow, the read-only states stay as declared and modullist stays empty,
            // so Name reads 0 and ignores writes.
            if (flow == null)
            {
                return;
            }
            // Only a checked-out flow allows editing the description and the referenced module.
            if (flow.IsCheckOut)
            {
                this.SetPropertyReadOnly("JobDesc", false);
                this.SetPropertyReadOnly("Name", false);
            }
            else
            {
                this.SetPropertyReadOnly("JobDesc", true);
                this.SetPropertyReadOnly("Name", true);
            }

            modullist.Clear();
            // Three Parent steps reach the container of modules that the job can reference.
            CDataContainer_Modul datacontainer = mJobObject.Parent.Parent.Parent;
            foreach (CData_Modul modul in datacontainer.List)
            {
                modullist.Add(modul);
                if (!string.IsNullOrEmpty(mJobInitName) && mJobInitName == modul.ModulName)
                {
                    mJobInitName = string.Empty;
                }
            }
        }
    }
}
