/*
 * Lets the user load an export file (.exm), preview the flows it holds, upload them to a chosen
 * scheduling server and then compile the uploaded ones. Browsing reads the file and splits it into
 * DataClassInputInfo records kept in mInputInfoList, which the preview grid shows. The Input and
 * Compile buttons each set mOpState and hand that same list to one BackgroundWorker. The worker's
 * DoWork loop sends one request per flow through the CommInfo send and receive buffers and
 * CIRAdapters, writing results back onto the records. ProgressChanged then copies each record's
 * message into its grid row. Compiling only acts on flows an earlier import marked as uploaded, so
 * import must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using Thumbnail;

using Microsoft.Win32;

using System.ComponentModel;
using System.Windows.Media;

namespace Manager
{
    /// <summary>
    /// 流程信息导入
    /// </summary>
    public class InputUserControl : UserControl, IDisposable
    {

        #region //构造析构
        /// <summary>
        /// Path of the file picked in the last browse; it is cleared before each dialog and by
        /// reset, so empty means no file is chosen.
        /// </summary>
        private string filePath = string.Empty;
        /// <summary>
        /// Builds every control before SetLayout places them, then wires the events; SetLayout also
        /// creates mRowDefinitionLoading, which the IsInputting setter needs.
        /// </summary>
        public InputUserControl()
        {
            //背景
            this.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));

            //初始化变量
            bgWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            mPreviewGrid = new PreviewGrid() { Margin = new Thickness(6, 0, 6, 0) };
            mLoadingInfo = new LoadingInfo() { VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(0, 0, 100, 6) };
            mBtnCompile = new CIRButton() { Text = "编译", MECommonICON = ECommonICON.BMCompile, Margin = new Thickness(6, 6, 10, 6), VerticalAlignment = VerticalAlignment.Bottom };
            mBtnInput = new CIRButton() { Text = "导入", MECommonICON = ECommonICON.BMInput, Margin = new Thickness(6), VerticalAlignment = VerticalAlignment.Bottom };
            mBtnReset = new CIRButton() { Text = "重置", MECommonICON = ECommonICON.BMReset, Margin = new Thickness(6) };
            mBtnBrowse = new CIRButton() { Text = "浏览", MECommonICON = ECommonICON.BMFolderOpened, Margin = new Thickness(6) };
            mCIRComboBoxSvr = new CIRComboBox() { Margin = new Thickness(6, 4, 6, 3), Width = 186 };
            // Only control nodes of server type are offered, under a title entry supplied by
            // DataBindWithTitle.
            mCIRComboBoxSvr.DataBindWithTitle(Global.CIRData.DataContainer_CtlNode.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntServer), "Name", "请选择服务器");
            mCIRTextBoxFile = new CIRTextBox() { Margin = new Thickness(6, 0, 0, 0), Width = 408, IsReadOnly = true };
            mInputInfoList = new List<DataClassInputInfo>();

            SetLayout();

            //事件绑定
            mCIRComboBoxSvr.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(mCIRComboBoxSvr_SelectionChanged);

            mBtnBrowse.Click += new RoutedEventHandler(mBtnBrowse_Click);
            mBtnCompile.Click += new RoutedEventHandler(mBtnCompile_Click);
            mBtnInput.Click += new RoutedEventHandler(mBtnInput_Click);
            mBtnReset.Click += new RoutedEventHandler(mBtnReset_Click);

            // The worker reports progress and accepts cancellation; DoWork runs on the background
            // thread, while ProgressChanged and RunWorkerCompleted update the controls.
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

            // The loading panel's own cancel button drives cancellation of the worker.
            mLoadingInfo.BtnCancel.Click += new RoutedEventHandler(BtnCancel_Click);

        }

        public void Dispose()
        {

        }
        #endregion

        #region //属性
        /// <summary>
        /// One worker serves both import and compile; the IsBusy checks keep a second run from
        /// starting while one is active.
        /// </summary>
        private BackgroundWorker bgWorker;
        private PreviewGrid mPreviewGrid;
        private LoadingInfo mLoadingInfo;
        private CIRButton mBtnCompile;
        private CIRButton mBtnReset;
        private CIRButton mBtnInput;
        private CIRButton mBtnBrowse;
        private RowDefinition mRowDefinitionLoading;
        private CIRComboBox mCIRComboBoxSvr;
        private CIRTextBox mCIRTextBoxFile;
        /// <summary>
        /// Control id of the chosen server; 0 means no server is selected, which blocks import.
        /// </summary>
        private int selectedSvrID;
        /// <summary>
        /// Set before RunWorkerAsync and read by DoWork and ProgressChanged to tell import from
        /// compile.
        /// </summary>
        private OpState mOpState;
        /// <summary>
        /// Records from the last file that yielded at least one flow; the worker updates these same
        /// objects, and ProgressChanged reads them back by flow.
        /// </summary>
        private List<DataClassInputInfo> mInputInfoList;

        /// <summary>
        /// 界面状态
        /// </summary>
        bool IsInputting
        {
            // Write-only busy switch: true opens the 58-pixel row holding the progress panel and
            // puts the buttons and server box into wait state; false collapses the row to 0 and
            // releases them.
            set
            {
                if (value == true)
                {
                    mRowDefinitionLoading.Height = new GridLength(58);

                    CIRPub.CIRApplication.SetWait(true, mBtnInput);
                    CIRPub.CIRApplication.SetWait(true, mBtnCompile);
                    CIRPub.CIRApplication.SetWait(true, mBtnReset);
                    CIRPub.CIRApplication.SetWait(true, mBtnBrowse);
                    CIRPub.CIRApplication.SetWait(true, mCIRComboBoxSvr);

                }
                else
                {
                    mRowDefinitionLoading.Height = new GridLength(0);

                    CIRPub.CIRApplication.SetWait(false, mBtnInput);
                    CIRPub.CIRApplication.SetWait(false, mBtnCompile);
                    CIRPub.CIRApplication.SetWait(false, mBtnReset);
                    CIRPub.CIRApplication.SetWait(false, mBtnBrowse);
                    CIRPub.CIRApplication.SetWait(false, mCIRComboBoxSvr);
                }
            }
        }

        #endregion

        #region //方法
        /// <summary>
        /// 选择调度服务器后triger
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mCIRComboBoxSvr_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CIRComboBox cb = sender as CIRComboBox;
            if (cb == null)
                return;

            // Picking the title entry, or any item whose Tag is not a CData_CtlNode, resets
            // selectedSvrID to 0 rather than keeping the previous server.
            CData_CtlNode svrInfo = (cb.SelectedItem as CIRComboBoxItem).Tag as CData_CtlNode;

            if (svrInfo == null)
            {
                selectedSvrID = 0;
                return;
            }

            selectedSvrID = svrInfo.CtlID;

        }


        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mBtnReset_Click(object sender, RoutedEventArgs e)
        {
            //清除缓存
            filePath = string.Empty;
            // Empties the file box and preview; with mInputInfoList cleared as well, both import
            // and compile refuse to run until a new file is loaded.
            mCIRTextBoxFile.Text = filePath;
            mPreviewGrid.Clear();

            //重置控件信息
            mCIRComboBoxSvr.SelectedIndex = 0;

            //重置变量
            mInputInfoList.Clear();

        }


        /// <summary>
        /// 导入流程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mBtnInput_Click(object sender, RoutedEventArgs e)
        {

            // Both checks come before the worker starts: a server must be chosen, and a file with
            // at least one flow must be loaded.
            if (selectedSvrID == 0)
            {
                CIRPub.CIRMessageBox.ShowInfo("没有选择目标服务器，无法导入");
                return;
            }

            if (mInputInfoList == null || mInputInfoList.Count == 0)
            {
                CIRPub.CIRMessageBox.ShowInfo("没有加载流程文件，无法导入");
                return;
            }

            // mOpState is set before RunWorkerAsync because DoWork branches on it; the whole list
            // is passed as the worker argument.
            if (!bgWorker.IsBusy)
            {
                mOpState = OpState.Input;
                bgWorker.RunWorkerAsync(mInputInfoList);
            }

            IsInputting = true;

        }

        /// <summary>
        /// 编译导入的流程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mBtnCompile_Click(object sender, RoutedEventArgs e)
        {
            if (!bgWorker.IsBusy)
            {
                // Only uploaded flows count for this check, yet the full list is passed on and
                // DoWork skips records whose Isupload is false. Example: of three flows with one
                // upload success, only that one is compiled, though progress still steps through
                // all three.
                List<DataClassInputInfo> templist = mInputInfoList.FindAll(c => c.Isupload);
                if (templist == null || templist.Count == 0)
                {
                    CIRPub.CIRMessageBox.ShowInfo("没有需要编译的流程");
                    return;
                }
                mOpState = OpState.Compile;
                bgWorker.RunWorkerAsync(mInputInfoList);
                IsInputting = true;
            }

        }

        /// <summary>
        /// 浏览文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mBtnBrowse_Click(object sender, RoutedEventArgs e)
        {

            // Cleared before the dialog so a path from an earlier browse cannot outlive a
            // cancelled one.
            filePath = string.Empty;
            OpenDocument();
            // A cancelled dialog leaves filePath empty, so nothing is reread or reloaded.
            if (string.IsNullOrEmpty(filePath))
                return;

            string taskFlowInfo = CIRFileIO.ReadFile(filePath);
            // A file that yields no parsable flow is rejected with an alert, and the previously
            // loaded list and preview stay as they were.
            List<DataClassInputInfo> templist = GetFlowInfoList(taskFlowInfo);
            if (templist == null || templist.Count == 0)
            {
                CIRMessageBox.ShowAlert("该文件不是标准的taskctl导出文档 (.exm)格式");
                return;
            }

            //更新UI
            mCIRTextBoxFile.Text = filePath;
            // The new list replaces the old one, so upload flags and messages from an earlier run
            // are dropped.
            mInputInfoList = templist;

            // The preview gets the parsed CData_Flow objects themselves, the same instances
            // ProgressChanged later looks up in the grid rows.
            List<CData_Flow> flowList = new List<CData_Flow>();
            templist.ForEach(c => flowList.Add(c.MFlow));
            mPreviewGrid.Refresh(flowList);
        }

        /// <summary>
        /// One flow taken from the export file: the parsed flow for display, the raw segment text
        /// that import sends, upload and compile flags, and the last message from the server.
        /// </summary>
        private class DataClassInputInfo
        {
            private CData_Flow mFlow = new CData_Flow();
            private string flowInfo = string.Empty;
            private bool isupload = false;
            private bool iscompiled = false;
            private string remsg = string.Empty;

            public CData_Flow MFlow
            {
                get { return mFlow; }
                set { mFlow = value; }
            }

            /// <summary>
            /// Holds the full segment cut from the file, not only the inner part parsed into MFlow;
            /// import sends this text.
            /// </summary>
            public string FlowInfo
            {
                get { return flowInfo; }
                set { flowInfo = value; }
            }

            /// <summary>
            /// Set only by a successful import; compile skips records where it is false.
            /// </summary>
            public bool Isupload
            {
                get { return isupload; }
                set { isupload = value; }
            }

            /// <summary>
            /// Set after every compile request, whether the server reported success or not.
            /// </summary>
            public bool Iscompiled
            {
                get { return iscompiled; }
                set { iscompiled = value; }
            }

            public string Remsg
            {
                get { return remsg; }
                set { remsg = value; }
            }

            /// <summary>The application id the server gave the flow on upload (2750).</summary>
            public int AppID { get; set; }
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // CancelAsync only raises a flag; DoWork checks it after each flow's pause, so the
            // flow in progress still finishes before the loop stops.
            mLoadingInfo.Title = "正在退出,请稍候...";
            bgWorker.CancelAsync();
        }

        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on completion, cancellation or error alike, so the busy state is lifted in
            // every case; an exception rethrown in DoWork arrives here as e.Error.
            IsInputting = false;
            if (e.Error != null)
                CIRMessageBox.ShowAlert(e.Error.Message);
        }

        void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar takes the percentage from every report, including the final one whose
            // UserState is a string rather than a flow and so stops at the null check.
            mLoadingInfo.MProgressBar.Value = e.ProgressPercentage;
            CData_Flow flow = e.UserState as CData_Flow;

            if (flow == null)
                return;

            if (mOpState == OpState.Input)
                mLoadingInfo.Title = string.Format("正在导入流程:{0}", flow.FlowName);
            else if (mOpState == OpState.Compile)
                mLoadingInfo.Title = string.Format("正在编译流程:{0}", flow.FlowName);

            // The flow instance passed as UserState finds its grid row, and the same instance
            // finds its record, whose Remsg becomes the row status. The first report for a flow
            // comes before the request, so the row keeps its old message until the report that
            // follows the reply.
            DataClassPreviewGrid item = mPreviewGrid.dataGrid.Items.Cast<DataClassPreviewGrid>().FirstOrDefault(c => c.Flow == flow);
            if (item == null)
                return;

            DataClassInputInfo inputInfo = mInputInfoList.Find(c => c.MFlow == item.Flow);
            if (inputInfo == null)
                return;

            item.Status = inputInfo.Remsg;
            mPreviewGrid.dataGrid.Items.Refresh();

        }

        enum OpState
        {
            Input, Compile
        }

        /// <summary>
        /// Runs on the worker thread. For each flow it fills the shared CommInfo send buffer, runs
        /// the matching adapter, reads the reply from the receive buffer and stores the outcome on
        /// the record, reporting progress before and after each request.
        /// </summary>
        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<DataClassInputInfo> dataInfoList = e.Argument as List<DataClassInputInfo>;
            switch (mOpState)
            {
                case OpState.Input:
                    try
                    {
                        for (int i = 0; i < dataInfoList.Count; i++)
                        {
                            // Progress is (i + 1) * 100 / Count in integer math: with 3 flows the
                            // steps are 33, 66 and 100.
                            this.bgWorker.ReportProgress((i + 1) * 100 / dataInfoList.Count, dataInfoList[i].MFlow);
                            // Each flow is sent to selectedSvrID as it stands when that flow is
                            // reached.
                            CommInfo.mSendInfo2750.svrid = selectedSvrID;
                            CommInfo.mSendInfo2750.flowinfo = dataInfoList[i].FlowInfo;
                            CIRAdapters.MAdapter2750.Run(false);
                            if (CommInfo.mRecvInfo2750.XYM == ERetCode.success)
                            {
                                // The server-assigned flow and application ids are kept with the
                                // flow, and the compile pass later sends them; a flow that failed
                                // to upload keeps its old id and stays Isupload false.
                                dataInfoList[i].MFlow.FlowID = CommInfo.mRecvInfo2750.flowid;
                                dataInfoList[i].AppID = CommInfo.mRecvInfo2750.appid;
                                dataInfoList[i].Remsg = "导入成功";
                                dataInfoList[i].Isupload = true;
                            }
                            else
                            {
                                // A failed upload shows the server's message as the row status.
                                dataInfoList[i].Remsg = CommInfo.mRecvInfo2750.retmsg;
                            }
                            this.bgWorker.ReportProgress((i + 1) * 100 / dataInfoList.Count, dataInfoList[i].MFlow);
                            // Pauses 300 ms after each flow; cancellation is only checked after
                            // this pause, never during a request.
                            System.Threading.Thread.Sleep(300);
                            if (this.bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        // This closing report carries a string, so ProgressChanged sets the bar to
                        // 100 but leaves the title on the last flow.
                        this.bgWorker.ReportProgress(100, "导入完毕!");
                    }
                    catch
                    {
                        throw;
                    }
                    break;

                case OpState.Compile:
                    try
                    {
                        for (int i = 0; i < dataInfoList.Count; i++)
                        {
                            this.bgWorker.ReportProgress((i + 1) * 100 / dataInfoList.Count, dataInfoList[i].MFlow);
                            // A record never uploaded still gets the progress report above, but no
                            // request and no status change.
                            if (dataInfoList[i].Isupload == false)
                            {
                                continue;
                            }                            
                            // The server id comes from the current selection at compile time, so
                            // it is not tied to the server the flow was uploaded to.
                            CommInfo.mSendInfo2601.svrid = selectedSvrID;
                            CommInfo.mSendInfo2601.appid = dataInfoList[i].AppID;
                            CommInfo.mSendInfo2601.flowid = dataInfoList[i].MFlow.FlowID;
                            CIRAdapters.MAdapter2601.Run(false);
                            if (CommInfo.mRecvInfo2601.XYM == ERetCode.success)
                            {
                                dataInfoList[i].Remsg = "编译成功";
                            }
                            else
                            {
                                dataInfoList[i].Remsg = CommInfo.mRecvInfo2601.retmsg;
                            }
                            dataInfoList[i].Iscompiled = true;
                            this.bgWorker.ReportProgress((i + 1) * 100 / dataInfoList.Count, dataInfoList[i].MFlow);
                            System.Threading.Thread.Sleep(300);
                            if (this.bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        // As with import, the string payload only moves the bar to 100.
                        this.bgWorker.ReportProgress(100, "编译完毕!");
                    }
                    catch
                    {
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// 将taskctl导出文档转换为flowinfo信息列表
        /// </summary>
        /// <param name="flowsinfo"></param>
        /// <returns></returns>
        List<DataClassInputInfo> GetFlowInfoList(string flowsinfo)
        {
            List<DataClassInputInfo> templist = new List<DataClassInputInfo>();
            // Reads segments 1, 2, 3 and so on until the lookup returns null; a segment whose
            // inner part does not parse into a flow is skipped, so three segments with the second
            // failing yield two records.
            for (int i = 1; ; i++)
            {
                string flowinfo = PubBase.base_GetValue(flowsinfo, "0B57E56505C1", i);
                if (flowinfo == null)
                    break;

                // Only the first inner section is parsed; the whole outer segment is still stored
                // as FlowInfo.
                string flowInfo1 = PubBase.base_GetValue(flowinfo, "0B57E56505C2", 1);
                CData_Flow flow = Global.CIRData.ParFlowFile.ConvertFromXML(flowInfo1);
                if (flow != null)
                {
                    templist.Add(new DataClassInputInfo() { MFlow = flow, FlowInfo = flowinfo });
                }
            }

            // The result is never null; an empty list means nothing usable was found.
            return templist;
        }

        /// <summary>
        /// 选择打开的文件
        /// </summary>
        void OpenDocument()
        {
            // Sets filePath only when the dialog returns a file; a false result leaves it as the
            // caller set it.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".exm";
            dlg.Filter = "taskctl导出文档 (.exm)|*.exm";

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == false)
            {
                return;
            }

            // Open document 
            filePath = dlg.FileName;
        }

        /// <summary>
        /// 布局
        /// </summary>
        void SetLayout()
        {
            // The root grid has three rows: a 100-pixel group for server and file, a star row
            // where the preview fills the remaining height, and a 58-pixel bottom row for the
            // progress panel and the Input and Compile buttons.
            Grid root = new Grid();
            this.Content = root;

            root.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(100) });
            root.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            root.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(58) });

            //文件信息
            CIRGroupBox cIRGroupBox = new CIRGroupBox() { Header = " 流程信息导入 ", Margin = new Thickness(6, 6, 6, 0), Padding = new Thickness(0, 6, 0, 0) };
            root.Children.Add(cIRGroupBox);
            Grid.SetRow(cIRGroupBox, 0);

            Grid gridInfo = new Grid();
            cIRGroupBox.Content = gridInfo;
            gridInfo.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(28) });
            gridInfo.RowDefinitions.Add(new RowDefinition());
            // Three columns: labels on the left at 100 pixels, inputs in the middle, and Reset on
            // the right at 100 pixels.
            gridInfo.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100) });
            gridInfo.ColumnDefinitions.Add(new ColumnDefinition());
            gridInfo.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100) });

            CIRTextBlock cIRTextBlock2 = new CIRTextBlock() { Text = "调度服务器:", VerticalAlignment = System.Windows.VerticalAlignment.Center, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            gridInfo.Children.Add(cIRTextBlock2);
            Grid.SetRow(cIRTextBlock2, 0);
            Grid.SetColumn(cIRTextBlock2, 0);

            gridInfo.Children.Add(mCIRComboBoxSvr);
            Grid.SetRow(mCIRComboBoxSvr, 0);
            Grid.SetColumn(mCIRComboBoxSvr, 1);

            CIRTextBlock cIRTextBlock1 = new CIRTextBlock() { Text = "文件名称:", VerticalAlignment = System.Windows.VerticalAlignment.Center, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            gridInfo.Children.Add(cIRTextBlock1);
            Grid.SetRow(cIRTextBlock1, 1);
            Grid.SetColumn(cIRTextBlock1, 0);

            StackPanel panel1 = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            gridInfo.Children.Add(panel1);
            Grid.SetRow(panel1, 1);
            Grid.SetColumn(panel1, 1);
            panel1.Children.Add(mCIRTextBoxFile);
            panel1.Children.Add(mBtnBrowse);

            gridInfo.Children.Add(mBtnReset);
            Grid.SetRow(mBtnReset, 1);
            Grid.SetColumn(mBtnReset, 2);

            Grid grid = new Grid();
            root.Children.Add(grid);
            Grid.SetRow(grid, 1);
            grid.Children.Add(mPreviewGrid);

            StackPanel panel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            root.Children.Add(panel);
            Grid.SetRow(panel, 2);

            Grid grid1 = new Grid();
            panel.Children.Add(grid1);
            // The progress panel sits in a row that starts at height 0, hiding it until
            // IsInputting opens it to 58.
            mRowDefinitionLoading = new RowDefinition() { Height = new GridLength(0) };
            grid1.RowDefinitions.Add(mRowDefinitionLoading);

            grid1.Children.Add(mLoadingInfo);
            panel.Children.Add(mBtnInput);
            panel.Children.Add(mBtnCompile);
        }

        #endregion
    }
}
