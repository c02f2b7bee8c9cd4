//************************************
// 文件名：Designer/UI/AttrGrid/UserControlAppProperty.cs
// 文件功能描述：
//
// 工程属性界面
//
//************************************

using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using CIRData;

namespace Designer
{
	/// <summary>
    /// 工程属性界面
	/// </summary>
    public class UserControlAppProperty : UserControl
    {
        /// <summary>
        /// WinForms property grid placed inside this WPF control through a WindowsFormsHost.
        /// </summary>
        private CIRPropertyForm pg;
        /// <summary>
        /// Kept as a field so the grid's selected object stays referenced until the next
        /// assignment.
        /// </summary>
        private AppSettings mAppSettings;

        /// <summary>
        /// 设置显示的工程对象
        /// </summary>
        public CData_App SelectedObject
        {
            set {
                // Each assignment wraps the app in a new AppSettings. The grid then shows the
                // wrapper's read-only properties rather than the app object itself.
                mAppSettings = new AppSettings(value);
                pg.SelectedObject = mAppSettings; 
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void Refresh()
        {
            // Redraws the grid so changed values of the wrapped app become visible.
            pg.Refresh();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlAppProperty()
        {
            // The WinForms grid is set as the host's child, and the host becomes this control's
            // content.
            WindowsFormsHost mHost = new WindowsFormsHost();
            pg = new CIRPropertyForm();
            mHost.Child = pg;
            this.Content = mHost;
        }
    }

    /// <summary>
    /// 工程属性类
    /// </summary>
    [DefaultPropertyAttribute("工程名称")]
    public class AppSettings
    {
        private CData_App mApp;

        /// <summary>
        /// The Chinese property names are the labels shown in the grid. DefaultPropertyAttribute
        /// names the first of them.
        /// </summary>
        [ReadOnly(true)]
        [Description("      只读，工程相关属性只能为管理员通过Manager程序进行定义与修改。")]
        /// <summary>
        /// 工程名称
        /// </summary>
        public string 工程名称
        {
            get
            {
                return mApp.AppName;
            }
            set
            {
                // The setter writes straight to the app, although ReadOnly(true) stops the grid
                // from calling it.
                mApp.AppName = value;
            }
        }

        [ReadOnly(true)]
        [Description("      只读，工程相关属性只能为管理员通过Manager程序进行定义与修改。")]
        /// <summary>
        /// 工程描述
        /// </summary>
        public string 工程描述
        {
            get
            {
                return mApp.AppBZ;
            }
            set
            {
                mApp.AppBZ = value;
            }
        }        

        [Description("      只读，工程相关属性只能为管理员通过Manager程序进行定义与修改。")]
        [ReadOnly(true)]
        /// <summary>
        /// 调度服务器名称
        /// </summary>
        public string 调度服务器
        {
            // Only a getter exists, so the grid always shows the scheduling server's name from the
            // app's CtlNode.
            get
            {
                return mApp.CtlNode.Name;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="app"></param>
        public AppSettings(CData_App app)
        {
            // The wrapper holds the app by reference, so every getter reads its current values.
            mApp = app;
        }
    }
}
