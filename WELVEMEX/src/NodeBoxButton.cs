/*
 * Builds a node button on UserControlButtonBase: a horizontal 96x40 panel holding a 32x32 icon and
 * a single-line label, both vertically centred. A label too long for the width is cut at a word
 * boundary and ends with an ellipsis. The panel becomes the base's Child, anchored top-left with a
 * border width of 2 and a corner radius of 4.
 */
using System.Windows;
using System.Windows.Controls;

namespace WELVEMEX
{
    public class NodeBoxButton : UserControlButtonBase
    {
        private Image mImage = new Image() { Margin = new Thickness(6, 0, 0, 0), Width = 32, Height = 32 };
        private TextBlock mLable = new TextBlock() { Padding = new Thickness(6, 0, 0, 0), TextAlignment = TextAlignment.Left };
        StackPanel panel = new StackPanel();
        public NodeBoxButton(System.Windows.Media.ImageSource source, string text)
        {
            mImage.Source = source;
            mLable.Text = text;
            mImage.VerticalAlignment = VerticalAlignment.Center;
            mLable.VerticalAlignment = VerticalAlignment.Center;
            mLable.TextTrimming = TextTrimming.WordEllipsis;
            mLable.TextWrapping = TextWrapping.NoWrap;
            panel.Orientation = Orientation.Horizontal;
            panel.Height = 40;
            panel.Width = 96;
            panel.Children.Add(mImage);
            panel.Children.Add(mLable);
            HasSelect = true;
            Child = panel;
            VerticalAlignment = VerticalAlignment.Top;
            HorizontalAlignment = HorizontalAlignment.Left; 
            BorderWidth = 2;
            CornerRadius=new CornerRadius(4);
        }
    }
}
