/*
 * Shows the module attribute dialog for a module that was either set beforehand through MModul or
 * taken from the resource tree selection. A selected module is used directly, and a selected flow
 * yields its start module. For any other selection nothing is shown.
 */
using CIRData;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 从资源树显示模块属性
    /// </summary>
    public class ShowModulAttributeFromResourceTreeCommand : MonitorCommand
    {
        private CData_Modul mModul = null;
        public CData_Modul MModul
        {
            get { return mModul; }
            set { mModul = value; }
        }

        public override void Run()
        {
            if (mModul == null)
            {
                mModul = GetModulFromResourceTree();
            }
            if (mModul != null)
            {
                new ModulAttributeDialogWindow() { MModul = mModul }.ShowDialog();
            }

            // The preset module is cleared after every run, so the next run reads the tree again
            // unless MModul is set anew.
            mModul = null;
        }

        /// <summary>
        /// 在资源树 获取模块
        /// </summary>
        /// <returns></returns>
        private CData_Modul GetModulFromResourceTree()
        {
            CData_Modul modul = null;
            if (Global.MainForm.MResourceTree.SelectedItem is CData_Modul)
            {
                modul = Global.MainForm.MResourceTree.SelectedItem as CData_Modul;
            }
            else if (Global.MainForm.MResourceTree.SelectedItem is CData_Flow)
            {
                modul = (Global.MainForm.MResourceTree.SelectedItem as CData_Flow).StartModul;
            }
            return modul;
        }
    }
}
