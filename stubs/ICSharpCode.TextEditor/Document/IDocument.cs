// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. The text model behind the editor's views.
using System;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Undo;
using ICSharpCode.TextEditor.Util;

namespace ICSharpCode.TextEditor.Document
{
    public interface IDocument
    {
        /// <summary>The whole text.</summary>
        string TextContent { get; }

        /// <summary>The lines, numbered from 0.</summary>
        IList<LineSegment> LineSegmentCollection { get; }

        /// <summary>Line and column (both from 0) of a character offset.</summary>
        TextLocation OffsetToPosition(int offset);

        UndoStack UndoStack { get; }

        FoldingManager FoldingManager { get; }

        IHighlightingStrategy HighlightingStrategy { get; set; }
    }

    /// <summary>
    /// One line of the document: where it starts, how long it is (without its break) and its
    /// words.
    /// </summary>
    public sealed class LineSegment
    {
        private readonly string mText;
        private List<TextWord> mWords;

        internal LineSegment(string text, int lineNumber, int offset, int length)
        {
            mText = text;
            LineNumber = lineNumber;
            Offset = offset;
            Length = length;
        }

        public int LineNumber { get; private set; }

        public int Offset { get; private set; }

        internal int Length { get; private set; }

        public List<TextWord> Words
        {
            get
            {
                if (mWords == null)
                {
                    mWords = TextUtil.SplitWords(mText, Offset, Length);
                }
                return mWords;
            }
        }
    }

    public sealed class TextWord
    {
        internal TextWord(string word)
        {
            Word = word;
        }

        public string Word { get; private set; }
    }

    /// <summary>
    /// The document of one editor. Every view (text area) of the editor shows it; an edit typed
    /// in one view is recorded for undo and copied into the others. The text keeps the line breaks
    /// it was loaded with, and edits take the first of them; the views show every break as "\r\n",
    /// so their offsets are turned into the text's own.
    /// </summary>
    internal sealed class TextDocument : IDocument
    {
        private string mText = string.Empty;
        private string mNewLine = "\r\n";
        private List<LineSegment> mLines;
        private readonly UndoStack mUndoStack = new UndoStack();
        private readonly FoldingManager mFoldingManager = new FoldingManager();
        private readonly List<TextArea> mViews = new List<TextArea>();
        private bool mUpdating;

        /// <summary>Raised after every change of the text.</summary>
        public event EventHandler Changed;

        public string TextContent
        {
            get { return mText; }
        }

        public IList<LineSegment> LineSegmentCollection
        {
            get
            {
                if (mLines == null)
                {
                    mLines = TextUtil.SplitLines(mText);
                }
                return mLines;
            }
        }

        public UndoStack UndoStack
        {
            get { return mUndoStack; }
        }

        public FoldingManager FoldingManager
        {
            get { return mFoldingManager; }
        }

        public IHighlightingStrategy HighlightingStrategy { get; set; }

        /// <summary>The view the user worked in last; selections made through the document go there.</summary>
        public TextArea ActiveView { get; set; }

        /// <summary>True while the document itself writes into its views.</summary>
        public bool Updating
        {
            get { return mUpdating; }
        }

        public TextLocation OffsetToPosition(int offset)
        {
            IList<LineSegment> lines = LineSegmentCollection;
            offset = Math.Max(0, Math.Min(offset, mText.Length));
            int low = 0;
            int high = lines.Count - 1;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                if (lines[mid].Offset <= offset)
                {
                    low = mid;
                }
                else
                {
                    high = mid - 1;
                }
            }
            LineSegment line = lines[low];
            return new TextLocation(Math.Min(offset - line.Offset, line.Length), low);
        }

        public int PositionToOffset(TextLocation position)
        {
            IList<LineSegment> lines = LineSegmentCollection;
            int lineNumber = Math.Max(0, Math.Min(position.Line, lines.Count - 1));
            LineSegment line = lines[lineNumber];
            return line.Offset + Math.Max(0, Math.Min(position.X, line.Length));
        }

        /// <summary>The offset in a view of an offset in the text.</summary>
        public int ToView(int offset)
        {
            int view = 0;
            for (int i = 0; i < offset && i < mText.Length; i++)
            {
                view += ViewLength(i);
            }
            return view;
        }

        /// <summary>The offset in the text of an offset in a view; inside a widened break, its start.</summary>
        public int ToDocument(int viewOffset)
        {
            int view = 0;
            int i = 0;
            while (i < mText.Length && view + ViewLength(i) <= viewOffset)
            {
                view += ViewLength(i);
                i++;
            }
            return i;
        }

        /// <summary>Characters a view shows for the text's character at i: two for a lone "\r" or "\n".</summary>
        private int ViewLength(int i)
        {
            char c = mText[i];
            bool lone = (c == '\r' && (i + 1 == mText.Length || mText[i + 1] != '\n'))
                || (c == '\n' && (i == 0 || mText[i - 1] != '\r'));
            return lone ? 2 : 1;
        }

