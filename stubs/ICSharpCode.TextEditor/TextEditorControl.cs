// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. The editor control: one document, shown in one view or, split, in two.
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    /// <summary>
    /// Holds one view (text area) of the editor's document.
    /// </summary>
    public class TextAreaControl : Panel
    {
        private readonly TextArea mTextArea;

        internal TextAreaControl(TextDocument document)
        {
            mTextArea = new TextArea(document);
            this.Dock = DockStyle.Fill;
            this.Controls.Add(mTextArea);
        }

        public TextArea TextArea
        {
            get { return mTextArea; }
        }

        public Caret Caret
        {
            get { return mTextArea.Caret; }
        }

        public SelectionManager SelectionManager
        {
            get { return mTextArea.SelectionManager; }
        }
    }

    public class TextEditorControlBase : UserControl
    {
        private readonly TextDocument mDocument = new TextDocument();
        private readonly ITextEditorProperties mProperties = new DefaultTextEditorProperties();
        private readonly SplitContainer mSplitContainer = new SplitContainer();
        private readonly TextAreaControl mPrimary;
        private TextAreaControl mSecondary;
        private TextAreaControl mActive;
        private bool mIsReadOnly;

        public TextEditorControlBase()
        {
            this.Font = new Font("Courier New", 10);

            mSplitContainer.Dock = DockStyle.Fill;
            mSplitContainer.Orientation = Orientation.Horizontal;
            mSplitContainer.Panel2Collapsed = true;
            this.Controls.Add(mSplitContainer);

            mPrimary = AddView(mSplitContainer.Panel1);
            mActive = mPrimary;
            mDocument.Changed += new EventHandler(mDocument_Changed);
        }

        private TextAreaControl AddView(Control parent)
        {
            TextAreaControl view = new TextAreaControl(mDocument);
            view.TextArea.ReadOnly = mIsReadOnly;
            view.TextArea.BackColor = SystemColors.Window;
            view.TextArea.ContextMenu = this.ContextMenu;
            view.TextArea.Enter += new EventHandler(TextArea_Enter);
            parent.Controls.Add(view);
            mDocument.AddView(view.TextArea);
            return view;
        }

        void TextArea_Enter(object sender, EventArgs e)
        {
            mActive = (mSecondary != null && sender == mSecondary.TextArea) ? mSecondary : mPrimary;
        }

        void mDocument_Changed(object sender, EventArgs e)
        {
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>The view the user worked in last.</summary>
        public TextAreaControl ActiveTextAreaControl
        {
            get { return mActive; }
        }

        public IDocument Document
        {
            get { return mDocument; }
        }

        /// <summary>
        /// The whole text. Setting it loads new text, kept as given (the views show its line breaks
        /// as "\r\n"), and the edit history starts afresh.
        /// </summary>
        public override string Text
        {
            get { return mDocument.TextContent; }
            set { mDocument.SetText(value); }
        }

        public bool IsReadOnly
        {
            set
            {
                mIsReadOnly = value;
                SetOnViews(v =>
                {
                    v.ReadOnly = value;
                    v.BackColor = SystemColors.Window;
                });
            }
        }

        /// <summary>True while the focus is in one of the editor's views.</summary>
        public new bool Focused
        {
            get { return this.ContainsFocus; }
        }

        /// <summary>Kept as set: the text box cannot mark the caret's row.</summary>
        public LineViewerStyle LineViewerStyle { get; set; }

        public ITextEditorProperties TextEditorProperties
        {
            get { return mProperties; }
        }

        public bool IsSplited
        {
            get { return mSecondary != null && !mSplitContainer.Panel2Collapsed; }
        }

        /// <summary>
        /// Shows a second view of the same text below the first, or hides it again.
        /// </summary>
        public void Split()
        {
            if (IsSplited)
            {
                mSplitContainer.Panel2Collapsed = true;
                mActive = mPrimary;
                mDocument.ActiveView = mPrimary.TextArea;
                mPrimary.TextArea.Focus();
                return;
            }
            if (mSecondary == null)
            {
                mSecondary = AddView(mSplitContainer.Panel2);
            }
            mSplitContainer.Panel2Collapsed = false;
            int half = mSplitContainer.Height / 2;
            if (half >= mSplitContainer.Panel1MinSize
                && mSplitContainer.Height - half - mSplitContainer.SplitterWidth >= mSplitContainer.Panel2MinSize)
            {
                mSplitContainer.SplitterDistance = half;
            }
        }

        protected override void OnContextMenuChanged(EventArgs e)
        {
            ContextMenu menu = this.ContextMenu;
            SetOnViews(v => v.ContextMenu = menu);
            base.OnContextMenuChanged(e);
        }

        private void SetOnViews(Action<TextArea> action)
        {
            action(mPrimary.TextArea);
            if (mSecondary != null)
            {
                action(mSecondary.TextArea);
            }
        }
    }

    public class TextEditorControl : TextEditorControlBase
    {
    }
}
