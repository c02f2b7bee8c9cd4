/*
 * Login window that chooses between local simulation and server login and then starts the main UI.
 * The constructor builds a menu of saved user@ip:port entries from CIRConfig and enables it only
 * in login mode 1. LoginClick validates the fields into Global and SocketComm, creates the data
 * objects, sends request 8030 and saves the login config. It then opens Welcome, sets IsLogin and
 * closes. OnClosing ends the whole application unless IsLogin was set, so cancel, the close button
 * and the single-instance check all shut down.
 */
using CIRPub;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CIRData;
using WELVEMEX;
using CIRComm;

namespace Monitor
{
    /// <summary>
    /// LoginForm.xaml 的交互逻辑
    /// </summary>
    public partial class LoginForm : Window
    {
        /// <summary>
        /// Set to true only after a successful login. OnClosing reads it to decide whether closing
        /// this window ends the application.
        /// </summary>
        private bool IsLogin;
        private CIRConfig mCIRConfig=new CIRConfig();
        #region 构造函数
        public LoginForm()
        {
            InitializeComponent();
            // Pressing the left button anywhere on the window starts DragMove, which lets the
            // borderless window be moved.
            MouseLeftButtonDown += new MouseButtonEventHandler(LoginForm_MouseLeftButtonDown);
            this.mLoginTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(mLoginTypeComboBox_SelectionChanged);
            //初始化菜单
            CIRContextMenu menu = GetUserListMenu();
            // A null menu leaves the button without a menu, and SetUserMenuEnable then keeps the
            // button disabled.
            if (menu != null)
            { this.mBtnLocalUser.Menu = menu; }
            //设置菜单按钮是否可用
            SetUserMenuEnable();
            //程序不让重复运行
            if (CIRApplication.IsRunning)
            {
                // The constructor is still running here, so Close and Shutdown end the application
                // before the window is ever shown.
                CIRMessageBox.ShowAlert("应用程序每次只能运行一个实例!");

                this.Close();
                Global.app.Shutdown();
            }
        }
        /// <summary>
        /// 设置用户名菜单是否可用
        /// </summary>
        private void SetUserMenuEnable()
        {
            // Requires both a saved-user menu and combobox index 1. The selection handler calls
            // this again on every mode change.
            mBtnLocalUser.IsEnabled = (mBtnLocalUser.Menu != null) && (mLoginTypeComboBox.SelectedIndex == 1);
        }
        /// <summary>
        /// 获取用户列表菜单
        /// </summary>
        private CIRContextMenu GetUserListMenu()
        {
            List<CIRLoginUserInfo> list = mCIRConfig.GetUserList();
            // No saved users means no menu at all, rather than an empty one.
            if (list == null || list.Count == 0)
            {
                return null;
            }
            CIRContextMenu menu = new CIRContextMenu();
            CIRMenuItem sub;
            foreach (CIRLoginUserInfo user in list)
            {
                // Entries without a user name or without any IP are skipped. A user with two IP
                // entries produces two menu items.
                if (user.IpList == null || user.IpList.Count == 0 || string.IsNullOrEmpty(user.UserName))
                { continue; }
                foreach (string ip in user.IpList)
                {
                    sub = new CIRMenuItem(string.Format("{0}@{1}", user.UserName, ip));
                    sub.Tag = string.Format("{0}@{1}", user.UserName, ip);
                    sub.Click += new RoutedEventHandler(item_Click);
                    menu.Items.Add(sub);
                }

            }
            // Returns null when every user was skipped, so the button behaves as if nothing was
            // saved.
            if (menu.Items.Count == 0) { return null; }
            return menu;
        }

        void item_Click(object sender, RoutedEventArgs e)
        {
            CIRMenuItem obj = sender as CIRMenuItem;
            if (obj == null) { return; }
            string userName = obj.Tag.ToString().Split('@')[0];
            string ipPort = obj.Tag.ToString().Split('@')[1];
            string loginIP = ipPort.Split(':')[0];
            string loginPort = ipPort.Split(':')[1];
            this.mLoginUser.Text = userName;
            this.mEMIP.Text = loginIP;
            this.mEMPort.Text = loginPort;
            // The stored entry carries no password, so the field is cleared and focused for the
            // user to type it.
            this.mLoginPassword.Password = string.Empty;
            this.mLoginPassword.Focus();
        }

