//************************************
// 文件名：Designer/Src/UserMenu/ContextMenu/ContextMenuDesignerTree.cs
// 文件功能描述：
// 
// 节点树状图的右键菜单
//
//************************************

using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using CIRResources;
using System.Windows;

namespace Designer
{
    /// <summary>
    /// 节点树状图的右键菜单
    /// </summary>
    class ContextMenuDesignerTree : CIRContextMenu
    {

        /// <summary>
        /// The three navigation items are kept in fields because the Opened handler enables or
        /// disables them each time the menu appears.
        /// </summary>
        private CIRMenuItem itemMainModul;
        private CIRMenuItem itemLastModul;
        private CIRMenuItem itemNextModul;
        /// <summary>
        /// The expand and collapse items for the selected node are kept in fields for the same
        /// reason: their enabled state depends on the kind of job selected when the menu opens.
        /// </summary>
        private CIRMenuItem itemSelectedNodeExpand, itemSelectedNodeCollapse;
        /// <summary>
        /// Scratch reference reused while building the items that need no later state change. The
        /// constructor clears it once the last item is added.
        /// </summary>
        private CIRMenuItem item;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ContextMenuDesignerTree()
            : base()
        {
             //展开/收缩 选中节点
            this.itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", null, ECommonICON.BMResourceExpand);
            // Items created with a null command get their behaviour only from a Click handler. The
            // items further down that pass a Commands entry get no handler.
            this.itemSelectedNodeExpand.Click += new RoutedEventHandler(itemExpand_Click);            
            this.Items.Add(this.itemSelectedNodeExpand);

            this.itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", null, ECommonICON.BMResourceCollapse);
            this.itemSelectedNodeCollapse.Click += new RoutedEventHandler(itemCollpse_Click);            
            this.Items.Add(this.itemSelectedNodeCollapse);
            // Separators split the menu into groups: selected-node expand and collapse, whole-tree
            // expand and collapse, module navigation, code switching, and locating or showing
            // properties.
            this.Items.Add(new CIRMenuSplider());

            //展开/收缩 所有节点
            this.item = new CIRMenuItem("展开所有节点", null, ECommonICON.NULLICON);
            // The whole-tree handlers select the root node before expanding or collapsing, so they
            // reuse the selected-subtree operations of the tree view.
            this.item.Click += new RoutedEventHandler(itemExpandAll_Click);           
            this.Items.Add(this.item);

            this.item = new CIRMenuItem("收缩所有节点", null, ECommonICON.NULLICON);
            this.item.Click += new RoutedEventHandler(itemCollpseAll_Click);
            this.Items.Add(this.item);
            this.Items.Add(new CIRMenuSplider());

            //导航
            this.itemMainModul = new CIRMenuItem("主模块", null, ECommonICON.BMMainModule);
            this.itemMainModul.Click += new RoutedEventHandler(itemMainModule_Click);
            this.Items.Add(this.itemMainModul);

            this.itemLastModul = new CIRMenuItem("上级模块", null, ECommonICON.BMLastModul);
            this.itemLastModul.Click += new RoutedEventHandler(itemLastModule_Click);
            this.Items.Add(this.itemLastModul);

            this.itemNextModul = new CIRMenuItem("子模块", null, ECommonICON.NULLICON);
            // This item starts with no icon and is enabled only when an include job node is
            // selected.
            this.itemNextModul.Click += new RoutedEventHandler(itemNextModul_Click);
            this.Items.Add(this.itemNextModul);
            this.Items.Add(new CIRMenuSplider());

            //切换代码
            this.item = new CIRMenuItem("切换代码", Commands.CMDShowModulXmlEditor, ECommonICON.BMModulCode);
            // Command-bound items need no Click handler, because their action comes from the
            // command given to CIRMenuItem.
            this.Items.Add(this.item);
            this.Items.Add(new CIRMenuSplider());

            //定位当前项
            this.item = new CIRMenuItem("到当前项", Commands.CMDRelationAndTreeToSelected, ECommonICON.BMRelationCurrItem);
            this.Items.Add(this.item);

            //显示属性框
            this.item = new CIRMenuItem("当前节点属性", Commands.CMDShowPropertyForm, ECommonICON.BMTreeProperty);
            this.Items.Add(this.item);

            // Every item has already been added to Items, so the menu keeps them alive. The
            // scratch field no longer needs to refer to the last one.
            this.item = null;

            // Enabled states are recomputed on every open, so they follow the selection and active
            // document at that moment rather than at construction.
            this.Opened += new RoutedEventHandler(ContextMenuJobRelation_Opened);
        }

