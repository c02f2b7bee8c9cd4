/*
 * A fixed-size modal dialog owned by the main form. Assigning MApp fills its read-only fields from
 * that application.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using CIRData;
using WELVEMEX;
using CIRPub;

namespace Monitor.UI
{
    /// <summary>
    /// AppAttributeDialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AppAttributeDialogWindow : Window
    {
        private CData_App mApp;
        public CData_App MApp
        {
            get { return mApp; }
            // Only a non-null value reloads the boxes, so assigning null leaves them showing the
            // previous application.
            set { mApp = value; if(mApp!=null) LoadData(); }
        }

        public AppAttributeDialogWindow()
        {
            InitializeComponent();

            //对话框类型
            Owner = Global.MainForm;
            // The dialog's look is fixed here: no resizing, a grey background, the 宋体 font,
            // centring on the screen, and pixel-exact bitmap and text rendering.
            ResizeMode = ResizeMode.NoResize;

            this.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));
            FontFamily = new FontFamily("宋体");
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Turn on pixel scaling for the window
            this.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);

            // Turn the text setting defaults for the MainWindow
            this.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            this.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);

        }

        private void LoadData()
        {
            txtAppID.Text = mApp.AppID.ToString();
            txtAppName.Text = mApp.AppName;
            // This needs the application's CtlNode to be set, because its Name is read directly.
            txtCtlNodeName.Text = mApp.CtlNode.Name;
            txtAppBZ.Text = mApp.AppBZ;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
