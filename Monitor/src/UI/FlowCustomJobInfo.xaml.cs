/*
 * Shows one job's details in a set of text boxes: assigning a job through the write-only MJob
 * property fills them, and SetEmptyValue clears them.
 */
using CIRData;
using CIRResources;
using WELVEMEX;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.UI
{
    /// <summary>
    /// FlowCustomJobInfo.xaml 的交互逻辑
    /// </summary>
    public partial class FlowCustomJobInfo : UserControl
    {
        /// <summary>
        /// 初始化 <see cref="FlowCustomJobInfo"/> 类的新实例。
        /// </summary>
        public FlowCustomJobInfo()
        {
            InitializeComponent();
        }

        public CData_Job MJob 
        {
            set 
            {
                // A null job is ignored, so the boxes keep the previous job's text; call
                // SetEmptyValue to blank them.
                if (value == null) return;

                // The job number box is not written here, so it keeps whatever text it already
                // had.
                this.mSOLROLINTextBoxDesc.Text       = value.Desc;
                this.mSOLROLINTextBoxJobName.Text    = value.Name;
                this.mSOLROLINTextBoxJobType.Text    = value.TypeName;
                this.mSOLROLINTextBoxModulName.Text  = value.ModulName;
                this.mSOLROLINTextBoxTitle.Text      = value.MoniTitle.value;

                return;
            }
        }

        /// <summary>
        /// 设置为空.
        /// </summary>
        public void SetEmptyValue()
        {
            this.mSOLROLINTextBoxDesc.Text       = String.Empty;
            this.mSOLROLINTextBoxJobName.Text    = String.Empty;
            // Unlike the MJob setter, this also clears the job number box.
            this.mSOLROLINTextBoxJobNo.Text      = String.Empty;
            this.mSOLROLINTextBoxJobType.Text    = String.Empty;
            this.mSOLROLINTextBoxModulName.Text  = String.Empty;
            this.mSOLROLINTextBoxTitle.Text      = String.Empty;
        }
    }
}
