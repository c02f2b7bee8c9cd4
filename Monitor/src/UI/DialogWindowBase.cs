/*
 * Base window for the program's dialogs, giving each one the same fixed look. It is owned by the
 * main window, cannot be resized, opens centred, and uses a light grey background, the 宋体 font and
 * display-mode text rendering.
 */
using System.Windows;
using System.Windows.Media;

namespace Monitor.UI
{
    /// <summary>
    /// 所有对话框窗口的基类 Base
    /// </summary>
    public class DialogWindowBase : Window
    {
        private void InitContext()
        {
            // With the main window as owner, the dialog stays above it and is minimized and closed
            // along with it.
            Owner = Global.MainForm;
            ResizeMode = ResizeMode.NoResize;
            Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));

            FontFamily = new System.Windows.Media.FontFamily("宋体");
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // These render options favour sharp pixels and text over smooth scaling.
            SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
            SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title"></param>
        public DialogWindowBase(string title)
        {
            Title = title;

            // The title is set before the shared setup, which does not touch it.
            InitContext();
        }
    }
}
