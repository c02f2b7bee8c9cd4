/*
 * Builds the context menu for the job-node tree of the active module-designer document. The
 * constructor adds items that expand or collapse the selected node or the whole tree, jump to the
 * main, parent or child module, delete the job, switch to code and show properties. Each handler
 * reads the active dock document as DocumentContentModulDesigner and works on its module or tree
 * view, so the menu relies on that document type being active. Opened recomputes which items are
 * enabled from the current module and selected job, and FlowState lets outside code switch delete
 * on or off.
 */
using System.Windows;
using WELVEMEX;
using CIRResources;
using CIRData;

using System.Windows.Controls;

namespace Designer
{
    internal class ContextMenuJobNodeTree : CIRContextMenu
    {
        CIRMenuItem itemMainModul;
        CIRMenuItem itemLastModul;
        CIRMenuItem itemNextModul;
        CIRMenuItem itemSelectedNodeExpand;
        CIRMenuItem itemSelectedNodeCollapse;
        /// <summary>
        /// Shared variable for items that need no later access; it is reassigned for each such
        /// item.
        /// </summary>
        private CIRMenuItem item;
        /// <summary>
        /// Kept as a field so the FlowState setter can enable or disable it after construction.
        /// </summary>
        CIRMenuItem delItem;
        /// <summary>
        /// Delete is disabled while the flow is in the fstLock state and enabled in every other
        /// state.
        /// </summary>
        public EFlowState FlowState
        {
            set 
            {
                if (value == EFlowState.fstLock)
                {
                    delItem.IsEnabled = false;
                }
                else
                {
                    delItem.IsEnabled = true;
                }
            }
        }
        public ContextMenuJobNodeTree()
        {
            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", null, ECommonICON.BMResourceExpand);
            itemSelectedNodeExpand.Click += new RoutedEventHandler(itemExpand_Click);
            this.Items.Add(itemSelectedNodeExpand);

            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", null, ECommonICON.BMResourceCollapse);
            itemSelectedNodeCollapse.Click += new RoutedEventHandler(itemCollpse_Click);
            this.Items.Add(itemSelectedNodeCollapse);

            this.Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("展开所有节点", null, ECommonICON.NULLICON);
            item.Click += new RoutedEventHandler(itemExpandAll_Click);
            this.Items.Add(item);
            item = new CIRMenuItem("收缩所有节点", null, ECommonICON.NULLICON);
            item.Click += new RoutedEventHandler(itemCollpseAll_Click);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());

            itemMainModul = new CIRMenuItem("主模块", null, ECommonICON.BMMainModule);
            itemMainModul.Click += new RoutedEventHandler(itemMainModule_Click);
            this.Items.Add(itemMainModul);
            itemLastModul = new CIRMenuItem("上级模块", null, ECommonICON.BMLastModul);
            itemLastModul.Click += new RoutedEventHandler(itemLastModule_Click);
            this.Items.Add(itemLastModul);
            this.Items.Add(new CIRMenuSplider());

            // Delete runs through DeleteOneJobCommand with the Common binding instead of a click
            // handler in this class.
            DeleteOneJobCommand cmd = new DeleteOneJobCommand();

            delItem = new CIRMenuItem("删除", cmd, ECommonICON.NULLICON, MainWindowCommandBinding.Common);
            this.Items.Add(delItem);

            // The code-switch and property items use shared commands, so this class has no
            // handlers for them.
            item = new CIRMenuItem("切换代码", Commands.CMDShowModulXmlEditor, ECommonICON.BMModulCode);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());

            itemNextModul = new CIRMenuItem("子模块", null, ECommonICON.NULLICON);
            itemNextModul.Click += new RoutedEventHandler(itemNextModul_Click);
            this.Items.Add(itemNextModul);
            item = new CIRMenuItem("当前节点属性", Commands.CMDShowPropertyForm, ECommonICON.BMTreeProperty);
            this.Items.Add(item);

            // Enabled states are recomputed on every open because the active document and the
            // selected job can change between opens.
            this.Opened += new RoutedEventHandler(ContextMenuJobNodeTree_Opened);
        }
        void ContextMenuJobNodeTree_Opened(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // MDataModul.Parent.Parent is the flow, so both navigation items are disabled while
            // the document already shows the flow's start module.
            itemMainModul.IsEnabled = (doc.MDataModul != doc.MDataModul.Parent.Parent.StartModul);
            itemLastModul.IsEnabled = (doc.MDataModul != doc.MDataModul.Parent.Parent.StartModul);

            // The three selection-dependent items start disabled, so they stay off when no job is
            // selected.
            itemSelectedNodeExpand.IsEnabled = false;
            itemSelectedNodeCollapse.IsEnabled = false;

            itemNextModul.IsEnabled = false;

            CData_Job job = doc.MDataModul.DataContainer_Job.SelectedJob;

            if (job != null)
            {
                // Only nodes other than jnaJobNode can expand or collapse.
                itemSelectedNodeExpand.IsEnabled = (job.NodeAttr != EJobNodeAttr.jnaJobNode);
                itemSelectedNodeCollapse.IsEnabled =  (job.NodeAttr != EJobNodeAttr.jnaJobNode);

                // A child module exists only for a jnaJobNode include node, whose name is the
                // module name.
                itemNextModul.IsEnabled = (job.NodeAttr == EJobNodeAttr.jnaJobNode && job.TypeName == "include");
            }
        }
        void itemMainModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // The module container's Parent is the flow, whose start module is opened when one is
            // set.
            CDataContainer_Modul cDataContainer_Modul = doc.MDataModul.Parent;

            if (cDataContainer_Modul.Parent.StartModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(cDataContainer_Modul.Parent.StartModul);
            }
        }
        void itemLastModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // A module with no LastModul leaves the click doing nothing.
            if (doc.MDataModul.LastModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(doc.MDataModul.LastModul);
            }
        }
        void itemNextModul_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            CData_Job job = doc.MDataModul.DataContainer_Job.SelectedJob;

            if (job.NodeAttr == EJobNodeAttr.jnaJobNode && job.TypeName == "include")
            {
                // Three parents up from the job is the module container, where the include node's
                // name is looked up as a module name; for example, an include node named "M1"
                // opens module "M1".
                CDataContainer_Modul cDataContainer_Modul = job.Parent.Parent.Parent;
                CData_Modul modul = cDataContainer_Modul.GetByName(job.Name);
                if (modul == null)
                {
                    // The message is shown and no module is opened.
                    CIRPub.CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                    return;
                }
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul);
            }
        }
        void itemCollpseAll_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // Selecting the root first makes the subtree collapse cover the whole tree; as a side
            // effect, the user's selection moves to the root.
            doc.ModulDesigner.TreeForm.MTreeView.RootNode.IsSelected = true;
            doc.ModulDesigner.TreeForm.MTreeView.CollapseSelectedItemSubtree();

        }
        void itemExpandAll_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // Selecting the root first makes the subtree expand cover the whole tree, as in the
            // collapse-all handler.
            doc.ModulDesigner.TreeForm.MTreeView.RootNode.IsSelected = true;
            doc.ModulDesigner.TreeForm.MTreeView.ExpandSelectedItemSubtree();
        }
        void itemCollpse_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // This acts on whatever node is currently selected, unlike the all-nodes handlers,
            // which move the selection to the root first.
            doc.ModulDesigner.TreeForm.MTreeView.CollapseSelectedItemSubtree();
        }
        void itemExpand_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            doc.ModulDesigner.TreeForm.MTreeView.ExpandSelectedItemSubtree();
        }
    }
}
