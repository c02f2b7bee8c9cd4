/*
 * Shows the about dialog. When the window has loaded, it sets the logo and builds a product line
 * from the global system type. For logins that are not local, it then calls adapter 8043 and reads
 * the reply to add the licence edition, the licence holder and the remaining days. Every path ends
 * by writing three labels once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CIRData;
using CIRPub;
using CIRComm;
using CIRResources;
using WELVEMEX;

namespace Monitor
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();

            // The label work is deferred to Loaded, so the adapter call runs when the window is
            // shown, not when it is constructed.
            this.Loaded +=new RoutedEventHandler(About_Loaded);
        }

        /// <summary>
        /// Builds the product line from the system type, then adds the licence edition and holder
        /// from the server reply unless the login is local.
        /// </summary>
        private void About_Loaded(object sender, RoutedEventArgs e)
        {
            
            cirLogo.Source = SImageManager.ImageManager.CommonICON(ECommonICON.BMAboutLogo).Source;
            string tip = string.Empty;
            string tSurYs = string.Empty;
            string tForCompany = string.Empty;
            tip = "Taskctl - ";

            // There is no default branch, so any other system type leaves only the fixed prefix in
            // the product line.
            switch (Global.MCIRSysType)
            {
                case CIRSysType.Manager:
                    tip += "Admin";
                    break;
                case CIRSysType.Designer:
                    tip += "Designer";
                    break;
                case CIRSysType.Monitor:
                    tip += "Monitor";
                    break;
            }      


            // A local login makes no server call. The holder and days labels show "--", and the
            // product line gets no edition suffix.
            if (Global.LoginType == ELoginType.Local)
            {
                lblLicInfo.Content = tip;
                tSurYs = "--";
                tForCompany = "--";
            }
            else
            {
                // The send record is cleared before Run so that no fields left from an earlier
                // request go out. The reply is read right after Run returns.
                CommInfo.mSendInfo8043.clear();
                CIRAdapters.MAdapter8043.Run();

                // Only when XYM equals ERetCode.success is the edition read. Any other code leaves
                // the holder and days as empty strings.
                if (CommInfo.mRecvInfo8043.XYM == ERetCode.success)
                {
                    switch (CommInfo.mRecvInfo8043.type)
                    {
                        case 1:
                            tip += "(普通版)";
                            // Type 1, the standard edition, shows this machine's host name as the
                            // licence holder and has no expiry.
                            tForCompany = System.Net.Dns.GetHostName().ToString();
                            tSurYs = "--";
                            break;
                        case 2:
                            tip += "(企业版)";
                            // Type 2, the enterprise edition, takes the holder from the 8030 reply
                            // record and the days from Global.YsDays. For example, YsDays 30 gives
                            // "30天".
                            tForCompany = CommInfo.mRecvInfo8030.username;
                            tSurYs = Global.YsDays + "天";
                            break;
                        default:
                            tip += "(未注册)";
                            tForCompany = "--";
                            tSurYs = "--";
                            break;
                    }
                }
                else
                {
                    // On failure an error box is shown, and the labels then get the bare product
                    // line and two empty strings.
                    CIRMessageBox.ShowError("系统错误!");
                }
            }
            lblLicFor.Content = tForCompany;
            lblLicInfo.Content = tip;
            lblEndDate.Content = tSurYs;
        }

        private void CIRButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
