/*
 * Small WPF controls used across the program. Most keep private child elements created once and
 * change only their content or source when a property is set; CIRButton, for one, switches its
 * Content to an icon-and-text panel on its first Text or icon assignment. CIRWindow and
 * CIRExpanderButton build their control templates in code with FrameworkElementFactory instead of
 * markup. CIRTextBox pairs a flag set by the caller with an emptiness check, and clears the flag
 * when the text is edited.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using CIRResources;
using static CIRResources.SImageManager;

namespace WELVEMEX
{
    /// <summary>
    /// 按钮：可带ECommonICON图标和文字
    /// </summary>
    public class CIRButton : Button
    {
        /// <summary>
        /// Collapsed until an icon is set, so a text-only button has no gap before its text.
        /// </summary>
        private Image mImage = new Image() { Width = 16, Height = 16, Visibility = Visibility.Collapsed, Margin = new Thickness(0, 0, 4, 0) };
        private TextBlock mTextBlock = new TextBlock() { VerticalAlignment = VerticalAlignment.Center };
        private StackPanel mPanel = new StackPanel() { Orientation = Orientation.Horizontal };

        /// <summary>
        /// 按钮文字；设置后按钮内容为图标加文字
        /// </summary>
        public string Text
        {
            get { return mTextBlock.Text; }
            set
            {
                mTextBlock.Text = value;
                // Any earlier Content is replaced by the panel; with no icon only the text shows.
                Content = mPanel;
            }
        }

        /// <summary>
        /// 按钮图标
        /// </summary>
        public ECommonICON MECommonICON
        {
            set
            {
                mImage.Source = ImageManager.CommonICON(value).Source;
                mImage.Visibility = Visibility.Visible;
                Content = mPanel;
            }
        }

        public CIRButton()
        {
            // The panel is filled once here; the setters only change the image and text.
            mPanel.Children.Add(mImage);
            mPanel.Children.Add(mTextBlock);
            MinWidth = 60;
            MinHeight = 22;
            Padding = new Thickness(6, 2, 6, 2);
        }
    }

    /// <summary>
    /// 文本框。IsValidInput：内容非空且未被标记为无效；标记为无效时边框变红，修改内容后恢复。
    /// </summary>
    public class CIRTextBox : TextBox
    {
        /// <summary>
        /// Flag set by the caller; IsValidInput also requires text that is not blank.
        /// </summary>
        private bool mIsValidInput = true;

        /// <summary>
        /// 输入是否有效（为空或被设为false时无效）
        /// </summary>
        public bool IsValidInput
        {
            // Example: text "  " trims to length 0, so this is false even while the flag is true.
            get { return mIsValidInput && Text.Trim().Length > 0; }
            set
            {
                mIsValidInput = value;
                if (mIsValidInput)
                {
                    // ClearValue returns the border to its style or default value instead of
                    // fixing a colour.
                    ClearValue(BorderBrushProperty);
                }
                else
                {
                    BorderBrush = Brushes.Red;
                    // Focus moves to the box so the user lands on the field to correct.
                    Focus();
                }
            }
        }

        /// <summary>
        /// 输入无效时的提示
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // Whitespace-only text counts as empty, matching IsValidInput.
                if (Text.Trim().Length == 0)
                {
                    return "输入内容不能为空，请重新输入！";
                }
                return "输入内容无效，请重新输入！";
            }
        }

        public CIRTextBox()
        {
            VerticalContentAlignment = VerticalAlignment.Center;
            // Editing the text clears an invalid mark set by the caller.
            TextChanged += (sender, e) =>
            {
                if (!mIsValidInput)
                {
                    // Goes through the setter so the red border is cleared too.
                    IsValidInput = true;
                }
            };
        }
    }

    /// <summary>
    /// 主窗口：Header显示在窗口内容上方的右侧
    /// </summary>
    public class CIRWindow : Window
    {
        /// <summary>
        /// Defaults to an empty string, so no header text shows until it is set.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(CIRWindow), new PropertyMetadata(string.Empty));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            ControlTemplate template = new ControlTemplate(typeof(CIRWindow));

            // The outer border takes the window's own background, border brush and thickness.
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));

            FrameworkElementFactory dock = new FrameworkElementFactory(typeof(DockPanel));
            border.AppendChild(dock);

            FrameworkElementFactory header = new FrameworkElementFactory(typeof(TextBlock));
            // Docked to the top, right-aligned, above the content.
            header.SetValue(DockPanel.DockProperty, Dock.Top);
            header.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            header.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 2, 10, 2));
            header.SetValue(TextBlock.TextProperty, new TemplateBindingExtension(HeaderProperty));
            dock.AppendChild(header);

            // The decorator gives the content an adorner layer; as the last child of the DockPanel
            // it fills the rest.
            FrameworkElementFactory adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            adorner.AppendChild(content);
            dock.AppendChild(adorner);

            template.VisualTree = border;
            return template;
        }

        public CIRWindow()
        {
            // Each window gets its own template, replacing the default window template.
            Template = CreateTemplate();
        }
    }

    /// <summary>
    /// 列表框
    /// </summary>
    public class CIRListBox : ListBox
    {
    }

    /// <summary>
    /// 列表框项
    /// </summary>
    public class CIRListBoxItem : ListBoxItem
    {
    }

    /// <summary>
    /// The same tab control as CIRTabControlTop.
    /// </summary>
    public class CIRTabControl : CIRTabControlTop
    {
    }

    /// <summary>
    /// The same tab item as CIRTabItemTop (Title and ICON).
    /// </summary>
    public class CIRTabItem : CIRTabItemTop
    {
    }

    /// <summary>
    /// 展开/收起按钮：IsUp为真时箭头向上
    /// </summary>
    public class CIRExpanderButton : ButtonBase
    {
        /// <summary>
        /// Defaults to false (arrow down); each change redraws the arrow through OnIsUpChanged.
        /// </summary>
        public static readonly DependencyProperty IsUpProperty = DependencyProperty.Register("IsUp", typeof(bool), typeof(CIRExpanderButton), new PropertyMetadata(false, OnIsUpChanged));

        private Path mArrow = new Path()
        {
            Fill = Brushes.DimGray,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };

        public bool IsUp
        {
            get { return (bool)GetValue(IsUpProperty); }
            set { SetValue(IsUpProperty, value); }
        }

        private static void OnIsUpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CIRExpanderButton)d).SetArrow();
        }

        private void SetArrow()
        {
            // An 8 by 5 triangle: apex at the top for up, at the bottom for down.
            mArrow.Data = Geometry.Parse(IsUp ? "M 0 5 L 4 0 L 8 5 Z" : "M 0 0 L 8 0 L 4 5 Z");
        }

        /// <summary>
        /// Each click flips IsUp before the Click handlers run, so they read the new state.
        /// </summary>
        protected override void OnClick()
        {
            IsUp = !IsUp;
            base.OnClick();
        }

        public CIRExpanderButton()
        {
            Width = 16;
            Height = 16;
            // A transparent background lets the whole 16 by 16 area take clicks, not only the
            // arrow.
            Background = Brushes.Transparent;
            Cursor = System.Windows.Input.Cursors.Hand;
            // The template draws only the background and the content, with none of the usual
            // button chrome.
            ControlTemplate template = new ControlTemplate(typeof(CIRExpanderButton));
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            template.VisualTree = border;
            Template = template;
            Content = mArrow;
            // Needed because the change callback does not run for the default value, so without it
            // no arrow would be drawn at first.
            SetArrow();
        }
    }

    /// <summary>
    /// 新建流程或模块的选择按钮（图标方块）
    /// </summary>
    public class NewFlowOrModulButton : UserControlButtonBase
    {
        private Image mImage = new Image() { Width = 32, Height = 32 };

        public ImageSource MImageSource
        {
            set { mImage.Source = value; }
        }

        public NewFlowOrModulButton()
        {
            HasSelect = true;
            Width = 44;
            Height = 44;
            mImage.HorizontalAlignment = HorizontalAlignment.Center;
            mImage.VerticalAlignment = VerticalAlignment.Center;
            Child = mImage;
        }
    }

    /// <summary>
    /// 作业引用的资源名（OstrEdit列表行）
    /// </summary>
    public class JobOstr
    {
        /// <summary>
        /// A property rather than a field, so it can serve as a binding path.
        /// </summary>
        public string OstrName { get; set; }

        public JobOstr(string name)
        {
            OstrName = name;
        }
    }

    /// <summary>
    /// 绘图方向
    /// </summary>
    public enum EFlowWay
    {
        /// <summary>
        /// The only direction defined.
        /// </summary>
        Horiaontal
    }
}
