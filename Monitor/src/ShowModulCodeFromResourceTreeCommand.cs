/*
 * Shows a module's code in a modal dialog. It uses the module set through MModul, or else the
 * resource tree selection.
 */
using CIRData;
using WELVEMEX;

namespace Monitor
{
    public class ShowModulCodeFromResourceTreeCommand : MonitorCommand
    {
        private CData_Modul mModul;

        public CData_Modul MModul
        {
            get { return mModul; }
            set { mModul = value; }
        }

        public override void Run()
        {
            // A module preset by the caller takes precedence over the tree.
            if (mModul == null)
            {
                mModul = GetModulFromResourceTree();
            }
            if (mModul != null)
            {
                Monitor.UI.ControlFileDialogWindow fileDialogWindow = new Monitor.UI.ControlFileDialogWindow(mModul);
                fileDialogWindow.ShowDialog();
            }
            // The field is cleared after every Run, so the next call reads the tree again unless
            // MModul is set anew.
            mModul = null;
        }

        /// <summary>
        /// A selected module is used directly, and a selected flow gives its StartModul. Anything
        /// else gives null, and no dialog opens.
        /// </summary>
        private CData_Modul GetModulFromResourceTree()
        {
            CData_Modul result = null;

            if (Global.MainForm.MResourceTree.SelectedItem is CData_Modul)
            {
                result = Global.MainForm.MResourceTree.SelectedItem as CData_Modul;
            }
            else if (Global.MainForm.MResourceTree.SelectedItem is CData_Flow)
            {
                result = (Global.MainForm.MResourceTree.SelectedItem as CData_Flow).StartModul;
            }

            return result;
        }  
    }
}
