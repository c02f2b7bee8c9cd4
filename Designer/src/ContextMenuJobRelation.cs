/*
 * Context menu for the module designer's relation view that moves between modules of a flow and
 * opens the code editor or property window. The three navigation items use local click handlers,
 * while the code and property items run shared commands from Commands. Each time the menu opens,
 * it reads the active dock document as a module designer and enables items from its module and
 * selected job. Every click handler reads that same active document again, so the menu and its
 * handlers all depend on the active document being a module designer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using AvalonDock;
using CIRPub;

namespace Designer
{
    class ContextMenuJobRelation : CIRContextMenu, System.IDisposable
    {
        /// <summary>
        /// Reused for both command items, so after construction it refers only to the property
        /// item.
        /// </summary>
        CIRMenuItem item;
        CIRMenuItem itemMainModul;
        CIRMenuItem itemLastModul;
        CIRMenuItem itemNextModul;

        /// <summary>
        /// Items are added in display order: three navigation items, a separator, the code switch,
        /// a separator, then the property item.
        /// </summary>
        public ContextMenuJobRelation()
        {
            itemMainModul = new CIRMenuItem("主模块",null,
                CIRResources.ECommonICON.BMMainModule);
            itemMainModul.Click += new RoutedEventHandler(itemMainModule_Click);
            this.Items.Add(itemMainModul);
            itemLastModul = new CIRMenuItem("上级模块", null,
                CIRResources.ECommonICON.BMLastModul);
            itemLastModul.Click += new RoutedEventHandler(itemLastModule_Click);
            this.Items.Add(itemLastModul);
            itemNextModul = new CIRMenuItem("子模块",null,
                CIRResources.ECommonICON.NULLICON);
            itemNextModul.Click += new RoutedEventHandler(itemNextModul_Click);
            this.Items.Add(itemNextModul);
            this.Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("切换代码", Commands.CMDShowModulXmlEditor, CIRResources.ECommonICON.BMModulCode);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("当前节点属性", Commands.CMDShowPropertyForm, CIRResources.ECommonICON.BMProperty);
            this.Items.Add(item);
            this.Opened += new RoutedEventHandler(ContextMenuJobRelation_Opened);
        }

        void ContextMenuJobRelation_Opened(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner modeldesigner
                = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

            CData_Job job = modeldesigner.MDataModul.DataContainer_Job.SelectedJob;
            // The child item is enabled only when the selected job's TypeName is exactly
            // "include"; the click handler adds a NodeAttr check on top of this.
            itemNextModul.IsEnabled = (job.TypeName == "include") ? true : false;
            // The main and parent items share one rule. Both are disabled while the shown module
            // is its flow's start module, which is reached two Parent steps up (module container,
            // then flow).
            itemMainModul.IsEnabled = (modeldesigner.MDataModul == 
                modeldesigner.MDataModul.Parent.Parent.StartModul) ? false : true;
            itemLastModul.IsEnabled = (modeldesigner.MDataModul ==
                modeldesigner.MDataModul.Parent.Parent.StartModul) ? false : true;

           
        }

        void itemMainModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner modeldesigner
                = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

            // modul.Parent is the module container, and its Parent is the flow that holds
            // StartModul; nothing opens when the flow has no start module.
            var datacontainer = modeldesigner.MDataModul.Parent;
            //该流的主模块
            if (datacontainer.Parent.StartModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(datacontainer.Parent.StartModul);
            }
        }

        void itemLastModule_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner modeldesigner
                = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

            // When LastModul is null, the click opens nothing.
            if (modeldesigner.MDataModul.LastModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modeldesigner.MDataModul.LastModul);
            }
        }

        void itemNextModul_Click(object sender, RoutedEventArgs e)
        {
            DocumentContentModulDesigner modeldesigner
                = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

            //图元类型为INCLUDE且不是引用类型再计算子模块
            var job = modeldesigner.MDataModul.DataContainer_Job.SelectedJob;
            // Only a plain include job, with NodeAttr jnaJobNode, has a child module. Its name is the
            // module name, looked up among the flow's modules.
            if (job.NodeAttr == EJobNodeAttr.jnaJobNode && job.TypeName == "include")
            {
                // Three steps up from the job lead to the job container, then the module, then the
                // flow's module container, which is searched by the job's name.
                var datacontainer = job.Parent.Parent.Parent;
                CData_Modul nextmodul = datacontainer.GetByName(job.Name);
                if (nextmodul == null)
                {
                    // Shows a notice when no module matches and opens nothing.
                    CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                    return;
                }
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(nextmodul);
            }
        }

        /// <summary>
        /// Only sets item fields to null; the items stay in Items and their Click handlers stay
        /// attached.
        /// </summary>
        public void Dispose()
        {
            this.itemMainModul = null;
            this.itemLastModul = null;
            this.item = null;
        }
    }
}
