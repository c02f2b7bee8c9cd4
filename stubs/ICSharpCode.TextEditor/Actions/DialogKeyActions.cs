// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. The edit commands behind the keys the Designer's menus send to a text area.
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Actions
{
    internal static class DialogKeyActions
    {
        /// <summary>
        /// Runs the edit bound to the key; false when no edit is bound to it.
        /// </summary>
        public static bool Run(TextArea area, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.Z:
                    if (!area.ReadOnly)
                    {
                        area.TextDocument.Undo();
                    }
                    return true;
                case Keys.Control | Keys.Y:
                    if (!area.ReadOnly)
                    {
                        area.TextDocument.Redo();
                    }
                    return true;
                case Keys.Control | Keys.X:
                    if (!area.ReadOnly && area.SelectionLength > 0)
                    {
                        Clipboard.SetText(area.SelectionManager.SelectedText);
                        area.ReplaceSelection(string.Empty);
                    }
                    return true;
                case Keys.Control | Keys.C:
                    if (area.SelectionLength > 0)
                    {
                        Clipboard.SetText(area.SelectionManager.SelectedText);
                    }
                    return true;
                case Keys.Control | Keys.V:
                    if (!area.ReadOnly && Clipboard.ContainsText())
                    {
                        area.ReplaceSelection(Clipboard.GetText());
                    }
                    return true;
                case Keys.Control | Keys.A:
                    area.SelectAll();
                    area.Caret.Update();
                    return true;
                case Keys.Delete:
                    if (!area.ReadOnly)
                    {
                        DeleteForward(area);
                    }
                    return true;
                case Keys.Insert:
                    area.Caret.CaretMode = area.Caret.CaretMode == CaretMode.InsertMode
                        ? CaretMode.OverwriteMode : CaretMode.InsertMode;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes the selection, or else the character after the caret (a line break as a whole).
        /// </summary>
        private static void DeleteForward(TextArea area)
        {
            if (area.SelectionLength == 0)
            {
                string text = area.Text;
                int offset = area.SelectionStart;
                if (offset >= text.Length)
                {
                    return;
                }
                int length = (text[offset] == '\r' && offset + 1 < text.Length && text[offset + 1] == '\n') ? 2 : 1;
                area.Select(offset, length);
            }
            area.ReplaceSelection(string.Empty);
        }
    }
}
