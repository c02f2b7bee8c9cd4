// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. The document's edit history; the Designer locks it while it replaces text.
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Undo
{
    /// <summary>
    /// One change of the text: at Offset, Removed was replaced by Inserted.
    /// </summary>
    internal sealed class TextEdit
    {
        public int Offset;
        public string Removed;
        public string Inserted;

        public TextEdit(int offset, string removed, string inserted)
        {
            Offset = offset;
            Removed = removed;
            Inserted = inserted;
        }
    }

    /// <summary>
    /// Undo and redo lists of the document's edits. Typing a run of characters one after the
    /// other is one step; a blank or a line break starts a new one.
    /// </summary>
    public sealed class UndoStack
    {
        private readonly List<TextEdit> mUndo = new List<TextEdit>();
        private readonly List<TextEdit> mRedo = new List<TextEdit>();
        private bool mSealed = true;

        internal void Push(TextEdit edit)
        {
            mRedo.Clear();
            if (!mSealed && mUndo.Count > 0 && IsTyping(edit))
            {
                TextEdit last = mUndo[mUndo.Count - 1];
                if (last.Removed.Length == 0 && last.Offset + last.Inserted.Length == edit.Offset)
                {
                    last.Inserted += edit.Inserted;
                    return;
                }
            }
            mUndo.Add(edit);
            mSealed = !IsTyping(edit);
        }

        private static bool IsTyping(TextEdit edit)
        {
            return edit.Removed.Length == 0 && edit.Inserted.Length == 1 && !char.IsWhiteSpace(edit.Inserted[0]);
        }

        internal TextEdit PopUndo()
        {
            return Move(mUndo, mRedo);
        }

        internal TextEdit PopRedo()
        {
            return Move(mRedo, mUndo);
        }

        /// <summary>
        /// Takes the last edit off one list and puts it on the other; null when there is none.
        /// </summary>
        private TextEdit Move(List<TextEdit> from, List<TextEdit> to)
        {
            mSealed = true;
            if (from.Count == 0)
            {
                return null;
            }
            TextEdit edit = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            to.Add(edit);
            return edit;
        }

        internal void Clear()
        {
            mUndo.Clear();
            mRedo.Clear();
            mSealed = true;
        }
    }
}
