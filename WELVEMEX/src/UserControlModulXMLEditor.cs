/*
 * A WPF control that hosts a WinForms XML text editor, filled with a module's XMLString, with
 * syntax highlighting and folding. Folds are recomputed on every text change through
 * UpdateFolding. Callers can move to a line, find an element by name, or read the name text
 * nearest below the caret from the highlighter's word lists. The module must be non-null and set
 * before InitDocumentPanel, since InitEditor reads its XML. After Dispose the editor reference is
 * null, so no other member may be called.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using CIRData;
using CIRPub;
using System.Windows.Forms.Integration;
namespace WELVEMEX
{
    /// <summary>
    /// 编辑xml
    /// </summary>
    public class UserControlModulXMLEditor : UserControl, IDisposable
    {

        TextEditorControl mEditor;
        CData_Modul mModul = null;

        /// <summary>
        /// 创建xml文档生成器
        /// </summary>
        /// <param name="textWriter"></param>
        /// <returns></returns>
        XmlTextWriter CreateXmlTextWriter(TextWriter textWriter)
        {
            // Indentation follows the editor settings: with ConvertTabsToSpaces and
            // IndentationSize 4, each nesting level gets four spaces; otherwise one tab.
            var xmlTextWriter = new XmlTextWriter(textWriter);

            if (mEditor.TextEditorProperties.ConvertTabsToSpaces)
            {
                xmlTextWriter.Indentation = mEditor.TextEditorProperties.IndentationSize;
                xmlTextWriter.IndentChar = ' ';
            }
            else
            {
                xmlTextWriter.Indentation = 1;
                xmlTextWriter.IndentChar = '\t';
            }
            xmlTextWriter.Formatting = Formatting.Indented;
            return xmlTextWriter;
        }
        /// <summary>
        /// 格式化xml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string IndentedFormat(string xml)
        {
            string text = string.Empty; ;
            try
            {
                XmlTextReader xmlReader = new XmlTextReader(new StringReader(xml));
                // No resolver, so external references such as DTDs are not fetched while reading.
                xmlReader.XmlResolver = null;
                // Existing whitespace is dropped so the writer's indentation alone decides the
                // layout.
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                StringWriter stringWriter = new StringWriter();
                var xmlutilityTextWriter = CreateXmlTextWriter(stringWriter);
                // false means attributes filled in from defaults are not written out.
                xmlutilityTextWriter.WriteNode(xmlReader, false);
                xmlutilityTextWriter.Flush();

                text = stringWriter.ToString();
            }
            catch (Exception)
            {
                // Any read or write error returns the input unchanged, so badly formed XML is
                // shown as it was.
                text = xml;
            }
            return text;
        }

        /// <summary>
        /// 简单格式化xml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        string SimpleFormat(string xml)
        {
            // Only breaks between adjacent tags: "<a><b/></a>" becomes "<a>\r\n<b/>\r\n</a>"; text
            // between tags stays on its line.
            return xml.Replace("><", ">\r\n<");
        }

        /// <summary>
        /// 更新Foldings
        /// </summary>
        void UpdateFolding()
        {
            // The folding strategy recomputes fold regions from the document, and Refresh repaints
            // so the new fold markers appear.
            mEditor.Document.FoldingManager.UpdateFoldings(string.Empty, null);
            mEditor.ActiveTextAreaControl.TextArea.Refresh();
        }

        /// <summary>
        /// 初始化编辑器
        /// </summary>
        private void InitEditor()
        {
            mEditor = new TextEditorControl();
            mEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            // The style toggles from whatever the new control starts with; starting at None gives
            // FullRow.
            if (mEditor.LineViewerStyle == LineViewerStyle.None)
                mEditor.LineViewerStyle = LineViewerStyle.FullRow;
            else
                mEditor.LineViewerStyle = LineViewerStyle.None;
            mEditor.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategy("XML");
            // XmlFoldingStrategy supplies the fold regions that UpdateFolding recomputes.
            mEditor.Document.FoldingManager.FoldingStrategy = new XmlFoldingStrategy();
            mEditor.AutoScroll = true;
            mEditor.IsReadOnly =false;
            mEditor.TextChanged += new EventHandler(mEditor_TextChanged);
            mEditor.Font = new System.Drawing.Font("宋体", 10);
            // The text is assigned after TextChanged is hooked, so loading the module XML also
            // builds the first folds.
            mEditor.Text = mModul.XMLString;
        }

        void mEditor_TextChanged(object sender, EventArgs e)
        {
            UpdateFolding();
        }

        private void InitDocumentPanel()
        {
            Grid mainGrid = new Grid();
            mainGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            mainGrid.VerticalAlignment = VerticalAlignment.Stretch;
            // TextEditorControl is a WinForms control, so it needs a WindowsFormsHost to appear
            // inside WPF.
            WindowsFormsHost host = new WindowsFormsHost();
            InitEditor();
            host.Child = mEditor;
            mainGrid.Children.Add(host);

            this.BorderThickness = new Thickness(0);
            this.Content = mainGrid;
        }


        public TextEditorControl MEditor
        {
            get { return mEditor; }
        }
        /// <summary>
        /// 定位到文本行
        /// </summary>
        /// <param name="lineno"></param>
        public void SelectPointLine(int lineno)
        {
            // Negative numbers clamp to 0; line numbers are zero-based, so 0 is the first line.
            int lineNumber = lineno;
            if (lineNumber < 0)
                lineNumber = 0;
            SelectionManager manager = new SelectionManager(mEditor.Document);
            var lines = mEditor.Document.LineSegmentCollection;
            var list = lines.Where(w => w.LineNumber == lineNumber).ToList();
            var highlightingStrategy = mEditor.Document.HighlightingStrategy;

            var line = list[0];
            // Selects just the first character of the line (offset to offset+1) and puts the caret
            // after it, then scrolls it into view.
            TextLocation start = mEditor.Document.OffsetToPosition(line.Offset);
            TextLocation end = mEditor.Document.OffsetToPosition(line.Offset + 1);
            manager.SetSelection(start, end);
            mEditor.ActiveTextAreaControl.Caret.Position = end;
            mEditor.ActiveTextAreaControl.TextArea.ScrollToCaret();
            mEditor.Focus();
        }
        /// <summary>
        /// 获取当前焦点的作业名
        /// </summary>
        /// <returns></returns>
        public string GetCurrJobName()
        {
            // Returns null when no match is found from the caret line to the end.
            string strName = null;
            TextLocation pos = mEditor.ActiveTextAreaControl.Caret.Position;
            var lines = mEditor.Document.LineSegmentCollection;

            bool isFindName = false;
            bool isFindEnd = false;
            // Starts at the caret line and scans downward; flags reset per line, so the tag and
            // its text must share one line.
            for (int i = pos.Line; i < lines.Count; i++)
            {
                var line = lines[i];
                isFindName = false;
                isFindEnd = false;
                int count = 0;
                for (int j = 0; j < line.Words.Count; j++)
                {
                    if (line.Words[j].Word == "name")
                    {
                        isFindName = true;
                        count = j;
                        continue;
                    }
                    else if (line.Words[j].Word == ">")
                    {
                        if (isFindName)
                        {
                            // Only a ">" directly after "name" counts. For words "<", "name", ">",
                            // "Job1", the "name" at index 1 and ">" at index 2 set isFindEnd, and
                            // "Job1" is returned.
                            if (j == count + 1)
                            {
                                isFindEnd = true;
                            }
                        }
                        continue;
                    }

                    if (isFindName)
                    {
                        if (isFindEnd)
                        {
                            if (!string.IsNullOrEmpty( line.Words[j].Word))
                            {
                                strName = line.Words[j].Word;
                                return strName;
                            }
                        }
                        continue;
                    }
                }
            }
            return strName;
        }
        /// <summary>
        /// 定位到name
        /// </summary>
        /// <param name="name"></param>
        public void GotoForJobName(string name)
        {
            // Searches from the first line; the first word anywhere for which
            // PubBase.base_StrStrings returns 0 decides the line to jump to.
            var lines = mEditor.Document.LineSegmentCollection;
            
            foreach (var line in lines)
            {
                if (line != null)
                {
                    var words = line.Words;
                    foreach (var word in words)
                    {
                        if (!string.IsNullOrEmpty(word.Word))
                        {
                            if (PubBase.base_StrStrings(word.Word, name) == 0)
                            {
                                SelectPointLine(line.LineNumber);
                                return;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
             // Reloads from the module and drops unsaved editor text; the TextChanged handler then
             // rebuilds the folds.
             mEditor.Text = mModul.XMLString;
        }
        /// <summary>
        /// 创建编辑器
        /// </summary>
        /// <param name="module"></param>
        public UserControlModulXMLEditor(CData_Modul module)
        {
            // Fails before any UI is built, so a null module never reaches InitEditor.
            if (module == null)
                throw new Exception("模块数据为空!");

            mModul = module;
            InitDocumentPanel();
        }

        #region IDisposable 成员

        public void Dispose()
        {
            // The WinForms editor is disposed explicitly; both references are then cleared.
            mEditor.Dispose();
            mModul= null;
            mEditor = null;
        }

        #endregion
    }
}
