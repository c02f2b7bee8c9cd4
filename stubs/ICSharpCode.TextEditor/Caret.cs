// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. Caret and text positions.
using System;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    /// <summary>
    /// A place in the text: X is the column and Line the line, both from 0.
    /// </summary>
    public struct TextLocation
    {
        private readonly int mX;
        private readonly int mLine;

        internal TextLocation(int column, int line)
        {
            mX = column;
            mLine = line;
        }

        public int X
        {
            get { return mX; }
        }

        public int Line
        {
            get { return mLine; }
        }
    }

    public enum CaretMode
    {
        InsertMode,
        OverwriteMode
    }

    /// <summary>
    /// The caret of one text area. The text box keeps only a selection, so the caret remembers
    /// which end of the selection it sits on (the end, unless it was put on the start).
    /// </summary>
    public class Caret
    {
        private readonly TextArea mArea;
        private int mOffset;
        private int mLastOffset = -1;
        private CaretMode mCaretMode = CaretMode.InsertMode;

        internal Caret(TextArea area)
        {
            mArea = area;
        }

        public event EventHandler PositionChanged;

        public event EventHandler CaretModeChanged;

        public int Offset
        {
            get
            {
                int start = mArea.TextDocument.ToDocument(mArea.SelectionStart);
                int length = mArea.TextDocument.ToDocument(mArea.SelectionStart + mArea.SelectionLength) - start;
                if (length == 0)
                {
                    return start;
                }
                if (mOffset == start || mOffset == start + length)
                {
                    return mOffset;
                }
                return start + length;
            }
        }

        public TextLocation Position
        {
            get { return mArea.TextDocument.OffsetToPosition(Offset); }
            set { SetOffset(mArea.TextDocument.PositionToOffset(value)); }
        }

        public int Line
        {
            get { return Position.Line; }
        }

        public int Column
        {
            get { return Position.X; }
        }

        public CaretMode CaretMode
        {
            get { return mCaretMode; }
            set
            {
                if (mCaretMode != value)
                {
                    mCaretMode = value;
                    if (CaretModeChanged != null)
                    {
                        CaretModeChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the caret. A selection is kept when the caret lands on or inside it (a found
        /// match stays selected with the caret at its end); otherwise it is dropped.
        /// </summary>
        internal void SetOffset(int offset)
        {
            offset = Math.Max(0, Math.Min(offset, mArea.TextDocument.TextContent.Length));
            int start = mArea.TextDocument.ToDocument(mArea.SelectionStart);
            int length = mArea.TextDocument.ToDocument(mArea.SelectionStart + mArea.SelectionLength) - start;
            if (length == 0 || offset < start || offset > start + length)
            {
                mArea.Select(mArea.TextDocument.ToView(offset), 0);
            }
            mOffset = offset;
            Update();
        }

        /// <summary>
        /// Raises PositionChanged when the caret has moved since the last look.
        /// </summary>
        internal void Update()
        {
            int offset = Offset;
            if (offset != mLastOffset)
            {
                mLastOffset = offset;
                mOffset = offset;
                if (PositionChanged != null)
                {
                    PositionChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
