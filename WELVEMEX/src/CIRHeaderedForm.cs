/*
 * A styled panel with a header built in code: a bordered grid holds a title text block and a close
 * button. Focus drives its look. A mouse press focuses the control, GotFocus sets IsSelected and
 * LostFocus clears it. The IsSelected setter then swaps the header between two gradient brushes
 * and text colors made in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WELVEMEX
{
    /// <summary>
    /// 拥有标题的窗口
    /// </summary>
    public class CIRHeaderedForm : HeaderedContentControl
    {
        System.Windows.Controls.Border mBorderHeader;
        System.Windows.Controls.Grid mGrid;
        System.Windows.Controls.TextBlock mTextBlockHeader;
        CIRHeaderedFormCloseButton mCloseButton;
        /// <summary>
        /// Both brushes are built once in the constructor and shared by every later IsSelected
        /// change.
        /// </summary>
        LinearGradientBrush mNormalBrush;
        LinearGradientBrush mSelectedBrush;
        bool mIsSelected;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public CIRHeaderedFormCloseButton CloseButton
        {
            get
            {
                return mCloseButton;
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                return mTextBlockHeader.Text;
            }
            set
            {
                mTextBlockHeader.Text = value;
            }
        }
        /// <summary>
        /// 选择状态
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            // The setter assumes mBorderHeader and mTextBlockHeader exist, which the constructor
            // ensures before its first assignment.
            set
            {
                mIsSelected = value;
                if (mIsSelected)
                {
                    mBorderHeader.Background = mSelectedBrush;
                    mTextBlockHeader.Foreground = Brushes.Black;
                }
                else
                {
                    mBorderHeader.Background = mNormalBrush;
                    mTextBlockHeader.Foreground = Brushes.White;
                }
            }
        }

        public CIRHeaderedForm(string title)
        {
            this.Style = this.FindResource("myCIRHeaderedForm") as Style;

            // Height 21 with only the top corners rounded, so the header sits flush on the content
            // below it.
            mBorderHeader = new Border() { Height = 21, CornerRadius = new CornerRadius(2, 2, 0, 0) };
            this.Header = mBorderHeader;

            mGrid = new Grid();
            mBorderHeader.Child = mGrid;
            mGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Column 0 takes the remaining width for the title; column 1 is fixed at 24 pixels for
            // the close button.
            mGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(24, GridUnitType.Pixel) });

            mTextBlockHeader = new TextBlock() { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            mGrid.Children.Add(mTextBlockHeader);


            mCloseButton = new CIRHeaderedFormCloseButton() { HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 0, 6, 0) };
            mGrid.Children.Add(mCloseButton);
            // Without SetColumn the button would default to column 0 and overlap the title.
            Grid.SetColumn(mCloseButton, 1);

            // GotFocus and LostFocus bubble, so focus moving into or out of a child element also
            // raises them here and changes IsSelected.
            this.LostFocus += new RoutedEventHandler(CIRHeaderedForm_LostFocus);
            this.GotFocus += new RoutedEventHandler(CIRHeaderedForm_GotFocus);
            this.MouseDown += new MouseButtonEventHandler(CIRHeaderedForm_MouseDown);

            // Starting from an opaque named color keeps alpha at 255 while R, G and B are
            // overwritten, giving (77,96,130).
            Color c1 = Colors.AliceBlue;
            c1.R = 77;
            c1.G = 96;
            c1.B = 130;

            Color c2 = Colors.AliceBlue;
            c2.R = 61;
            c2.G = 82;
            c2.B = 119;

            var sc = new System.Windows.Media.GradientStopCollection();

            GradientStop stop = new GradientStop(c1, 0.1);
            sc.Add(stop);
            stop = new GradientStop(c2, 1);
            sc.Add(stop);
            // (0,0) to (0,1) in relative units makes the gradient vertical. c1 holds down to 10%
            // of the height, then blends to (61,82,119) at the bottom.
            mNormalBrush = new LinearGradientBrush(sc,new Point(0,0),new Point(0,1));

            c1 = Colors.AliceBlue;
            c1.R = 255;
            c1.G = 248;
            c1.B = 226;

            c2 = Colors.AliceBlue;
            c2.R = 255;
            c2.G = 232;
            c2.B = 166;


            Color c3 = Colors.AliceBlue;
            c3.R = 61;
            c3.G = 82;
            c3.B = 119;

            sc = new System.Windows.Media.GradientStopCollection();
            // c1 fills from the top to 45%, blends to c2 between 45% and 60%, and c2 fills the
            // rest.
            stop = new GradientStop(c1, 0.01);
            sc.Add(stop);

            stop = new GradientStop(c1, 0.45);
            sc.Add(stop);
            stop = new GradientStop(c2, 0.6);
            sc.Add(stop);
            stop = new GradientStop(c2, 1);
            sc.Add(stop);
            mSelectedBrush = new LinearGradientBrush(sc, new Point(0, 0), new Point(0, 1));

            // Runs only after both brushes and the text block exist, because the setter uses all
            // of them; it starts the header in the unselected look.
            this.IsSelected = false;


            this.Title = title;
        }

        /// <summary>
        /// Focusing on a press makes a click anywhere on the panel raise GotFocus and show the
        /// selected header.
        /// </summary>
        void CIRHeaderedForm_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
        }

        void CIRHeaderedForm_GotFocus(object sender, RoutedEventArgs e)
        {
            this.IsSelected = true;
        }

        void CIRHeaderedForm_LostFocus(object sender, RoutedEventArgs e)
        {
            this.IsSelected = false;

        }
    }
}
