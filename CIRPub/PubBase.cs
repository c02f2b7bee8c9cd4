using System;
using System.Globalization;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using System.Windows.Media;

namespace CIRPub
{
    /// <summary>
    /// Shared string, date and colour helpers. Fields are counted from 1; a field exists only if
    /// at least one character of the string starts it, so a trailing separator adds no empty
    /// field, while empty fields between two separators give "".
    /// </summary>
    public static class PubBase
    {
        /// <summary>
        /// Returns field n (1-based) of s separated by sep, or null when s has no such field.
        /// </summary>
        public static string base_GetValue(string s, char sep, int n)
        {
            return base_GetValue(s, sep.ToString(), n);
        }

        /// <summary>
        /// Returns field n (1-based) of s separated by the string sep, or null when s has no such
        /// field.
        /// </summary>
        public static string base_GetValue(string s, string sep, int n)
        {
            if (s == null || n < 1 || string.IsNullOrEmpty(sep))
            {
                return null;
            }
            int start = 0;
            for (int i = 1; i < n; i++)
            {
                int pos = s.IndexOf(sep, start, StringComparison.Ordinal);
                if (pos < 0)
                {
                    return null;
                }
                start = pos + sep.Length;
            }
            if (start >= s.Length)
            {
                return null;
            }
            int end = s.IndexOf(sep, start, StringComparison.Ordinal);
            if (end < 0)
            {
                end = s.Length;
            }
            return s.Substring(start, end - start);
        }

        /// <summary>
        /// Returns the 0-based position of the n-th c in s, or -1 when s has fewer than n of them.
        /// </summary>
        public static int base_GetCharPos(string s, char c, int n)
        {
            if (s == null || n < 1)
            {
                return -1;
            }
            int pos = -1;
            for (int i = 0; i < n; i++)
            {
                pos = s.IndexOf(c, pos + 1);
                if (pos < 0)
                {
                    return -1;
                }
            }
            return pos;
        }

        /// <summary>
        /// Counts the non-overlapping occurrences of sub in s.
        /// </summary>
        public static int base_CountOfStr(string s, string sub)
        {
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(sub))
            {
                return 0;
            }
            int count = 0;
            int pos = s.IndexOf(sub, StringComparison.Ordinal);
            while (pos >= 0)
            {
                count++;
                pos = s.IndexOf(sub, pos + sub.Length, StringComparison.Ordinal);
            }
            return count;
        }

        /// <summary>
        /// Length of s, 0 for null.
        /// </summary>
        public static int base_StrLen(string s)
        {
            return s == null ? 0 : s.Length;
        }

        /// <summary>
        /// Returns 0 when sub is one of the comma-separated strings of s (a string without commas
        /// is one item), and -1 otherwise. Whole items are compared, so "1" is not found in "11,".
        /// </summary>
        public static int base_StrStrings(string s, string sub)
        {
            if (s == null || sub == null)
            {
                return -1;
            }
            string[] items = s.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] == sub)
                {
                    return 0;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the n-th (1-based) field of s separated by one or more spaces, or null when there
        /// is no such field.
        /// </summary>
        public static string base_GetFieldForSpace(string s, int n)
        {
            if (s == null || n < 1)
            {
                return null;
            }
            string[] items = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (n > items.Length)
            {
                return null;
            }
            return items[n - 1];
        }

        /// <summary>
        /// Parses a server date (yyyyMMdd). On failure d is DateTime.MinValue and the result is
        /// false.
        /// </summary>
        public static bool base_GetSvrDate(string s, out DateTime d)
        {
            d = DateTime.MinValue;
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            return DateTime.TryParseExact(s.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>
        /// Parses a server date-time, yyyyMMddHHmmss (the server's yyyymmddhh24miss), as the local
        /// packer writes it too. d is changed only when the text parses.
        /// </summary>
        public static bool base_GetSvrDateTime(string s, ref DateTime d)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            DateTime tmp;
            if (DateTime.TryParseExact(s.Trim(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out tmp))
            {
                d = tmp;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether s is a well-formed XML document.
        /// </summary>
        public static bool base_IsXML(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(s);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the text of the first &lt;element&gt; in xml by value (escaped), leaving the
        /// rest of the text as it is. An empty &lt;element/&gt; gets the value too. Without such an
        /// element xml is returned unchanged.
        /// </summary>
        public static string base_ReplaceXML(string xml, string element, string value)
        {
            if (xml == null || string.IsNullOrEmpty(element))
            {
                return xml;
            }
            string name = Regex.Escape(element);
            string text = SecurityElement.Escape(value ?? string.Empty);
            Regex full = new Regex("<" + name + @"(\s[^>]*)?>.*?</" + name + @"\s*>", RegexOptions.Singleline);
            Regex empty = new Regex("<" + name + @"(\s[^>]*)?/>");
            Match m1 = full.Match(xml);
            Match m2 = empty.Match(xml);
            Match m = m1;
            if (!m1.Success || (m2.Success && m2.Index < m1.Index))
            {
                m = m2;
            }
            if (!m.Success)
            {
                return xml;
            }
            string replacement = "<" + element + m.Groups[1].Value + ">" + text + "</" + element + ">";
            return xml.Substring(0, m.Index) + replacement + xml.Substring(m.Index + m.Length);
        }

        /// <summary>
        /// Lightens c towards white for f &gt; 0 and darkens it towards black for f &lt; 0; f is
        /// the share (-1..1) of the way to go. Alpha is kept.
        /// </summary>
        public static Color base_ChangeColor(Color c, double f)
        {
            if (f > 1) f = 1;
            if (f < -1) f = -1;
            return Color.FromArgb(c.A, ChangeByte(c.R, f), ChangeByte(c.G, f), ChangeByte(c.B, f));
        }

        private static byte ChangeByte(byte v, double f)
        {
            double r = f >= 0 ? v + (255 - v) * f : v * (1 + f);
            return (byte)Math.Max(0, Math.Min(255, Math.Round(r)));
        }

        /// <summary>
        /// Face colour of buttons.
        /// </summary>
        public static Color base_SystemButtonColor()
        {
            return System.Windows.SystemColors.ControlColor;
        }

        /// <summary>
        /// Background colour of the tool bar containers.
        /// </summary>
        public static Color base_CIRToolBarContainerColor()
        {
            return Color.FromRgb(0xD6, 0xDB, 0xE9);
        }

        /// <summary>
        /// Border colour of text boxes.
        /// </summary>
        public static Color base_TextBoxBorderColor()
        {
            return Color.FromRgb(0xAB, 0xAD, 0xB3);
        }
    }
}
