/*
 * Shows a flow's settings in a WinForms property grid hosted inside a WPF control. Setting
 * SelectedObject wraps the CData_Flow in a new FlowSettings and hands that to the grid.
 * FlowSettings exposes the flow's fields as Chinese-named properties that read and write the flow
 * directly. Its constructor flips the ReadOnly attribute of the six editable properties according
 * to whether the flow is checked out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

using CIRData;

namespace Designer
{
    public class UserControlFlowProperty : UserControl
    {
        WindowsFormsHost host = new WindowsFormsHost();
        CIRPropertyForm pg;
        public UserControlFlowProperty()
        {
            this.pg = new CIRPropertyForm();
            this.host.Child = this.pg;
            this.Content = this.host;
        }
        private FlowSettings mFlowSettings;
        public CData_Flow SelectedObject
        {
            set
            {
                // Each assignment builds a new wrapper, so the read-only state reflects the flow's
                // check-out status at that moment.
                mFlowSettings = new FlowSettings(value);
                this.pg.SelectedObject = this.mFlowSettings;
            }
        }
    }
    /// <summary>
    /// DefaultProperty makes the flow-name property the grid's default selection.
    /// </summary>
    [DefaultProperty("流程名称")]
    public class FlowSettings
    {
        private CData_Flow mFlow = null;
        [ReadOnly(true), Description("【只读】")]
        public string 工程名称
        {
            get
            {
                return this.mFlow.AppName;
            }
            // The empty setter discards edits, so the app name can never be changed here.
            set
            {
            }
        }
        [ReadOnly(false)]
        public string 流程名称
        {
            get
            {
                return this.mFlow.FlowName;
            }
            set
            {
                this.mFlow.FlowName = value;
            }
        }
        /// <summary>
        /// The value is the start module's index in the module list, and the type converter
        /// supplies the choices. The getter returns -1 when the start module is not in the list.
        /// The setter ignores indexes at or past Count: with 3 modules, 3 is ignored and 2 selects
        /// the third.
        /// </summary>
        [ReadOnly(false), TypeConverter(typeof(PropertyGridComboBoxItemStartModul))]
        public int 启动模块
        {
            get
            {
                int index = this.mFlow.DataContainer_Modul.List.IndexOf(this.mFlow.StartModul);
                return index;
            }
            set
            {
                if (value >= this.mFlow.DataContainer_Modul.List.Count)
                {
                    return;
                }

                CData_Modul module = this.mFlow.DataContainer_Modul.List[value];

                this.mFlow.StartModul = module;
            }
        }

        [ReadOnly(false), TypeConverter(typeof(PropertyGridComboBoxItemDateType))]
        public int 日期类型
        {
            get
            {
                return this.mFlow.DateType;
            }
            set
            {
                this.mFlow.DateType = value;
            }
        }
        [ReadOnly(false)]
        public int 并行度
        {
            get
            {
                return this.mFlow.MaxJob;
            }
            set
            {
                this.mFlow.MaxJob = value;
            }
        }
        /// <summary>
        /// Uses reflection to set the private isReadOnly field on the ReadOnlyAttribute instance
        /// that TypeDescriptor returns for the named property. The name must match a property on
        /// this class.
        /// </summary>
        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            //修改属性中某个特性值

            Type descriptor = typeof(ReadOnlyAttribute);

            //拿到这个类型特性集合

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);

            //拿到属性的特性集合

            AttributeCollection attrs = props[propertyName].Attributes;

            //通过反射拿到字段（isReadOnly是ReadOnlyAttribute类中的一个字段）

            System.Reflection.FieldInfo fld = descriptor.GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.CreateInstance);

            //修改isReadOnly字段值

            fld.SetValue(attrs[descriptor], readOnly);
        }

        [ReadOnly(false)]
        public string 流程描述
        {
            get
            {
                return this.mFlow.Desc;
            }
            set
            {
                this.mFlow.Desc = value;
            }
        }

        [ReadOnly(false)]
        public Boolean 是否子流程
        {
            get
            {
                return mFlow.IsSubFlow;
            }
            set
            {
                mFlow.IsSubFlow = value;
            }
        }

        public FlowSettings(CData_Flow flow):base()
        {
            this.mFlow = flow;
            // A flow that is not checked out gets all six editable properties made read-only; a
            // checked-out flow gets them all writable.
            if (!this.mFlow.IsCheckOut)
            {
                SetPropertyReadOnly("日期类型", true);
                SetPropertyReadOnly("流程名称", true);
                SetPropertyReadOnly("启动模块", true);
                SetPropertyReadOnly("并行度", true);
                SetPropertyReadOnly("流程描述", true);
                SetPropertyReadOnly("是否子流程", true);
            }
            else
            {
                SetPropertyReadOnly("日期类型", false);
                SetPropertyReadOnly("流程名称", false);
                SetPropertyReadOnly("启动模块", false);
                SetPropertyReadOnly("并行度", false);
                SetPropertyReadOnly("流程描述", false);
                SetPropertyReadOnly("是否子流程", false);
            }
        }
    }
}
