using System;
using System.Windows;

namespace Manager
{
    /// <summary>
    /// 管理平台主窗体: navigation buttons on top, the page frame in the middle and the status bar
    /// that every AdminCommand reports to at the bottom.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Both must be set before any command runs: commands report to Global.MStatusBar and
            // the navigation command reaches the frame through Global.MainForm.
            Global.MStatusBar = mStatusBar;
            Global.InitCore(this);

            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Navigate(mBtnAppNode);
        }

        /// <summary>
        /// Selects the button alone and opens the page named by its Tag.
        /// </summary>
        private void Navigate(AppMainButton button)
        {
            foreach (UIElement item in mNavPanel.Children)
            {
                AppMainButton other = item as AppMainButton;
                if (other != null && other != button)
                {
                    other.IsSelect = false;
                }
            }
            Commands.CMAFrameNavigationCommand.CurrAppMainButton = button;
            Commands.CMAFrameNavigationCommand.Run();
        }

        private void AppMainButton_Click(object sender, EventArgs e)
        {
            Navigate(sender as AppMainButton);
        }

        private void License_Click(object sender, RoutedEventArgs e)
        {
            Commands.CMALicenseCommand.Run();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            Commands.CMAHempCommand.Run();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            Commands.CMAAboutCommand.Run();
        }
    }
}
