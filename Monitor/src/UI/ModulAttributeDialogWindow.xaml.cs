/*
 * Window that shows the attributes of one CData_Modul. Assigning MModul copies the module's names,
 * description and start-module flag into the XAML controls, and btnClose closes the window. The
 * constructor sets only owner, styling and text rendering, so the fields stay empty until MModul
 * is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using CIRData;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using WELVEMEX;
namespace Monitor.UI
{
    /// <summary>
    /// ModulAttributeDialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ModulAttributeDialogWindow : Window
    {
        private CData_Modul mModul;
        public CData_Modul MModul
        {
            get { return mModul; }
            // Assigning null stores null but leaves the controls showing the previous module's
            // values, because LoadData is skipped.
            set 
            {
                mModul = value;
                if (mModul != null)
                {
                    LoadData();
                }
              
            }
        }

        public ModulAttributeDialogWindow()
        { 
            InitializeComponent();

            Owner = Global.MainForm; 
            ResizeMode = ResizeMode.NoResize;
            Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));
            FontFamily = new FontFamily("宋体");
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
            this.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            this.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);            
        }
        private void LoadData()
        {
            txtAppName.Text = mModul.AppName;
            txtDesc.Text = mModul.Desc;
            txtFlowName.Text = mModul.FlowName;
            // Without a LastModul this box keeps its previous text.
            if (mModul.LastModul != null)
            {
                txtLastModulName.Text = mModul.LastModul.ModulName;
            }
            // Checked when the module is the StartModul of its grandparent (Parent.Parent); both
            // parents must be non-null here or this line throws.
            cboxMainModulName.IsChecked = mModul.Parent.Parent.StartModul == mModul;
            txtModulName.Text = mModul.ModulName;
           
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
