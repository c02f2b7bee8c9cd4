/*
 * Window that edits which jobs another job depends on, stored in a LeanValueTran as a
 * comma-separated string of job names. The data constructor parses that string into
 * quoteCollection, then builds a tree of the flow's modules. Selecting a module or running a
 * search fills jobCollection, and hyperlinks in its rows add jobs to quoteCollection or remove
 * them. OK joins the referenced names back into LeanInfo and closes, while cancel closes without
 * touching it. Every lookup goes through the flow named by the edited job's AppName and FlowName.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Runtime;
using CIRData;
using CIRPub;
namespace WELVEMEX
{
    /// <summary>
    /// LeanEdit.xaml 的交互逻辑
    /// </summary>
    public partial class LeanEdit : Window
    {
        /// <summary>
        /// Module last picked in the tree, set by moduleItem_Selected.
        /// </summary>
        private CData_Modul moduleInfo;
        /// <summary>
        /// Jobs added through Quote_Click in this session, removed again by RemoveQuote_Click.
        /// </summary>
        private List<CData_Job> addList = new List<CData_Job>();

        private CIRData.CIRData mCirData;
        private LeanValueTran mLeanValueTran;

        /// <summary>
        /// Candidate jobs bound to selectionModulesJobList, filled by module selection or search.
        /// </summary>
        private ObservableCollection<CData_Job> jobCollection = new ObservableCollection<CData_Job>();
        /// <summary>
        /// Jobs currently referenced, bound to QuoteList; btnOK_Click builds LeanInfo from this
        /// collection.
        /// </summary>
        private ObservableCollection<CData_Job> quoteCollection = new ObservableCollection<CData_Job>();
        /// <summary>
        /// Emptied whenever the QuoteList selection changes.
        /// </summary>
        private ObservableCollection<CData_Job> selectedQuoteCollection = new ObservableCollection<CData_Job>();

        /// <summary>
        /// Leaves mCirData and mLeanValueTran unset, so only layout and edit-mode setup run.
        /// </summary>
        public LeanEdit()
        {
            InitializeComponent();

            this.IsReadOnly = false;
        }

        public LeanEdit(CIRData.CIRData cirData, LeanValueTran leanValueTran)
        {
            InitializeComponent();

            this.mLeanValueTran = leanValueTran;

            //添加系统配置颜色
            this.Background = new SolidColorBrush(PubBase.base_SystemButtonColor());

            // Both fields must be assigned before the two init calls below, which read them.
            this.mCirData = cirData;

            //初始化引用
            InitQuoteCollection();
            InitModuleTree();

            // The collections are observable, so later adds and clears appear in the bound lists
            // without rebinding.
            this.QuoteList.DataContext = quoteCollection;
            this.selectionModulesJobList.DataContext = jobCollection; ;
        }

        private bool mIsReadOnly = false;
        /// <summary>
        /// Write-only switch: true disables the job grid, hides OK and relabels cancel as exit;
        /// false restores editing.
        /// </summary>
        public bool IsReadOnly
        {
            set
            {
                this.mIsReadOnly = value;
                if (mIsReadOnly)
                {
                    this.selectionModulesJobList.IsEnabled = false;
                    this.Title = "依赖属性【只读】";
                    this.btnOK.Visibility = Visibility.Hidden;
                    this.btnCancel.Content = "退出";
                }
                else
                {
                    this.selectionModulesJobList.IsEnabled = true;
                    this.Title = "依赖属性编辑器";
                    this.btnOK.Visibility = Visibility.Visible;
                    this.btnCancel.Content = "取消";
                }
            }

        }

        private void InitModuleTree()
        {
            // Builds one expanded root node for the flow, with one child per module carrying the
            // module in Tag.
            CData_Flow flow = mCirData.GetDataObject_Flow(mLeanValueTran.Job.AppName, mLeanValueTran.Job.FlowName);
            TreeViewItem rootItem = new TreeViewItem();
            rootItem.Header = flow.FlowName;
            rootItem.IsExpanded = true;
            moduleTree.Items.Add(rootItem);

            if (flow.DataContainer_Modul.List.Count > 0)
            {
                TreeViewItem moduleItem;
                foreach (CData_Modul module in flow.DataContainer_Modul.List)
                {
                    moduleItem = new TreeViewItem();
                    moduleItem.Header = module.ModulName;
                    moduleItem.Tag = module;
                    // Only module nodes get this handler, so selecting the root changes nothing.
                    moduleItem.Selected += new RoutedEventHandler(moduleItem_Selected);
                    rootItem.Items.Add(moduleItem);
                }
            }
        }

        /// <summary>
        /// 模块选择事件处理函数
        /// </summary>
        private void moduleItem_Selected(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            moduleInfo = item.Tag as CData_Modul;
            List<CData_Job> jobList = moduleInfo.DataContainer_Job.ToListNode();

            // Shows the chosen module's jobs in the candidate grid.
            CopyToCollection(this.jobCollection, jobList);
        }

        /// <summary>
        /// Replaces contents only when the list has items; picking a module with no jobs leaves the
        /// previous jobs shown.
        /// </summary>
        private void CopyToCollection(ObservableCollection<CData_Job> collection, List<CData_Job> list)
        {
            if (list.Count > 0)
            {
                collection.Clear();
                foreach (CData_Job job in list)
                {
                    collection.Add(job);
                }
            }
        }

        /// <summary>
        /// 初始化原始容器：
        /// 从原始的jobParam中解析
        /// </summary>
        private void InitQuoteCollection()
        {
            CData_Flow flow = mCirData.GetDataObject_Flow(mLeanValueTran.Job.AppName, mLeanValueTran.Job.FlowName);

            // Null or blank LeanInfo leaves quoteCollection empty.
            if (mLeanValueTran.LeanInfo != null && mLeanValueTran.LeanInfo.Trim().Length > 0)
            {
                // "A,,B" splits into "A", "" and "B"; the empty entry is skipped, and entries are
                // compared untrimmed, so " B" does not match "B".
                string[] leanArray = mLeanValueTran.LeanInfo.Split(',');
                foreach (string lean in leanArray)
                {
                    if (lean.Trim().Length > 0)
                    {
                        // Where returns a sequence, never null, so this keeps every module; the
                        // name filter takes effect on the next line.
                        List<CData_Modul> moduleList = flow.DataContainer_Modul.List.Where(t => t.DataContainer_Job.ToListNode().Where(w => w.Name == lean) != null).ToList();
                        foreach (CData_Modul module in moduleList)
                        {
                            List<CData_Job> jobList = module.DataContainer_Job.ToListNode().Where(w => w.Name == lean).ToList();
                            foreach (CData_Job job in jobList)
                            {
                                //过滤掉自身资源对象
                                if (job != mLeanValueTran.Job)
                                {
                                    // A name shared by jobs in several modules, or listed twice,
                                    // adds each match.
                                    quoteCollection.Add(job);
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 确定按钮
        /// 将quoteCollection的对象名称连接为一个字符串放入mLeanValueTran的LeanInfo属性
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            //拼装LeanInfo的值
            this.mLeanValueTran.LeanInfo = "";
            // With A and B referenced this yields "A,B,", and the trailing comma is cut below to
            // "A,B".
            foreach (CData_Job job in this.quoteCollection)
            {
                mLeanValueTran.LeanInfo += job.Name + ",";
            }

            // Zero referenced jobs leave an empty string, so nothing is trimmed.
            if (this.mLeanValueTran.LeanInfo.Length > 0)
            {
                this.mLeanValueTran.LeanInfo = this.mLeanValueTran.LeanInfo.Substring(0, this.mLeanValueTran.LeanInfo.Length - 1);
            }
            else
            {
                this.mLeanValueTran.LeanInfo = string.Empty;
            }


            // The result stays in mLeanValueTran, the object passed into the constructor.
            this.Close();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 引用按钮
        /// </summary>
        private void Quote_Click(object sender, RoutedEventArgs e)
        {
            //获取当前记录
            CData_Job job = (sender as Hyperlink).Tag as CData_Job;
            // The job comes from the clicked link's Tag, not from the grid's selected row.
            if (job == null)
                return;

            // Contains uses the job's Equals, so quoting the same job twice only shows a message.
            if (!quoteCollection.Contains(job))
            {
                quoteCollection.Add(job);
                //特殊处理
                addList.Add(job);

                // Hides the Label holding the link so that row no longer offers quoting.
                Hyperlink link = sender as Hyperlink;
                Label label = link.Parent as Label;
                label.Visibility = Visibility.Hidden;
            }
            else
            {
                CIRMessageBox.ShowInfo("该资源已经存在");
            }
        }

        /// <summary>
        /// 撤销引用按钮
        /// </summary>
        private void RemoveQuote_Click(object sender, RoutedEventArgs e)
        {
            // Like Quote_Click, the job comes from the link's Tag.
            CData_Job job = (sender as Hyperlink).Tag as CData_Job;
            if (job == null)
                return;

            // The add link's Label in the grid stays hidden until Hyperlink_Loaded runs again for
            // that row.
            if (quoteCollection.Contains(job))
            {
                quoteCollection.Remove(job);
                addList.Remove(job);
            }
            else
            {
                CIRMessageBox.ShowInfo("该资源已经移除引用");
            }
        }

        /// <summary>
        /// 已引用列表的选择事件
        /// </summary>
        private void QuoteList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.selectedQuoteCollection.Clear();
        }

        /// <summary>
        /// 加载超链接控件命令
        /// </summary>
        private void Hyperlink_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs as each row's link loads, so after a module switch or search, rows for
            // already-referenced jobs hide their add link.
            Hyperlink link = sender as Hyperlink;
            CData_Job job = link.Tag as CData_Job;
            Label label = link.Parent as Label;
            if (quoteCollection.Contains(job))
            {
                label.Visibility = Visibility.Hidden;
            }
            else
            {
                label.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 搜索按钮
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Clears first, so a search with no matches empties the grid, unlike CopyToCollection.
            jobCollection.Clear();
            // Empty text matches every name, since Contains("") is true, listing all jobs in the
            // flow.
            string searchContent = this.txtSearch.Text.Trim();

            CData_Flow flow = mCirData.GetDataObject_Flow(mLeanValueTran.Job.AppName, mLeanValueTran.Job.FlowName);
            List<CData_Modul> moduleList = flow.DataContainer_Modul.List.Where(t => t.DataContainer_Job.ToListNode().Where(w => w.Name.Contains( searchContent)) != null).ToList();
            foreach (CData_Modul module in moduleList)
            {
                // string.Contains is ordinal and case-sensitive, so "job" does not find "Job1".
                List<CData_Job> jobList = module.DataContainer_Job.ToListNode().Where(w => w.Name.Contains(searchContent)).ToList();
                foreach (CData_Job job in jobList)
                {
                    jobCollection.Add(job);
                }
            }
        }
    }
}
