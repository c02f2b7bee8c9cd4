/*
 * Shows a flow's variables in a tab control with its strip at the bottom, holding a
 * global-variable tab and a private-variable tab. Both forms are built from the same flow. The
 * constructor must create both forms before calling Layout, which sets their margins and places
 * them, and the private tab is selected first. IsChanged and IsSave reach only the
 * private-variable form.
 */
using CIRData;
using CIRResources;
using WELVEMEX;
using static CIRResources.SImageManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRPub;

namespace Designer
{
    /// <summary>
    /// UserControlModulTab.xaml 的交互逻辑
    /// </summary>
    public class UserControlEditVariable : UserControl
    {
        CData_Flow mFlow;
        UserControlFlowPrivateVariable mPrivateVariableForm;
        UserControlAppPublicVariable mPublicVariableForm;

        /// <summary>
        /// Tab order matters: global variables are index 0 and private variables index 1, the index
        /// selected at the end.
        /// </summary>
        private void Layout()
        {
            CIRTabControl tabCtl = new CIRTabControl();
            tabCtl.TabStripPlacement = Dock.Bottom;

            //全局变量
            mPublicVariableForm.Margin = new Thickness(4, 4, 4, 0);
            CIRTabItem tabItem = new CIRTabItem();
            tabItem.Content = mPublicVariableForm;
            tabItem.Title = "全局变量";
            tabCtl.Items.Add(tabItem);

            //私有变量
            mPrivateVariableForm.Margin = new Thickness(4, 4, 4, 0);
            CIRTabItem tabItem1 = new CIRTabItem();
            tabItem1.Content = mPrivateVariableForm;
            tabItem1.Title = "私有变量";
            tabCtl.Items.Add(tabItem1);
            //主界面
            this.Content = tabCtl;
            this.Background = new SolidColorBrush(PubBase.base_CIRToolBarContainerColor());
            //控制私有变量的默认显示界面
            tabCtl.SelectedIndex = 1;
        }

        #region 属性
        public UserControlFlowPrivateVariable FlowPrivateVariableEdit  
        {
            get { return mPrivateVariableForm; }
        }
 
        /// <summary>
        /// Reflects only the private-variable form.
        /// </summary>
        public bool IsChanged
        {
            get { return mPrivateVariableForm.IsChanged; }
            set { mPrivateVariableForm.IsChanged = value; }
        }

        public bool IsSave
        {
            set { mPrivateVariableForm.IsSave = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Layout comes last because it reads both form fields.
        /// </summary>
        public UserControlEditVariable(CData_Flow flow)
        {
            mFlow = flow;
            mPrivateVariableForm = new UserControlFlowPrivateVariable(mFlow);
            mPublicVariableForm = new UserControlAppPublicVariable(mFlow);
            Layout();
        }
        #endregion
    }
}
