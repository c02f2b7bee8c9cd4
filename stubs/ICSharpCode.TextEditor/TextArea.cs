// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. One view of the document, built on the WinForms text box.
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Util;

namespace ICSharpCode.TextEditor
{
    /// <summary>
    /// The text box of one view. Undo, redo, select-all, paste and the insert key go through the
    /// editor's own commands (the box's own undo knows one step only); everything else is the
    /// box's own editing, which the document records.
    /// </summary>
    public class TextArea : TextBox
    {
        private readonly TextDocument mDocument;
        private readonly Caret mCaret;
        private readonly SelectionManager mSelectionManager;

        internal TextArea(TextDocument document)
        {
            mDocument = document;
            mCaret = new Caret(this);
            mSelectionManager = new SelectionManager(this);

            this.Multiline = true;
            this.WordWrap = false;
            this.AcceptsTab = true;
            this.AcceptsReturn = true;
            this.HideSelection = false;
            this.MaxLength = 0;
            this.ScrollBars = ScrollBars.Both;
            this.BorderStyle = BorderStyle.None;
            this.BackColor = SystemColors.Window;
            this.Dock = DockStyle.Fill;
        }

        internal TextDocument TextDocument
        {
            get { return mDocument; }
        }

        public IDocument Document
        {
            get { return mDocument; }
        }

        public Caret Caret
        {
            get { return mCaret; }
        }

        public SelectionManager SelectionManager
        {
            get { return mSelectionManager; }
        }

        /// <summary>
        /// Runs the edit bound to a key as if it were pressed here: Ctrl+Z/Y/X/C/V/A, Delete and
        /// Insert. Returns false for any other key.
        /// </summary>
        public bool ExecuteDialogKey(Keys keyData)
        {
            return DialogKeyActions.Run(this, keyData);
        }

        /// <summary>
        /// Replaces the selection by text (line breaks made "\r\n"); the document records it.
        /// </summary>
        internal void ReplaceSelection(string text)
        {
            this.SelectedText = TextUtil.NormalizeNewLines(text);
            mCaret.Update();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.Z:
                case Keys.Control | Keys.Y:
                case Keys.Control | Keys.A:
                case Keys.Control | Keys.V:
                case Keys.Insert:
                    return ExecuteDialogKey(keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// In overwrite mode a typed character replaces the one after the caret, but never a line
        /// break.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (mCaret.CaretMode == CaretMode.OverwriteMode && !this.ReadOnly && e.KeyChar >= ' '
                && this.SelectionLength == 0)
            {
                string text = this.Text;
                int offset = this.SelectionStart;
                if (offset < text.Length && text[offset] != '\r' && text[offset] != '\n')
                {
                    this.SelectionLength = 1;
                }
            }
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!mDocument.Updating)
            {
                mDocument.ViewChanged(this, this.Text);
                mCaret.Update();
            }
            base.OnTextChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            mDocument.ActiveView = this;
            base.OnEnter(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            mCaret.Update();
            base.OnKeyUp(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mCaret.Update();
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mCaret.Update();
            }
            base.OnMouseMove(e);
        }
    }
}
