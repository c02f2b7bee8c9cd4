/*
 * Base WPF window for the designer's dialogs. The constructor sets the title and then applies
 * shared settings: owned by the main form, not resizable, light grey background, a fixed font,
 * centred on screen, and crisp bitmap and text rendering. Releasing Escape closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WELVEMEX;

namespace Designer
{
    public class DialogWindowBase : Window
    {
        private void InitContext()
        {
            // An owned window stays in front of its owner and is minimized with it.
            this.Owner = Global.MainForm;
            this.ResizeMode = ResizeMode.NoResize;
            this.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));
            this.FontFamily = new FontFamily("宋体");
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Nearest-neighbour bitmap scaling and Display text formatting keep small icons and
            // text sharp instead of blurred.
            this.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
            this.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            this.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);
            this.KeyUp += DialogWindowBase_KeyUp;
        }

        private void DialogWindowBase_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        public DialogWindowBase(string title)
        {
            this.Title = title;
            InitContext();
        }

    }
}
