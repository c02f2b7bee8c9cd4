// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. Text helpers shared by the document and the views.
using System.Collections.Generic;
using System.Text;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Util
{
    internal static class TextUtil
    {
        /// <summary>
        /// Turns every line break ("\n", "\r" or "\r\n") into "\r\n", the only break the WinForms
        /// text box shows as a new line.
        /// </summary>
        public static string NormalizeNewLines(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            bool clean = true;
            for (int i = 0; i < text.Length && clean; i++)
            {
                if (text[i] == '\r')
                {
                    if (i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    else
                    {
                        clean = false;
                    }
                }
                else if (text[i] == '\n')
                {
                    clean = false;
                }
            }
            if (clean)
            {
                return text;
            }

            StringBuilder sb = new StringBuilder(text.Length + 16);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r')
                {
                    if (i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    sb.Append("\r\n");
                }
                else if (c == '\n')
                {
                    sb.Append("\r\n");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits the text into lines; a line's length leaves out its break.
        /// </summary>
        public static List<LineSegment> SplitLines(string text)
        {
            List<LineSegment> lines = new List<LineSegment>();
            int start = 0;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\r' || c == '\n')
                {
                    lines.Add(new LineSegment(text, lines.Count, start, i - start));
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    start = i + 1;
                }
                i++;
            }
            lines.Add(new LineSegment(text, lines.Count, start, text.Length - start));
            return lines;
        }

        private static bool IsDelimiter(char c)
        {
            return c == '<' || c == '>' || c == '/' || c == '=' || c == '"' || c == '\'';
        }

        /// <summary>
        /// Cuts one line into words the way XML reads: each of &lt; &gt; / = " ' is a word of its
        /// own, the runs between them are words, and each run of blanks is one word whose text is
        /// empty (the callers skip empty words when they look for a name).
        /// </summary>
        public static List<TextWord> SplitWords(string text, int offset, int length)
        {
            List<TextWord> words = new List<TextWord>();
            int end = offset + length;
            int i = offset;
            while (i < end)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    int j = i;
                    while (j < end && char.IsWhiteSpace(text[j]))
                    {
                        j++;
                    }
                    words.Add(new TextWord(string.Empty));
                    i = j;
                }
                else if (IsDelimiter(c))
                {
                    words.Add(new TextWord(c.ToString()));
                    i++;
                }
                else
                {
                    int j = i;
                    while (j < end && !char.IsWhiteSpace(text[j]) && !IsDelimiter(text[j]))
                    {
                        j++;
                    }
                    words.Add(new TextWord(text.Substring(i, j - i)));
                    i = j;
                }
            }
            return words;
        }
    }
}
