using System;
using ICSharpCode.TextEditor.Document;

namespace Designer
{
    /// <summary>
    /// A run of text in a document, by offset and length.
    /// </summary>
    public class TextRange
    {
        public TextRange(int offset, int length)
        {
            Offset = offset;
            Length = length;
        }

        public int Offset { get; set; }

        public int Length { get; set; }
    }

    /// <summary>
    /// Finds LookFor in the text of one editor document, from a given offset forwards or
    /// backwards, wrapping round the end of the text once.
    /// </summary>
    public class TextEditorSearcher
    {
        public string LookFor { get; set; }

        public bool MatchCase { get; set; }

        public bool MatchWholeWordOnly { get; set; }

        public IDocument Document { get; set; }

        /// <summary>
        /// Returns the first match at or after beginAtOffset (searching backwards: the last match
        /// ending at or before it). If there is none there, the search wraps round and
        /// loopedAround is true. Returns null when the text holds no match at all.
        /// </summary>
        public TextRange FindNext(int beginAtOffset, bool searchBackward, out bool loopedAround)
        {
            loopedAround = false;
            if (Document == null || string.IsNullOrEmpty(LookFor))
                return null;

            string text = Document.TextContent;
            int start = Math.Max(0, Math.Min(beginAtOffset, text.Length));
            int found;
            if (searchBackward)
            {
                found = FindBackward(text, start);
                if (found < 0)
                {
                    loopedAround = true;
                    found = FindBackward(text, text.Length);
                }
            }
            else
            {
                found = FindForward(text, start);
                if (found < 0)
                {
                    loopedAround = true;
                    found = FindForward(text, 0);
                }
            }
            if (found < 0)
                return null;
            return new TextRange(found, LookFor.Length);
        }

        private StringComparison Comparison
        {
            get { return MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase; }
        }

        private int FindForward(string text, int start)
        {
            int index = text.IndexOf(LookFor, start, Comparison);
            while (index >= 0 && !IsWholeWordMatch(text, index))
            {
                if (index + 1 >= text.Length)
                    return -1;
                index = text.IndexOf(LookFor, index + 1, Comparison);
            }
            return index;
        }

        // The last match that ends at or before end.
        private int FindBackward(string text, int end)
        {
            if (end < LookFor.Length)
                return -1;
            int index = text.LastIndexOf(LookFor, end - 1, end, Comparison);
            while (index >= 0 && !IsWholeWordMatch(text, index))
            {
                if (index == 0)
                    return -1;
                int newEnd = index + LookFor.Length - 1;
                if (newEnd < LookFor.Length)
                    return -1;
                index = text.LastIndexOf(LookFor, newEnd - 1, newEnd, Comparison);
            }
            return index;
        }

        private bool IsWholeWordMatch(string text, int offset)
        {
            if (!MatchWholeWordOnly)
                return true;
            int end = offset + LookFor.Length;
            bool startOk = offset == 0 || !IsWordPart(text[offset - 1]);
            bool endOk = end >= text.Length || !IsWordPart(text[end]);
            return startOk && endOk;
        }

        private static bool IsWordPart(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
