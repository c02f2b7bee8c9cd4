/*
 * Adapts a job's cycle setting for a property grid and supplies a small header box for the
 * property window. SpellingIntBase holds the job and its attribute value, and keeps the grid's
 * read-only flags for Value and Flag in step with the flow's running state and an ancestor's
 * check-out state. SpellingCycle binds that base to the job's Cycle and pushes every edit back to
 * the job. SetValue must be called before Flag or Value is read, since both depend on mJob and
 * mAttrValue.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using WELVEMEX;
using CIRData;
using CIRPub;
using System.Runtime.CompilerServices;
using CIRResources;

namespace Designer
{
    public class SpellingIntBase
    {
        /// <summary>
        /// Set only by SetValue; the Flag getter reads its AppName and FlowName to find the owning
        /// flow.
        /// </summary>
        public CIRData.CData_Job mJob;
        /// <summary>
        /// Filled by derived classes in their SetValue; the base class only reads and writes its
        /// vflag and value.
        /// </summary>
        protected CAttrValue<int> mAttrValue;
        /// <summary>
        /// Each read also sets the grid's read-only state. In a running flow both fields are
        /// locked, and otherwise Value is editable only while the flag is vfSelf.
        /// </summary>
        public virtual EValueFlag Flag
        {
            get 
            {
                CData_Flow flow = Global.CIRData.GetDataObject_Flow(mJob.AppName, mJob.FlowName);

                if (flow.State == EFlowState.fstRunning)
                {
                    SetPropertyReadOnly("Value", true);
                    SetPropertyReadOnly("Flag", true);
                    return mAttrValue.vflag;
                }

                SetPropertyReadOnly("Flag", false);

                if (this.mAttrValue.vflag == EValueFlag.vfSelf)
                {
                    SetPropertyReadOnly("Value", false);
                }
                else
                {
                    SetPropertyReadOnly("Value", true);
                }

                return mAttrValue.vflag;
            }
            set { mAttrValue.vflag = value; }
        }
        public virtual int Value
        {
            get { return mAttrValue.value; }
            set { mAttrValue.value = value; }
        }
        public virtual void SetValue(CData_Job job)
        {
            this.mJob = job;

            // Walks four parent levels. If any level is missing nothing is locked; otherwise both
            // properties are locked when that fourth ancestor is not checked out. This method only
            // locks and never unlocks.
            if (job.Parent != null && job.Parent.Parent != null && job.Parent.Parent.Parent != null && job.Parent.Parent.Parent.Parent != null)
            {
                if (!job.Parent.Parent.Parent.Parent.IsCheckOut)
                {
                    SetPropertyReadOnly("Value", true);
                    SetPropertyReadOnly("Flag", true);
                }
            }
        }
        /// <summary>
        /// Changes the read-only state the property grid sees. It uses reflection to set the
        /// private isReadOnly field of the ReadOnlyAttribute found in the property's attribute
        /// collection, because that attribute has no public setter. propertyName must name a public
        /// property of this object.
        /// </summary>
        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            Type descriptor = typeof(ReadOnlyAttribute);
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            AttributeCollection atts = props[propertyName].Attributes;
            FieldInfo fi = descriptor.GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance);

            fi.SetValue(atts[descriptor], readOnly);
        } 
    }
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingCycle : SpellingIntBase
    {
        [Description("属性标志"), ReadOnly(false)]
        public override EValueFlag Flag
        {
            get
            {
                return base.Flag;
            }
            set
            {
                base.Flag = value;
                // Writes the held attribute value back to the job after every flag change, so the
                // job's Cycle follows the grid.
                mJob.Cycle = this.mAttrValue;
            }
        }
        [Description("循环次数"), ReadOnly(false)]
        public override int Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Same write-back to the job's Cycle as Flag, done after the count changes.
                base.Value = value;
                mJob.Cycle = this.mAttrValue;
            }
        }
        public override void SetValue(CData_Job job)
        {
            // The base call comes first because it stores job in mJob, which the next line reads.
            base.SetValue(job);
            mAttrValue = mJob.Cycle;
        }
    }

    /// <summary>
    /// 用于显示当前属性窗口显示的类型
    /// </summary>
    public class PropertyTextBox : Border
    {      
        TextBlock text = new TextBlock();
        /// <summary>
        /// 设置值
        /// </summary>
        public string Text
        {
            set
            {
                text.Text = value;
                // The text is trimmed with an ellipsis and never wraps, so the tooltip carries the
                // full string.
                this.ToolTip = value;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public PropertyTextBox()
        {
            BorderThickness = new Thickness(0);
            BorderBrush = new SolidColorBrush(PubBase.base_TextBoxBorderColor());
            this.Child = text;
            Background = Brushes.White;
            Padding = new Thickness(5, 0, 0, 0);
            CornerRadius = new CornerRadius(1);
            text.FontWeight = FontWeights.Bold;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.TextTrimming = TextTrimming.CharacterEllipsis;
            text.TextWrapping = TextWrapping.NoWrap;
            text.TextAlignment = TextAlignment.Left;
        }
        /// <summary>
        /// 重写鼠标进入时件
        /// </summary>
        /// <param name="e"></param>
 
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            // A 1-pixel border plus 4 pixels of padding keeps the text at the same 5-pixel offset
            // it has with no border, so hovering does not shift it.
            Padding = new Thickness(4, 0, 0, 0);
            BorderThickness = new Thickness(1);
        }
        /// <summary>
        /// 重写鼠标离开时件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            Padding = new Thickness(5, 0, 0, 0);
            BorderThickness = new Thickness(0);
        }
    }
}
