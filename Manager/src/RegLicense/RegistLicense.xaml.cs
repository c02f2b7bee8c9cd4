/*
 * Wizard page that uploads a chosen .lic license file to the server through adapter 8042 and
 * reports whether registration succeeded. On success it enables next and navigates to LicenseInfo
 * itself; on failure next stays disabled. last_Click returns to the previous page.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Windows.Ink;
using CIRPub;
using CIRComm;
using WELVEMEX;

namespace Manager.RegLicense
{
    /// <summary>
    /// RegistLicense.xaml 的交互逻辑
    /// </summary>
    public partial class RegistLicense : Page
    {

        public RegistLicense()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void next_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Source = new Uri("/RegLicense/LicenseInfo.xaml", UriKind.Relative);
        }

        private void RegLic(object sender, RoutedEventArgs e)
        {
            // Disabling the button blocks a second upload while the dialog and server call are in
            // progress.
            CIRButton btn = sender as CIRButton;
            btn.IsEnabled = false;
            CommInfo.mSendInfo8042.clear();
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Title = "上传License文件";
            fileDialog.DefaultExt = ".lic";
            fileDialog.Filter = "CIR注册文件(*.lic)|*.lic";
            System.Windows.Forms.DialogResult result = fileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                keyFilePath.Text = fileDialog.FileName;
            }
            // A cancelled dialog leaves FileName empty, so the method re-enables the button, keeps
            // next disabled and stops before reading any file.
            if (fileDialog.FileName.Trim() == "")
            {
                btn.IsEnabled = true;
                next.IsEnabled = false;
                return;
            }
            // The file text is read with EncryFlag.no and sent as the licence field of the 8042
            // request, which was cleared at the start.
            string ss = LocalIODeal.ReadFile(fileDialog.FileName, EncryFlag.no);
            CommInfo.mSendInfo8042.licence = ss;
            CIRAdapters.MAdapter8042.Run();
            if (CommInfo.mRecvInfo8042.XYM == ERetCode.success)
            {
                // The message says registration succeeded and the server must be restarted.
                CIRMessageBox.ShowInfo("注册成功!请重新启动服务器!");
                next.IsEnabled = true;
                NavigationService.Source = new Uri("/RegLicense/LicenseInfo.xaml", UriKind.Relative);
            }
            else
            {
                CIRMessageBox.ShowInfo("注册失败!");
                next.IsEnabled = false;
            }
            btn.IsEnabled = true;
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void last_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

    }
}
