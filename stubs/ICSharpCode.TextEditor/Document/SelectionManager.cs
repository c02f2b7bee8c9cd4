// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. Reads and changes the selection of a view.
using System;
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
    public interface ISelection
    {
        TextLocation StartPosition { get; }
    }

    internal sealed class DefaultSelection : ISelection
    {
        public DefaultSelection(TextLocation start)
        {
            StartPosition = start;
        }

        public TextLocation StartPosition { get; private set; }
    }

    /// <summary>
    /// The selection of one text area. One made from a bare document works on the view of that
    /// document the user worked in last, so what it selects is what the user sees.
    /// </summary>
    public class SelectionManager
    {
        private readonly TextDocument mDocument;
        private readonly TextArea mArea;

        public SelectionManager(IDocument document)
        {
            mDocument = document as TextDocument;
        }

        internal SelectionManager(TextArea area)
        {
            mArea = area;
            mDocument = area.TextDocument;
        }

        private TextArea Area
        {
            get { return mArea ?? (mDocument == null ? null : mDocument.ActiveView); }
        }

        public bool HasSomethingSelected
        {
            get { return Area != null && Area.SelectionLength > 0; }
        }

        public string SelectedText
        {
            get
            {
                TextArea area = Area;
                if (area == null || area.SelectionLength == 0)
                {
                    return string.Empty;
                }
                int start = mDocument.ToDocument(area.SelectionStart);
                return mDocument.TextContent.Substring(start, mDocument.ToDocument(area.SelectionStart + area.SelectionLength) - start);
            }
        }

        public IList<ISelection> SelectionCollection
        {
            get
            {
                List<ISelection> list = new List<ISelection>();
                TextArea area = Area;
                if (area != null && area.SelectionLength > 0)
                {
                    list.Add(new DefaultSelection(mDocument.OffsetToPosition(mDocument.ToDocument(area.SelectionStart))));
                }
                return list;
            }
        }

        /// <summary>
        /// Selects from start to end; the caret goes to end.
        /// </summary>
        public void SetSelection(TextLocation start, TextLocation end)
        {
            TextArea area = Area;
            if (area == null)
            {
                return;
            }
            int from = mDocument.PositionToOffset(start);
            int to = mDocument.PositionToOffset(end);
            int viewFrom = mDocument.ToView(from);
            int viewTo = mDocument.ToView(to);
            area.Select(Math.Min(viewFrom, viewTo), Math.Abs(viewTo - viewFrom));
            area.Caret.SetOffset(to);
        }

        /// <summary>
        /// Replaces the selection (or inserts at the caret) as an edit the user can undo.
        /// </summary>
        public void ReplaceSelectedText(string newText)
        {
            TextArea area = Area;
            if (area == null || area.ReadOnly)
            {
                return;
            }
            area.ReplaceSelection(newText);
        }
    }
}
