/*
 * Hosts the license pages in a frame. On load it runs MAdapter8043 and sends the frame to the
 * license-info page when that call succeeds with type 1 or 2; otherwise it sends it to the
 * type-selection page, showing the returned message first when the call failed. Frame navigations
 * are cancelled, faded out, replayed and faded back in. The open window is published through the
 * static LicenseWindowControl.LicenseWindow from construction until close, and a left-button press
 * drags the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Manager
{
    /// <summary>
    /// licenseWindow.xaml 的交互逻辑
    /// </summary>
    public partial class licenseWindow : Window
    {
        public licenseWindow()
        {
            InitializeComponent();
            LicenseWindowControl.LicenseWindow = this;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(MainWindow_MouseLeftButtonDown);
            this.Loaded += new RoutedEventHandler(licenseWindow_Loaded);
        }

        private void licenseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //验证License门禁

            CIRComm.CommInfo.mSendInfo8043.clear();
            CIRComm.CIRAdapters.MAdapter8043.Run();
            // A failed call and a successful call with any type other than 1 or 2 both end on the
            // selection page.
            if (CIRComm.CommInfo.mRecvInfo8043.XYM == CIRComm.ERetCode.success)
            {              
                if (CIRComm.CommInfo.mRecvInfo8043.type == 1 || CIRComm.CommInfo.mRecvInfo8043.type == 2)
                {
                    //已注册,转到登记信息界面
                    this.frame.Source = new Uri("/RegLicense/LicenseInfo.xaml", UriKind.Relative);
                }
                else
                {                    
                    //未注册或非法,转到选择申请界面
                    this.frame.Source = new Uri("/RegLicense/SelectType.xaml", UriKind.Relative);
                }                
            }
            else
            {
                CIRPub.CIRMessageBox.ShowError(CIRComm.CommInfo.mRecvInfo8043.retmsg.Trim() + ",请重新注册!");

                //未注册或非法,转到选择申请界面
                this.frame.Source = new Uri("/RegLicense/SelectType.xaml", UriKind.Relative);
            }
        }

        private void MainWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        bool _allowDirectNavigation = false;
        NavigatingCancelEventArgs _navArgs = null;

        private void frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Tests the window's Content, not the frame's; when it is set, each navigation is
            // cancelled once and replayed by FadeOutCompleted after a 300 ms fade to 0.3 opacity,
            // with the frame ignoring the mouse meanwhile.
            if ((this.Content != null) && (_allowDirectNavigation == false))
            {
                e.Cancel = true;
                _navArgs = e;
                frame.IsHitTestVisible = false;
                System.Windows.Media.Animation.DoubleAnimation fadeOutAnimation =
                    new System.Windows.Media.Animation.DoubleAnimation(0.3, new Duration(TimeSpan.FromMilliseconds(300)));
                fadeOutAnimation.Completed += new EventHandler(FadeOutCompleted);
                frame.BeginAnimation(UIElement.OpacityProperty, fadeOutAnimation);
            }
            // Reset on every call, so the replayed navigation passes once and the next one is
            // intercepted again.
            _allowDirectNavigation = false;
        }

        void FadeOutCompleted(object sender, EventArgs e)
        {
            (sender as System.Windows.Media.Animation.AnimationClock).Completed -= new EventHandler(FadeOutCompleted);
            frame.IsHitTestVisible = true;
            _allowDirectNavigation = true;
            // Replays the stored request by its mode; a new navigation goes by Uri when it has
            // one, else by its content object.
            switch (_navArgs.NavigationMode)
            {
                case NavigationMode.New:
                    if (_navArgs.Uri == null)
                    {
                        frame.NavigationService.Navigate(_navArgs.Content);
                    }
                    else
                    {
                        frame.NavigationService.Navigate(_navArgs.Uri);
                    }
                    break;
                case NavigationMode.Back:
                    frame.NavigationService.GoBack();
                    break;
                case NavigationMode.Forward:
                    frame.NavigationService.GoForward();
                    break;
                case NavigationMode.Refresh:
                    frame.NavigationService.Refresh();
                    break;
            }

            // The fade-in to full opacity is queued at Loaded priority, so it starts only after
            // the dispatcher has run the higher-priority work left by the replayed navigation.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded,
                new System.Threading.ThreadStart(delegate
                {
                    System.Windows.Media.Animation.DoubleAnimation fadeInAnimation =
                        new System.Windows.Media.Animation.DoubleAnimation(1.0, new Duration(TimeSpan.FromMilliseconds(200)));
                    frame.BeginAnimation(UIElement.OpacityProperty, fadeInAnimation);
                }));
        }

        protected override void OnClosed(EventArgs e)
        {
            // Cleared here so the static property does not keep pointing at a closed window.
            LicenseWindowControl.LicenseWindow = null;

            base.OnClosed(e);
        }
    }

    public class LicenseWindowControl
    {
        /// <summary>
        /// Set in the licenseWindow constructor and set to null in its OnClosed.
        /// </summary>
        public static licenseWindow LicenseWindow { get; set; }
    }
}
