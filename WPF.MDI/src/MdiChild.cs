/*
 * Builds one shared control template in code and, in OnApplyTemplate, wires its title bar, sizing
 * grip and three buttons to this child. Moving and sizing capture the mouse on the pressed part
 * and record the pointer and the child's bounds in container coordinates. Each later move applies
 * the pointer's offset until the button is released. Changing WindowState saves the Normal bounds
 * in NormalBounds and asks the container to place its children again; the container reads and then
 * clears those bounds. Focus and mouse presses bring the child to the front of its container.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPF.MDI
{
    /// <summary>
    /// A window inside an MdiContainer: a title bar with minimize, maximize and close buttons
    /// above its Content. The title bar moves it, the bottom-right corner sizes it, and a
    /// maximized child hides its title bar (the main window's button strip stands in for it).
    /// Close() only takes the child out of its container; whoever closes it raises Closed, as the
    /// close button does.
    /// </summary>
    public class MdiChild : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(MdiChild), new PropertyMetadata(string.Empty));

        public static readonly RoutedEvent ClosedEvent =
            EventManager.RegisterRoutedEvent("Closed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MdiChild));

        /// <summary>
        /// Created by the first constructor and then used by every instance; it is sealed, so it
        /// cannot change after that.
        /// </summary>
        private static ControlTemplate mTemplate;

        private WindowState mWindowState = WindowState.Normal;
        private MdiContainer mContainer;
        private FrameworkElement mHeader;
        private Point mDragStart;
        /// <summary>
        /// Left, top and actual size of the child when a move or size drag started; the move
        /// handlers add the pointer's offset to these.
        /// </summary>
        private Rect mDragBounds;

        /// <summary>
        /// Position and size of the Normal state, kept while the child is maximized or minimized.
        /// </summary>
        internal Rect NormalBounds = Rect.Empty;

        /// <summary>
        /// Raised after the header visibility and the container layout have been updated.
        /// </summary>
        public event EventHandler WindowStateChange;

        public event RoutedEventHandler Closed
        {
            add { AddHandler(ClosedEvent, value); }
            remove { RemoveHandler(ClosedEvent, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public MdiContainer Container
        {
            get { return mContainer; }
            internal set { mContainer = value; }
        }

        public WindowState WindowState
        {
            get { return mWindowState; }
            set
            {
                // Setting the current state again saves nothing, places nothing and raises no
                // event.
                if (value == mWindowState)
                {
                    return;
                }
                // Bounds are saved only when leaving Normal, so going from Maximized to Minimized
                // keeps the bounds saved when the child was maximized.
                if (mWindowState == WindowState.Normal)
                {
                    NormalBounds = new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), Width, Height);
                }
                mWindowState = value;
                // Before the template is applied there is no header; OnApplyTemplate sets its
                // visibility from the state then.
                if (mHeader != null)
                {
                    mHeader.Visibility = value == WindowState.Maximized ? Visibility.Collapsed : Visibility.Visible;
                }
                if (mContainer != null)
                {
                    // For a child now in Normal state, the container applies NormalBounds and
                    // resets them to Rect.Empty.
                    mContainer.PlaceChildren();
                }
                if (WindowStateChange != null)
                {
                    WindowStateChange(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Setting true brings the child to the front (restoring it if minimized) and focuses it.
        /// </summary>
        public bool Focused
        {
            // True only while this child has the highest z-index in its container; false when it
            // has no container.
            get { return mContainer != null && mContainer.GetTopChild() == this; }
            set
            {
                if (!value)
                {
                    return;
                }
                if (mWindowState == WindowState.Minimized)
                {
                    // A minimized child is restored to its saved Normal bounds before it is
                    // brought to the front.
                    WindowState = WindowState.Normal;
                }
                if (mContainer != null)
                {
                    mContainer.BringToFront(this);
                }
                Focus();
            }
        }

        public void Close()
        {
            if (mContainer != null)
            {
                // The container's collection handler then takes the child off the canvas and sets
                // its Container to null.
                mContainer.Children.Remove(this);
            }
        }

        public MdiChild()
        {
            if (mTemplate == null)
            {
                mTemplate = CreateTemplate();
            }
            Template = mTemplate;
            Focusable = true;
            // These limits also bound the grip resize and the cascade size the container gives.
            MinWidth = 120;
            MinHeight = 26;
        }

        /// <summary>
        /// Border, then a title bar (PART_Header with the title and three buttons) above the
        /// content, and a sizing grip in the bottom-right corner.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            Brush frame = new SolidColorBrush(Color.FromRgb(0x3C, 0x3C, 0x3C));
            // Frozen so the one brush can be shared by every child built from the template.
            frame.Freeze();

            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BorderBrushProperty, frame);
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.SetValue(Border.BackgroundProperty, Brushes.White);
            border.SetValue(UIElement.ClipToBoundsProperty, true);

            FrameworkElementFactory dock = new FrameworkElementFactory(typeof(DockPanel));
            border.AppendChild(dock);

            // The PART_ names must match the lookups in OnApplyTemplate.
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(DockPanel), "PART_Header");
            header.SetValue(DockPanel.DockProperty, Dock.Top);
            header.SetValue(FrameworkElement.HeightProperty, 24.0);
            header.SetValue(Panel.BackgroundProperty, frame);
            dock.AppendChild(header);

            FrameworkElementFactory buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            // Docked right and added before the title, so the title, as the last child, fills what
            // is left of the bar.
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            buttons.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            buttons.AppendChild(new FrameworkElementFactory(typeof(MaximizedButtoncs), "PART_Minimize"));
            buttons.AppendChild(new FrameworkElementFactory(typeof(MaximizedButtoncs), "PART_Maximize"));
            buttons.AppendChild(new FrameworkElementFactory(typeof(MaximizedButtoncs), "PART_Close"));
            header.AppendChild(buttons);

            FrameworkElementFactory title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetValue(TextBlock.TextProperty, new TemplateBindingExtension(TitleProperty));
            title.SetValue(TextBlock.ForegroundProperty, Brushes.White);
            title.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
            title.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            title.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 6, 0));
            header.AppendChild(title);

            // Content and grip share one grid cell; the grip, added last, lies over the content's
            // bottom-right corner.
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            dock.AppendChild(grid);
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            FrameworkElementFactory grip = new FrameworkElementFactory(typeof(Border), "PART_Grip");
            grip.SetValue(FrameworkElement.WidthProperty, 10.0);
            grip.SetValue(FrameworkElement.HeightProperty, 10.0);
            grip.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            grip.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Bottom);
            // A transparent rather than null background makes the empty grip hit-testable, so it
            // receives mouse presses.
            grip.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            grip.SetValue(FrameworkElement.CursorProperty, Cursors.SizeNWSE);
            grid.AppendChild(grip);

            ControlTemplate template = new ControlTemplate(typeof(MdiChild));
            template.VisualTree = border;
            template.Seal();
            return template;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mHeader = GetTemplateChild("PART_Header") as FrameworkElement;
            // The header shows or hides by the current state, because a state set before the
            // template existed could not reach it.
            mHeader.Visibility = mWindowState == WindowState.Maximized ? Visibility.Collapsed : Visibility.Visible;
            mHeader.MouseLeftButtonDown += Header_MouseLeftButtonDown;
            mHeader.MouseMove += Header_MouseMove;
            // A release over the header or grip ends a drag by releasing the capture.
            mHeader.MouseLeftButtonUp += Drag_MouseLeftButtonUp;

            FrameworkElement grip = GetTemplateChild("PART_Grip") as FrameworkElement;
            grip.MouseLeftButtonDown += Grip_MouseLeftButtonDown;
            grip.MouseMove += Grip_MouseMove;
            grip.MouseLeftButtonUp += Drag_MouseLeftButtonUp;

            MaximizedButtoncs minimize = GetTemplateChild("PART_Minimize") as MaximizedButtoncs;
            minimize.ButtonStyle = ButonStyles.MaximizedMinimize;
            minimize.Click += delegate
            {
                // The minimize button toggles: Minimized goes back to Normal, and any other state
                // goes to Minimized.
                WindowState = mWindowState == WindowState.Minimized ? WindowState.Normal : WindowState.Minimized;
            };
            MaximizedButtoncs maximize = GetTemplateChild("PART_Maximize") as MaximizedButtoncs;
            maximize.ButtonStyle = ButonStyles.Maximize;
            maximize.Click += delegate
            {
                // Normal goes to Maximized; Maximized or Minimized goes back to Normal.
                WindowState = mWindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            };
            MaximizedButtoncs close = GetTemplateChild("PART_Close") as MaximizedButtoncs;
            close.ButtonStyle = ButonStyles.MaximizedClose;
            close.Click += delegate
            {
                // Removal comes before Closed is raised, so handlers find the child already out of
                // its container's Children.
                Close();
                RaiseEvent(new RoutedEventArgs(ClosedEvent));
            };
        }

        /// <summary>
        /// Focus entering the child or any element inside it brings the child to the front before
        /// GotFocus handlers ask for the top child.
        /// </summary>
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (mContainer != null)
            {
                mContainer.BringToFront(this);
            }
            base.OnPreviewGotKeyboardFocus(e);
        }

        /// <summary>
        /// Any mouse button brings the child to the front, so a right-click menu acts on this child.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (mContainer != null)
            {
                mContainer.BringToFront(this);
            }
            // Focuses the child only when focus is not already inside it, so a click leaves focus
            // on an inner element that holds it.
            if (!IsKeyboardFocusWithin)
            {
                Focus();
            }
            base.OnPreviewMouseDown(e);
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                // A double click toggles like the maximize button and returns, so it never starts
                // a drag.
                WindowState = mWindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
                return;
            }
            // Only a Normal child can be moved; the container sets the positions of maximized and
            // minimized children.
            if (mWindowState == WindowState.Normal)
            {
                StartDrag(sender as FrameworkElement, e);
            }
        }

        private void Header_MouseMove(object sender, MouseEventArgs e)
        {
            if ((sender as FrameworkElement).IsMouseCaptured && mContainer != null)
            {
                // The offset is measured in container coordinates because the header itself moves
                // with the child.
                Vector move = e.GetPosition(mContainer) - mDragStart;
                // Left and top are kept at 0 or more, with no limit on the right or bottom.
                // Example: start left 50 and pointer moved -80 gives left 0.
                Canvas.SetLeft(this, Math.Max(0, mDragBounds.X + move.X));
                Canvas.SetTop(this, Math.Max(0, mDragBounds.Y + move.Y));
            }
        }

        private void Grip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (mWindowState == WindowState.Normal)
            {
                StartDrag(sender as FrameworkElement, e);
            }
        }

        private void Grip_MouseMove(object sender, MouseEventArgs e)
        {
            if ((sender as FrameworkElement).IsMouseCaptured && mContainer != null)
            {
                Vector move = e.GetPosition(mContainer) - mDragStart;
                // Example: start width 200 and pointer moved -120 gives 80, so Width becomes
                // MinWidth, 120.
                Width = Math.Max(MinWidth, mDragBounds.Width + move.X);
                Height = Math.Max(MinHeight, mDragBounds.Height + move.Y);
            }
        }

        private void StartDrag(FrameworkElement part, MouseButtonEventArgs e)
        {
            // Without a container no capture starts, so the move handlers do nothing.
            if (mContainer == null)
            {
                return;
            }
            mDragStart = e.GetPosition(mContainer);
            // ActualWidth and ActualHeight are the rendered size, used as the base for resizing.
            mDragBounds = new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), ActualWidth, ActualHeight);
            // Capture keeps move events coming to the part when the pointer leaves it; the move
            // handlers act only while it holds capture.
            part.CaptureMouse();
            // Handled so the press does not go on bubbling to ancestors.
            e.Handled = true;
        }

        private void Drag_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as FrameworkElement).ReleaseMouseCapture();
        }
    }
}
