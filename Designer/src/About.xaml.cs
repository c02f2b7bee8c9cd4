/*
 * Fills the about window's logo and its edition, licensee and end-date labels once the window has
 * loaded. The edition text starts from a prefix chosen by the system type. A local login shows
 * "--" for the licensee and end date. Any other login runs the 8043 request, and the reply's type
 * code picks the edition suffix and the other two values. The button closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;
using CIRResources;

namespace Designer
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(About_Loaded);
        }

        void About_Loaded(object sender, RoutedEventArgs e)
        {
 
            cirLogo.Source = CIRResources.SImageManager.ImageManager.CommonICON(ECommonICON.BMAboutLogo).Source;

            String LoginType = "";
            String EndDate = "";
            String LicInfo = "";


            LoginType = "Taskctl - ";
            // A system type outside these three cases leaves the edition text as the bare prefix.
            switch (Global.MCIRSysType)
            {
                case CIRData.CIRSysType.Manager:
                    LoginType += "Admin";  
                    break;
                case CIRData.CIRSysType.Designer:
                    LoginType += "Designer";  
                    break;
                case CIRData.CIRSysType.Monitor:
                    LoginType += "Monitor";  
                    break;
            }


            // Local logins skip the server query; edition and licensee show "--".
            if (Global.LoginType == CIRData.ELoginType.Local)
            {
                lblLicInfo.Content = LoginType;
                EndDate = "--";
                LicInfo = "--";
            }
            else
            {
                // The request info is cleared before Run, and the reply is read from mRecvInfo8043
                // only after Run returns.
                CIRComm.CommInfo.mSendInfo8043.clear();       
                CIRComm.CIRAdapters.MAdapter8043.Run();
                if(CIRComm.CommInfo.mRecvInfo8043.XYM == CIRComm.ERetCode.success)
                {
                    switch (CIRComm.CommInfo.mRecvInfo8043.type)
                    {
                        case 1:
                            LoginType += "(普通版)";
                            // Type 1 shows the local machine's host name as the licensee.
                            LicInfo = System.Net.Dns.GetHostName();
                            EndDate = "--";
                            break;
                        case 2:
                            LoginType += "(企业版)";
                            // The licensee comes from the 8030 reply info, not from the 8043 reply
                            // just fetched. With YsDays 30 the end date reads "30天".
                            LicInfo = CIRComm.CommInfo.mRecvInfo8030.username;
                            EndDate = Global.YsDays + "天";                            
                            break;
                        default:
                            LoginType += "(未注册)";
                            LicInfo = "--";
                            EndDate = "--";
                            break;
                    }
                }
                else
                {
                    // After the error box, the labels are still written: the edition keeps only
                    // its prefix, and the licensee and end date stay empty strings.
                    CIRPub.CIRMessageBox.ShowError("系统错误!");
                }
                
            }

            lblLicFor.Content = LicInfo;
            lblLicInfo.Content = LoginType;
            lblEndDate.Content = EndDate;
            
        }

        private void CIRButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
