/*
 * Page in the license registration wizard that requests a key from the server through adapter 8041
 * and saves it to a .key file the user picks. The next button is enabled only after a save path is
 * set. next_Click moves on to the RegistLicense page and last_Click steps back in the navigation
 * history.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using CIRPub;
using CIRComm;
using WELVEMEX;


namespace Manager.RegLicense
{
    /// <summary>
    /// GetLicenseKey.xaml 的交互逻辑
    /// </summary>
    public partial class GetLicenseKey : Page
    {

        public GetLicenseKey()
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
            NavigationService.Source = new Uri("/RegLicense/RegistLicense.xaml", UriKind.Relative);
        }

        

        private void GetKey(object sender, RoutedEventArgs e)
        {
            CIRButton btn = sender as CIRButton;
            // The button stays disabled while the request and dialog run, blocking repeat clicks;
            // each exit path re-enables it.
            btn.IsEnabled = false;
            // Request fields are cleared before Run so nothing from an earlier call is sent; the
            // reply is then read from CommInfo.mRecvInfo8041.
            CommInfo.mSendInfo8041.clear();
            CIRAdapters.MAdapter8041.Run();

            if (CommInfo.mRecvInfo8041.XYM == ERetCode.success)
            {
                string kss = CommInfo.mRecvInfo8041.cdkey;
                System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.Filter = "CIR注册KEY文件(*.key)|*.key";
                fileDialog.DefaultExt = ".key";
                fileDialog.FileName = "taskctl";
                fileDialog.Title = "保存Key文件";
                System.Windows.Forms.DialogResult result = fileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    keyFilePath.Text = fileDialog.FileName;
                }
                // If the dialog was cancelled and the text box is empty, the method restores the
                // button and returns without writing the file.
                if (keyFilePath.Text.Trim() != "")
                {
                    next.IsEnabled = true;
                }
                else
                {
                    btn.IsEnabled = true;
                    return;
                }
                LocalIODeal.WriteFile(fileDialog.FileName, kss, EncryFlag.no);
            }
            btn.IsEnabled = true;
        }


        private void last_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

       
    }
}
