/*
 * Panel that exports the flow configuration of the checked flows on a chosen server into one text
 * file. The user picks a server in the combo box and checks flows in the tree, and the preview
 * grid mirrors the checked flows; paired handlers keep the tree selection and the grid selection
 * in step. Export asks for a file path, then a BackgroundWorker requests each flow through
 * MAdapter1201, appends each successful reply to the file and reports progress. Per-flow result
 * messages go into a shared list, which the progress handler copies into the grid. IsOutputting
 * shows the loading row and locks the controls while a run is going.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using System.ComponentModel;
using System.IO;
using CIRComm;
using System.Windows.Threading;

namespace Manager
{
    public class OutputUserControl : UserControl,IDisposable
    {//导出任务
        private OutputTree mOutputTree;
        private PreviewGrid mPreviewGrid;
        private LoadingInfo mLoadingInfo;

        private CIRComboBox mCIRComboBoxSvr;
        private CIRButton mCIRButtonOutput;
        private CIRButton mCIRButtonReset;
        private UserContrlToolButton btnRefresh;
        /// <summary>
        /// Holds the loading info. A height of 0 hides it and a height of 58 shows it; IsOutputting
        /// switches between the two.
        /// </summary>
        RowDefinition mRowDefinitionLoading;

        /// <summary>
        /// Target of the current export, taken from the save dialog. The worker writes to it, the
        /// completion handler opens its folder or deletes it, and Reset empties it.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// DoWork runs on a worker thread, while ProgressChanged and RunWorkerCompleted come back
        /// on the UI thread when the run is started from it.
        /// </summary>
        private BackgroundWorker bgWorker;


        public OutputUserControl()
        {
            mCIRComboBoxSvr = new CIRComboBox()
            {
                Margin = new Thickness(6, 4, 6, 3),
                Width = 186
            };
            // Only server-type control nodes are listed, under a title entry. The handlers read
            // the selected item's Tag as the server node.
            mCIRComboBoxSvr.DataBindWithTitle<CData_CtlNode>(Global.CIRData.DataContainer_CtlNode.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntServer), "Name", "请选择服务器");
            
            mOutputTree = new OutputTree();
            mPreviewGrid = new PreviewGrid();
            // Fills the grid from the tree's initial check state, so both start out matching.
            mPreviewGrid.Refresh(mOutputTree.MTree);

            mLoadingInfo = new LoadingInfo()
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 0, 100, 6)
            };

            bgWorker = new BackgroundWorker()
            {
                 WorkerReportsProgress = true,
                 WorkerSupportsCancellation = true
            };

            mCIRButtonOutput = new CIRButton()
            {
                Text = "导出",
                MECommonICON = ECommonICON.BMOutput,
                Margin = new Thickness(6),
                VerticalAlignment = VerticalAlignment.Bottom
            };
            mCIRButtonReset = new CIRButton()
            {
                Text = "重置",
                MECommonICON = ECommonICON.BMReset,
                Margin =new Thickness(6,6,10,6),
                VerticalAlignment = VerticalAlignment.Bottom
            };
            // Must run before the handlers are attached, because SetLayout is what creates
            // btnRefresh, and the subscription below would fail on null otherwise.
            SetLayout();

            mCIRComboBoxSvr.SelectionChanged += new SelectionChangedEventHandler(mCIRComboBoxSvr_SelectionChanged);
            mCIRButtonOutput.Click += new RoutedEventHandler(mCIRButtonOutput_Click);
            mCIRButtonReset.Click += new RoutedEventHandler(mCIRButtonReset_Click);
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            mPreviewGrid.SelectionChanged += new EventHandler(mPreviewGrid_SelectionChanged);
            mPreviewGrid.ItemsDeleted += new EventHandler(mPreviewGrid_ItemsDeleted);
            mOutputTree.MTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(mTree_SelectedItemChanged);
            mOutputTree.MTree.CheckChanged += new EventHandler(mTree_CheckChanged);
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            mLoadingInfo.BtnCancel.Click += new RoutedEventHandler(BtnCancel_Click);
        }
       
        private void mPreviewGrid_ItemsDeleted(object sender, EventArgs e)
        {
            OnGridItemsDeleted();
        }
        /// <summary>
        /// Grid-to-tree sync: selecting a row selects the tree item tagged with the same flow. That
        /// raises the tree's SelectedItemChanged, which points the grid back at the same row.
        /// </summary>
        private void mPreviewGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (mPreviewGrid.SelectedSingleItem != null)
            {
                CIRTreeViewItem item = mOutputTree.MTree.FindItemFromRootByTag(mPreviewGrid.SelectedSingleItem.Flow);
                item.IsSelected = true;//注意 树的切换事件（依次是：ListBoxItem的Click、TreeViewItem的GotFocus、TreeViewItem的IsSelected）
            }
        }

        /// <summary>
        /// Tree-to-grid sync: finds the row whose Flow is the same object as the selected item's
        /// Tag. When no row matches, Find returns null and the grid selection is cleared.
        /// </summary>
        private void mTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (mOutputTree.MTree.SelectedCIRItem != null)
            {
                mPreviewGrid.dataGrid.SelectedItem = mPreviewGrid.dataGrid.Items.Cast<DataClassPreviewGrid>().ToList().Find(c => c.Flow == mOutputTree.MTree.SelectedCIRItem.Tag);
            }
        }
        /// <summary>
        /// Any check change rebuilds the grid from the tree's current checks.
        /// </summary>
        private void mTree_CheckChanged(object sender, EventArgs e)
        {
            mPreviewGrid.Refresh(mOutputTree.MTree);
        }
        private void mCIRComboBoxSvr_SelectionChanged(object sender, SelectionChangedEventArgs e)
        { 
            //修改CIRTree服务器
            mPreviewGrid.Clear();
            CIRComboBox box=sender as CIRComboBox;
            // Switching server clears the grid first, so rows from the previous server do not
            // remain next to the new tree.
            mOutputTree.SvrNode = (box.SelectedItem as CIRComboBoxItem).Tag as CData_CtlNode;
        }
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the tree for the server currently selected in the combo box.
            CData_CtlNode svrNode = (mCIRComboBoxSvr.SelectedItem as CIRComboBoxItem).Tag as CData_CtlNode;
            mOutputTree.Refresh(svrNode);
        }
        /// <summary>
        /// Clears the grid, the target path and the previous run's results, then selects the combo
        /// box's first entry; if the index changes, SelectionChanged runs too.
        /// </summary>
        private void mCIRButtonReset_Click(object sender, RoutedEventArgs e)
        {//重置
            mPreviewGrid.Clear();
            filePath = string.Empty;
            if (mOutputInfoList != null)
            {
                mOutputInfoList.Clear();
            }
            mCIRComboBoxSvr.SelectedIndex=0;
        }

        private void mCIRButtonOutput_Click(object sender, RoutedEventArgs e)
        {//导出
            // Refuses to start without at least one selected flow; the null test covers a tree
            // that has no list yet.
            if (mOutputTree.SelectedFlowList==null||mOutputTree.SelectedFlowList.Count==0)
            {
                CIRMessageBox.ShowInfo("请选择要导出的流程");
                return;
            }
            SaveDocument();
        }
        /// <summary>
        /// Only requests a stop. The worker checks CancellationPending after it finishes the
        /// current flow and its 300 ms pause, so the run ends after that flow.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            mLoadingInfo.Title = "正在退出,请稍候...";
            bgWorker.CancelAsync();
        }
        /// <summary>
        /// Three outcomes: an exception thrown in DoWork is shown, a finished run offers to open
        /// the folder, and a cancelled run deletes the partial file. The controls are unlocked in
        /// all three cases.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                CIRMessageBox.ShowInfo("导出失败:" + e.Error.Message);
            }
            else if (!e.Cancelled)
            {
                MessageBoxResult p = CIRMessageBox.ShowConfirm("导出完成!是否打开文件位置?");
                if (p == MessageBoxResult.Yes)
                {
                    // Keeps the folder part of the path, so C:\out\a.exm gives C:\out.
                    string path = filePath.Substring(0, filePath.LastIndexOf('\\'));
                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start("explorer.exe", path);
                    }
                }
            }
            else
            {
                // A cancelled run leaves an incomplete file, so it is removed.
                File.Delete(filePath);
            }
            IsOutputting = false;
        }
        /// <summary>
        /// Runs on the UI thread. UserState is the flow being exported, or the final text; for the
        /// text the cast gives null, so only the bar moves to 100.
        /// </summary>
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            mLoadingInfo.MProgressBar.Value = e.ProgressPercentage;
            CData_Flow flow = e.UserState as CData_Flow;
            if (flow != null)
            {
                mLoadingInfo.Title = string.Format("正在导出流程:{0}", flow.FlowName);
                DataClassPreviewGrid data = mPreviewGrid.dataGrid.Items.Cast<DataClassPreviewGrid>().FirstOrDefault(c => c.Flow == flow);
                if (data != null)
                {
                    // Remsg starts empty and the worker sets it once the reply arrives, so the row
                    // may show an empty status until the report sent after the request.
                    DataClassOutputInfo p = mOutputInfoList.Find(c => c.MFlow == data.Flow);
                    if (p != null)
                    {
                        data.Status = p.Remsg;
                        mPreviewGrid.dataGrid.Items.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Pairs one selected flow with its export result message. SaveDocument creates one
        /// instance per flow.
        /// </summary>
        private class DataClassOutputInfo
        {
            private CData_Flow mFlow = new CData_Flow();
            public CData_Flow MFlow
            {
                get { return mFlow; }
                set { mFlow = value; }
            }
            private string remsg = string.Empty;
            public string Remsg
            {
                get { return remsg; }
                set { remsg = value; }
            }
        }
        /// <summary>
        /// Result list shared by the UI thread and the worker thread. It is null until the first
        /// export; SaveDocument refills it for each run and Reset empties it.
        /// </summary>
        private List<DataClassOutputInfo> mOutputInfoList;
        /// <summary>
        /// Runs on the worker thread, with the result list as its argument. It deletes any existing
        /// file, then for each flow fills the 1201 request from the flow and its grandparent
        /// (server node and AppID). It runs the request synchronously and appends the reply on
        /// success, or keeps the returned error message.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            FileInfo fileinfo = null;
            StreamWriter sw = null;
            List<DataClassOutputInfo> items = e.Argument as List<DataClassOutputInfo>;
            try
            {
                fileinfo = new FileInfo(filePath);
                if (fileinfo.Exists)
                {
                    fileinfo.Delete();
                }
                // The old file was deleted just above, so AppendText starts an empty file. The new
                // writer takes over its stream, so closing the writer closes the file.
                sw = new StreamWriter(fileinfo.AppendText().BaseStream, Encoding.Default);
                for (int i = 0; i < items.Count; i++)
                {
                    // The percent is reached before the request and reported again after it. With
                    // 3 flows, the integer division gives 33, 66 and 100.
                    bgWorker.ReportProgress((i + 1) * 100 / items.Count, items[i].MFlow);

                    // The request fields sit in one shared CommInfo structure that is overwritten
                    // for each flow. The result is then read from CommInfo.mRecvInfo1201 after Run
                    // returns.
                    CommInfo.mSendInfo1201.svrid = items[i].MFlow.Parent.Parent.CtlNode.CtlID;
                    CommInfo.mSendInfo1201.flowid = items[i].MFlow.FlowID;
                    CommInfo.mSendInfo1201.appid = items[i].MFlow.Parent.Parent.AppID;
                    CommInfo.mSendInfo1201.envflag = EDataEnvFlag.flowcfg;
                    CIRAdapters.MAdapter1201.Run(false);
                    if (CommInfo.mRecvInfo1201.XYM == ERetCode.success)
                    {
                        // Replies are written one after another, and this code adds no separator
                        // between them.
                        sw.Write(CommInfo.mRecvInfo1201.flowsinfo);
                        items[i].Remsg = "导出成功";
                    }
                    else
                    {
                        items[i].Remsg =CommInfo.mRecvInfo1201.retmsg;
                    }
                    bgWorker.ReportProgress((i + 1) * 100 / items.Count, items[i].MFlow);
                    System.Threading.Thread.Sleep(300);
                    if (bgWorker.CancellationPending)
                    {
                        // e.Cancel makes the completion handler see Cancelled and delete the file.
                        // The finally block closes the writer first.
                        e.Cancel = true;
                        return;
                    }
                    
                }
                // The final report carries a string instead of a flow, which the progress handler
                // uses only to set the bar.
                bgWorker.ReportProgress(100,"导出完毕!");
            }
            finally
            {
                // Closes the writer on every exit, including exceptions, which BackgroundWorker
                // passes to the completion handler as e.Error.
                if (sw!=null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }
        /// <summary>
        /// For each flow selected in the grid when rows are deleted, unchecks the matching tree
        /// item, selects it and passes it to SetCheckItem. Flows that have no tree item are
        /// skipped.
        /// </summary>
        private void OnGridItemsDeleted()
        {
            CIRTreeViewItem p;
            foreach (CData_Flow item in mPreviewGrid.SelectedFlows)
            {
                p = mOutputTree.MTree.FindItemFromRootByTag(item);
                if (p != null)
                {
                    p.IsChecked = false;
                    p.IsSelected = true;
                    mOutputTree.MTree.SetCheckItem(p);
                }
            }
        }

        /// <summary>
        /// Builds two rows: the content row and a 58-pixel bottom bar. The content row holds the
        /// server and tree pane, a 6-pixel splitter and the preview grid, at 1.4 to 4 star widths.
        /// The bottom bar holds the hidden loading row and the Output and Reset buttons. btnRefresh
        /// is also created here.
        /// </summary>
        private void SetLayout()
        {
            this.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));

            Grid mainGrid = new Grid();
            this.Content = mainGrid; 

            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(58) });

            Grid treeGrid = new Grid();
            mainGrid.Children.Add(treeGrid);
            Grid.SetRow(treeGrid, 0);

            treeGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width=new GridLength(1.4, GridUnitType.Star) });
            treeGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(6) });
            treeGrid.ColumnDefinitions.Add(new ColumnDefinition() {  Width = new GridLength(4, GridUnitType.Star) });

            Border treeGridBorder = new Border() { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 1, 1, 1) };
            treeGrid.Children.Add(treeGridBorder);
            Grid.SetColumn(treeGridBorder, 0);

            Grid leftGrid = new Grid();
            treeGridBorder.Child = leftGrid;
            leftGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(28) });
            leftGrid.RowDefinitions.Add(new RowDefinition());

            Border leftComboBorder = new Border()
            {
                Background = new SolidColorBrush(PubBase.base_SystemButtonColor()),
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush = Brushes.DarkGray
            };
            leftGrid.Children.Add(leftComboBorder);
            Grid.SetRow(leftComboBorder, 0);

            StackPanel leftComboBoxPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal
            };
            leftComboBorder.Child = leftComboBoxPanel;
            leftComboBoxPanel.Children.Add(mCIRComboBoxSvr);
            btnRefresh = new UserContrlToolButton(ECommonICON.Refresh);
            btnRefresh.ToolTip = "刷新服务器信息";
            leftComboBoxPanel.Children.Add(btnRefresh);
            
            leftGrid.Children.Add(mOutputTree);
            Grid.SetRow(mOutputTree, 1);

            GridSplitter gridsplitter = new GridSplitter()
            {
                Background = Brushes.Transparent,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ShowsPreview = true,
                Width = 6
            };
            treeGrid.Children.Add(gridsplitter);
            Grid.SetColumn(gridsplitter, 1);

            mPreviewGrid.Margin = new Thickness(0, 0, 6, 0);
            treeGrid.Children.Add(mPreviewGrid);
            Grid.SetColumn(mPreviewGrid, 2);

            StackPanel btnpanel = new StackPanel()
            {
                Orientation= Orientation.Horizontal,
                HorizontalAlignment=HorizontalAlignment.Right
            };
            mainGrid.Children.Add(btnpanel);
            Grid.SetRow(btnpanel, 1);

            Grid loadingPanel = new Grid();
            btnpanel.Children.Add(loadingPanel);
            // Starts at height 0, so the loading info stays hidden until an export begins.
            mRowDefinitionLoading = new RowDefinition() { Height = new GridLength(0) };
            loadingPanel.RowDefinitions.Add(mRowDefinitionLoading);
            loadingPanel.Children.Add(mLoadingInfo);

            btnpanel.Children.Add(mCIRButtonOutput);
            btnpanel.Children.Add(mCIRButtonReset);
        }
        /// <summary>
        /// Asks for an .exm target and returns early if the dialog is cancelled. It then builds the
        /// result list from the tree's selected flows and starts the worker.
        /// </summary>
        private void SaveDocument()
        {
            Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.FileName = "taskctl导出文档";
            saveFileDlg.DefaultExt = ".exm";
            saveFileDlg.Filter = "taskctl导出文档 (.exm)|*.exm";

            Nullable<bool> saveResult = saveFileDlg.ShowDialog();
            if (saveResult == false)
            { return; }

            filePath = saveFileDlg.FileName;
            if (!bgWorker.IsBusy)
            {
                // The existing list is cleared and reused instead of replaced, so the progress
                // handler reads the same list object that the worker fills.
                if (mOutputInfoList != null)
                {
                    mOutputInfoList.Clear();
                }
                else 
                {
                    mOutputInfoList = new List<DataClassOutputInfo>();
                }
                // One result entry per selected flow, in the order of the tree's list.
                mOutputTree.SelectedFlowList.ForEach(c => { mOutputInfoList.Add(new DataClassOutputInfo() { MFlow = c }); });
                bgWorker.RunWorkerAsync(mOutputInfoList);
            }
            IsOutputting = true;
        }
        /// <summary>
        /// Write-only switch. True shows the loading row at 58 pixels and puts the combo box, tree,
        /// both buttons and the refresh button into wait state; false undoes all of it.
        /// </summary>
        private bool IsOutputting
        {
            set
            {
                if (value)
                {
                    mRowDefinitionLoading.Height = new GridLength(58);
                    CIRApplication.SetWait(true, mCIRComboBoxSvr);
                    CIRApplication.SetWait(true, mOutputTree);
                    CIRApplication.SetWait(true, mCIRButtonOutput);
                    CIRApplication.SetWait(true, mCIRButtonReset);
                    CIRApplication.SetWait(true, btnRefresh);
                }
                else
                {
                    mRowDefinitionLoading.Height = new GridLength(0);
                    CIRApplication.SetWait(false, mCIRComboBoxSvr);
                    CIRApplication.SetWait(false, mOutputTree);
                    CIRApplication.SetWait(false, mCIRButtonOutput);
                    CIRApplication.SetWait(false, mCIRButtonReset);
                    CIRApplication.SetWait(false, btnRefresh);
                }
            }
        }

        public void Dispose()
        {
            // Removing with new delegate instances works because delegates that point to the same
            // method on the same object compare equal.
            mCIRComboBoxSvr.SelectionChanged -= new SelectionChangedEventHandler(mCIRComboBoxSvr_SelectionChanged);
            mCIRButtonOutput.Click -= new RoutedEventHandler(mCIRButtonOutput_Click);
            mCIRButtonReset.Click -= new RoutedEventHandler(mCIRButtonReset_Click);
            btnRefresh.Click -= new EventHandler(btnRefresh_Click);
            mPreviewGrid.SelectionChanged -= new EventHandler(mPreviewGrid_SelectionChanged);
            mPreviewGrid.ItemsDeleted -= new EventHandler(mPreviewGrid_ItemsDeleted);
            mOutputTree.MTree.SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(mTree_SelectedItemChanged);
            mOutputTree.MTree.CheckChanged -= new EventHandler(mTree_CheckChanged);
        }
    }
}