        public void AddView(TextArea view)
        {
            mViews.Add(view);
            WriteView(view, TextUtil.NormalizeNewLines(mText));
            if (ActiveView == null)
            {
                ActiveView = view;
            }
        }

        /// <summary>
        /// Replaces the whole text, as a load does: the edit history starts afresh.
        /// </summary>
        public void SetText(string text)
        {
            mText = text ?? string.Empty;
            int first = mText.IndexOfAny(new char[] { '\r', '\n' });
            mNewLine = first < 0 || string.CompareOrdinal(mText, first, "\r\n", 0, 2) == 0 ? "\r\n" : mText[first].ToString();
            mLines = null;
            mUndoStack.Clear();
            foreach (TextArea view in mViews)
            {
                WriteView(view, TextUtil.NormalizeNewLines(mText));
                view.Caret.Update();
            }
            OnChanged();
        }

        /// <summary>
        /// Takes over the text the user has edited in a view: records the changed part for undo
        /// (its breaks made the text's own) and copies it into the other views.
        /// </summary>
        public void ViewChanged(TextArea source, string newText)
        {
            string oldText = TextUtil.NormalizeNewLines(mText);
            if (mUpdating || newText == oldText)
            {
                return;
            }
            int prefix = 0;
            int max = Math.Min(oldText.Length, newText.Length);
            while (prefix < max && oldText[prefix] == newText[prefix])
            {
                prefix++;
            }
            int suffix = 0;
            while (suffix < max - prefix && oldText[oldText.Length - 1 - suffix] == newText[newText.Length - 1 - suffix])
            {
                suffix++;
            }
            string inserted = newText.Substring(prefix, newText.Length - prefix - suffix);
            int start = ToDocument(prefix);
            int end = ToDocument(oldText.Length - suffix);
            TextEdit edit = new TextEdit(start, mText.Substring(start, end - start), inserted.Replace("\r\n", mNewLine));

            mUndoStack.Push(edit);
            mText = mText.Substring(0, start) + edit.Inserted + mText.Substring(end);
            mLines = null;
            foreach (TextArea view in mViews)
            {
                if (view != source)
                {
                    ReplaceInView(view, prefix, oldText.Length - prefix - suffix, inserted);
                }
            }
            OnChanged();
        }

        public void Undo()
        {
            TextEdit edit = mUndoStack.PopUndo();
            if (edit != null)
            {
                Apply(edit.Offset, edit.Inserted.Length, edit.Removed);
            }
        }

        public void Redo()
        {
            TextEdit edit = mUndoStack.PopRedo();
            if (edit != null)
            {
                Apply(edit.Offset, edit.Removed.Length, edit.Inserted);
            }
        }

        /// <summary>
        /// Writes an undo or redo step into the text and every view, without recording it again,
        /// and puts the active view's caret after the restored text.
        /// </summary>
        private void Apply(int offset, int removeLength, string insert)
        {
            int viewOffset = ToView(offset);
            int viewRemoveLength = ToView(offset + removeLength) - viewOffset;
            string viewInsert = TextUtil.NormalizeNewLines(insert);
            mText = mText.Substring(0, offset) + insert + mText.Substring(offset + removeLength);
            mLines = null;
            foreach (TextArea view in mViews)
            {
                ReplaceInView(view, viewOffset, viewRemoveLength, viewInsert);
            }
            if (ActiveView != null)
            {
                mUpdating = true;
                try
                {
                    ActiveView.Select(viewOffset + viewInsert.Length, 0);
                    ActiveView.ScrollToCaret();
                }
                finally
                {
                    mUpdating = false;
                }
                ActiveView.Caret.Update();
            }
            OnChanged();
        }

        private void WriteView(TextArea view, string text)
        {
            mUpdating = true;
            try
            {
                view.Text = text;
            }
            finally
            {
                mUpdating = false;
            }
        }

        /// <summary>
        /// Replaces a part of a view's text, keeping that view's selection where it was.
        /// </summary>
        private void ReplaceInView(TextArea view, int offset, int removeLength, string insert)
        {
            int start = view.SelectionStart;
            int length = view.SelectionLength;
            int delta = insert.Length - removeLength;
            mUpdating = true;
            try
            {
                bool readOnly = view.ReadOnly;
                view.ReadOnly = false;
                view.Select(offset, removeLength);
                view.SelectedText = insert;
                view.ReadOnly = readOnly;
                if (start >= offset + removeLength)
                {
                    start += delta;
                }
                else if (start > offset)
                {
                    start = offset;
                    length = 0;
                }
                view.Select(Math.Max(0, Math.Min(start, view.TextLength)), length);
            }
            finally
            {
                mUpdating = false;
            }
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
