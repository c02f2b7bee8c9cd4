/*
 * Replace-all command. It copies the find-and-replace pane's search text, range, case and
 * whole-word options, and replacement text into its own CtlSearchAndReplace, runs ReplaceAll, and
 * then passes the search text to the toolbar's search box.
 */
using WELVEMEX;

namespace Designer
{
    public class TextEditorReplaceAllCommand : DesignerCommand
    {
        /// <summary>
        /// One helper per command instance. Because Commands holds a single shared instance, the
        /// same helper is reused on every run, and each run overwrites all five settings before
        /// replacing.
        /// </summary>
        CtlSearchAndReplace mCtlSearchAndReplace = new CtlSearchAndReplace();

        protected override void RunWithReport()
        {
            mCtlSearchAndReplace.LookFor = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent;
            mCtlSearchAndReplace.MDealRange = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.SearchGroup;
            mCtlSearchAndReplace.MatchCase = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.MatchCase;
            mCtlSearchAndReplace.MatchWholeWordOnly = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.MatchWholeWordOnly;
            mCtlSearchAndReplace.ReplaceString = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.ReplaceContent;

            mCtlSearchAndReplace.ReplaceAll();

            // Search text that is null or empty is not passed to the search box's AddKey.
            if (!string.IsNullOrEmpty(Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent))
            {
                Global.MainForm.MDesignerToolBarContainer.MCIRMainToolBar1.MSearchComboBox.AddKey(Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent);
            }
        }
    }
}
