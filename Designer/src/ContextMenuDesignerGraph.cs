/*
 * Builds the right-click menu for the module graph designer and keeps its navigation entries in
 * step with the active designer document. Three entries have click handlers that open another
 * module's job-relation view through ShowModulDesignerJobRelation: the start module, the module in
 * LastModul, and the module named by a selected include node. The remaining entries take their
 * action from shared commands. Each time the menu opens, the Opened handler recomputes which
 * navigation entries are enabled from the active document's module and selected job.
 */
using System.Windows.Controls;
using System.Windows;
using WELVEMEX;
using CIRData;

namespace Designer
{
    //引用节点右键菜单==================================//
    /// <summary>
    /// 引用节点右键菜单
    /// </summary>
    public class ContextMenuDesignerGraph : CIRContextMenu
    {
        /// <summary>
        /// Kept as fields because the Opened handler sets their IsEnabled state each time the menu
        /// is shown.
        /// </summary>
        private CIRMenuItem itemMainModul;//主模块
        private CIRMenuItem itemLastModul;//上级模块
        private CIRMenuItem itemNextModul;//下级模块

        
        /// <summary>
        /// Holder used only while the constructor adds the command-bound entries; it is set to null
        /// at the end.
        /// </summary>
        private CIRMenuItem item;
        /// <summary>
        /// 构造
        /// </summary>
        public ContextMenuDesignerGraph()
            : base()
        {

            //主模块
            itemMainModul = new CIRMenuItem("主模块", null, CIRResources.ECommonICON.BMMainModule);
            // The three navigation entries pass no command, so their behaviour comes only from the
            // click handlers in this class.
            itemMainModul.Click += new RoutedEventHandler(this.itemMainModule_Click);
            this.Items.Add(itemMainModul);

            //上级模块
            itemLastModul = new CIRMenuItem("上级模块", null, CIRResources.ECommonICON.BMLastModul);
            itemLastModul.Click += new RoutedEventHandler(this.itemLastModule_Click);
            this.Items.Add(itemLastModul);

            //下级模块
            itemNextModul = new CIRMenuItem("子模块", null, CIRResources.ECommonICON.NULLICON);
            itemNextModul.Click += new RoutedEventHandler(this.itemNextModul_Click);
            this.Items.Add(itemNextModul);

            this.Items.Add(new CIRMenuSplider());

            //项目窗口
            item = new CIRMenuItem("切换代码", Commands.CMDShowModulXmlEditor, CIRResources.ECommonICON.BMModulCode);
            // This entry and the two after the next separator get their action from the Commands
            // object passed to the item, not from a handler here.
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("到当前项", Commands.CMDRelationAndTreeToSelected, CIRResources.ECommonICON.BMRelationCurrItem);
            this.Items.Add(item);
            item = new CIRMenuItem("当前节点属性", Commands.CMDShowPropertyForm, CIRResources.ECommonICON.BMProperty);
            this.Items.Add(item);
            
            // Clearing the field does not remove the entries; they stay in Items.
            item = null;
           
            // Enabled states are worked out on every opening, because the active document and its
            // selected job can change between openings.
            this.Opened += this.ContextMenuJobRelation_Opened;

        }

        //前台作业关系面板被打开时===============================//
        private void ContextMenuJobRelation_Opened(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument 
                as DocumentContentModulDesigner;

            // Reset to disabled on each opening so a state left from an earlier opening cannot
            // carry over; only a selected job node whose TypeName is "include" turns it back on.
            this.itemNextModul.IsEnabled = false;

            CData_Job job = doc.MDataModul.DataContainer_Job.SelectedJob;
            if (job != null)
            {
                if ((job.NodeAttr == EJobNodeAttr.jnaJobNode) && (job.TypeName == "include"))
                {
                    this.itemNextModul.IsEnabled = true;

                }
            }


            // Parent.Parent.StartModul is the same start module the main-module handler opens;
            // when the designer already shows it, both upward entries are disabled, otherwise both
            // are enabled whether or not LastModul is set.
            if (doc.MDataModul == doc.MDataModul.Parent.Parent.StartModul)
            {
                this.itemMainModul.IsEnabled = false;
                this.itemLastModul.IsEnabled = false;
            }
            else
            {
                this.itemMainModul.IsEnabled = true;
                this.itemLastModul.IsEnabled = true;
            }

        }

        //切换到主模块============================================//
        private void itemMainModule_Click(object sender, RoutedEventArgs e)
        {

            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument
                as DocumentContentModulDesigner;

            CDataContainer_Modul container = doc.MDataModul.Parent;

            // Nothing is opened when there is no start module.
            if (container.Parent.StartModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(container.Parent.StartModul);
               
                
            }
        }
        //切换到上级模块=======================================//
        private void itemLastModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument
                as DocumentContentModulDesigner;
            // Nothing is opened when the module has no LastModul.
            if (doc.MDataModul.LastModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(doc.MDataModul.LastModul);
            }
        }

        //切换到下级模块=======================================//
        private void itemNextModul_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument
                as DocumentContentModulDesigner;

            CData_Job job = doc.MDataModul.DataContainer_Job.SelectedJob;

            // Repeats the include check from the Opened handler before the target module is looked
            // up.
            if ((job.NodeAttr == EJobNodeAttr.jnaJobNode) && (job.TypeName == "include"))
            {
                // Three Parent steps lead from the job up to the module container, where the
                // target is found by the job's Name: an include job named M opens the module named
                // M.
                CDataContainer_Modul container = job.Parent.Parent.Parent;
                CData_Modul modul = container.GetByName(job.Name);
                if (modul == null)
                {
                    // The message is shown and no module is opened.
                    CIRPub.CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                    return;
                }
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul);


            }
        }

    }
}
