// Stand-in for AvalonDock written from this repo's callers (Designer): it is not the original
// library. The panes: tab controls whose tabs are the contents.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AvalonDock
{
    /// <summary>
    /// What both panes share: a click or keyboard focus inside the pane makes its selected content
    /// the manager's active content.
    /// </summary>
    public abstract class PaneBase : TabControl
    {
        protected PaneBase()
        {
            AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(Pane_MouseDown), true);
        }

        internal DockingManager Manager
        {
            get { return DockingManager.FindManager(this); }
        }

        private void ActivateSelected()
        {
            ManagedContent content = this.SelectedItem as ManagedContent;
            DockingManager manager = Manager;
            if (content != null && manager != null)
            {
                manager.SetActive(content);
            }
        }

        private void Pane_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ActivateSelected();
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if ((bool)e.NewValue)
            {
                ActivateSelected();
            }
        }
    }

    /// <summary>
    /// The pane of the documents; its selected document is the active document.
    /// </summary>
    public class DocumentPane : PaneBase
    {
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            DockingManager manager = Manager;
            if (manager != null)
            {
                manager.DocumentSelected(this);
            }
        }
    }

    /// <summary>
    /// A pane of tool contents, with its tabs at the bottom. It collapses while none of its
    /// contents is shown, so its neighbours get the room.
    /// </summary>
    public class DockablePane : PaneBase
    {
        public DockablePane()
        {
            this.TabStripPlacement = Dock.Bottom;
            this.Visibility = Visibility.Collapsed;
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            UpdateState();
        }

        /// <summary>
        /// Selects the first content still shown, or none.
        /// </summary>
        internal void SelectFirstShown()
        {
            foreach (object item in this.Items)
            {
                UIElement element = item as UIElement;
                if (element != null && element.Visibility != Visibility.Collapsed)
                {
                    this.SelectedItem = item;
                    return;
                }
            }
            this.SelectedIndex = -1;
        }

        internal void UpdateState()
        {
            bool anyShown = false;
            foreach (object item in this.Items)
            {
                UIElement element = item as UIElement;
                anyShown |= element == null || element.Visibility != Visibility.Collapsed;
            }
            ResizingPanel.SetShown(this, anyShown);
        }
    }
}
