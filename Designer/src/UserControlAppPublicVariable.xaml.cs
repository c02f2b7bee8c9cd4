//************************************
// 文件名：Designer/Ctl/Modul/AppDesigner/UserControlAppPublicVariable.xaml.cs
// 文件功能描述：
// 
// 工程变量窗体
//
//************************************

using System;
using System.Windows;
using System.Windows.Controls;
using CIRData;

namespace Designer
{
    /// <summary>
    /// 工程变量窗体
    /// </summary>
    public partial class UserControlAppPublicVariable : UserControl
    {
        private CData_Flow mDataFlow;
        public UserControlAppPublicVariable(CData_Flow flow)
        {
            InitializeComponent();

            mDataFlow = flow;

            try
            {
                // The grid shows the parameters of the control node reached through
                // flow.Parent.Parent, the flow's app.
                mVariableGrid.DataContainer_Para = flow.Parent.Parent.CtlNode.DataContainer_CtlNodePara;
                // Selects the first row. Any exception in these two steps is caught and ignored,
                // and the control stays constructed with whatever was set before the failure.
                mVariableGrid.VarialbeTableGrid.SelectedIndex = 0;
            }
            catch (Exception)
            {          	 
            }
           
        }
    }
}
