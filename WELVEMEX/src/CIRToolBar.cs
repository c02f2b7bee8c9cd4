/*
 * Builds the toolbar pieces: icon buttons tied to WELVEMEX commands, separators, blanks, a split
 * button with a drop-down menu, an auto-complete combo box and a text box. Toolbars lay these out
 * in horizontal panels, and a wrapping container groups the toolbars. A button made with both a
 * command and a WPF CommandBinding gets a CIRCommandBindingLink. That link lets the binding's key
 * gesture run the command with the wait state set on the button, and it keeps the button's
 * IsEnabled in step with CanExecute; for a tool button this also swaps in the disabled icon. The
 * combo box asks its PatternChanged handler for a new item source on each typed change. It guards
 * its own text updates with a flag so that they raise no further patterns.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CIRPub;
using CIRResources;
using static CIRResources.SImageManager;

namespace WELVEMEX
{
    /// <summary>
    /// Wires a WPF CommandBinding to a WELVEMEX command the way CIRMenuItem does: the binding's
    /// key gesture runs the command, and its CanExecute follows the command's. While a binding is
    /// given, the element's IsEnabled follows CanExecute as WPF requeries.
    /// </summary>
    internal class CIRCommandBindingLink
    {
        /// <summary>
        /// The element whose wait state is set during Run and whose IsEnabled is updated on
        /// requery.
        /// </summary>
        private FrameworkElement mOwner;
        /// <summary>
        /// Called on every CanExecute, Executed and requery, so a command later stored in the
        /// owner's field is used from then on. A null command makes the binding unable to execute
        /// and leaves IsEnabled untouched.
        /// </summary>
        private Func<ICommand> mGetCommand;
        private EventHandler mRequery;

        public CIRCommandBindingLink(FrameworkElement owner, Func<ICommand> getCommand, CommandBinding binding)
        {
            mOwner = owner;
            mGetCommand = getCommand;
            binding.CanExecute += (sender, e) =>
            {
                ICommand cmd = mGetCommand();
                e.CanExecute = cmd != null && cmd.CanExecute;
            };
            binding.Executed += (sender, e) =>
            {
                ICommand cmd = mGetCommand();
                if (cmd != null)
                {
                    // Marks the owner as busy only while the command's Run is executing.
                    CIRApplication.SetWait(true, mOwner);
                    cmd.Run();
                    CIRApplication.SetWait(false, mOwner);
                }
            };
            // RequerySuggested holds its handlers weakly, so the handler is kept in a field.
            mRequery = (sender, e) =>
            {
                ICommand cmd = mGetCommand();
                if (cmd != null)
                {
                    mOwner.IsEnabled = cmd.CanExecute;
                }
            };
            // Each link adds its own handler, so the owner is re-enabled or disabled whenever WPF
            // suggests a requery, not only when the binding's CanExecute is queried.
            CommandManager.RequerySuggested += mRequery;
        }
    }

    /// <summary>
    /// 工具栏按钮：16像素的ECommonICON图标按钮
    /// </summary>
    public class UserContrlToolButton : UserContrlImageButton
    {
        /// <summary>
        /// Kept so that the normal and disabled variants of the same icon can be looked up when
        /// IsEnabled changes.
        /// </summary>
        private ECommonICON mECommonICON;
        /// <summary>
        /// Null for buttons built from an icon alone; SetCommandBinding then does nothing.
        /// </summary>
        private ICommand mToolCommand;
        private CIRCommandBindingLink mBindingLink;

        /// <summary>
        /// Shared by both constructors: a 16 by 16 icon in a 24 by 24 button, with a 1-pixel margin
        /// on the left and right.
        /// </summary>
        private void InitToolButton(ECommonICON icon)
        {
            mECommonICON = icon;
            ICONWidth = 16;
            ICONHeight = 16;
            Width = 24;
            Height = 24;
            Margin = new Thickness(1, 0, 1, 0);
            VerticalAlignment = VerticalAlignment.Center;
            // A disabled button shows the disabled variant of its icon.
            IsEnabledChanged += (sender, e) =>
            {
                Source = IsEnabled ? ImageManager.CommonICON(mECommonICON).Source : ImageManager.DisabledCommonICON(mECommonICON).Source;
            };
        }

        public UserContrlToolButton(ECommonICON icon)
            : base(ImageManager.CommonICON(icon).Source)
        {
            InitToolButton(icon);
        }

        public UserContrlToolButton(ICommand cmd, ECommonICON icon)
            : base(cmd, ImageManager.CommonICON(icon).Source)
        {
            mToolCommand = cmd;
            InitToolButton(icon);
        }

        /// <summary>
        /// Lets the binding's key gesture run the command and keeps the button enabled as the
        /// command's CanExecute says.
        /// </summary>
        internal void SetCommandBinding(CommandBinding binding)
        {
            // Both are needed: without mToolCommand the link has no command to run, and without a
            // binding it has nothing to hook.
            if (binding != null && mToolCommand != null)
            {
                mBindingLink = new CIRCommandBindingLink(this, () => mToolCommand, binding);
            }
        }
    }

    /// <summary>
    /// 分页按钮
    /// </summary>
    public class UserContrlPageButton : UserContrlToolButton
    {
        /// <summary>
        /// Built from an icon alone, so it carries no command and cannot take a command binding.
        /// </summary>
        public UserContrlPageButton(ECommonICON icon)
            : base(icon)
        {
        }
    }

    /// <summary>
    /// 工具栏分隔线
    /// </summary>
    public class UserControlSeparator : Border
    {
        public UserControlSeparator()
        {
            // A 2-pixel strip whose 1-pixel left and right borders share one horizontal
            // gray-to-white gradient, inset 4 pixels from the top and bottom.
            Width = 2;
            Margin = new Thickness(3, 4, 3, 4);
            BorderThickness = new Thickness(1, 0, 1, 0);
            BorderBrush = new LinearGradientBrush(Colors.Gray, Colors.White, 0);
            VerticalAlignment = VerticalAlignment.Stretch;
        }
    }

    /// <summary>
    /// 工具栏：横向排列按钮、分隔线和其它控件
    /// </summary>
    public class CIRToolBar : Border
    {
        private StackPanel mPanel = new StackPanel() { Orientation = Orientation.Horizontal };

        /// <summary>
        /// 工具栏背景色
        /// </summary>
        public Color BackGroundColor
        {
            // Write-only; each set replaces Background with a new solid brush.
            set { Background = new SolidColorBrush(value); }
        }

        /// <summary>
        /// 增加子控件
        /// </summary>
        public void AddChild(UIElement element)
        {
            mPanel.Children.Add(element);
        }

        /// <summary>
        /// 增加空白
        /// </summary>
        public void AddBlank(int width)
        {
            // An empty Border of the given width that serves only as horizontal spacing.
            mPanel.Children.Add(new Border() { Width = width });
        }

        /// <summary>
        /// 增加命令按钮
        /// </summary>
        public UserContrlToolButton AddCMDButton(ICommand cmd, ECommonICON icon, string tooltip)
        {
            UserContrlToolButton button = new UserContrlToolButton(cmd, icon);
            button.NoSelectedTooltip = tooltip;
            AddChild(button);
            return button;
        }

        /// <summary>
        /// 增加命令按钮，命令同时绑定到快捷键
        /// </summary>
        public UserContrlToolButton AddCMDButton(ICommand cmd, ECommonICON icon, string tooltip, CommandBinding commandBinding)
        {
            // Builds the plain button first. The key gesture and the enabled-state link are added
            // only when commandBinding and cmd are both non-null.
            UserContrlToolButton button = AddCMDButton(cmd, icon, tooltip);
            button.SetCommandBinding(commandBinding);
            return button;
        }

        /// <summary>
        /// 增加可选中的命令按钮
        /// </summary>
        /// <param name="selectedTooltip">选中时的提示</param>
        /// <param name="noSelectedTooltip">未选中时的提示</param>
        public UserContrlToolButton AddCMDSelectButton(ICommand cmd, ECommonICON icon, string selectedTooltip, string noSelectedTooltip)
        {
            // The selectable variant takes a tooltip for each state, and no command binding is
            // attached here.
            UserContrlToolButton button = new UserContrlToolButton(cmd, icon);
            button.HasSelect = true;
            button.SelectedTooltip = selectedTooltip;
            button.NoSelectedTooltip = noSelectedTooltip;
            AddChild(button);
            return button;
        }

        public CIRToolBar()
        {
            Height = 28;
            Padding = new Thickness(2, 0, 2, 0);
            Child = mPanel;
        }
    }

    /// <summary>
    /// 主工具栏
    /// </summary>
    public class CIRMainToolBar : CIRToolBar
    {
        public CIRMainToolBar()
        {
            Margin = new Thickness(0, 0, 4, 0);
        }
    }

    /// <summary>
    /// 工具栏容器
    /// </summary>
    public class CIRToolBarContainer : Border
    {
        /// <summary>
        /// A WrapPanel, so toolbars added side by side move to a new row when the container is too
        /// narrow.
        /// </summary>
        private WrapPanel mPanel = new WrapPanel() { Orientation = Orientation.Horizontal };

        public void AddChild(UIElement element)
        {
            mPanel.Children.Add(element);
        }

        public CIRToolBarContainer()
        {
            Background = new SolidColorBrush(PubBase.base_CIRToolBarContainerColor());
            Child = mPanel;
        }
    }

    /// <summary>
    /// 带下拉菜单的图标按钮：点击图标执行命令，点击箭头打开菜单
    /// </summary>
    public class MenuButton : Border
    {
        /// <summary>
        /// Created by each constructor before Init runs, because Init sets its size and Click
        /// handler.
        /// </summary>
        private UserContrlImageButton mImageButton;
        private UserControlButtonBase mArrowButton = new UserControlButtonBase();
        /// <summary>
        /// Read by the binding link each time it runs, so a command set later through CIRCommand is
        /// the one the key gesture runs.
        /// </summary>
        private ICommand mCommand;
        private CIRContextMenu mMenu;
        private CIRCommandBindingLink mBindingLink;

        public event EventHandler Click;

        /// <summary>
        /// 图标按钮执行的命令
        /// </summary>
        public ICommand CIRCommand
        {
            set
            {
                // Keeps mCommand and the image part's command in step, so a click and the key
                // gesture run the same command.
                mCommand = value;
                mImageButton.Command = value;
            }
        }

        public ECommonICON MECommonICON
        {
            set { mImageButton.Source = ImageManager.CommonICON(value).Source; }
        }

        public string ImageButtonTootip
        {
            set { mImageButton.NoSelectedTooltip = value; }
        }

        public string MenuButtonTootip
        {
            set { mArrowButton.NoSelectedTooltip = value; }
        }

        public CIRContextMenu Menu
        {
            set
            {
                mMenu = value;
                if (mMenu != null)
                {
                    // Anchors the menu under the whole split button, so it opens below the image
                    // part and the arrow together.
                    mMenu.PlacementTarget = this;
                    mMenu.Placement = PlacementMode.Bottom;
                }
            }
        }

        /// <summary>
        /// Re-raises the image part's click as this control's Click, with this control as the
        /// sender.
        /// </summary>
        private void mImageButton_Click(object sender, EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        private void mArrowButton_Click(object sender, EventArgs e)
        {
            if (mMenu != null)
            {
                mMenu.IsOpen = true;
            }
        }

        private void Init()
        {
            mImageButton.ICONWidth = 16;
            mImageButton.ICONHeight = 16;
            mImageButton.Width = 24;
            mImageButton.Height = 24;
            mImageButton.Click += new EventHandler(mImageButton_Click);

            // A filled, downward-pointing triangle 6 wide and 3 high, drawn inside the
            // 12-pixel-wide arrow part.
            Path arrow = new Path()
            {
                Data = Geometry.Parse("M 0 0 L 6 0 L 3 3 Z"),
                Fill = Brushes.Black,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            mArrowButton.Child = arrow;
            mArrowButton.Width = 12;
            mArrowButton.Height = 24;
            mArrowButton.Click += new EventHandler(mArrowButton_Click);

            StackPanel panel = new StackPanel() { Orientation = Orientation.Horizontal };
            panel.Children.Add(mImageButton);
            panel.Children.Add(mArrowButton);
            Child = panel;
            Margin = new Thickness(1, 0, 1, 0);
            VerticalAlignment = VerticalAlignment.Center;
        }

        /// <summary>
        /// The image part runs no command of its own; set CIRCommand and handle Click.
        /// </summary>
        public MenuButton()
        {
            mImageButton = new UserContrlImageButton();
            Init();
        }

        /// <summary>
        /// The image part runs cmd on click; the binding's key gesture runs it too.
        /// </summary>
        public MenuButton(string tooltip, ICommand cmd, ECommonICON icon, CommandBinding binding)
        {
            mCommand = cmd;
            mImageButton = new UserContrlImageButton(cmd, ImageManager.CommonICON(icon).Source);
            Init();
            ImageButtonTootip = tooltip;
            // When either is null, no link is made: a click on the image still runs cmd, but no
            // key gesture does.
            if (binding != null && cmd != null)
            {
                mBindingLink = new CIRCommandBindingLink(this, () => mCommand, binding);
            }
        }
    }

    /// <summary>
    /// 工具栏自动完成下拉框：输入时发出PatternChanged，并以事件给出的数据源作为下拉列表
    /// </summary>
    public class CIRToolBarComboBox : ComboBox
    {
        /// <summary>
        /// Passed to PatternChanged. The handler reads Pattern and either sets DataSource to supply
        /// the new list, or sets CancelBinding to leave the items and the drop-down as they are.
        /// </summary>
        public class AutoCompleteArgs : EventArgs
        {
            private string mPattern;

            public string Pattern
            {
                get { return mPattern; }
            }

            public bool CancelBinding { get; set; }

            public IEnumerable DataSource { get; set; }

            public AutoCompleteArgs(string pattern)
            {
                mPattern = pattern;
            }
        }

        public delegate void AutoCompleteHandler(object sender, AutoCompleteArgs args);

        public event AutoCompleteHandler PatternChanged;

        /// <summary>
        /// True while this control changes its own text or selection, so OnTextChanged ignores the
        /// TextChanged events those changes raise.
        /// </summary>
        private bool mIsBinding;

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text set by choosing an item or by rebinding raises no new pattern.
            if (mIsBinding || PatternChanged == null)
            {
                return;
            }
            string text = Text;
            AutoCompleteArgs args = new AutoCompleteArgs(text);
            PatternChanged(this, args);
            if (args.CancelBinding)
            {
                return;
            }

            mIsBinding = true;
            // The caret position is saved before the items are replaced and is restored
            // afterwards. When the template has no editable text box, the end of the text is used
            // instead.
            TextBox editor = GetTemplateChild("PART_EditableTextBox") as TextBox;
            int caret = editor != null ? editor.CaretIndex : text.Length;
            ItemsSource = args.DataSource;
            // Writes the typed text back after the list is replaced, so what the user typed stays
            // in place.
            Text = text;
            if (editor != null)
            {
                editor.SelectionLength = 0;
                editor.CaretIndex = caret;
            }
            // Opens only for a non-null source with at least one item; a null or empty source
            // closes the drop-down.
            IsDropDownOpen = args.DataSource != null && Items.Count > 0;
            mIsBinding = false;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // The earlier flag value is restored rather than cleared. A selection change that
            // happens during OnTextChanged's rebinding therefore keeps the flag set until that
            // method ends.
            bool isBinding = mIsBinding;
            mIsBinding = true;
            base.OnSelectionChanged(e);
            mIsBinding = isBinding;
        }

        public CIRToolBarComboBox()
        {
            IsEditable = true;
            // With text search off, typing does not jump to a matching item, and the list stays
            // open while the user edits.
            IsTextSearchEnabled = false;
            StaysOpenOnEdit = true;
            VerticalAlignment = VerticalAlignment.Center;
            // TextChanged is a routed event raised by the template's text box, so it is caught
            // here on the combo box itself.
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(OnTextChanged));
        }
    }

    /// <summary>
    /// 工具栏文本框
    /// </summary>
    public class CIRToolBarTextBox : TextBox
    {
        public CIRToolBarTextBox()
        {
            Height = 20;
            VerticalAlignment = VerticalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
        }
    }
}
