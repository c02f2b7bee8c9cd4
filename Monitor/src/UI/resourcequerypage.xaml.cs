/*
 * Searches the global CIRData store for apps, flows, moduls and jobs that match a keyword, and
 * lists the hits in a data grid sorted by name. Callers first set the write-only search options
 * and JobPropertyInfoList, then call Refresh. Refresh clears or creates the shared mData
 * collection, fills it through SetData and the matching helpers, and rebinds the grid. As each
 * grid row loads, it gets the context menu for its object type and a double-click handler.
 * Double-clicking a row opens the attribute dialog for that object type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Reflection;
using Monitor.Model;

namespace Monitor.UI
{
    /// <summary>
    /// ResourceQueryPage.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceQueryPage : UserControl
    {
        #region Members

        /// <summary>
        /// 数据
        /// </summary>
        private ObservableCollection<DataClassResourceQuery> mData;

        /// <summary>
        /// 查询关键字
        /// </summary>
        private string searchText;
        /// <summary>
        /// 大小写
        /// </summary>
        private bool isCaseSensitive;

        /// <summary>
        /// 完整词
        /// </summary>
        private bool isWholeWords;

        /// <summary>
        /// 正则表达式
        /// </summary>
        private bool isRegularExpressions;

        /// <summary>
        /// 应用Object
        /// </summary>
        private bool isAppObject;

        /// <summary>
        /// 流程Object
        /// </summary>
        private bool isFlowObject;

        /// <summary>
        /// 模块Object
        /// </summary>
        private bool isModulObject;

        /// <summary>
        /// 作业Object
        /// </summary>
        private bool isJobObject;

        /// <summary>
        /// 作业的属性集
        /// </summary>
        private List<PropertyInfo> jobPropertyInfoList;

        #endregion //Members

        #region Contructors

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceQueryPage()
        {
            // InitializeComponent must run before the handler is attached, because it creates
            // dataGrid and the other named XAML elements.
            InitializeComponent();
            //DataGrid每一行绑定右键菜单
            dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
        }

        #endregion //Contructors

        #region Properties

        /// <summary>
        /// 查询关键字
        /// </summary>
        public string SearchText { set { searchText = value; } }

        /// <summary>
        /// 大小写
        /// </summary>
        public bool IsCaseSensitive { set { isCaseSensitive = value; } }

        /// <summary>
        /// 完整词
        /// </summary>
        public bool IsWholeWords { set { isWholeWords = value; } }

        /// <summary>
        /// 正则表达式
        /// </summary>
        public bool IsRegularExpressions { set { isRegularExpressions = value; } }

        /// <summary>
        /// 应用Object
        /// </summary>
        public bool IsAppObject { set { isAppObject = value; } }
        
        /// <summary>
        /// 流程Object
        /// </summary>
        public bool IsFlowObject { set { isFlowObject = value; } }

        /// <summary>
        /// 模块Object
        /// </summary>
        public bool IsModulObject { set { isModulObject = value; } }

        /// <summary>
        /// 作业Object
        /// </summary>
        public bool IsJobObject { set { isJobObject = value; } }

        /// <summary>
        /// 作业的属性集
        /// </summary>
        public List<PropertyInfo> JobPropertyInfoList { get { return jobPropertyInfoList; } set { jobPropertyInfoList = value; } }

        #endregion //Properties

        #region Event Handlers

        /// <summary>
        /// 绑定右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The row index is looked up in dataGrid.Items, which is the name-sorted sequence set
            // by Refresh, so the item matches the row as displayed. A row whose item is not a
            // DataClassResourceQuery gets neither a menu nor a double-click handler.
            DataClassResourceQuery dataClass = dataGrid.Items.GetItemAt(e.Row.GetIndex()) as DataClassResourceQuery;
            if (dataClass == null)
            {
                return;
            }
            // App, flow, modul and job rows share the four menus created once per page, one per
            // type.
            switch (dataClass.MoniObjectType)
            {
                case MoniObjectType.App:
                    e.Row.ContextMenu = mCIRContextMenuApp;
                    break;
                case MoniObjectType.Flow:
                    e.Row.ContextMenu = mCIRContextMenuFlow;
                    break;
                case MoniObjectType.Modul:
                    e.Row.ContextMenu = mCIRContextMenuModul;
                    break;
                case MoniObjectType.Job:
                    e.Row.ContextMenu = mCIRContextMenuJob;
                    break;
                default:
                    // Any other type gets a fresh menu that is collapsed, so that row shows no
                    // menu.
                    e.Row.ContextMenu = new WELVEMEX.CIRContextMenu();
                    e.Row.ContextMenu.Visibility = Visibility.Collapsed;
                    break;
            }
            // A DataGrid can raise LoadingRow more than once for the same row object when it
            // reuses rows. Removing the handler before adding it keeps exactly one handler per
            // row, so one double-click opens only one dialog.
            e.Row.MouseDoubleClick -= new MouseButtonEventHandler(Row_MouseDoubleClick);
            e.Row.MouseDoubleClick += new MouseButtonEventHandler(Row_MouseDoubleClick);
        }

        /// <summary>
        /// 双击显示属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridRow dataGridRow = sender as DataGridRow;
            if (dataGridRow == null)
            {
                return;
            }
            // This uses the same index lookup as dataGrid_LoadingRow, so it finds the item of the
            // row that was double-clicked.
            DataClassResourceQuery dataClass = dataGrid.Items.GetItemAt(dataGridRow.GetIndex()) as DataClassResourceQuery;
            if (dataClass == null)
            {
                return;
            }
            // Each case casts Tag to the data type its dialog expects; the cast yields null if Tag
            // holds another type. The App and Modul dialogs receive the data through a property,
            // the Flow and Job dialogs through the constructor. ShowDialog blocks until the dialog
            // closes.
            switch (dataClass.MoniObjectType)
            {
                case MoniObjectType.App:
                    AppAttributeDialogWindow appAttributeDialogWindow = new AppAttributeDialogWindow() { MApp = dataClass.Tag as CIRData.CData_App };
                    appAttributeDialogWindow.ShowDialog();
                    break;
                case MoniObjectType.Flow:
                    FlowAttributeDialogWindow flowAttributeDialogWindow = new FlowAttributeDialogWindow(dataClass.Tag as CIRData.CData_Flow);
                    flowAttributeDialogWindow.ShowDialog();
                    break;
                case MoniObjectType.Modul:
                    ModulAttributeDialogWindow modulAttributeDialogWindow = new ModulAttributeDialogWindow() { MModul = dataClass.Tag as CIRData.CData_Modul };
                    modulAttributeDialogWindow.ShowDialog();
                    break;
                case MoniObjectType.Job:
                    JobAttributeDialogWindow jobAttributeDialogWindow = new JobAttributeDialogWindow(dataClass.Tag as CIRData.CData_Job);
                    jobAttributeDialogWindow.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        #endregion //Event Handlers

        #region Method

        /// <summary>
        /// 设置数据
        /// </summary>
        private void SetData()
        {
            // Adds rows to mData without clearing it, so it relies on Refresh having cleared or
            // created the collection first. Each enabled type is queried and filtered on its own,
            // and all hits go into one collection.
            if (isAppObject)
            {
                // Apps, flows and moduls are matched on their own name only. The path joins the
                // names of the ancestors, so a flow "F1" under app "A" gets the path "/A/F1".
                List<CIRData.CData_App> tmpCData_AppList = Global.CIRData.GetAllCData_App().Where(c => MatchSearchText(c.AppName)).ToList();
                tmpCData_AppList.ForEach(c => mData.Add(new DataClassResourceQuery()
                {
                    Name = c.AppName,
                    MoniObjectType = MoniObjectType.App,
                    Path = string.Format("/{0}", c.AppName),
                    Tag = c
                }));
            }
            if (isFlowObject)
            {
                List<CIRData.CData_Flow> tmpCData_FlowList = Global.CIRData.GetAllCData_Flow().Where(c => MatchSearchText(c.FlowName)).ToList();
                tmpCData_FlowList.ForEach(c => mData.Add(new DataClassResourceQuery()
                {
                    Name = c.FlowName,
                    MoniObjectType = MoniObjectType.Flow,
                    Path = string.Format("/{0}/{1}", c.AppName, c.FlowName),
                    Tag = c
                }));
            }
            if (isModulObject)
            {
                List<CIRData.CData_Modul> tmpCData_ModulList = Global.CIRData.GetAllCData_Modul().Where(c => MatchSearchText(c.ModulName)).ToList();
                tmpCData_ModulList.ForEach(c => mData.Add(new DataClassResourceQuery()
                {
                    Name = c.ModulName,
                    MoniObjectType = MoniObjectType.Modul,
                    Path = string.Format("/{0}/{1}/{2}", c.AppName, c.FlowName, c.ModulName),
                    Tag = c
                }));
            }
            if (isJobObject)
            {
                // Jobs are not matched on their name. MatchJob instead tests the property values
                // listed in JobPropertyInfoList, while the path still ends in the job's Name.
                List<CIRData.CData_Job> tmpCData_JobList = Global.CIRData.GetAllCData_Job().Where(c => MatchJob(c)).ToList();
                tmpCData_JobList.ForEach(c => mData.Add(new DataClassResourceQuery()
                {
                    Name = c.Name,
                    MoniObjectType = MoniObjectType.Job,
                    Path = string.Format("/{0}/{1}/{2}/{3}", c.AppName, c.FlowName, c.ModulName, c.Name),
                    Tag = c
                }));
            }
        }

        /// <summary>
        /// 判断作业是否匹配
        /// </summary>
        /// <param name="job">作业</param>
        /// <returns>匹配-true;不匹配-false</returns>
        private bool MatchJob(CIRData.CData_Job job)
        {
            // Returns true at the first listed property whose value matches and skips the rest. An
            // empty list gives false. A null list throws when the foreach starts, so
            // JobPropertyInfoList must be set before searching jobs.
            bool match = false;
            string input = string.Empty;
            foreach (var property in jobPropertyInfoList)
            {
                // Each listed property is read again by name from the job's runtime type; a
                // property whose value is null is treated as empty text.
                input = Convert.ToString(job.GetType().GetProperty(property.Name).GetValue(job, null));
                if (MatchSearchText(input))
                {
                    match = true;
                    break;
                }
                else
                {
                    input = string.Empty;
                }
            }
            return match;
        }

        /// <summary>
        /// 判断是否匹配查询关键字
        /// </summary>
        /// <param name="input">用于判断的字符串</param>
        /// <returns>匹配-true;不匹配-false</returns>
        private bool MatchSearchText(string input)
        {
            bool isMatch = false;
            // In regular-expression mode the case-sensitive and whole-word options are ignored,
            // and the pattern is compiled again for every tested string. An invalid pattern throws
            // ArgumentException, which propagates through SetData out of Refresh.
            if (isRegularExpressions)
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(searchText);
                System.Text.RegularExpressions.Match match = regex.Match(input);
                return match.Success;
            }
            // The lowered keyword is written back to the searchText field. After a
            // case-insensitive search, the stored keyword stays lowercase until SearchText is set
            // again.
            if (!isCaseSensitive)
            {
                input = input.ToLower();
                searchText = searchText.ToLower();
            }
            // Whole-word mode compares the entire string. For example, "job1" equals "JOB1" only
            // when case is ignored, and it never matches "job12".
            if (isWholeWords)
            {
                isMatch = searchText == input;
            }
            else
            {
                // Substring mode: ignoring case, the keyword "ob" matches "Job1" because "job1"
                // contains "ob".
                isMatch = input.Contains(searchText);
            }
            return isMatch;
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void Refresh()
        {
            // The collection is created on the first call and reused later. Clearing it ensures
            // that SetData's additions replace the previous results rather than adding to them.
            if (mData == null)
            {
                mData = new ObservableCollection<DataClassResourceQuery>();
            }
            else
            {
                mData.Clear();
            }
            SetData();
            // Setting ItemsSource to null first makes the grid drop its current rows. The grid
            // then receives a sequence of mData sorted by Name, not the collection itself.
            dataGrid.ItemsSource = null;
            dataGrid.ItemsSource = mData.OrderBy(c => c.Name);
        }

        #endregion //Method

        #region ContextMenus

        /// <summary>
        /// right-clicking contextmenu of app
        /// </summary>
        private WELVEMEX.CIRContextMenu mCIRContextMenuApp = new CIRContextMenuResourceQueryPage(MoniObjectType.App);
        
        /// <summary>
        /// right-clicking contextmenu of flow
        /// </summary>
        private WELVEMEX.CIRContextMenu mCIRContextMenuFlow = new CIRContextMenuResourceQueryPage(MoniObjectType.Flow);

        /// <summary>
        /// right-clicking contextmenu of modul
        /// </summary>
        private WELVEMEX.CIRContextMenu mCIRContextMenuModul = new CIRContextMenuResourceQueryPage(MoniObjectType.Modul);

        /// <summary>
        /// right-clicking contextmenu of job
        /// </summary>
        private WELVEMEX.CIRContextMenu mCIRContextMenuJob = new CIRContextMenuResourceQueryPage(MoniObjectType.Job);
        #endregion
    }
}
