/*
 * Provides button-like elements built on a Border that paint themselves by mouse state, plus a
 * styled tab control, tab item, text block and close button. UserControlButtonBase tracks pressed,
 * hovered and selected flags. A left press followed by a release without leaving raises Click
 * between CIRApplication.SetWait calls, and when HasSelect is true each such click toggles
 * IsSelect. Three gradient brushes derived from MainColor are built up front and swapped in as
 * Background, together with the border, for each state, while the tooltip switches between the
 * selected and unselected texts. The other classes load styles from resources and build their
 * headers in code.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using static CIRResources.SImageManager;
using System.Windows.Media;
using CIRPub;
using CIRResources;

namespace WELVEMEX
{
    public class UserControlButtonBase : Border
    {
        /// <summary>
        /// mIsSelect changes only while mHasSelect is true, whether through clicks or the IsSelect
        /// setter.
        /// </summary>
        protected bool mIsSelect;
        protected bool mHasSelect;
        bool mIsMouseOver;
        /// <summary>
        /// Set on press and cleared on release or on leaving, so dragging out and back in before
        /// releasing raises no Click.
        /// </summary>
        bool mIsPressed;
        public event EventHandler Click;
        int mBorderWidth = 1;
        Color mBorderColor = PubBase.base_ChangeColor(Colors.Orange, 0.4);
        protected Color mSelectedColor = PubBase.base_ChangeColor(Colors.Orange, 0.4);
        protected LinearGradientBrush lBrushSelected;
        protected LinearGradientBrush lBrushSelectedAndMouseIn;
        protected LinearGradientBrush lBrushNoSelectedAndMouseIn;
        /// <summary>
        /// When false, all four mouse overrides return early and leave appearance and selection
        /// untouched.
        /// </summary>
        protected bool mMouseEnabled = true;
        string mSelectedTooltip, mNoSelectedTooltip;
        private void OnClick(EventArgs args)
        {
            if (Click != null)
            {
                CIRApplication.SetWait(true, this);
                Click(this, args);
                CIRApplication.SetWait(false, this);
            }
        }
        /// <summary>
        /// 设计笔刷线性渐变
        /// </summary>
        /// <param name="color">主色调，笔刷色调根据主色调来自动设置</param>
        /// <returns>线性笔刷</returns>
        private LinearGradientBrush CreateGradientBrush(Color color)
        {
            Color tempColor;
            // Vertical gradient from (0,0) to (0,1) with stops at 0.2, 0.5, 0.8 and 1.0; the first
            // two use the color passed through base_ChangeColor with factors 0.3 and 0.8, and the
            // last two use the color itself.
            GradientStopCollection gsc = new GradientStopCollection();
            tempColor = PubBase.base_ChangeColor(color, 0.3);
            GradientStop gs = new GradientStop(tempColor, 0.2);

            gsc.Add(gs);
            tempColor = PubBase.base_ChangeColor(color, 0.8);
            gs = new GradientStop(tempColor, 0.5);
            gsc.Add(gs);
            gs = new GradientStop(color, 0.8);
            gsc.Add(gs);
            tempColor = PubBase.base_ChangeColor(color, 0.8);
            gs = new GradientStop(color, 1);
            gsc.Add(gs);
            return new LinearGradientBrush(gsc, new Point(0, 0), new Point(0, 1));
        }
        private void SetBrushNoSelectedAndMouseIn()
        {
            // Hover-while-unselected starts from MainColor adjusted by 0.4, hover-while-selected
            // by 0.15, and selected uses MainColor unchanged, so the three states share the
            // gradient shape but differ in tone.
            Color tempColor = PubBase.base_ChangeColor(mSelectedColor, 0.4);
            lBrushNoSelectedAndMouseIn = CreateGradientBrush(tempColor);
        }
        private void SetBrushSelected()
        {
            lBrushSelected = CreateGradientBrush(mSelectedColor);
        }
        private void SetBrushSelectedAndMouseIn()
        {
            Color tempColor = PubBase.base_ChangeColor(mSelectedColor, 0.15);
            lBrushSelectedAndMouseIn = CreateGradientBrush(tempColor);
        }
        /// <summary>
        /// 根据主色调设计笔刷
        /// </summary>
        private void SetAllBrush()
        {
            // The current Background keeps its old brush until the next state change repaints it.
            SetBrushSelected();
            SetBrushNoSelectedAndMouseIn();
            SetBrushSelectedAndMouseIn();
        }
        private void SetControlSelected()
        {
            // Thickness and brush are rebuilt from mBorderWidth and mBorderColor at each repaint,
            // so the BorderColor and BorderWidth setters take effect only at the next state
            // change.
            BorderThickness = new Thickness(mBorderWidth);
            BorderBrush = new SolidColorBrush(mBorderColor);
            Background = lBrushSelected;
        }
        private void SetControlNoSelectedAndMouseIn()
        {
            BorderThickness = new Thickness(mBorderWidth);
            BorderBrush = new SolidColorBrush(mBorderColor);
            Background = lBrushNoSelectedAndMouseIn;
        }
        private void SetControlSelectedAndMouseIn()
        {
            BorderThickness = new Thickness(mBorderWidth);
            BorderBrush = new SolidColorBrush(mBorderColor);
            Background = lBrushSelectedAndMouseIn;
        }
        private void SetControlInitState()
        {
            // Hides the border by zero thickness; BorderBrush keeps whatever was last set.
            BorderThickness = new Thickness(0);
            Background = Brushes.Transparent;
        }
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!mMouseEnabled)
                return;
            base.OnMouseLeftButtonDown(e);
            mIsPressed = true;
            // Pressing an unselected button previews the selected brush; a selected one keeps its
            // look until release.
            if (mIsSelect == false)
            {
                SetControlSelected();
            }

        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!mMouseEnabled)
                return;
            base.OnMouseLeftButtonUp(e);
            // With HasSelect true, a first click selects, reapplies the selected tooltip and
            // paints the selected-hover brush, and a second click undoes this with the unselected
            // versions. With HasSelect false, mIsSelect stays false and only the unselected-hover
            // brush is shown.
            if (mIsPressed)
            {
                //要将控件设置为mIsSelect选中的，分两种情况：
                //1.还未选中且允许选择，则设置为选中状态
                //2.是选中状态，再次点击，则再设置为非选择状态
                if (mIsSelect == false)
                {
                    if (mHasSelect == true)
                    {
                        mIsSelect = true;

                        // Assigning the stored text back runs the setter, which copies it to
                        // ToolTip now that the flags match.
                        SelectedTooltip = mSelectedTooltip;
                    }
                }
                else
                {
                    mIsSelect = false;

                    NoSelectedTooltip = mNoSelectedTooltip;
                }
            }
            if (mIsSelect==false)
            {
                SetControlNoSelectedAndMouseIn();
            }
            else
            {
                SetControlSelectedAndMouseIn();
            }
            // Click is raised after selection and look are updated, so handlers read the new
            // IsSelect.
            if (mIsPressed)
            {
                mIsPressed = false;
                OnClick(EventArgs.Empty);

            }
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            if (!mMouseEnabled)
                return;
            mIsMouseOver = true;
            // Entering with the left button held only records hover and leaves the look unchanged.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Released)
            {
                if (mIsSelect)
                {
                    SetControlSelectedAndMouseIn();

                }
                else
                {
                    SetControlNoSelectedAndMouseIn();

                }
            }
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            if (!mMouseEnabled)
                return;
            mIsMouseOver = false;
            // Leaving cancels a pending press; the look falls back to the selected brush, or to
            // transparent with no border.
            mIsPressed = false;
            base.OnMouseLeave(e);
            if (mIsSelect)
            {
                SetControlSelected();
            }
            else
            {
                SetControlInitState();
            }
        }

        /// <summary>
        /// 是否设置了选择属性
        /// </summary>
        public bool HasSelect
        {
            get { return mHasSelect; }
            set
            {
                mHasSelect = value;

            }
        }
        /// <summary>
        /// 当前控件是否选中状态
        /// </summary>
        public bool IsSelect
        {
            get { return mIsSelect; }
            set
            {
                // Ignored unless HasSelect is true, so HasSelect must be set first.
                if (mHasSelect == true)
                {
                    mIsSelect = value;
                    if (mIsSelect == true)
                    {
                        SetControlSelected();
                        SelectedTooltip = mSelectedTooltip;
                    }
                    else
                    {
                        SetControlInitState();
                        NoSelectedTooltip = mNoSelectedTooltip;
                    }
                }
            }
        }
        /// <summary>
        /// 笔刷颜色设置
        /// </summary>
        public Color MainColor
        {
            get { return mSelectedColor; }
            // Its default is Orange passed through base_ChangeColor with factor 0.4, the same as
            // the default border color.
            set
            {
                mSelectedColor = value;
                SetAllBrush();
            }
        }
        /// <summary>
        /// 控件的BorderBrush设置
        /// </summary>
        public Color BorderColor
        {
            set { mBorderColor = value; }
        }
        /// <summary>
        /// 控件的BorderThickness的粗细
        /// </summary>
        public int BorderWidth
        {
            set { mBorderWidth = value; }
        }
        /// <summary>
        /// 选中状态时显示的提示
        /// </summary>
        public string SelectedTooltip
        {
            get { return mSelectedTooltip; }
            set
            {
                mSelectedTooltip = value;
                // A null text leaves the current ToolTip in place; a non-null one is shown only
                // while the button is selectable and selected.
                if (mSelectedTooltip != null)
                {
                    //设置了提示及设置了选中状态才可以
                    if (HasSelect == true && IsSelect == true)
                    {
                        ToolTip = mSelectedTooltip;
                    }
                }
            }
        }
        /// <summary>
        /// 不选中状态时显示的提示
        /// </summary>
        public string NoSelectedTooltip
        {
            get { return mNoSelectedTooltip; }
            set
            {
                mNoSelectedTooltip = value;
                if (mNoSelectedTooltip != null)
                {
                    //设置了提示
                    if (HasSelect == true && IsSelect == false)
                    {
                        ToolTip = mNoSelectedTooltip;
                    }
                    // When selection is off, the unselected text is the only tooltip and is shown
                    // as soon as it is set.
                    if (HasSelect == false)
                    {
                        ToolTip = mNoSelectedTooltip;
                    }
                }
            }
        }
        public UserControlButtonBase()
        {
            CornerRadius = new CornerRadius(0);
            // Brushes must exist before any mouse event, since the state painters assign them
            // directly.
            SetAllBrush();
        }
    }
    /// <summary>
    /// 标签TAB主页面
    /// </summary>
    public class CIRTabControlTop : TabControl
    {
        public CIRTabControlTop()
        {
            Style = this.FindResource("CIRTabControlTopStyle") as Style;
        }
    }
    /// <summary>
    /// 标签tABITEM项目
    /// </summary>
    public class CIRTabItemTop : TabItem
    {
        TextBlock textblock = new TextBlock();
        Image image = new Image();
        Grid headergrid = new Grid();
        public string Title
        {
            set
            {
                textblock.Padding =new Thickness(4, 0, 0, 0);
                textblock.Text = value;
                // Column 1 is the star column; the Contains check makes later sets update the text
                // in place instead of adding it twice.
                textblock.SetValue(Grid.ColumnProperty, 1);
                if (!headergrid.Children.Contains(textblock))
                    headergrid.Children.Add(textblock);
            }
        }
        public ImageSource ICON
        {
            set
            {
                image.Source = value;
                image.SetValue(Grid.ColumnProperty, 0);
                if (!headergrid.Children.Contains(image))
                    headergrid.Children.Add(image);
            }
        }
        public CIRTabItemTop()
        {
            Style = this.FindResource("CIRTabItemTopStyle") as Style;
            
            // Column 0 sizes to the 16x16 image, and the star column 1 takes the title.
            headergrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
            image.Width = 16;
            image.Height = 16;
            headergrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) });
            Header = headergrid;
        }
    }
    /// <summary>
    /// 文本显示控件
    /// </summary>
    public class CIRTextBlock : TextBlock
    {
        /// <summary>
        /// 文本显示控件
        /// </summary>
        public CIRTextBlock()
        {
            // The style targets the runtime type, so subclasses get a matching style; setting
            // Style explicitly replaces any implicit TextBlock style, and the trigger shows
            // DisabledForegroundBrush while IsEnabled is false.
            Style ts = new Style(this.GetType());
            Trigger trg = new Trigger();
            trg.Property = Control.IsEnabledProperty;
            trg.Value = false;
            trg.Setters.Add(new Setter(TextBlock.ForegroundProperty, this.FindResource("DisabledForegroundBrush")));
            ts.Triggers.Add(trg);
            Style = ts;
            FontFamily = new FontFamily("宋体");
        }
    }
    public class CIRHeaderedFormCloseButton : UserControlButtonBase
    {
        /// <summary>
        /// icon1 is shown normally and icon2 while the pointer is over the image; both are public
        /// and start from the same common close icon.
        /// </summary>
        public ImageSource icon1 = ImageManager.CommonICON(ECommonICON.MaximizedClose).Source, icon2 = ImageManager.CommonICON(ECommonICON.MaximizedClose).Source;
        Image image = new Image();
        public CIRHeaderedFormCloseButton()
        {
            image.Width = 14; image.Height = 13;
            image.Source = icon1;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.VerticalAlignment = VerticalAlignment.Center;
            this.Child = image;
            Width = 16; Height = 16;
            ToolTip = "关闭";
            // The base constructor has already built brushes from the default MainColor; this
            // adjusts that color again by 0.4 and rebuilds all three brushes.
            MainColor = PubBase.base_ChangeColor(MainColor, 0.4);
            // The icon swap is tied to the 14x13 image, not to the whole 16x16 border.
            image.MouseEnter += new System.Windows.Input.MouseEventHandler(image_MouseEnter);
            image.MouseLeave += new System.Windows.Input.MouseEventHandler(image_MouseLeave);

        }

        private void image_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            image.Source = icon1;
        }

        private void image_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            image.Source = icon2;
        }
    }
}
