/*
 * Runs a replace using the options currently entered in the find-and-replace pane, then adds the
 * search text to the toolbar search box's history.
 */
namespace Designer
{
    public class TextEditorReplaceCommand : DesignerCommand
    {
        /// <summary>
        /// A single search controller belongs to each command instance and is reused on every run.
        /// </summary>
        private CtlSearchAndReplace mCtlSearchAndReplace = new CtlSearchAndReplace();

        protected override void RunWithReport()
        {
            this.mCtlSearchAndReplace.LookFor = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent;
            this.mCtlSearchAndReplace.MDealRange = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.SearchGroup;
            this.mCtlSearchAndReplace.MatchCase = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.MatchCase;
            this.mCtlSearchAndReplace.MatchWholeWordOnly = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.MatchWholeWordOnly;
            this.mCtlSearchAndReplace.ReplaceString = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.ReplaceContent;
            // Replace is called only after the search text, range, case option, whole-word option
            // and replacement text have all been copied from the pane.
            this.mCtlSearchAndReplace.Replace();

            // Null or empty search text is not added to the history.
            if (!string.IsNullOrEmpty(Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent))
            {
                Global.MainForm.MDesignerToolBarContainer.MCIRMainToolBar1.MSearchComboBox.AddKey(
                    Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent);
            }
        }
    }
}
