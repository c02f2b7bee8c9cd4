/*
 * Compiles one module's tree into code. The module is the one set through Modul or, when none was
 * set, the module of the active module-designer document.
 */
namespace Designer
{
    public class CompileModulTreeToCodeCommand : DesignerCommand
    {
        public CIRData.CData_Modul mModul = null;
        public CompileModulTreeToCodeCommand()
        {
            WaitText = "正在编译模块...";
        }
        public CIRData.CData_Modul Modul
        {
            set
            {
                mModul = value;
            }
        }
        protected override void RunWithReport()
        {
            if (mModul == null)
            {
                AvalonDock.ManagedContent doc = Global.MainForm.dockManager.ActiveDocument;
                if (doc is DocumentContentModulDesigner)
                {
                    mModul = ( doc as DocumentContentModulDesigner).MDataModul;
                }
            }
            if (mModul != null)
            {
                Global.CIRData.CIRCompile.CompileModulTreeToCode(mModul);
            }
            // The field is cleared after every run, so the next run falls back to the active
            // document unless Modul is set again.
            mModul = null;
        }



    }
}
