/*
 * Builds a WPF search panel above a ResourceQueryPage and keeps that page's query settings in step
 * with the panel's checkboxes. The constructor lays out the controls, wires their Click events,
 * then pushes the initial match flags, task attribute list and object filter to the page, so the
 * page starts out matching the boxes. Each filter group has a header checkbox that shows its
 * children as checked, unchecked or indeterminate, and that sets all of them when clicked.
 * Unchecking the task object disables and clears the task attribute group. The query button copies
 * the trimmed text to the page and asks it to refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using System.Reflection;
using System.Collections.Generic;

namespace Monitor.UI
{
    public class UserControlResourceQuery : UserControl
    {
        #region 筛选条件
        
        /// <summary>
        /// Row currently selected in the results grid. Because of the as cast, this is null when
        /// nothing is selected or when the selected item is not a DataClassResourceQuery.
        /// </summary>
        public Model.DataClassResourceQuery SelectItem
        {
            get
            {
                return mResourceQueryPage.dataGrid.SelectedItem as Model.DataClassResourceQuery;
            }
        }

        private void mMonitorButtonRedo_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mMonitorButtonQuery_Click(object sender, RoutedEventArgs e)
        {
            // The text is stored on the page before Refresh so that the refresh runs with it.
            // Leading and trailing whitespace is dropped, so "  abc " searches for "abc".
            mResourceQueryPage.SearchText = mMonitorTextBoxButtonSearchText.Text.Trim();
            // Only ArgumentException is caught and shown as an alert. Any other exception from
            // Refresh propagates to the caller.
            try
            {
                mResourceQueryPage.Refresh();
            }
            catch (ArgumentException ex)
            {
                // An invalid pattern in pattern mode.
                CIRPub.CIRMessageBox.ShowAlert("查询条件无效:" + ex.Message);
            }
        }

        private void mCheckBoxJob_Click(object sender, RoutedEventArgs e)
        {
            // Handles the five task attribute boxes. A click from any other kind of sender is
            // ignored.
            CIRCheckBox checkBox = sender as CIRCheckBox;
            if (checkBox == null)
            {
                return;
            }

            // The header is recomputed from the children first. Then the page receives a new
            // attribute list built from the boxes that are checked now.
            SetCheckBoxAll(mCheckBoxJob_All, mWrapPanelJobAttribute.Children);
            SetJobPropertyInfos();
        }

        private void mCheckBoxJob_All_Click(object sender, RoutedEventArgs e)
        {
            CIRCheckBox checkBox = sender as CIRCheckBox;
            if (checkBox == null)
            {
                return;
            }

            // An indeterminate (null) header leaves the children as they are, but the list is
            // still rebuilt below.
            if (checkBox.IsChecked != null)
            {
                SetStateCheckBoxes(checkBox.IsChecked.Value, mWrapPanelJobAttribute.Children);
            }
            SetJobPropertyInfos();
        }

        /// <summary>
        /// Shared by the four object boxes. The header is resynced from them, then their states are
        /// copied to the page flags.
        /// </summary>
        private void mCheckBoxObject_Click(object sender, RoutedEventArgs e)
        {
            SetCheckBoxAll(mCheckBoxAllObject, mWrapPanelFilterObject.Children);
            SetObjectFilter();
        }

        private void mCheckBoxAllObject_Click(object sender, RoutedEventArgs e)
        {
            CIRCheckBox checkBox = sender as CIRCheckBox;
            if (checkBox == null)
            {
                return;
            }
            // Clicking the object header gives all four object boxes its new state;
            // SetObjectFilter then carries that state to the page.
            if (checkBox.IsChecked != null)
            {
                SetStateCheckBoxes(checkBox.IsChecked.Value, mWrapPanelFilterObject.Children);
            }
            SetObjectFilter();
        }

        private void mCheckBoxRegularExpressions_Click(object sender, RoutedEventArgs e)
        {
            // Regular expression mode excludes the other two options. Turning it on clears and
            // disables case-sensitive and whole-word matching. Turning it off only re-enables
            // them, so they stay unchecked until clicked again.
            if (mCheckBoxRegularExpressions.IsChecked == true)
            {
                mCheckBoxCaseSensitive.IsChecked = false;
            }
            mCheckBoxCaseSensitive.IsEnabled = !mCheckBoxRegularExpressions.IsChecked.Value;
            if (mCheckBoxRegularExpressions.IsChecked == true)
            {
                mCheckBoxWholeWords.IsChecked = false;
            }
            mCheckBoxWholeWords.IsEnabled = !mCheckBoxRegularExpressions.IsChecked.Value;

            // Called last so the page receives the flags as adjusted above, not the values from
            // before this click.
            SetSearchTextMatchCondition();
        }

        /// <summary>
        /// Copies the three match options onto the page. The .Value calls assume each box holds
        /// true or false, not null.
        /// </summary>
        private void SetSearchTextMatchCondition()
        {
            mResourceQueryPage.IsRegularExpressions = mCheckBoxRegularExpressions.IsChecked.Value;
            mResourceQueryPage.IsCaseSensitive = mCheckBoxCaseSensitive.IsChecked.Value;
            mResourceQueryPage.IsWholeWords = mCheckBoxWholeWords.IsChecked.Value;
        }

        private void mCheckBoxWholeWords_Click(object sender, RoutedEventArgs e)
        {
            SetSearchTextMatchCondition();
        }

        private void mCheckBoxCaseSensitive_Click(object sender, RoutedEventArgs e)
        {
            SetSearchTextMatchCondition();
        }

        /// <summary>
        /// Maps each checked task attribute box to a CData_Job property and hands the page a fresh
        /// list in the order the boxes sit in the panel. For example, with only
        /// mCheckBoxJob_AppName and mCheckBoxJob_JobName checked, the list is [AppName, Name]. With
        /// none checked, it is empty.
        /// </summary>
        private void SetJobPropertyInfos()
        {
            List<PropertyInfo> lstPropertyinfo = new List<PropertyInfo>();
            foreach (UIElement item in mWrapPanelJobAttribute.Children)
            {
                CIRCheckBox checkBox = item as CIRCheckBox;
                if (checkBox == null)
                {
                    return;
                }
                if (checkBox.IsChecked != true)
                {
                    continue;
                }
                // Matching is by the Name given in InitLayout. Renaming a box there without
                // changing its case here drops that attribute from the list without any error. Two
                // names differ from their properties: MoniTitleName maps to MoniTitle, and JobName
                // maps to Name.
                switch (checkBox.Name)
                {
                    case "mCheckBoxJob_AppName":
                        lstPropertyinfo.Add(typeof(CData_Job).GetProperty("AppName"));
                        break;
                    case"mCheckBoxJob_FlowName":
                        lstPropertyinfo.Add(typeof(CData_Job).GetProperty("FlowName"));
                        break;
                    case "mCheckBoxJob_ModulName":
                        lstPropertyinfo.Add(typeof(CData_Job).GetProperty("ModulName"));
                        break;
                    case "mCheckBoxJob_MoniTitleName":
                        lstPropertyinfo.Add(typeof(CData_Job).GetProperty("MoniTitle"));
                        break;
                    case "mCheckBoxJob_JobName":
                        lstPropertyinfo.Add(typeof(CData_Job).GetProperty("Name"));
                        break;
                }
            }
            mResourceQueryPage.JobPropertyInfoList = lstPropertyinfo;
        }
        
        /// <summary>
        /// Copies each object box's state onto the matching page flag, again matched by Name. It
        /// then lets the task attribute group follow the task object box.
        /// </summary>
        private void SetObjectFilter()
        {
            foreach (UIElement item in mWrapPanelFilterObject.Children)
            {
                CIRCheckBox checkBox = item as CIRCheckBox;
                if (checkBox == null)
                {
                    return;
                }
                switch (checkBox.Name)
                {
                    case "mCheckBoxAppObject":
                        mResourceQueryPage.IsAppObject = checkBox.IsChecked.Value;
                        break;
                    case "mCheckBoxFlowObject":
                        mResourceQueryPage.IsFlowObject = checkBox.IsChecked.Value;
                        break;
                    case "mCheckBoxModulObject":
                        mResourceQueryPage.IsModulObject = checkBox.IsChecked.Value;
                        break;
                    case "mCheckBoxJobObject":
                        mResourceQueryPage.IsJobObject = checkBox.IsChecked.Value;
                        break;
                }
            }
            // Runs after the flags are set because it reads mCheckBoxJobObject to decide whether
            // the task attribute group is enabled.
            SetStateJobCheckBoxes();
        }

        /// <summary>
        /// Sets every CIRCheckBox in the collection to the same state and skips other elements. It
        /// does not touch the page, so each caller rebuilds the page settings afterwards.
        /// </summary>
        private void SetStateCheckBoxes(bool isChecked, UIElementCollection collection)
        {
            foreach (UIElement item in collection)
            {
                CIRCheckBox checkBox1 = item as CIRCheckBox;
                if (checkBox1 != null)
                {
                    checkBox1.IsChecked = isChecked;
                }
            }
        }

        /// <summary>
        /// Derives a header box's three-way state from its children: all checked gives true, none
        /// gives false, and any mix gives null (indeterminate). With five task attribute boxes and
        /// three of them checked, n is 3, so the header becomes null.
        /// </summary>
        private void SetCheckBoxAll(CIRCheckBox checkBoxAll, UIElementCollection collection)
        {
            int n = 0;
            foreach (UIElement item in collection)
            {
                CIRCheckBox checkBox1 = item as CIRCheckBox;
                if (checkBox1 != null)
                {
                    if ((checkBox1.IsChecked == true) && checkBox1.IsChecked != null)
                    {
                        n++;
                    }
                }
            }
            // n is compared with the count of all children, not only the checkboxes. An empty
            // collection gives 0 == 0 and is reported as true, because this branch is tested
            // before the n == 0 one.
            if (n == collection.Count)
            {
                checkBoxAll.IsChecked = true;
            }
            else if (n == 0)
            {
                checkBoxAll.IsChecked = false;
            }
            else
            {
                checkBoxAll.IsChecked = null;
            }
        }

        /// <summary>
        /// When the task object is unchecked, its attribute boxes and their header are disabled and
        /// unchecked. Checking it again only re-enables them, so they stay unchecked. The page's
        /// attribute list is rebuilt when they are cleared.
        /// </summary>
        private void SetStateJobCheckBoxes()
        {
            // The header box and every attribute child follow the task object box, so attribute
            // choices can't be changed while tasks are excluded.
            mCheckBoxJob_All.IsEnabled = mCheckBoxJobObject.IsChecked.Value;
            foreach (UIElement item in mWrapPanelJobAttribute.Children)
            {
                if (item != null)
                {
                    item.IsEnabled = mCheckBoxJobObject.IsChecked.Value;
                }
            }
            if (!mCheckBoxJobObject.IsChecked.Value)
            {
                // In this branch IsChecked is false, so the header becomes false and every
                // attribute box is cleared. The page list is then rebuilt as empty.
                mCheckBoxJob_All.IsChecked = mCheckBoxJobObject.IsChecked;
                SetStateCheckBoxes(mCheckBoxJob_All.IsChecked.Value, mWrapPanelJobAttribute.Children);
                SetJobPropertyInfos();
            }
        }

        #endregion
        #region 窗体数据

        private MonitorButton mMonitorButtonQuery;
        private MonitorButton mMonitorButtonRedo;
        private MonitorTextBox mMonitorTextBoxButtonSearchText;
        private CIRCheckBox mCheckBoxAllObject;
        private CIRCheckBox mCheckBoxAppObject;
        private CIRCheckBox mCheckBoxFlowObject;
        private CIRCheckBox mCheckBoxModulObject;
        private CIRCheckBox mCheckBoxJobObject;
        private CIRCheckBox mCheckBoxJob_All;
        private CIRCheckBox mCheckBoxJob_AppName;
        private CIRCheckBox mCheckBoxJob_FlowName;
        private CIRCheckBox mCheckBoxJob_ModulName;
        private CIRCheckBox mCheckBoxJob_MoniTitleName;
        private CIRCheckBox mCheckBoxJob_JobName;
        private CIRCheckBox mCheckBoxCaseSensitive;
        private CIRCheckBox mCheckBoxWholeWords;
        private CIRCheckBox mCheckBoxRegularExpressions;
        /// <summary>
        /// Results view that receives every setting from this panel. Both Refresh and SelectItem go
        /// through it.
        /// </summary>
        private ResourceQueryPage mResourceQueryPage;
        private WrapPanel mWrapPanelFilterObject;                             //对象筛选wrap
        private WrapPanel mWrapPanelJobAttribute;                             //任务属性wrap

        #endregion
        #region 初始化窗体

        private void InitLayout()
        {
            // Three rows: the search group at 100 device-independent pixels, the filter groups at
            // 100, and the results page taking the remaining height. The children are added in
            // that same order.
            MonitorGrid monitorGrid = new MonitorGrid(3, 1);

            this.Content = monitorGrid;
            monitorGrid.RowDefinitions[0].Height = new GridLength(100);
            monitorGrid.RowDefinitions[1].Height = new GridLength(100);
            monitorGrid.RowDefinitions[2].Height = new GridLength(300, GridUnitType.Star);


            CIRGroupBox cirGroupSearchText = new CIRGroupBox() { Header = "查询文本", Padding = new Thickness(6), Margin = new Thickness(6), Width = 480, HorizontalAlignment = HorizontalAlignment.Left };

            monitorGrid.Children.Add(cirGroupSearchText);
            StackPanel stackPanel = new StackPanel();
            cirGroupSearchText.Content = stackPanel;

            WrapPanel wrapPanel = new WrapPanel() { Orientation = Orientation.Horizontal };
            stackPanel.Children.Add(wrapPanel);

            MonitorTextBlock monitorTextBlockTitle = new MonitorTextBlock("请输入文本：");
            wrapPanel.Children.Add(monitorTextBlockTitle);

            mMonitorTextBoxButtonSearchText = new MonitorTextBox() { Width = 360 };
            wrapPanel.Children.Add(mMonitorTextBoxButtonSearchText);

            WrapPanel wrapPanel2 = new WrapPanel() { Orientation = Orientation.Horizontal };
            stackPanel.Children.Add(wrapPanel2);

            // Case-sensitive matching starts checked, while whole-word and regex start unchecked.
            // The constructor pushes these defaults to the page.
            mCheckBoxCaseSensitive = new CIRCheckBox() { Name = "mCheckBoxCaseSensitive", Content = "大小写匹配", Margin = new Thickness(6), IsChecked = true };
            wrapPanel2.Children.Add(mCheckBoxCaseSensitive);

            mCheckBoxWholeWords = new CIRCheckBox() { Name = "mCheckBoxWholeWords", Content = "全字匹配", Margin = new Thickness(6) };
            wrapPanel2.Children.Add(mCheckBoxWholeWords);

            mCheckBoxRegularExpressions = new CIRCheckBox() { Name = "mCheckBoxRegularExpressions", Content = "正则表达式", Margin = new Thickness(6) };
            wrapPanel2.Children.Add(mCheckBoxRegularExpressions);

            mMonitorButtonQuery = new MonitorButton() { Content = "查询", Margin = new Thickness(30, 6, 6, 6) };
            wrapPanel2.Children.Add(mMonitorButtonQuery);

            mMonitorButtonRedo = new MonitorButton() { Content = "中断", Margin = new Thickness(6), Visibility = Visibility.Collapsed };
            wrapPanel2.Children.Add(mMonitorButtonRedo);
            
            StackPanel stackPanel3 = new StackPanel() { Orientation = Orientation.Horizontal};
            monitorGrid.Children.Add(stackPanel3);
            CIRGroupBox cirGroupFilter = new CIRGroupBox() { Header = "对象筛选", Width = 140,Padding = new Thickness(6), Margin = new Thickness(6)};
            stackPanel3.Children.Add(cirGroupFilter);

            mWrapPanelFilterObject = new WrapPanel() { Orientation = Orientation.Horizontal};
            cirGroupFilter.Content = mWrapPanelFilterObject;

            mCheckBoxAllObject = new CIRCheckBox() { Content = "对象筛选", IsChecked = true };
            // The header text set above is replaced by this checkbox, which becomes the group's
            // all/none control. It has no Name and lives outside mWrapPanelFilterObject, so
            // SetCheckBoxAll does not count it and SetObjectFilter does not match it.
            cirGroupFilter.Header = mCheckBoxAllObject;

            // The Name strings of the four object boxes are the keys SetObjectFilter switches on.
            // All four start checked.
            mCheckBoxAppObject = new CIRCheckBox() { Name = "mCheckBoxAppObject", Content = "工程", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelFilterObject.Children.Add(mCheckBoxAppObject);

            mCheckBoxFlowObject = new CIRCheckBox() { Name = "mCheckBoxFlowObject", Content = "流程", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelFilterObject.Children.Add(mCheckBoxFlowObject);

            mCheckBoxModulObject = new CIRCheckBox() { Name = "mCheckBoxModulObject", Content = "模块", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelFilterObject.Children.Add(mCheckBoxModulObject);

            mCheckBoxJobObject = new CIRCheckBox() { Name = "mCheckBoxJobObject", Content = "任务", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelFilterObject.Children.Add(mCheckBoxJobObject);


            CIRGroupBox cirGroupRange = new CIRGroupBox() { Header = "任务属性", Padding = new Thickness(6), Margin = new Thickness(6), Width = 328 };
            stackPanel3.Children.Add(cirGroupRange);

            mWrapPanelJobAttribute = new WrapPanel() { Orientation = Orientation.Horizontal};
            cirGroupRange.Content = mWrapPanelJobAttribute;

            // Same arrangement for the task attributes. This header sits outside
            // mWrapPanelJobAttribute and starts checked to agree with its five checked children.
            mCheckBoxJob_All = new CIRCheckBox() { Content = "任务属性", IsChecked = true };
            cirGroupRange.Header = mCheckBoxJob_All;

            // The Name strings below are the keys SetJobPropertyInfos switches on.
            mCheckBoxJob_AppName = new CIRCheckBox() { Name = "mCheckBoxJob_AppName", Content = "工程名称", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelJobAttribute.Children.Add(mCheckBoxJob_AppName);

            mCheckBoxJob_FlowName = new CIRCheckBox() { Name = "mCheckBoxJob_FlowName", Content = "流程名称", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelJobAttribute.Children.Add(mCheckBoxJob_FlowName);

            mCheckBoxJob_ModulName = new CIRCheckBox() { Name = "mCheckBoxJob_ModulName", Content = "模块名称", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelJobAttribute.Children.Add(mCheckBoxJob_ModulName);

            mCheckBoxJob_MoniTitleName = new CIRCheckBox() { Name = "mCheckBoxJob_MoniTitleName", Content = "标签名称", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelJobAttribute.Children.Add(mCheckBoxJob_MoniTitleName);

            mCheckBoxJob_JobName = new CIRCheckBox() { Name = "mCheckBoxJob_JobName", Content = "任务名称", IsChecked = true, Margin = new Thickness(6) };
            mWrapPanelJobAttribute.Children.Add(mCheckBoxJob_JobName);
            
            //查询结果
            mResourceQueryPage = new ResourceQueryPage();
            monitorGrid.Children.Add(mResourceQueryPage);
            monitorGrid.AutoVertical();
        }

        #endregion

        /// <summary>
        /// InitLayout must run first, because every handler below is attached to a control it
        /// creates.
        /// </summary>
        public UserControlResourceQuery()
        {
            InitLayout();
            mCheckBoxRegularExpressions.Click += mCheckBoxRegularExpressions_Click;
            mCheckBoxCaseSensitive.Click += mCheckBoxCaseSensitive_Click;
            mCheckBoxWholeWords.Click += mCheckBoxWholeWords_Click;
            mCheckBoxAllObject.Click += mCheckBoxAllObject_Click;
            mCheckBoxAppObject.Click += mCheckBoxObject_Click;
            mCheckBoxFlowObject.Click += mCheckBoxObject_Click;
            mCheckBoxModulObject.Click += mCheckBoxObject_Click;
            mCheckBoxJobObject.Click += mCheckBoxObject_Click;
            mCheckBoxJob_All.Click += mCheckBoxJob_All_Click;
            mCheckBoxJob_AppName.Click += mCheckBoxJob_Click;
            mCheckBoxJob_FlowName.Click += mCheckBoxJob_Click;
            mCheckBoxJob_ModulName.Click += mCheckBoxJob_Click;
            mCheckBoxJob_MoniTitleName.Click += mCheckBoxJob_Click;
            mCheckBoxJob_JobName.Click += mCheckBoxJob_Click;
            mMonitorButtonQuery.Click += mMonitorButtonQuery_Click;
            mMonitorButtonRedo.Click += mMonitorButtonRedo_Click;
            // Pushes the initial box states, so the page starts with case-sensitive matching, all
            // five task properties and all four object types. SetObjectFilter runs last; with the
            // task object box checked, it only enables the attribute group.
            SetSearchTextMatchCondition();
            SetJobPropertyInfos();
            SetObjectFilter();
        }
    }
}
