/*
 * Login window that gathers either a local or a server login, sets up the shared data objects and
 * sends the login request. LoginClick runs its steps in a fixed order: read and check the form,
 * create the data instances, call Login, save the login config, then open the welcome window and
 * close. The window shuts the whole application down when it closes without a successful login,
 * and closes at once when another instance is already running. Saved user entries from the config
 * fill a menu that can prefill the server fields.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using CIRPub;
using CIRComm;
using CIRData;
using System.Net;
using WELVEMEX;

namespace Designer
{
    public partial class LoginForm : Window
    {
        /// <summary>
        /// Set only after a successful login, just before Close, so OnClosing can tell a finished
        /// login from a cancel.
        /// </summary>
        private bool IsLogin;
        private CIRConfig mCIRConfig = new CIRConfig();

        /************************************************************************/
        /*
         * 此方法负责发送8030报文到服务器，进行登录。该方法只是将参数设置到结构体CommInfo.mSendInfo8030.
         * 当Run时，会将这些参数转换成报文，发往服务器进行登录。同时，会将登录客户端类型传送给服务器。
         * 当登录成功后，会存储服务器通过报文回送的相关信息。
         */
        /************************************************************************/

        private int Login()
        {
            // Returns 0 on success and 1 when the server reply code is not success; the caller
            // shows retmsg in that case.
            CommInfo.mSendInfo8030.systype = Global.MCIRSysType;
            CIRAdapters.MAdapter8030.Run();
            if (CommInfo.mRecvInfo8030.XYM != ERetCode.success)
            {
                return 1;
            }

            // Global values are written only on success; ctlconf is parsed into Global.CIRData,
            // which InstanceCIRData must have created first.
            Global.UniqueID = CommInfo.mRecvInfo8030.uniqueid;
            Global.SoftType = CommInfo.mRecvInfo8030.softtype;
            Global.YsDays = CommInfo.mRecvInfo8030.ysdays;
            Global.CIRData.ParCTLConfig.ConvertFromXML(CommInfo.mRecvInfo8030.ctlconf);

            return 0;
        }

        private bool GetLoginInfoFromLoginForm()
        {
            // Index 0 means local login; every other index is taken as a server login.
            if (mLoginTypeComboBox.SelectedIndex == 0)
            {
                Global.LoginType = ELoginType.Local;

                LocalDealGlobal.LoginType = Global.LoginType;
                LocalDealGlobal.MCIRSysType = Global.MCIRSysType;

                AdapterType.Type = EAdapterType.Local;
                LocalDealGlobal.EnvPath = Global.EnvPath;
                return true;
            }
            else
            {
                Global.LoginType = ELoginType.Server;
                // The adapter switches to remote before the fields are checked, so it stays remote
                // even if validation then fails.
                AdapterType.Type = EAdapterType.Remoto;

                if (mEMIP.Text.ToString().Length <= 0 || mEMPort.Text.ToString().Length <= 0)
                {
                    CIRMessageBox.ShowInfo("IP与端口输入不能为空");
                    return false;
                }
                IPAddress ip = IPAddress.None;
                // TryParse also accepts short and IPv6 forms; requiring at least four
                // dot-separated parts rejects those, since an IPv6 string has no dots.
                if (!IPAddress.TryParse(mEMIP.Text.ToString(), out ip) || mEMIP.Text.ToString().Split('.').Length < 4)
                {
                    CIRMessageBox.ShowInfo("IP地址格式错误!");
                    return false;
                }

                int port = 0;
                if (!Int32.TryParse(mEMPort.Text, out port))
                {
                    CIRMessageBox.ShowInfo("端口号格式错误!");
                    return false;
                }
                Global.LoginIP = mEMIP.Text;
                Global.LoginPort = port;
                Global.LoginUser = mLoginUser.Text;
                Global.LoginPassword = mLoginPassword.Password;


                // Server connection details are copied to SocketComm only after every check has
                // passed.
                SocketComm.IP = Global.LoginIP;
                SocketComm.Port = Global.LoginPort;
                SocketComm.Username = Global.LoginUser;
                SocketComm.Password = Global.LoginPassword;
                SocketComm.Channel = 2;
                return true;
            }
        }

        /// <summary>
        /// Reads Global.LoginType, so it must run after GetLoginInfoFromLoginForm. A new data
        /// instance always goes to Global; a local login also gets its own second instance, plus a
        /// SimulateDataCtl built over it, kept apart from the global one.
        /// </summary>
        private void InstanceCIRData()
        {
            CIRData.CIRData cirData = new CIRData.CIRData();
            Global.InitCirData(cirData);
            cirData = null;
            if (Global.LoginType == ELoginType.Local)
            {
                var cirDataLocal = new CIRData.CIRData();
                LocalDealGlobal.InitCirData(cirDataLocal);

                SimulateDataCtl simulateDataCtl = new SimulateDataCtl(cirDataLocal);
                LocalDealGlobal.InitSimulateDataCtl(simulateDataCtl);
            }
        }

        private void LoginClick(object sender, RoutedEventArgs e)
        {
            // Each early return resets Cursor to null, restoring the default cursor.
            this.Cursor = Cursors.Wait;

            if (!GetLoginInfoFromLoginForm())
            {
                this.Cursor = null;
                return;
            }

            InstanceCIRData();

            if (0 != Login())
            {
                this.Cursor = null;
                CIRMessageBox.ShowError(CommInfo.mRecvInfo8030.retmsg);
                return;
            }

            // Called only after Login returned 0, so a failed attempt does not reach it.
            CIRConfig.CreateLoginConfig(Global.LoginUser,
                Global.LoginIP,
               Global.LoginPort.ToString(),
               Global.LoginType.ToString());

            Welcome welcomeForm = new Welcome();
            welcomeForm.Show();
            // Set before Close so OnClosing does not shut the application down.
            IsLogin = true;
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            Global.app.Shutdown();
        }

        /// <summary>
        /// Any close without a finished login, including from the title bar or a cancel, ends the
        /// application.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!IsLogin)
            {
                Global.app.Shutdown();
            }

            base.OnClosing(e);
        }

        private void LoginForm_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        public LoginForm()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(LoginForm_MouseLeftButtonDown);
            mLoginTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(mLoginTypeComboBox_SelectionChanged);

            CIRContextMenu menu = GetUserListMenu();
            if (menu != null)
            {
                mBtnLocalUser.Menu = menu;
            }
            SetUserMenuEnable();

            // Runs after the menu is built; when another instance is running, the window closes
            // and the application shuts down.
            if (CIRPub.CIRApplication.IsRunning)
            {
                CIRPub.CIRMessageBox.ShowAlert("应用程序每次只能运行一个实例!");
                this.Close();
                Global.app.Shutdown();
            }
        }
        private void SetUserMenuEnable()
        {
            mBtnLocalUser.IsEnabled = (mBtnLocalUser.Menu != null) && (mLoginTypeComboBox.SelectedIndex == 1);//只有在联机状态下，才能选择本地用户。
        }
        /// <summary>
        /// Returns null when the config has no users or no usable entries, so the caller leaves the
        /// button's menu unset. Users without a name or without any IP entry are skipped, and each
        /// remaining IP gives one item whose text and Tag are "name@ip".
        /// </summary>
        private CIRContextMenu GetUserListMenu()
        {
            var appUserList = this.mCIRConfig.GetUserList();
            if (appUserList == null || appUserList.Count == 0)
            {
                return null;
            }

            CIRContextMenu contextMenu = new CIRContextMenu();
            CIRMenuItem menuItem = null;
            foreach (var v in appUserList)
            {
                if (v.IpList == null || v.IpList.Count == 0)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(v.UserName))
                {
                    continue;
                }

                foreach (var ip in v.IpList)
                {
                    menuItem = new CIRMenuItem(string.Format("{0}@{1}", v.UserName, ip));
                    menuItem.Tag = string.Format("{0}@{1}", v.UserName, ip);
                    menuItem.Click += new RoutedEventHandler(item_Click);
                    contextMenu.Items.Add(menuItem);
                }
            }

            if (contextMenu.Items.Count == 0)
            {
                return null;
            }
            return contextMenu;
        }




        void item_Click(object sender, RoutedEventArgs e)
        {
            CIRMenuItem item = sender as CIRMenuItem;
            if (item == null)
            {
                return;
            }

            // Expects the Tag as name@host:port. For "u@h:p" the user is "u", the IP box gets "h"
            // and the port box gets "p". The password is cleared and focused so only it remains to
            // type.
            string user = item.Tag.ToString().Split('@')[0];

            string sIPPort = item.Tag.ToString().Split('@')[1];
            string ip = sIPPort.Split(':')[0];
            string sPort = sIPPort.Split(':')[1];
            mLoginUser.Text = user;
            mEMIP.Text = ip;
            mEMPort.Text = sPort;
            mLoginPassword.Password = string.Empty;
            mLoginPassword.Focus();
        }


        void mLoginTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any server index enables the input boxes; index 0 clears and disables them.
            if (mLoginTypeComboBox.SelectedIndex != 0)
            {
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
                mEMIP.IsEnabled = false;
                mEMPort.IsEnabled = false;
            }

            // Index 1 also clears the fields and puts the default port text in place.
            if (mLoginTypeComboBox.SelectedIndex == 1)
            {
                mLoginUser.Text = "";
                mLoginPassword.Password = "";
                mEMIP.Text = "";
                mEMPort.Text = "18581";
            }
            // Re-evaluated on each change because the user menu is usable only at index 1.
            SetUserMenuEnable();
        }
    }
}
