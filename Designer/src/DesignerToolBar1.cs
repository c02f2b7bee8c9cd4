/*
 * Builds the editor toolbar in a fixed left-to-right order: save and save-all, cut, copy and
 * paste, undo and redo, then a find-in-files button and a search box. The search box hands its
 * text to the find-and-replace panel and runs the find-next command, so the toolbar search and the
 * panel share one search string. The constructor builds everything through InitToolBar, which
 * names the bar and then adds the edit buttons before the search controls.
 */
using WELVEMEX;
using CIRData;
using CIRResources;
using System;
using System.Windows;
using System.Windows.Controls;
using static CIRResources.SImageManager;
using CIRPub;

namespace Designer
{
    public class DesignerToolBar1 : CIRMainToolBar
    {
        public CIRSearchComboBox MSearchComboBox
        {
            get
            {
                return mSearchComboBox;
            }
            set
            {
                mSearchComboBox = value;
            }
        }
        UserContrlToolButton tbSave;
        UserContrlToolButton tbSaveAll;
        //剪切/复制/粘贴
        UserContrlToolButton tbCut;
        UserContrlToolButton tbCopy;
        UserContrlToolButton tbPlast;
        //撤消/重做
        UserContrlToolButton tbRepeal;
        UserContrlToolButton tbRedo;
        CIRSearchComboBox mSearchComboBox;

        /// <summary>
        /// Each AddCMDButton call appends a button, so the call order is the order on the toolbar;
        /// the returned buttons are kept in fields, and separators split the groups.
        /// </summary>
        private void EditButton()
        {
            tbSave = AddCMDButton(Commands.CMDSaveDocument, ECommonICON.BMSave, "保存(Ctrl+S)", MainWindowCommandBinding.Common);
            tbSaveAll = AddCMDButton(Commands.CMDSaveAllDocument, ECommonICON.BMSaveAll, "全部保存(Ctrl+Shift+S)", MainWindowCommandBinding.Common);
            this.AddChild(new UserControlSeparator());

            tbCut = AddCMDButton(Commands.CMDTextEditorCut, ECommonICON.BMTextEditorCut, "剪切(Ctrl+X)", MainWindowCommandBinding.Common);
            tbCopy=AddCMDButton(Commands.CMDTextEditorCopy, ECommonICON.BMTextEditorCopy, "复制(Ctrl+C)", MainWindowCommandBinding.Common);
            tbPlast = AddCMDButton(Commands.CMDTextEditorPlast, ECommonICON.BMTextEditorPlast, "粘帖(Ctrl+V)", MainWindowCommandBinding.Common);
            this.AddChild(new UserControlSeparator());

            tbRepeal = AddCMDButton(Commands.CMDTextEditorRepeal, ECommonICON.BMTextEditorRepeal, "撤消(Ctrl+Z)", MainWindowCommandBinding.Common);
            tbRedo = AddCMDButton(Commands.CMDTextEditorRedo, ECommonICON.BMTextEditorRedo, "重做(Ctrl+Y)", MainWindowCommandBinding.Common);
        }

        private void Search()
        {
            this.AddChild(new UserControlSeparator());
            // Added with no binding argument and not kept in a field, unlike the edit buttons.
            AddCMDButton(Commands.CMDOpenFormTextEditorSearchAndReplace, ECommonICON.BMSearchFromFile, "从文件中查找");

            // The blanks on either side pad the search box from its neighbours; its Search event
            // is wired right after creation.
            AddBlank(5);
            mSearchComboBox = new CIRSearchComboBox();
            mSearchComboBox.Margin = new Thickness(1, 0, 0, 0);
            mSearchComboBox.Search += new EventHandler(mSearchComboBox_Search);
            this.AddChild(mSearchComboBox);

            AddBlank(3);
        }

        void mSearchComboBox_Search(object sender, EventArgs e)
        {
            // Empty text does nothing. Otherwise SearchContent is set before CMDTextEditorFindNext
            // runs, so the command searches for this text, and focus then returns to the box.
            if (!string.IsNullOrEmpty( mSearchComboBox.Text))
            {
                Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent = (mSearchComboBox.Text);
                Commands.CMDTextEditorFindNext.Run();
                mSearchComboBox.Focus();
            }
        }

        private void InitToolBar()
        {
            this.Name = "editorToolBar";
            EditButton();
            Search();
        }

        /// <summary>
        /// All buttons and the search box exist once the constructor returns.
        /// </summary>
        public DesignerToolBar1()
            : base()
        {
            InitToolBar();
        }
    }
}
