/*
 * A license information page that, on load, clears request 8043, runs its adapter and, on a
 * success code, fills the labels with agent and server counts, dates, day and year figures and the
 * edition. Any other reply code shows a generic error and leaves the labels unchanged. The button
 * closes the license window, and the hyperlink moves this page's navigation to the type selection
 * page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using CIRPub;
using CIRComm;

namespace Manager.RegLicense
{
    /// <summary>
    /// LicenseInfo.xaml 的交互逻辑
    /// </summary>
    public partial class LicenseInfo : Page
    {
        public LicenseInfo()
        {
            InitializeComponent();
            // Loaded can fire again each time the page is shown, and the query is repeated each
            // time.
            Loaded += LicenseInfo_Loaded;
        }

        private void LicenseInfo_Loaded(object sender, RoutedEventArgs e)
        {
            CommInfo.mSendInfo8043.clear();
            CIRAdapters.MAdapter8043.Run();
            if (CommInfo.mRecvInfo8043.XYM == ERetCode.success)
            {
                sagentnum.Content = CommInfo.mRecvInfo8043.sagentnum;
                magentnum.Content = CommInfo.mRecvInfo8043.magentnum;
                servnum.Content = CommInfo.mRecvInfo8043.servnum;
                // A null end date or begin date in an OK reply leaves its label empty.
                enddate.Content = CommInfo.mRecvInfo8043.enddate?.ToString("yyyy/MM/dd");
                ysdays.Content = CommInfo.mRecvInfo8043.ysdays +"天";
                years.Content = CommInfo.mRecvInfo8043.years + "年";
                begintime.Content = CommInfo.mRecvInfo8043.begindate?.ToString("yyyy/MM/dd");
                // Only 1 and 2 name an edition. Any other value, including 0, displays the
                // unregistered label.
                switch (CommInfo.mRecvInfo8043.type)
                {
                    case 1:
                        this.type.Content = "普通版";
                        break;
                    case 2:
                        this.type.Content = "企业版";
                        break;
                    default:
                        this.type.Content = "未注册";
                        break;
                }
            }
            else
            {
                CIRMessageBox.ShowError("系统错误!");
            }
        }

        private void CIRButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the hosting window through a static reference rather than through this page's
            // navigation.
            LicenseWindowControl.LicenseWindow.Close();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Source = new Uri("/RegLicense/SelectType.xaml", UriKind.Relative);
        }
    }
}