        /// <summary>
        /// 打开时触发的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuJobRelation_Opened(object sender, RoutedEventArgs e)
        {
            // Each handler here looks up the active document at event time instead of storing one.
            // This lets a single menu follow whichever module designer tab is active.
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
             
            // Start with all three disabled, so they stay off when no job is selected.
            itemSelectedNodeExpand.IsEnabled = false;
            itemSelectedNodeCollapse.IsEnabled = false;
            itemNextModul.IsEnabled = false;


            CData_Job job = mDocModul.MDataModul.DataContainer_Job.SelectedJob;
            if(job != null)
            {
                // Node expand and collapse apply only to nodes whose NodeAttr is not jnaJobNode.
                // For example, selecting a jnaJobNode disables both items.
                itemSelectedNodeExpand.IsEnabled = !(job.NodeAttr == EJobNodeAttr.jnaJobNode);
                itemSelectedNodeCollapse.IsEnabled = !(job.NodeAttr == EJobNodeAttr.jnaJobNode);
                // Sub-module navigation needs a jnaJobNode whose TypeName is "include", the same
                // test itemNextModul_Click repeats before opening a module.
                itemNextModul.IsEnabled = job.NodeAttr == EJobNodeAttr.jnaJobNode && job.TypeName == "include";
            }     
          
            // MDataModul.Parent.Parent holds StartModul. When the shown module is that start
            // module, both "main module" and "parent module" are disabled, because there is
            // nowhere higher to go.
            this.itemMainModul.IsEnabled = !(mDocModul.MDataModul == mDocModul.MDataModul.Parent.Parent.StartModul);
            this.itemLastModul.IsEnabled = !(mDocModul.MDataModul == mDocModul.MDataModul.Parent.Parent.StartModul);
        }

        /// <summary>
        /// 全部收缩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemCollpseAll_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

            // Selecting the root first makes the selected-subtree collapse cover the whole tree.
            // The selection is left on the root afterwards.
            mDocModul.ModulDesigner.TreeForm.MTreeView.RootNode.IsSelected = true;
            mDocModul.ModulDesigner.TreeForm.MTreeView.CollapseSelectedItemSubtree();
        }

        /// <summary>
        /// 全部展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemExpandAll_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

            // Same pattern as collapse-all: the root becomes the selection, then its whole subtree
            // is expanded.
            mDocModul.ModulDesigner.TreeForm.MTreeView.RootNode.IsSelected = true;
            mDocModul.ModulDesigner.TreeForm.MTreeView.ExpandSelectedItemSubtree();
        }       

        /// <summary>
        /// 收缩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemCollpse_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // Acts on whatever node is currently selected in the tree, which the Opened handler
            // has already limited to nodes other than jnaJobNode.
            mDocModul.ModulDesigner.TreeForm.MTreeView.CollapseSelectedItemSubtree();
        }

        /// <summary>
        /// 展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemExpand_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            mDocModul.ModulDesigner.TreeForm.MTreeView.ExpandSelectedItemSubtree();
        }

        /// <summary>
        /// 主模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemMainModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            CData_Modul modul = mDocModul.MDataModul;
  
            // modul.Parent.Parent here is the same object the Opened handler compares against. The
            // start module opened here is therefore the one whose presence disabled this item.
            CDataContainer_Modul dc = modul.Parent;
            if(dc.Parent.StartModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(dc.Parent.StartModul);
            }
        }

        /// <summary>
        /// 上级模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemLastModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
            // A module with no LastModul makes this click do nothing.
            if(mDocModul.MDataModul.LastModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(mDocModul.MDataModul.LastModul);
            }
        }

        /// <summary>
        /// 下级模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void itemNextModul_Click(object sender, RoutedEventArgs e)
        {
             DocumentContentModulDesigner mDocModul = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
 
            // The job kind is checked again at click time before any module lookup.
            CData_Job job = mDocModul.MDataModul.DataContainer_Job.SelectedJob;
           
            if ((job.NodeAttr == EJobNodeAttr.jnaJobNode) && (job.TypeName == "include"))
            {
                // Three Parent steps climb from the job to the module container. The include job's
                // Name is used as a module name: an include job named X opens module X from that
                // container.
                CDataContainer_Modul dc = job.Parent.Parent.Parent;
                CData_Modul modul = dc.GetByName(job.Name);

                // Shows a message and returns when the named module does not exist.
                if (modul == null)
                {
                    CIRPub.CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                    return;
                }
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul);
            }
        }
    }
}
