/*
 * A context menu for a job node on the graph monitor page, rebuilt from scratch each time it
 * opens. The Opened handler finds the graph page on the top MDI child and reads the selected job
 * of that page's module. It then decides whether the job is a nested include. GetCommonItems
 * creates new navigation, code, log and attribute items and stores three navigation items in
 * fields so that the handler can enable or disable them. GetJobCommandItems supplies the job
 * command block, and the rerun submenu is spliced into one of the two lists before everything is
 * copied into Items.
 */
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using WPF.MDI;
using System.Collections.Generic;

namespace Monitor.UI
{
    public class ContextMenuGraphJob : CIRContextMenu
    {
        /// <summary>
        /// Scratch field reused while building the lists; after GetCommonItems it holds the
        /// attributes item.
        /// </summary>
        CIRMenuItem mItem = null;
        /// <summary>
        /// Reassigned on every open by GetCommonItems, so it is null until the menu has opened
        /// once.
        /// </summary>
        CIRMenuItem itemMainModul;
        CIRMenuItem itemLastModul;
        CIRMenuItem itemNextModul;
        CIRMenuItem itemModulCode;
        CIRMenuItem itemJobLog;

        /// <summary>
        /// Items are not created here; they are built in the Opened handler so that they match the
        /// selection at the moment the menu appears.
        /// </summary>
        public ContextMenuGraphJob()
        {
            this.Opened += new System.Windows.RoutedEventHandler(ContextMenuJobRelation_Opened);
        }

        /// <summary>
        /// Evaluated again on every access. It returns null if the top MDI child is not a
        /// CIRMdiChild, if that child has no current page, or if the page is not a
        /// UserControlGraphMoni.
        /// </summary>
        private UserControlGraphMoni mCurrGraphMoni
        {
            get
            {
                CIRMdiChild mdiChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
                if (mdiChild == null) return null;
                MoniWindowBase mMoniPage = mdiChild.GetCurrPage();
                if (mMoniPage == null) return null;
                return mMoniPage as UserControlGraphMoni;
            }
        }

        /// <summary>
        /// Returns a new list on each call, so its indices are stable: 0 lock, 1 lock cancel, 2
        /// separator, 3 enable, 4 disable, 5 separator, 6 date check on, 7 date check off, 8
        /// separator, 9 skip, 10 break, 11 separator, 12 analyse.
        /// </summary>
        private List<object> GetJobCommandItems()
        {
            List<object> items = new List<object>();
            mItem = new CIRMenuItem("任务锁定", Commands.CMDJobLock, ECommonICON.BMJobLock);
            items.Add(mItem);
            mItem = new CIRMenuItem("锁定取消", Commands.CMDJobLockCancel, ECommonICON.BMJobLockCancel);
            items.Add(mItem);
            items.Add(new CIRMenuSplider());
            mItem = new CIRMenuItem("启用任务", Commands.CMDJobEnable, ECommonICON.BMJobEnable);
            items.Add(mItem);
            mItem = new CIRMenuItem("禁用任务", Commands.CMDJobDisable, ECommonICON.BMJobDisable);
            items.Add(mItem);
            items.Add(new CIRMenuSplider());
            mItem = new CIRMenuItem("启用日期判断", Commands.CMDJobPeriodEnable, ECommonICON.BMJobPeriodEnable);
            items.Add(mItem);
            mItem = new CIRMenuItem("禁用日期判断", Commands.CMDJobPeriodDisable, ECommonICON.BMJobPeriodDisable);
            items.Add(mItem);
            items.Add(new CIRMenuSplider());
            mItem = new CIRMenuItem("强制通过", Commands.CMDJobSkip, ECommonICON.BMJobSkip);
            items.Add(mItem);
            mItem = new CIRMenuItem("任务中断", Commands.CMDJobBreak, ECommonICON.BMJobBreak);
            items.Add(mItem);
            items.Add(new CIRMenuSplider());
            mItem = new CIRMenuItem("条件分析", Commands.CMDJobAnalyse, ECommonICON.BMJobAnalyse);
            items.Add(mItem);
            return items;
        }

