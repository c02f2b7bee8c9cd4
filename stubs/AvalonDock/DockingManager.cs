// Stand-in for AvalonDock written from this repo's callers (Designer): it is not the original
// library. The host of the panes; it keeps track of the active content and the active document.
using System;
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>
    /// Holds the layout (a ResizingPanel of panes) as its content. ActiveContent is the content the
    /// user worked in last; ActiveDocument is the last active document, and it is set at once when
    /// a document is activated, shown or selected in its pane.
    /// </summary>
    public class DockingManager : ContentControl
    {
        private ManagedContent mActiveContent;
        private ManagedContent mActiveDocument;

        public event EventHandler ActiveContentChanged;

        public ManagedContent ActiveContent
        {
            get { return mActiveContent; }
            set
            {
                if (value != null)
                {
                    value.SelectInPane();
                }
                SetActive(value);
            }
        }

        public ManagedContent ActiveDocument
        {
            get { return mActiveDocument; }
        }

        internal void SetActive(ManagedContent content)
        {
            if (content is DocumentContent)
            {
                mActiveDocument = content;
            }
            if (mActiveContent != content)
            {
                mActiveContent = content;
                if (ActiveContentChanged != null)
                {
                    ActiveContentChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A document pane's selection changed: its selected document becomes active. When the
        /// pane has none left, the active document is cleared.
        /// </summary>
        internal void DocumentSelected(DocumentPane pane)
        {
            ManagedContent selected = pane.SelectedItem as ManagedContent;
            if (selected != null)
            {
                SetActive(selected);
            }
            else if (mActiveDocument != null && !pane.Items.Contains(mActiveDocument))
            {
                ManagedContent closed = mActiveDocument;
                mActiveDocument = null;
                if (mActiveContent == closed)
                {
                    SetActive(null);
                }
            }
        }

        /// <summary>
        /// A content was closed or hidden: if it was active, the active document takes its place.
        /// </summary>
        internal void ContentRemoved(ManagedContent content)
        {
            if (mActiveDocument == content)
            {
                mActiveDocument = null;
            }
            if (mActiveContent == content)
            {
                SetActive(mActiveDocument);
            }
        }

        /// <summary>
        /// The first document pane of the layout; documents shown without a pane go there.
        /// </summary>
        internal DocumentPane MainDocumentPane
        {
            get { return FindDocumentPane(this.Content as DependencyObject); }
        }

        private static DocumentPane FindDocumentPane(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            DocumentPane pane = element as DocumentPane;
            if (pane != null)
            {
                return pane;
            }
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                pane = FindDocumentPane(child as DependencyObject);
                if (pane != null)
                {
                    return pane;
                }
            }
            return null;
        }

        /// <summary>
        /// The manager an element of the layout belongs to.
        /// </summary>
        internal static DockingManager FindManager(DependencyObject element)
        {
            while (element != null)
            {
                DockingManager manager = element as DockingManager;
                if (manager != null)
                {
                    return manager;
                }
                element = LogicalTreeHelper.GetParent(element);
            }
            return null;
        }
    }
}
