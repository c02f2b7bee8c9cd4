/*
 * A small dialog that asks for a new module name, with a label and text box at the top and OK and
 * Cancel at the bottom of a fixed 270×160 window. OK copies the text box's text into the public
 * ModulName and closes. Cancel or Escape closes the window and leaves ModulName at its empty start
 * value.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;

namespace Designer
{
    public class NewModulFromSelectedTextDialog : DialogWindowBase
    {
        public bool IsOK = false;
        public string ModulName = string.Empty;
        private void btnCancle_Click(object sender, RoutedEventArgs e)//取消
        {
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {      
            // The text is stored exactly as typed, with no trimming or checks.
            ModulName = textbox.Text;
            this.Close();
        }

        private CIRTextBox textbox = new CIRTextBox()
        {
            Width = 200,
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(30, 50, 0, 0)
        };

        private TextBlock lable = new TextBlock()
        {
            Text = "请输入新建模块名称：",
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(30, 30, 0, 0)
        };

        /// <summary>
        /// IsDefault makes Enter in the text box act as a click on OK.
        /// </summary>
        private CIRButton btnOK = new CIRButton()
        {
            Text = "确认",
            Width = 60,
            VerticalAlignment = VerticalAlignment.Bottom,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(115, 0, 0, 10),
            IsDefault = true
        };

        private CIRButton btnCancle = new CIRButton()
        {
            Text = "取消",
            Width = 60,
            VerticalAlignment = VerticalAlignment.Bottom,
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 0, 15, 10)
        };
        //控件
        public NewModulFromSelectedTextDialog() 
            : base("新建模块")
        {
            this.Width = 270;
            this.Height = 160;

            //Grid
            Grid grid = new Grid();
            this.Content = grid;

            grid.Children.Add(lable);
            grid.Children.Add(textbox);

            Border border = new Border()
               {
                   Height = 40,
                   VerticalAlignment = VerticalAlignment.Bottom
               };
            grid.Children.Add(border);

            grid.Children.Add(btnOK);
            grid.Children.Add(btnCancle);

            //添加事件
            btnOK.Click += btnOK_Click;
            btnCancle.Click += btnCancle_Click;

            // Focus is requested here so that typing goes straight into the name box.
            textbox.Focus();
        }

    }
}