        /// <summary>
        /// Layout by index: 0 main module, 1 parent module, 2 child module, 3 separator, 4 view
        /// code (shown with the F12 gesture), 5 job log, 6 separator, 7 node attributes.
        /// </summary>
        private List<object> GetCommonItems()
        {
            List<object> items = new List<object>();
            itemMainModul = new CIRMenuItem("主模块", Commands.CMDGraphMoniMainModul, ECommonICON.BMMainModule);
            items.Add(itemMainModul);
            itemLastModul = new CIRMenuItem("上级模块", Commands.CMDGraphMoniLastModul, ECommonICON.BMLastModul);
            items.Add(itemLastModul);
            itemNextModul = new CIRMenuItem("子模块", Commands.CMDGraphMoniNextModul, ECommonICON.BMNextModul);
            items.Add(itemNextModul);
            items.Add(new CIRMenuSplider());
            itemModulCode = new CIRMenuItem("查看代码", Commands.CMDShowModulCodeFromMoniPage, ECommonICON.BMModulCode, Monitor.Control.MainWindowCommandBinding.F12);
            items.Add(itemModulCode);
            itemJobLog = new CIRMenuItem("任务日志", Commands.CMDShowJobLog, ECommonICON.BMJobLog);
            items.Add(itemJobLog);
            items.Add(new CIRMenuSplider());
            mItem = new CIRMenuItem("节点属性", Commands.CMDShowJobAttribute);
            items.Add(mItem);
            return items;
        }

        private void ContextMenuJobRelation_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Old items are cleared first. If either early return below is taken, the menu opens
            // with no items at all.
            this.Items.Clear();
            // This call must come before the IsEnabled lines, because it is what creates the item
            // fields those lines set.
            List<object> result = GetCommonItems();
            itemNextModul.IsEnabled = false;
            itemMainModul.IsEnabled = false;
            itemLastModul.IsEnabled = false;
            if (mCurrGraphMoni == null) return;
            if (mCurrGraphMoni.MModul == null) return;
            CData_Job mJob = mCurrGraphMoni.MModul.DataContainer_Job.SelectedJob;
            bool IsInClude = false;
            if (mJob != null)
            {
                // Only a job node of type "include" counts as nested. For such a job only
                // the common items and rerun are listed, without the job commands.
                IsInClude = (mJob.NodeAttr == EJobNodeAttr.jnaJobNode && mJob.TypeName == "include");
            }
            // Main and parent navigation are enabled only when the current module is not the
            // StartModul of Parent.Parent. Both items use the same test.
            itemMainModul.IsEnabled = mCurrGraphMoni.MModul != mCurrGraphMoni.MModul.Parent.Parent.StartModul;
            itemLastModul.IsEnabled = mCurrGraphMoni.MModul != mCurrGraphMoni.MModul.Parent.Parent.StartModul;
            // This item has no command and acts only as a submenu parent: it holds "rerun current
            // job" and "rerun all dependent jobs".
            CIRMenuItem itemRunCmd = new CIRMenuItem("任务重跑", null, ECommonICON.BMJobReRun);
            CIRMenuItem item = new CIRMenuItem("当前任务重跑", Commands.CMDJobReRun, ECommonICON.BMJobReRun);
            itemRunCmd.Items.Add(item);
            item = new CIRMenuItem("所有被依赖任务重跑", Commands.CMDJobReRunForLean, ECommonICON.BMJobReRun);
            itemRunCmd.Items.Add(item);

            if (IsInClude)
            {
                //进入嵌套模块名的菜单
                itemNextModul.IsEnabled = true;
                //任务重跑
                result.Insert(4, itemRunCmd);
                // The list holds both menu items and separators, so each entry is cast to its own
                // type before it is added. Entries of any other type are skipped.
                foreach (object obj in result)
                {
                    if (obj is CIRMenuItem)
                    {
                        this.Items.Add(obj as CIRMenuItem);
                    }
                    else if (obj is CIRMenuSplider)
                    {
                        this.Items.Add(obj as CIRMenuSplider);
                    }
                }
            }
            else
            {
                // For a normal job the menu shows the job commands first, then a separator, then
                // the common items.
                itemNextModul.IsEnabled = false;

                List<object> jobItems = GetJobCommandItems();
                // Index 10 places the rerun submenu after skip and before break, in the same
                // run-control group.
                jobItems.Insert(10, itemRunCmd);
                foreach (object obj in jobItems)
                {
                    if (obj is CIRMenuItem)
                    {
                        this.Items.Add(obj as CIRMenuItem);
                    }
                    else if (obj is CIRMenuSplider)
                    {
                        this.Items.Add(obj as CIRMenuSplider);
                    }
                }
                // Separates the job command block from the common navigation block.
                this.Items.Add(new CIRMenuSplider());
                foreach (object obj in result)
                {
                    if (obj is CIRMenuItem)
                    {
                        this.Items.Add(obj as CIRMenuItem);
                    }
                    else if (obj is CIRMenuSplider)
                    {
                        this.Items.Add(obj as CIRMenuSplider);
                    }
                }
            }
        }
    }
}
