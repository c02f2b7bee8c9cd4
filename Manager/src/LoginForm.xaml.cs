/*
 * Login window that either prepares a local simulated session or checks a server IP, port, user
 * and password. It then runs the 8030 adapter and, on success, stores the returned session values
 * globally, saves the login config and opens the Welcome window. LoginClick fixes the order:
 * GetLoginInfoFromLoginForm fills the Global and CIRComm settings, InstanceCIRData creates the
 * data objects, then Login runs the adapter. The IsLogin flag tells OnClosing whether closing
 * should shut the application down. A menu built from saved users fills the user, IP and port
 * fields when an entry is picked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CIRComm;
using CIRData;
using CIRPub;
using WELVEMEX;
using System;
using System.ComponentModel;
using System.Net;
using CIRResources;
using Thumbnail;
using System.Collections.Generic;

namespace Manager
{
    /// <summary>
    /// LoginForm.xaml 的交互逻辑
    /// </summary>
    public partial class LoginForm : Window
    {
        //在登录成功后，打开主窗体前，关闭此窗体标识。
        private bool IsLogin = false;
        /// <summary>
        /// Source of the saved user list behind the quick-pick menu.
        /// </summary>
        private CIRConfig mCIRConfig = new CIRConfig();
        //登录
        private int Login()
        {
            // Login expects Global.CIRData to exist already, since a successful reply parses the
            // control config into it; InstanceCIRData must run first.
            CommInfo.mSendInfo8030.systype = Global.MCIRSysType;
            CIRAdapters.MAdapter8030.Run();
            // Returns 0 on success and 1 otherwise. On failure the caller shows retmsg from the
            // same reply.
            if (CommInfo.mRecvInfo8030.XYM == ERetCode.success)
            {

                Global.UniqueID = CommInfo.mRecvInfo8030.uniqueid;
                Global.SoftType = CommInfo.mRecvInfo8030.softtype;
                Global.YsDays = CommInfo.mRecvInfo8030.ysdays;
                Global.CIRData.ParCTLConfig.ConvertFromXML(CommInfo.mRecvInfo8030.ctlconf);
                return 0;
            }
            else
                return 1;
        }
        private bool GetLoginInfoFromLoginForm()
        {
            // Index 0 is the local simulated login. It needs no IP, port or credentials and
            // switches the adapter to Local.
            if (mLoginTypeComboBox.SelectedIndex == 0)
            {
                //本地模拟登录
                Global.LoginType = ELoginType.Local;
                CIRComm.LocalDealGlobal.LoginType = Global.LoginType;
                CIRComm.LocalDealGlobal.MCIRSysType = Global.MCIRSysType;
                CIRComm.AdapterType.Type = CIRComm.EAdapterType.Local;
                CIRComm.LocalDealGlobal.EnvPath = Global.EnvPath;
                return true;
            }
            //中心机登录
            Global.LoginType = ELoginType.Server;
            // LoginType and the remote adapter are set before validation, so a rejected input
            // still leaves server mode selected.
            CIRComm.AdapterType.Type = CIRComm.EAdapterType.Remoto;
            if (mEMIP.Text.ToString().Length <= 0 || mEMPort.Text.ToString().Length <= 0)
            {
                CIRMessageBox.ShowInfo("IP与端口输入不能为空");
                return false;
            }
            //IP地址
            IPAddress ipaddress = IPAddress.None;
            // TryParse alone accepts short forms such as "10.1", read as 10.0.0.1. Requiring at
            // least four dot-separated parts rejects these, and also rejects IPv6 text, which has
            // no dots.
            if (!IPAddress.TryParse(mEMIP.Text.ToString(), out ipaddress) || mEMIP.Text.ToString().Split('.').Length < 4)
            {
                CIRMessageBox.ShowInfo("IP地址格式错误!");
                return false;

            }
            //端口
            int port = 0;
            // Only non-numeric text is rejected here; the value is not checked against the 0–65535
            // port range.
            if (!int.TryParse(mEMPort.Text, out port))
            {
                CIRMessageBox.ShowInfo("端口号格式错误!");
                return false;
            }
            //赋值
            Global.LoginIP = mEMIP.Text;
            Global.LoginPort = port;
            Global.LoginUser=mLoginUser.Text;
            Global.LoginPassword = mLoginPassword.Password;

            CIRComm.SocketComm.IP = Global.LoginIP;
            CIRComm.SocketComm.Port = Global.LoginPort;
            CIRComm.SocketComm.Username = Global.LoginUser;
            CIRComm.SocketComm.Password =Global.LoginPassword;
            CIRComm.SocketComm.Channel = 2;
            return true;
        }
        /// <summary>
        /// 实例化数据对象
        /// </summary>
        private void InstanceCIRData()
        {
            // Each attempt hands Global a fresh CIRData. A local login builds a second, separate
            // instance for the simulator, so the global data and the simulator's data are
            // different objects.
            CIRData.CIRData cirdata = new CIRData.CIRData();
            Global.InitCirData(cirdata);
            if (Global.LoginType == ELoginType.Local)
            {
                //登录类型为本地
                cirdata = new CIRData.CIRData(); 
                CIRComm.LocalDealGlobal.InitCirData(cirdata);
                CIRComm.SimulateDataCtl mSimulateDataCtl = new CIRComm.SimulateDataCtl(cirdata);
                CIRComm.LocalDealGlobal.InitSimulateDataCtl(mSimulateDataCtl);
            }
        }
        public LoginForm()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(LoginForm_MouseLeftButtonDown);
            mLoginTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(mLoginTypeComboBox_SelectionChanged);
            // The saved-user menu is attached only when at least one valid entry exists.
            CIRContextMenu menu = GetUserListMenu();
            if (menu != null)
            {
                mBtnLocalUser.Menu = menu;
            }
            SetUserMenuEnable();
            // When another instance is running, this window closes and the app shuts down. Close
            // already triggers OnClosing, which shuts down as well because IsLogin is still false.
            if (CIRApplication.IsRunning == true)
            {
                //开启多应用
                CIRMessageBox.ShowAlert("应用程序每次只能运行一个实例!");
                this.Close();
                Global.app.Shutdown();
                return;
            }
        }
        private void SetUserMenuEnable()
        {
            // The saved-user button is usable only in server mode (index 1) and only when a menu
            // is attached.
            mBtnLocalUser.IsEnabled = mBtnLocalUser.Menu != null && mLoginTypeComboBox .SelectedIndex == 1;
        }
        private void LoginClick(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set here and reset on each early return below.
            this.Cursor = Cursors.Wait;
            if (!GetLoginInfoFromLoginForm())
            {
                this.Cursor = null;
                return;
            }
            // Data objects are created only after input has been accepted, and before Login uses
            // them.
            InstanceCIRData();
            if (Login() != 0)
            {
                this.Cursor = null;
                CIRMessageBox.ShowError(CommInfo.mRecvInfo8030.retmsg);
                return;
            }
            //创建登录配置
            CIRConfig.CreateLoginConfig(Global.LoginUser, Global.LoginIP, Global.LoginPort.ToString(), Global.LoginType.ToString());
            Welcome mMainForm = new Welcome();
            mMainForm.Show();
            // IsLogin is set before Close, so OnClosing leaves the application running for the
            // Welcome window.
            IsLogin = true;
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            //关闭应用程序
            Global.app.Shutdown();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            if (IsLogin == false)
            {
                //直接点击的关闭按钮
                Global.app.Shutdown();
            }
            base.OnClosing(e);
        }
        //窗体移动
        private void LoginForm_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        //登录类型改变
        private void mLoginTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //登录类型为中心机
            if (mLoginTypeComboBox.SelectedIndex != 0)
            {
                // Any index other than 0 enables the server fields. Index 0 clears and disables
                // them, so a local login carries no leftover credentials.
                mLoginUser.IsEnabled = true;
                mLoginPassword.IsEnabled = true;
                mEMIP.IsEnabled = true;
                mEMPort.IsEnabled = true;
            }
            else
            {
                mLoginUser.Text = "";
                mLoginPassword.Password = "";
                mEMIP.Text = "";
                mEMPort.Text = "";
                mLoginUser.IsEnabled = false;
                mLoginPassword.IsEnabled = false;
                //网络不可用
                mEMIP.IsEnabled = false;
                mEMPort.IsEnabled = false;
            }
            //Debug模式
            if (mLoginTypeComboBox.SelectedIndex == 1)
            {
                // Index 1 clears the same fields and presets the port to 18581.
                mLoginUser.Text = "";
                mLoginPassword.Password = "";
                mEMIP.Text = "";
                mEMPort.Text = "18581";
            }
            SetUserMenuEnable();
        }
        /// <summary>
        /// 获取用户登录信息
        /// </summary>
        /// <returns></returns>
        private CIRContextMenu GetUserListMenu()
        {
            List<CIRLoginUserInfo> userList = mCIRConfig.GetUserList();
            // Returns null both when there are no saved users and when every entry is skipped
            // below.
            if (userList == null || userList.Count == 0)
            {
                return null;
            }
            CIRContextMenu mCIRContextMenu = new CIRContextMenu();
            CIRMenuItem mItem = null;

            foreach (CIRLoginUserInfo mLoginUserInfo in userList)
            {
                // Users with no IPs or no name get no menu entry.
                if (mLoginUserInfo.IpList == null || mLoginUserInfo.IpList.Count == 0 || string.IsNullOrEmpty(mLoginUserInfo.UserName))
                {
                    continue;
                }
                foreach (string ip in mLoginUserInfo.IpList)
                {
                    // One entry per saved IP, shown as user@ip; Tag holds the same text for
                    // item_Click to split.
                    mItem = new CIRMenuItem(string.Format("{0}@{1}", mLoginUserInfo.UserName, ip));
                    mItem.Tag = string.Format("{0}@{1}", mLoginUserInfo.UserName, ip);
                    mItem.Click += new RoutedEventHandler(item_Click);
                    mCIRContextMenu.Items.Add(mItem);
                }
            }
            if (mCIRContextMenu.Items.Count == 0)
            {
                return null;
            }
            return mCIRContextMenu;
        }
        private void item_Click(object sender, RoutedEventArgs e)
        {
            CIRMenuItem item = sender as CIRMenuItem;
            if (item == null)
            {
                return;
            }
            string userName = item.Tag.ToString().Split('@')[0];
            string ipport = item.Tag.ToString().Split('@')[1];
            string ip = ipport.Split(':')[0];
            string port = ipport.Split(':')[1];

            mLoginUser.Text = userName;
            mEMIP.Text = ip;
            mEMPort.Text = port;
            // The password is cleared and focused so it is always entered fresh for the chosen
            // account.
            mLoginPassword.Password = string.Empty;
            mLoginPassword.Focus();
        }
    }
}
