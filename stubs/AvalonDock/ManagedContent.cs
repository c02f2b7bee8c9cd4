// Stand-in for AvalonDock written from this repo's callers (Designer): it is not the original
// library. The contents shown in the panes: documents and tool contents.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace AvalonDock
{
    public enum DockableContentState
    {
        Docked,
        FloatingWindow,
        Hidden
    }

    /// <summary>
    /// A content is the tab itself: its header shows Icon and Title, its Content is what the pane
    /// shows while it is selected.
    /// </summary>
    public class ManagedContent : TabItem
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(ManagedContent), new PropertyMetadata(null, OnTitleChanged));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(ImageSource), typeof(ManagedContent), new PropertyMetadata(null));

        private static readonly DataTemplate ToolHeader = CreateHeaderTemplate(false);
        private static readonly DataTemplate DocumentHeader = CreateHeaderTemplate(true);

        internal DockingManager mManager;

        public ManagedContent()
        {
            this.HeaderTemplate = this is DocumentContent ? DocumentHeader : ToolHeader;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ManagedContent)d).Header = e.NewValue;
        }

        /// <summary>
        /// The header is drawn from a template, so a click on it comes from the content itself.
        /// A document's header also has a button that closes it.
        /// </summary>
        private static DataTemplate CreateHeaderTemplate(bool closeButton)
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(FrameworkElement.MaxWidthProperty, 16.0);
            image.SetValue(FrameworkElement.MaxHeightProperty, 16.0);
            image.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 4, 0));
            image.SetBinding(Image.SourceProperty, new Binding("Icon")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ManagedContent), 1)
            });
            panel.AppendChild(image);

            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(text);

            if (closeButton)
            {
                FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
                button.SetValue(ContentControl.ContentProperty, "\u00D7");
                button.SetValue(UIElement.FocusableProperty, false);
                button.SetValue(Control.PaddingProperty, new Thickness(3, 0, 3, 0));
                button.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 0, 0));
                button.SetValue(Control.BackgroundProperty, Brushes.Transparent);
                button.SetValue(Control.BorderThicknessProperty, new Thickness(0));
                button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(CloseButton_Click));
                panel.AppendChild(button);
            }

            DataTemplate template = new DataTemplate();
            template.VisualTree = panel;
            template.Seal();
            return template;
        }

        private static void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            DependencyObject element = sender as DependencyObject;
            while (element != null && !(element is DocumentContent))
            {
                element = VisualTreeHelper.GetParent(element);
            }
            if (element != null)
            {
                ((DocumentContent)element).Close();
            }
            e.Handled = true;
        }

        /// <summary>The pane that holds this content, if any.</summary>
        internal Selector Pane
        {
            get { return this.Parent as Selector; }
        }

        internal DockingManager Manager
        {
            get
            {
                DockingManager manager = DockingManager.FindManager(this.Parent);
                if (manager != null)
                {
                    mManager = manager;
                }
                return mManager;
            }
        }

        internal void SelectInPane()
        {
            Selector pane = Pane;
            if (pane != null && pane.SelectedItem != this)
            {
                pane.SelectedItem = this;
            }
        }
    }

    /// <summary>
    /// A document in the document pane.
    /// </summary>
    public class DocumentContent : ManagedContent
    {
        public event EventHandler<CancelEventArgs> Closing;

        public event EventHandler Closed;

        /// <summary>Kept as set; the stand-in has no dragging, and closing is up to Closing.</summary>
        public bool IsLocked { get; set; }

        public void Show()
        {
            Show(Manager);
        }

        /// <summary>
        /// Puts the document into the manager's document pane when it is in none, and activates it.
        /// </summary>
        public void Show(DockingManager manager)
        {
            if (manager != null)
            {
                mManager = manager;
                if (Pane == null)
                {
                    DocumentPane pane = manager.MainDocumentPane;
                    if (pane != null)
                    {
                        pane.Items.Add(this);
                    }
                }
            }
            Activate();
        }

        /// <summary>
        /// Selects the document in its pane and makes it the active content and active document.
        /// </summary>
        public void Activate()
        {
            DockingManager manager = Manager;
            SelectInPane();
            if (manager != null)
            {
                manager.ActiveContent = this;
            }
        }

        /// <summary>
        /// Asks Closing first; unless a handler cancels, removes the document from its pane, raises
        /// Closed and hands the active document on to the pane's next selection.
        /// </summary>
        public void Close()
        {
            CancelEventArgs args = new CancelEventArgs();
            if (Closing != null)
            {
                Closing(this, args);
            }
            if (args.Cancel)
            {
                return;
            }

            DockingManager manager = Manager;
            Selector pane = Pane;
            if (pane != null)
            {
                int index = pane.Items.IndexOf(this);
                bool wasSelected = pane.SelectedItem == this;
                pane.Items.Remove(this);
                if (wasSelected && pane.Items.Count > 0)
                {
                    pane.SelectedIndex = Math.Min(index, pane.Items.Count - 1);
                }
            }
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
            if (manager != null)
            {
                manager.ContentRemoved(this);
                DocumentPane documents = pane as DocumentPane;
                if (documents != null && manager.ActiveDocument == null)
                {
                    manager.DocumentSelected(documents);
                }
            }
        }
    }

    /// <summary>
    /// A tool content: docked in a pane, floating in its own window, or hidden.
    /// </summary>
    public class DockableContent : ManagedContent
    {
        private DockableContentState mState = DockableContentState.Docked;
        private Window mFloatingWindow;
        private bool mOwnerClosed;

        public DockableContentState State
        {
            get { return mState; }
        }

        /// <summary>
        /// Shows the content again where it was: its tab, selected, or its floating window. One in
        /// no pane is shown floating. Showing a shown content does no harm.
        /// </summary>
        public void Show()
        {
            DockablePane pane = Pane as DockablePane;
            if (pane == null || mState == DockableContentState.FloatingWindow)
            {
                ShowAsFloatingWindow(Manager, true);
                return;
            }
            this.Visibility = Visibility.Visible;
            mState = DockableContentState.Docked;
            pane.SelectedItem = this;
            pane.UpdateState();
        }

        /// <summary>
        /// Hides the tab (the pane selects another shown content, or collapses when none is left)
        /// or the floating window.
        /// </summary>
        public void Hide()
        {
            if (mFloatingWindow != null)
            {
                mFloatingWindow.Hide();
            }
            DockablePane pane = Pane as DockablePane;
            if (pane != null)
            {
                this.Visibility = Visibility.Collapsed;
                if (pane.SelectedItem == this)
                {
                    pane.SelectFirstShown();
                }
                pane.UpdateState();
            }
            mState = DockableContentState.Hidden;
            DockingManager manager = Manager;
            if (manager != null)
            {
                manager.ContentRemoved(this);
            }
        }

        /// <summary>
        /// Shows the content in a window of its own, owned by the manager's window and not modal.
        /// Closing that window only hides it, so showing again brings back the same window; it
        /// closes for good with its owner. It does not become the active content, so commands
        /// still act on the active document.
        /// </summary>
        public void ShowAsFloatingWindow(DockingManager manager, bool dockableWindow)
        {
            if (manager != null)
            {
                mManager = manager;
            }
            DockablePane pane = Pane as DockablePane;
            if (pane != null && this.Visibility != Visibility.Collapsed)
            {
                this.Visibility = Visibility.Collapsed;
                if (pane.SelectedItem == this)
                {
                    pane.SelectFirstShown();
                }
                pane.UpdateState();
            }

            if (mFloatingWindow == null)
            {
                Window window = new Window();
                window.WindowStyle = WindowStyle.ToolWindow;
                window.ShowInTaskbar = false;
                window.SizeToContent = SizeToContent.WidthAndHeight;
                window.MinWidth = this.MinWidth;
                window.MinHeight = this.MinHeight;
                window.SetBinding(Window.TitleProperty, new Binding("Title") { Source = this });
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                Window owner = manager != null ? Window.GetWindow(manager)
                    : (Application.Current != null ? Application.Current.MainWindow : null);
                if (owner != null && owner.IsLoaded)
                {
                    window.Owner = owner;
                    owner.Closed += new EventHandler(Owner_Closed);
                }

                // The content stays this tab's logical child; the window only presents it.
                ContentPresenter presenter = new ContentPresenter();
                presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("Content") { Source = this });
                window.Content = presenter;
                window.Closing += new CancelEventHandler(FloatingWindow_Closing);
                mFloatingWindow = window;
            }

            mState = DockableContentState.FloatingWindow;
            mFloatingWindow.Show();
            mFloatingWindow.Activate();
        }

        private void Owner_Closed(object sender, EventArgs e)
        {
            mOwnerClosed = true;
            mFloatingWindow.Close();
        }

        private void FloatingWindow_Closing(object sender, CancelEventArgs e)
        {
            if (mOwnerClosed)
            {
                return;
            }
            e.Cancel = true;
            mFloatingWindow.Hide();
            mState = DockableContentState.Hidden;
            DockingManager manager = Manager;
            if (manager != null)
            {
                manager.ContentRemoved(this);
            }
        }
    }
}
