/*
 * Runs find, replace and replace-all over the XML text of a set of modules chosen by MDealRange,
 * moving from module to module and wrapping from the last back to the first. Each public action
 * calls FindNext, which rebuilds the module list, lines CurrModul and CurrOffset up with the
 * active designer's caret, and then has FindToEnd step through modules with FindInCurrModul until
 * it finds a hit or searchnum reaches 2. searchnum counts how often the search has passed its
 * starting point (BeginModul and BeginOffset); changing either of these resets it. A hit is shown
 * by opening that module's XML editor, selecting the range and storing the editor in CurrEditor,
 * which Replace and ReplaceAll then use. Search options are passed straight to the shared
 * TextEditorSearcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

using CIRData;
using CIRPub;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Undo;

using WELVEMEX;


namespace Designer
{
    public class CtlSearchAndReplace
    {
        /// <summary>
        /// FindNext rebuilds this list on every call through RefreshModulList; its order is the
        /// order NextModul walks in.
        /// </summary>
        private List<CData_Modul> mAllModulList = new List<CData_Modul>();

        /// <summary>
        /// 正在操作的模块
        /// </summary>
        private CData_Modul CurrModul
        {
            get;
            set;
        }

        /// <summary>
        /// 操作时正在操作模块的光标位置
        /// </summary>
        private int CurrOffset
        {
            get;
            set;
        }

        /// <summary>
        /// 进行编辑操作的编辑器controler
        /// </summary>
        private TextEditorControl CurrEditor
        {
            get;
            set;
        }

        /// <summary>
        /// Counts how often the search has crossed its start in BeginModul; at 2, FindToEnd reports
        /// the whole range searched and sets it back to 0.
        /// </summary>
        private int searchnum;

        private CData_Modul mBeginModul;
        /// <summary>
        /// 开始操作的模块
        /// </summary>
        private CData_Modul BeginModul
        {
            get { return mBeginModul; }
            set 
            { 
                // Setting a different start module or offset sets searchnum back to 0, so the lap
                // count starts again from the new start.
                if (mBeginModul != value)
                {
                    mBeginModul = value;
                    searchnum = 0;
                }
            }
        }

        private int mBeginOffset;
        private int BeginOffset
        {
            get { return mBeginOffset; }
            set
            {
                if (mBeginOffset != value)
                {
                    mBeginOffset = value;
                    searchnum = 0;
                }
            }
        }

        /// <summary>
        /// Returns the module after CurrModul and wraps to index 0 after the last one. With 3
        /// modules and CurrModul at index 2 it gives index 0; with one module it gives CurrModul
        /// itself; if CurrModul is not in the list, IndexOf gives -1, so index 0 is returned.
        /// Returns null for an empty list.
        /// </summary>
        private CData_Modul NextModul
        {
            get
            {
                if(mAllModulList.Count==0)
                    return null;
                int index = mAllModulList.IndexOf(CurrModul);
                if (index == mAllModulList.Count - 1)
                    index = 0;
                else
                    index++;
                return mAllModulList[index];
            }
        }

        private DealRange mDealRange;
        public DealRange MDealRange
        {
            get { return mDealRange; }
            set
            {
                if (mDealRange != value)
                    mDealRange = value;
            }
        }

        private bool mSearchBackward;
        public bool SearchBackward
        {
            get { return mSearchBackward; }
            set 
            { 
                if (mSearchBackward != value)
                    mSearchBackward = value; 
            }
        }

        /// <summary>
        /// 搜索字符串
        /// </summary>
        public string LookFor
        {
            // Write-only; the value is kept in the searcher and read back from there for the
            // messages.
            set 
            {
                if (mTextEditorSearcher.LookFor != value)
                    mTextEditorSearcher.LookFor = value;
            }
        }

        /// <summary>
        /// 替换字符串
        /// </summary>
        public string ReplaceString
        {
            get;
            set;
        }

        /// <summary>
        /// 区分大小写
        /// </summary>
        public bool MatchCase
        {
            set 
            {
                if (mTextEditorSearcher.MatchCase != value)
                    mTextEditorSearcher.MatchCase = value;
            }
        }

        /// <summary>
        /// 全字匹配
        /// </summary>
        public bool MatchWholeWordOnly
        {
            set 
            {
                if (mTextEditorSearcher.MatchWholeWordOnly != value)
                    mTextEditorSearcher.MatchWholeWordOnly = value;
            }
        }

        private TextEditorSearcher mTextEditorSearcher;
        public CtlSearchAndReplace()
        {
            mTextEditorSearcher = new TextEditorSearcher();
        }

        /// <summary>
        /// 查找下一个
        /// </summary>
        public void Find()
        {
            // FindNext returns -1 when nothing is found at all, 0 when the search came back around
            // past its start, and 1 when a match was selected.
            int result = FindNext();
            if (result == -1)
                CIRMessageBox.ShowInfo(string.Format("未搜索到以下指定文本:\r\n\r\n{0}",mTextEditorSearcher.LookFor));
            else if (result == 0)
                CIRMessageBox.ShowInfo("指定文档中找不到其他搜索项");
        }

        /// <summary>
        /// 替换
        /// </summary>
        public void Replace()
        {
            // The first call only finds. Later calls replace the match a previous FindNext
            // selected (CurrEditor is set only then) and then move to the next match.
            if (CurrEditor != null)
            {
                ReplaceSelected(CurrEditor, ReplaceString);
            }
            int result = FindNext();
            if (result == -1)
                CIRMessageBox.ShowInfo(string.Format("未搜索到以下指定文本:\r\n\r\n{0}",mTextEditorSearcher.LookFor));
            else if (result == 0)
                CIRMessageBox.ShowInfo("指定文档中找不到其他搜索项");
        }

        /// <summary>
        /// 全部替换
        /// </summary>
        public void ReplaceAll()
        {
            // result counts passes in which no match was shown (CurrEditor null); num counts calls
            // to ReplaceSelected.
            int result = 0;
            int num = 0;
            while (true)
            {
                if (CurrEditor != null)
                {
                    num++;           
                    ReplaceSelected(CurrEditor, ReplaceString); 
                }
                else
                    result++;
                // result is never reset, so the loop ends on the second pass without a shown
                // match. If nothing matches, that happens after two FindNext calls and num stays
                // 0.
                if (result > 1)
                    break;
                FindNext();
            }
            if (num > 0)
                CIRMessageBox.ShowInfo(string.Format("替换了{0}处搜索项",num));
            else
                CIRMessageBox.ShowInfo(string.Format("未搜索到以下指定文本:\r\n\r\n{0}",mTextEditorSearcher.LookFor));
        }

        /// <summary>
        /// 查找方法 
        /// </summary>
        private int FindNext()
        {
            // Cleared first so that after this call CurrEditor is non-null only if ShowSelect
            // displayed a match.
            CurrEditor = null;
            RefreshModulList();
            // Returns before SetCurrModulAndCurrPos, which reads mAllModulList[0] and needs at
            // least one module.
            if (mAllModulList.Count <= 0)
                return -1;
            SetCurrModulAndCurrPos();
            bool isallend ;
            var range = FindToEnd(out isallend);
            // FindToEnd returns null only together with isallend, so a null range means the whole
            // range had no match.
            if(range==null)
            {
                if(isallend == true)
                    return -1;
            }
            // A match found on the pass that ends the search is reported as 0 and is not shown.
            if(range != null)
            {
                if (isallend == true)
                    return 0;
            }
            // range is non-null here because every other path has already returned.
            ShowSelect(range);
            return 1;
        }

        /// <summary>
        /// 获取编辑器的光标位置
        /// </summary>
        private int GetOffsetFromEditor(TextEditorControl editor)
        {
            Caret caret = editor.ActiveTextAreaControl.Caret;
            return caret.Offset;
        }

        /// <summary>
        /// 设置当前模块，与当前位置
        /// </summary>
        private void SetCurrModulAndCurrPos()
        {
            //判断当前模块
            var tempModul = CurrModul;
            //找当前的模块
            DocumentContentModulDesigner tempcontent = Global.MainForm.dockManager.ActiveContent as DocumentContentModulDesigner;
            // When no module designer is active, CurrModul is kept unless it is missing or first
            // (IndexOf <= 0), in which case the search starts at the first module.
            if (tempcontent == null)//不是当前显示模块设计器
            {
                //找到多文档中的第一个模块(如果本来选择的是当前模块，则尽量保证可以找下去)
                if (mAllModulList.IndexOf(CurrModul) <= 0)
                    tempModul = mAllModulList[0];
            }
            else if (tempcontent.MDataModul != CurrModul && mAllModulList.Contains(tempcontent.MDataModul))//当前选择模块改变
            {
                // The user switched to another module that is in range, so the search follows the
                // active designer.
                tempModul = tempcontent.MDataModul;
            }
            // Falls back to the first module if the chosen one is not in the refreshed list.
            if (!mAllModulList.Contains(tempModul))
                tempModul = mAllModulList[0];
            // A new module restarts the search at that module's caret, or at 0 if it has no open
            // designer. Through the setters this also sets searchnum back to 0.
            if (CurrModul != tempModul)//改动的当前模块
            {
                CurrModul = tempModul;
                tempcontent = Global.MainForm.MAvalonDockCtl.FindDocumentContentModulDesignerByModulObject(CurrModul);
                if (tempcontent == null)
                {
                    BeginOffset = 0;
                    CurrOffset = 0;
                }
                else
                {
                    BeginOffset = GetOffsetFromEditor(tempcontent.ModulDesigner.XMLEditor.MEditor);
                    CurrOffset = BeginOffset;
                }
                // Assigned after the offsets; each setter resets searchnum only if its value
                // actually changes.
                BeginModul = tempModul;
            }
            else//当前模块未被改变 
            {
                tempcontent = Global.MainForm.MAvalonDockCtl.
                    FindDocumentContentModulDesignerByModulObject(CurrModul);
                if (tempcontent == null)
                {
                    BeginOffset = 0;
                    CurrOffset = 0;
                    BeginModul = CurrModul;
                }
                else
                {
                    // SelectResult puts the caret at the end of the last match and stores the same
                    // value in CurrOffset, so repeated Find calls keep their lap count. A caret
                    // the user has moved differs and restarts the search from there.
                    int offset = GetOffsetFromEditor(tempcontent.ModulDesigner.XMLEditor.MEditor);
                    if (CurrOffset != offset)
                    {
                        CurrOffset = offset;
                        BeginOffset = offset;
                        BeginModul = CurrModul;
                    }
                }
            }
        }

        /// <summary>
        /// 在当前模块进行查找
        /// 如果目标模块没有编辑器，则创建个新的编辑器
        /// </summary>
        private TextRange FindInCurrModul(out bool isend)
        {
            TextEditorControl tempEditor = null;
            DocumentContentModulDesigner tempcontent = Global.MainForm.MAvalonDockCtl.
                FindDocumentContentModulDesignerByModulObject(CurrModul);
            // An open designer's document is searched so that offsets match its caret. Otherwise a
            // TextEditorControl that is not shown is filled from XMLString, so the module can be
            // searched without opening it.
            if (tempcontent != null)
                tempEditor = tempcontent.ModulDesigner.XMLEditor.MEditor;
            else
            {
                tempEditor = new TextEditorControl();
                tempEditor.Text = CurrModul.XMLString;
            }
            mTextEditorSearcher.Document = tempEditor.Document;
            // A result flagged isend is not taken as a hit in this module; FindToEnd moves on to
            // the next module.
            var range = mTextEditorSearcher.FindNext(CurrOffset, SearchBackward, out isend);
            // Laps are counted only in the start module. With no match there, a single-module
            // range ends at once (searchnum = 2); otherwise the count goes up by one.
            if (CurrModul == BeginModul)
            {
                if (range == null)
                {
                    if (CurrModul == NextModul)
                        searchnum = 2;
                    else 
                        searchnum++;
                }
                else if (CurrOffset <= BeginOffset && range.Offset > BeginOffset)
                    searchnum++;
                else if (isend && CurrOffset <= BeginOffset)
                    searchnum++;
            }
            return range;
        }

        /// <summary>
        /// Searches the current module from CurrOffset first. If that gives no accepted hit, each
        /// following module is searched from offset 0 until a hit is found or the start module has
        /// been passed twice.
        /// </summary>
        private TextRange FindToEnd(out bool isallend)
        {
            isallend = false;
            bool isend ;
            var range = FindInCurrModul(out isend);
            if (searchnum >= 2)
            {
                searchnum = 0;
                isallend = true;
                return range;
            }
            if (range != null && isend == false)
            {
                return range;
            }
            else
            {
                // The loop ends only through the return below, which relies on coming back to
                // BeginModul so that searchnum can grow.
                CurrModul = NextModul;
                while (true)
                {
                    CurrOffset = 0;
                    range = FindInCurrModul(out isend);
                    if ((range != null && isend == false) || searchnum >= 2)//找到了或者已经搜索过两次，两次都没搜到，那肯定搜索结束和书
                    {
                        if (searchnum >= 2)
                        {
                            isallend = true;
                            searchnum = 0;
                        }
                        return range;
                    }
                    CurrModul = NextModul;
                }
            }
        }

        /// <summary>
        /// 设置选中项
        /// </summary>
        private void SelectResult(TextRange range, TextEditorControl editor)
        {
            // Selects [Offset, Offset + Length) and puts the caret at its end. With Offset 10 and
            // Length 4, the selection is 10..14 and CurrOffset becomes 14, so the next search
            // starts after this match.
            var startLocation = editor.Document.OffsetToPosition(range.Offset);
            var endLocation = editor.Document.OffsetToPosition(range.Offset + range.Length);
            editor.ActiveTextAreaControl.SelectionManager.SetSelection(startLocation, endLocation);
            editor.ActiveTextAreaControl.Caret.Position =
                editor.Document.OffsetToPosition(range.Offset + range.Length);
            CurrOffset = range.Offset + range.Length;
        }

        private void ReplaceSelected(TextEditorControl _editor,string replaceString)
        {
            var selectionManager = _editor.ActiveTextAreaControl.SelectionManager;
            // Replaces only while the selection still equals the search text (ignoring case), so a
            // selection the user has changed is not overwritten.
            if (String.Equals(selectionManager.SelectedText, mTextEditorSearcher.LookFor, StringComparison.OrdinalIgnoreCase))
            {
                var textarea = _editor.ActiveTextAreaControl.TextArea;
                // The replacement is made while holding a lock on the document's undo stack.
                lock (textarea.Document.UndoStack)
                {
                    if (textarea.SelectionManager.HasSomethingSelected)
                    {
                        // The caret is moved to the start of the selection before the text is
                        // replaced.
                        textarea.Caret.Position = textarea.SelectionManager.SelectionCollection[0].StartPosition;
                        textarea.SelectionManager.ReplaceSelectedText(replaceString);
                    }
                }
            }
        }

        /// <summary>
        /// 显示选择部分
        /// </summary>
        private void ShowSelect(TextRange range)
        {
            // Opens or brings forward the module's XML editor. If that gives null, nothing is
            // selected and CurrEditor stays null, so Replace does nothing.
            var contentUiElement = Global.MainForm.MAvalonDockCtl.ShowModulDesignerXMLEditor(CurrModul);
            if (contentUiElement == null)
                return;
            contentUiElement.ModulDesigner.IsShowView = false;
            TextEditorControl editor = contentUiElement.ModulDesigner.XMLEditor.MEditor;
            CurrEditor = editor;
            SelectResult(range, editor);
            contentUiElement.Focus();
        }

        /// <summary>
        /// Rebuilds the search range from scratch for the current MDealRange. The check-out cases
        /// return early with an empty list when the flow is not checked out, and an empty list
        /// makes FindNext return -1.
        /// </summary>
        private void RefreshModulList()
        {
            mAllModulList.Clear();
            switch (MDealRange)
            {
                case DealRange.currdocument:            
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentModulDesigner)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                        if (temp == null)
                            return;
                        mAllModulList.Add(temp.MDataModul);
                    }
                    break;
                case DealRange.currflow:
                    // The flow comes either from the selected module's Parent.Parent or from a
                    // variable editor's MDataFlow.
                    CData_Flow tempflow = null;
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentModulDesigner)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                        if (temp == null)
                            return;
                        tempflow = temp.MDataModul.Parent.Parent;
                    }
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentEditVariable)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentEditVariable;
                        if (temp == null)
                            return;
                        tempflow = temp.MDataFlow;
                    }
                    if (tempflow != null)
                    {
                        for (int i = 0; i < tempflow.DataContainer_Modul.List.Count; i++)
                        {
                            mAllModulList.Add(tempflow.DataContainer_Modul.List[i]);
                        }
                    }
                    break;
                // Every module of every flow under the parent of the current flow.
                case DealRange.currapp:
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentModulDesigner)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                        if (temp == null)
                            return;
                        temp.MDataModul.Parent.Parent.Parent.List.ForEach((c) =>
                        {
                            c.DataContainer_Modul.List.ForEach((m) =>
                            {
                                mAllModulList.Add(m);
                            });
                        });
                    }
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentEditVariable)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentEditVariable;
                        if (temp == null)
                            return;
                        temp.MDataFlow.Parent.List.ForEach((c) =>
                        {
                            c.DataContainer_Modul.List.ForEach((m) =>
                            {
                                mAllModulList.Add(m);
                            });
                        });
                    }
                    break;
                case DealRange.allopendocument:
                    foreach (var obj in Global.MainForm.DocumentHost.Items)
                    {
                        var item = obj as DocumentContentModulDesigner;
                        if (item != null)
                        {
                            mAllModulList.Add(item.MDataModul);
                        }
                    }
                    break;
                case DealRange.currcheckoutdocument:
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentModulDesigner)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                        if (temp == null)
                            return;
                        if (temp.MDataModul.Parent.Parent.IsCheckOut == false)
                            return;
                        mAllModulList.Add(temp.MDataModul);
                    }
                    break;
                case DealRange.currcheckoutflow:
                    if (Global.MainForm.DocumentHost.SelectedItem is DocumentContentModulDesigner)
                    {
                        var temp = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                        if (temp == null)
                            return;
                        if (temp.MDataModul.Parent.Parent.IsCheckOut == false)
                            return;
                        // Adds every item in the selected module's Parent list.
                        temp.MDataModul.Parent.List.ForEach((m) =>
                        {
                            mAllModulList.Add(m);
                        });
                    }
                    break;
                case DealRange.allcheckoutflow:
                    // Only flows with IsCheckOut set take part; this does not depend on which
                    // document is selected.
                    Global.CIRData.GetAllCData_Flow().FindAll((c) => { return c.IsCheckOut; }).ForEach((c) =>
                    {
                        c.DataContainer_Modul.List.ForEach((m) =>
                        {
                            mAllModulList.Add(m);
                        });
                    });
                    break;
                case DealRange.allcheckoutopendocument:
                    foreach (var obj in Global.MainForm.DocumentHost.Items)
                    {
                        var item = obj as DocumentContentModulDesigner;
                        if (item != null)
                        {
                            if (item.MDataModul.Parent.Parent.IsCheckOut == false)
                                continue;
                            mAllModulList.Add(item.MDataModul);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
