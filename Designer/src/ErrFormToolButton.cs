/*
 * Small toolbar button for the error pane, showing an icon and a text label side by side in a
 * horizontal panel. Its fill and border colors come from PubBase.base_ChangeColor applied to
 * Colors.Orange with a factor of 0.5.
 */
using WELVEMEX;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using CIRPub;

namespace Designer
{
    class ErrFormToolButton : UserControlButtonBase
    {
        /// <summary>
        /// A 16 by 16 icon with a 4-pixel left margin, so it does not touch the button's edge.
        /// </summary>
        private Image mImage = new Image()
        {
            Margin = new Thickness(4, 0, 0, 0),
            Width = 16,
            Height = 16
        };
        private Label mLable = new Label()
        {
            Padding = new Thickness(4, 0, 4, 0)
        };
        private StackPanel panel = new StackPanel();

        /// <summary>
        /// Write-only. Setting it updates both the label and the tooltip so the two stay the same.
        /// </summary>
        public string Text
        {
            set
            {
                mLable.Content = value;
                this.ToolTip = value;
            }
        }

        public ErrFormToolButton(ImageSource source, string text)
        {
            mImage.Source = source;
            mLable.Content = text;
            this.ToolTip = text;

            mImage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mLable.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            panel.Orientation = Orientation.Horizontal;
            panel.Height = 20;
            panel.Children.Add(mImage);
            panel.Children.Add(mLable);

            MainColor = PubBase.base_ChangeColor(Colors.Orange, 0.5);
            BorderColor = PubBase.base_ChangeColor(Colors.Orange, 0.5);

            this.Child = panel;
            // The button is 22 high and 80 wide, slightly taller than the 20-high inner panel.
            Height = 22;
            Width = 80;
        }
    }
}