        #endregion
        #region 登录
        /// <summary>
        /// Returns 0 on success and 1 on failure. On failure the caller shows mRecvInfo8030.retmsg.
        /// On success the unique ID, software type and day count are copied into Global, and
        /// ctlconf is parsed into Global.CIRData.ParCTLConfig. LoginClick runs InstanceCIRData
        /// before this call.
        /// </summary>
        private int Login()
        {
            CommInfo.mSendInfo8030.systype = Global.MCIRSysType;
            CIRAdapters.MAdapter8030.Run();
            if (CommInfo.mRecvInfo8030.XYM != ERetCode.success)
            {
                return 1;
            }
            else
            {
                
                Global.UniqueID = CommInfo.mRecvInfo8030.uniqueid;
                Global.SoftType = CommInfo.mRecvInfo8030.softtype;
                Global.YsDays = CommInfo.mRecvInfo8030.ysdays;
                Global.CIRData.ParCTLConfig.ConvertFromXML(CommInfo.mRecvInfo8030.ctlconf);
                
                return 0;
            }
        }
        #endregion
        #region 获取用户登录信息
        /// <summary>
        /// Index 0 selects local simulation: it sets the Local adapter, copies login type, system
        /// type and environment path into LocalDealGlobal, and skips all field checks.
        /// </summary>
        private bool GetLoginInfoFromLoginForm()
        {
            //是本地文件模拟
            if (this.mLoginTypeComboBox.SelectedIndex == 0)
            {
                Global.LoginType = ELoginType.Local;

                LocalDealGlobal.LoginType = Global.LoginType;
                LocalDealGlobal.MCIRSysType = Global.MCIRSysType;
                AdapterType.Type =  EAdapterType.Local;
                LocalDealGlobal.EnvPath = Global.EnvPath;
                return true;
            }
            Global.LoginType = ELoginType.Server;
            //先保证数据服务连接正确
            AdapterType.Type =  EAdapterType.Remoto;
            if (this.mEMIP.Text.ToString().Length <= 0 || this.mEMPort.Text.ToString().Length <= 0)
            {
                CIRMessageBox.ShowInfo("IP与端口输入不能为空");
                return false;
            }
            IPAddress address = IPAddress.None;
            //验证是否正确的IP地址
            if (!IPAddress.TryParse(this.mEMIP.Text.ToString(), out address)
                || this.mEMIP.Text.ToString().Split('.').Length < 4
                )
            {
                CIRMessageBox.ShowInfo("IP地址格式错误!");
                return false;
            }
            int port = 0;
            // Only integer syntax is checked here, and the parsed value is stored as it is.
            if (!int.TryParse(this.mEMPort.Text, out port))
            {
                CIRMessageBox.ShowInfo("端口号格式错误!");
                return false;
            }
            Global.LoginIP = this.mEMIP.Text;
            Global.LoginPort = port;
            Global.LoginUser = this.mLoginUser.Text;
            Global.LoginPassword = this.mLoginPassword.Password;
            //其它赋值操作
            SocketComm.IP = Global.LoginIP;
            SocketComm.Port = Global.LoginPort;
            SocketComm.Username = Global.LoginUser;
            SocketComm.Password = Global.LoginPassword;
            SocketComm.Channel = 2;
            return true;
        }
        #endregion
        /// <summary>
        /// Always gives Global a new CIRData. In local mode, LocalDealGlobal gets its own separate
        /// CIRData, and a SimulateDataCtl built on it is registered as well.
        /// </summary>
        private void InstanceCIRData()
        {
            //先正常实例化所有数据定义类
            CIRData.CIRData newData = new CIRData.CIRData();
            Global.InitCirData(newData);
            //如果是模拟数据模式，需要初始模拟包
            if (Global.LoginType == ELoginType.Local)
            {
                newData = new CIRData.CIRData();
                LocalDealGlobal.InitCirData(newData);
                SimulateDataCtl simData = new SimulateDataCtl(newData);
                LocalDealGlobal.InitSimulateDataCtl(
                    simData
                    );
            }
        }
        #region 登录类型选项发生变化时的事件
        /// <summary>
        /// Index 0 clears and disables the four login fields, and every other index enables them.
        /// Index 1 also clears them and presets port 18581.
        /// </summary>
        void mLoginTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //选择测试监控模式
            if (this.mLoginTypeComboBox.SelectedIndex != 0)
            {
                this.mLoginUser.IsEnabled = true;
                this.mLoginPassword.IsEnabled = true;
                this.mEMIP.IsEnabled = true;
                this.mEMPort.IsEnabled = true;
            }
            else //选择本地文件模拟
            {
                this.mLoginUser.Text = "";
                this.mLoginPassword.Password = "";
                this.mEMIP.Text = "";
                this.mEMPort.Text = "";
                this.mLoginUser.IsEnabled = false;
                this.mLoginPassword.IsEnabled = false;
                this.mEMIP.IsEnabled = false;
                this.mEMPort.IsEnabled = false;
            }
            //选择管理员监控模式
            if (this.mLoginTypeComboBox.SelectedIndex == 1)
            {
                // Admin mode fills in the default port, but leaves the account and the IP for the
                // user to enter.
                this.mLoginUser.Text = "";
                this.mLoginPassword.Password = "";
                this.mEMIP.Text = "";
                this.mEMPort.Text = "18581";
            }
            // The saved-user button depends on the selected index, so it is re-evaluated after
            // each change.
            SetUserMenuEnable();
        }
        #endregion
        #region 登录按钮
        /// <summary>
        /// Order matters: read and validate the fields, create the data objects, log in, save the
        /// config, then open Welcome. The wait cursor is reset only on the failure paths, because
        /// on success the window closes.
        /// </summary>
        private void LoginClick(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            if (!this.GetLoginInfoFromLoginForm())
            {
                this.Cursor = null;
                return;
            }
            //先正常实例化所有数据定义类
            InstanceCIRData();
            //登录到指标监控平台
            if (this.Login()!=0)
            {
                this.Cursor = null;
                CIRMessageBox.ShowError(CommInfo.mRecvInfo8030.retmsg);
                return;
            }
            // Saves user, IP, port and login type, so a later start can list this entry in the
            // saved-user menu.
            CIRConfig.CreateLoginConfig(Global.LoginUser, Global.LoginIP, Global.LoginPort.ToString(), Global.LoginType.ToString());
            Welcome newUI = new Welcome();
            newUI.Show();
            // Must be set before Close, because Close runs OnClosing, which would otherwise shut
            // the application down.
            IsLogin = true;
            this.Close();
        }
        #endregion
        #region 取消按钮
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // OnClosing already calls Shutdown here, since IsLogin is still false.
            Global.app.Shutdown();
        }
        #endregion

        #region 窗口关闭时的事件
        /// <summary>
        /// Runs for every close path. Only a close after a successful LoginClick leaves the
        /// application running.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //登录也失败，直接关闭程序
            if (!IsLogin)
            {
                //不能用Windows.Shutdown()，会关闭其它Window
                Global.app.Shutdown();
            }
            base.OnClosing(e);
        } 
        #endregion
        #region 处理拖过移动窗口事件
        void LoginForm_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        } 
        #endregion
    }
}
