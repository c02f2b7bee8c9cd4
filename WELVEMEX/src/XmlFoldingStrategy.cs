/*
 * Builds fold markers for XML text by reading it with XmlTextReader and pairing each start tag
 * with its end tag on a stack. Only elements whose end tag lies on a later line than the start tag
 * get a marker. Markers are listed in the order their end tags are read, so inner elements come
 * before the ones around them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ICSharpCode.TextEditor.Document;

namespace WELVEMEX
{
    /// <summary>
    /// XML折叠策略：每个跨多行的元素生成一个折叠标记，折叠后显示“&lt;元素名&gt;...”
    /// </summary>
    public class XmlFoldingStrategy : IFoldingStrategy
    {
        private class ElementStart
        {
            public string Name;
            public int Line;
            public int Column;
        }

        public List<FoldMarker> GenerateFoldMarkers(IDocument document, string fileName, object parseInformation)
        {
            List<FoldMarker> foldMarkers = new List<FoldMarker>();
            Stack<ElementStart> stack = new Stack<ElementStart>();
            try
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(document.TextContent));
                // A DOCTYPE is skipped rather than processed, and with no resolver nothing outside
                // the text is loaded.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // XmlTextReader counts lines and columns from 1 and places the column
                        // after the '<'; the editor counts from 0.
                        ElementStart start = new ElementStart()
                        {
                            Name = reader.Name,
                            Line = reader.LineNumber - 1,
                            Column = reader.LinePosition - 2
                        };
                        // A self-closing element such as <a/> produces no EndElement, so pushing
                        // it would pair later end tags with the wrong start.
                        if (!reader.IsEmptyElement)
                        {
                            stack.Push(start);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement && stack.Count > 0)
                    {
                        ElementStart start = stack.Pop();
                        int endLine = reader.LineNumber - 1;
                        // An element opened and closed on the same line has nothing to fold.
                        if (endLine > start.Line)
                        {
                            // The end column is just after the closing '>' of "</name>".
                            int endColumn = reader.LinePosition - 1 + reader.Name.Length + 1;
                            foldMarkers.Add(new FoldMarker(document, start.Line, start.Column, endLine, endColumn, "<" + start.Name + ">..."));
                        }
                    }
                }
            }
            catch (XmlException)
            {
                // Text that is not (yet) well-formed keeps the markers found before the error.
            }
            return foldMarkers;
        }
    }
}
