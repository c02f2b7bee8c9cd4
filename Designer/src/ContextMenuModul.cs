/*
 * Builds the context menu for modules in the resource tree. Expand-all, collapse-all, new module,
 * delete module and properties are bound to shared commands. The two "open" items use local click
 * handlers that read SelectedModul from the resource tree and ask the dock control to show that
 * module, either as its job-relation view or in its XML editor.
 */
using System.Windows;
using WELVEMEX;
using CIRResources;
using CIRData;

namespace Designer
{
    public class ContextMenuModul : CIRContextMenu
    {
        public ContextMenuModul()
        {
            CIRMenuItem item = null;

            item = new CIRMenuItem("展开所有节点", Commands.CMDResourceTreeRootNodeExpand, ECommonICON.NULLICON);
            this.Items.Add(item);
            item = new CIRMenuItem("收缩所有节点", Commands.CMDResourceTreeRootNodeCollpse, ECommonICON.NULLICON);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("打开文本", null, ECommonICON.BMModulCode);
            this.Items.Add(item);
            item.Click +=new RoutedEventHandler(showcode_Click);

            item = new CIRMenuItem("打开视图", null, ECommonICON.BMModulJobRelation);
            item.Click +=new RoutedEventHandler(showrelation_Click);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("新建模块", Commands.CMDNewModul, ECommonICON.BMNewModul, MainWindowCommandBinding.Common);
            this.Items.Add(item);
            item = new CIRMenuItem("删除模块", Commands.CMDDeleteModul, ECommonICON.NULLICON, MainWindowCommandBinding.Common);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());

            this.Items.Add(new CIRMenuItem("模块属性", Commands.CMDShowPropertyForm, ECommonICON.BMResourceProperty));
            item = null;
        }


        /// <summary>
        /// Opens the job-relation view of the module selected in the resource tree; nothing happens
        /// when no module is selected.
        /// </summary>
        void showrelation_Click(object sender, RoutedEventArgs e)
        {
            UserControlResourceTree tree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            var t = tree.MTreeView;
            CData_Modul modul = tree.SelectedModul;
            if (modul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul);
            }
        }

        /// <summary>
        /// Opens the selected module in the XML editor; a missing selection is ignored in the same
        /// way.
        /// </summary>
        void showcode_Click(object sender, RoutedEventArgs e)
        {
            UserControlResourceTree tree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            var t = tree.MTreeView;
            CData_Modul modul = tree.SelectedModul;
            if (modul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerXMLEditor(modul);
            }
        }
    }
}
