/*
 * A dialog that creates either a new flow under a chosen app or a new module under a chosen flow.
 * Each item is created first on the server through a numbered command adapter, then in the local
 * data model. MItemType decides which fields are enabled and whether the flow list is filled. A
 * change of app refills the flow list and proposes a default name. New, Alt+A or OnNew dispatch on
 * MItemType to NewFlow or NewModul, and the window closes only when that call returns true.
 * Cancel, Alt+C and Escape close the window without creating anything.
 */
using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using static CIRResources.SImageManager;
using WELVEMEX;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Designer
{
    /// <summary>
    /// NewItemForm.xaml 的交互逻辑
    /// </summary>
    public partial class NewItemForm : System.Windows.Window
    {
        /// <summary>
        /// 新增项类型
        /// </summary>
        public enum ItemType
        {
            NewModul,
            NewFlow,
            /// <summary>
            /// NewAny has no handling of its own: the MItemType setter stores NewFlow for it, and
            /// OnNew treats anything but NewModul as a flow.
            /// </summary>
            NewAny
        }

        /// <summary>
        /// Created in Init and added to this window's CommandBindings. bindEsc reuses the cancel
        /// handler, so Escape behaves exactly like Alt+C.
        /// </summary>
        private CommandBinding bindNew;
        private CommandBinding bindCancel;
        private CommandBinding bindText;
        private CommandBinding bindEsc;

        /// <summary>
        /// The constructors assign MItemType again through the property, so the buttons, flow list
        /// and caption always match this value from the start.
        /// </summary>
        private ItemType mItemType = ItemType.NewFlow;
        /// <summary>
        /// 获取或设置新增项类型
        /// </summary>
        public ItemType MItemType
        {
            get { return mItemType; }
            set
            {
                // mItemType is written only inside the switch. Any value other than NewModul or
                // NewFlow, such as NewAny, is stored as NewFlow with the flow layout.
                switch (value)
                {
                    case ItemType.NewModul:
                        mItemType = value;
                        mTextButtonFlow.IsSelect = false;
                        mTextButtonModul.IsSelect = true;
                        // Fills the flow list from the app currently selected in mComboBoxApp. If
                        // no app is selected, the list stays empty and NewModul will fail its flow
                        // lookup.
                        this.flowComboBoxBind();
                        mComboBoxFlow.IsEnabled = true;
                        mLableFlowName.IsEnabled = true;
                        this.mLableOption.Text = "新增流程模块操作";
                        break;
                    case ItemType.NewFlow:
                        mItemType = value;
                        mTextButtonFlow.IsSelect = true;
                        mTextButtonModul.IsSelect = false;
                        // In flow mode the flow combo is emptied. CreateItemName then finds no
                        // selected flow and falls back to the app-name prefix.
                        this.mComboBoxFlow.Items.Clear();
                        mComboBoxFlow.IsEnabled = false;
                        mLableFlowName.IsEnabled = false;
                        this.mLableOption.Text = "新增流程操作";
                        break;
                    default:
                        mItemType = ItemType.NewFlow;
                        mTextButtonFlow.IsSelect = true;
                        mTextButtonModul.IsSelect = false;
                        this.mComboBoxFlow.Items.Clear();
                        mComboBoxFlow.IsEnabled = false;
                        mLableFlowName.IsEnabled = false;
                        this.mLableOption.Text = "新增流程操作";
                        break;
                }
            }
        }

        /// <summary>
        /// 设置新增工程
        /// </summary>
        public CData_App MApp
        {
            set
            {
                // Selecting an app raises mComboBoxApp_SelectionChanged, which refills the flow
                // list and resets the proposed name.
                this.mComboBoxApp.SelectedItem = value;
            }
        }

        /// <summary>
        /// 设置新增流程
        /// </summary>
        public CData_Flow MFlow
        {
            set
            {
                // Tag is typed object, so == here compares references. Only the same CData_Flow
                // instance that flowComboBoxBind put into a Tag is selected, and nothing changes
                // while the list is empty in flow mode.
                foreach (CIRComboBoxItem item in mComboBoxFlow.Items)
                {
                    if (item.Tag == value)
                    {
                        item.IsSelected = true;
                        break;
                    }
                }
            }
        }

        public NewItemForm()
        {
            // Init must run first because the MItemType setter touches controls that
            // InitializeComponent creates.
            this.Init();
            this.MItemType = ItemType.NewFlow;
        }

        public NewItemForm(ItemType itemType)
        {
            this.Init();
            this.MItemType = itemType;
        }

        private void OnCancel()
        {
            this.Close();
        }

        /// <summary>
        /// Looks up the app by the combo box text, asks the server to create the flow through the
        /// 2710 adapter, then creates the local flow under the name the server returns. The local
        /// flow is marked checked out and gets a default module. Each failure shows a message and
        /// returns false, which keeps the dialog open.
        /// </summary>
        private bool NewFlow()
        {
            //1 获取Text
            string appName = this.mComboBoxApp.Text;
            string flowName = this.mTextBoxNewItemName.Text;

            //2 获取当前工程的的Apo实体
            CData_App appEntity = Global.CIRData.GetDataObject_App(appName);

            if (appEntity == null)
            {
                CIRMessageBox.ShowError("未找到工程对象:" + appName);

                return false;
            }

            //3 初始化命令对象
            CommInfo.mSendInfo2710.clear();
            CommInfo.mSendInfo2710.uniqueid = Global.UniqueID;
            CommInfo.mSendInfo2710.svrid = appEntity.CtlNode.CtlID;
            CommInfo.mSendInfo2710.svrname = appEntity.CtlNode.Name;
            CommInfo.mSendInfo2710.appid = appEntity.AppID;
            CommInfo.mSendInfo2710.appname = appEntity.AppName;
            CommInfo.mSendInfo2710.flowname = flowName;


            //4 运行
            CIRAdapters.MAdapter2710.Run();

            if (CommInfo.mRecvInfo2710.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowError(" 后台新增失败\r\n原因:" + CommInfo.mRecvInfo2710.retmsg);
                return false;
            }

            //5 前台新增

            //5.1 从返回结果中获取新流程名称
            string newFlowName = CommInfo.mRecvInfo2710.newflowname;

            //5.2 创建
            CData_Flow flow = appEntity.DataContainer_Flow.Create(newFlowName);

            // At this point the server already holds the new flow. This branch only reports the
            // mismatch and returns false.
            if (flow == null)
            {
                CIRMessageBox.ShowError("后台新增成功，但前台新增失败");
                return false;
            }
            flow.FlowID = CommInfo.mRecvInfo2710.newflowid;
            // Marking the new flow checked out lets NewModul add modules to it at once, because
            // NewModul refuses flows that are not checked out.
            flow.IsCheckOut = true;

            //默认创建子模块
            flow.DataContainer_Modul.Create("MainModul");
            return true;
        }

        /// <summary>
        /// Creates a module in the flow named by the two combo boxes. It requires that flow to be
        /// checked out, sends a 2720 request, and adds the module locally under the name the server
        /// returns.
        /// </summary>
        private bool NewModul()
        {

            //1. 获取Text
            string appName = this.mComboBoxApp.Text;
            string flowName = this.mComboBoxFlow.Text;
            string modulName = this.mTextBoxNewItemName.Text;

            //2. 获取当前流程的的Apo实体
            CData_Flow flowEntity = Global.CIRData.GetDataObject_Flow(appName, flowName);

            if (flowEntity == null)
            {
                CIRMessageBox.ShowError("未找到流程对象:" + flowName);

                return false;
            }
            if (flowEntity.IsCheckOut == false)
            {
                CIRMessageBox.ShowAlert("该流程未签出，不能修改");
                return false;
            }

            //3 初始化命令对象
            CommInfo.mSendInfo2720.clear();
            CommInfo.mSendInfo2720.uniqueid = Global.UniqueID;
            // Parent.Parent supplies the server and app fields, which NewFlow reads straight from
            // the app entity.
            CommInfo.mSendInfo2720.svrid = flowEntity.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2720.svrname = flowEntity.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo2720.appid = flowEntity.Parent.Parent.AppID;
            CommInfo.mSendInfo2720.appname = flowEntity.Parent.Parent.AppName;
            CommInfo.mSendInfo2720.flowid = flowEntity.FlowID;
            CommInfo.mSendInfo2720.flowname = flowEntity.FlowName;
            CommInfo.mSendInfo2720.modulname = modulName;


            //4 运行
            CIRAdapters.MAdapter2720.Run();

            if (CommInfo.mRecvInfo2720.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowError(CommInfo.mRecvInfo2720.retmsg);
                return false;
            }

            //5 前台新增

            //5.1 从返回结果中获取新模块名称
            string newModulName = CommInfo.mRecvInfo2720.modulname;

            //5.2 创建
            if (flowEntity.DataContainer_Modul.Create(newModulName) == null)
            {
                CIRMessageBox.ShowError("新增模块失败\r\n原因:" + CommInfo.mRecvInfo2720.retmsg);
                return false;
            }

            return true;
        }

        private void OnNew()
        {
            // The wait cursor is set before the server call. It is reset to the arrow at the end,
            // whether or not the window closed.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            // This initial true is always overwritten, since one of the two branches below always
            // runs.
            bool retFlag = true;
            if (this.MItemType == ItemType.NewModul)
            {
                retFlag = this.NewModul();
            }
            else
            {
                retFlag = this.NewFlow();
            }

            if (retFlag)
            {
                this.Close();
            }

            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        #region 初始化事件
        /// <summary>
        /// The order matters. InitializeComponent must create the controls before they are styled
        /// or wired. The SelectionChanged handlers are attached before appComboBoxBind, so
        /// selecting the first app also fills the flow list and proposes a name.
        /// </summary>
        private void Init()
        {
            this.InitializeComponent();

            // The viewport is 16 by 16 in absolute units with Tile mode, so the background image
            // repeats in 16-pixel squares instead of stretching.
            mBorderBottom.Background = new ImageBrush
            {
                Viewport = new Rect(0, 0, 16, 16),
                ViewportUnits = BrushMappingMode.Absolute,
                TileMode = TileMode.Tile,
                ImageSource = ImageManager.CommonICON(ECommonICON.CanvasBackground).Source
            };

            //设置图标
            mTextButtonFlow.MImageSource = ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Flow).Source;
            mTextButtonModul.MImageSource = ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Include).Source;

            //设置新增类型切换事件
            mTextButtonFlow.Click += new EventHandler(mTextButtonFlow_Click);
            mTextButtonModul.Click += new EventHandler(mTextButtonModul_Click);

            //按钮事件
            this.mButtonNew.Click += new RoutedEventHandler(mButtonNew_Click);
            this.mButtonCancel.Click += new RoutedEventHandler(mButtonCancel_Click);
            this.mComboBoxApp.SelectionChanged += new SelectionChangedEventHandler(mComboBoxApp_SelectionChanged);
            this.mComboBoxFlow.SelectionChanged += new SelectionChangedEventHandler(mComboBoxFlow_SelectionChanged);

            //快捷键新增
            this.bindNew = this.CreateKeyCommand(new KeyGesture(Key.A, ModifierKeys.Alt), "new");
            this.bindNew.Executed += new ExecutedRoutedEventHandler(bindNew_Executed);
            this.bindCancel = this.CreateKeyCommand(new KeyGesture(Key.C, ModifierKeys.Alt), "cancel");
            this.bindCancel.Executed += new ExecutedRoutedEventHandler(bindCancel_Executed);
            this.bindText = this.CreateKeyCommand(new KeyGesture(Key.N, ModifierKeys.Alt), "text");
            this.bindText.Executed += new ExecutedRoutedEventHandler(bindText_Executed);
            this.bindEsc = this.CreateKeyCommand(new KeyGesture(Key.Escape), "esc");
            this.bindEsc.Executed += new ExecutedRoutedEventHandler(bindCancel_Executed);

            this.CommandBindings.Add(this.bindNew);
            this.CommandBindings.Add(this.bindCancel);
            this.CommandBindings.Add(this.bindText);
            this.CommandBindings.Add(this.bindEsc);

            //执行绑定操作
            this.appComboBoxBind();
        }

        /// <summary>
        /// 切换到模块一栏
        /// </summary>
        private void mTextButtonModul_Click(object sender, EventArgs e)
        {
            this.MItemType = ItemType.NewModul;
        }

        /// <summary>
        /// 切换到流程一栏
        /// </summary>
        private void mTextButtonFlow_Click(object sender, EventArgs e)
        {
            this.MItemType = ItemType.NewFlow;
        }

        /// <summary>
        /// 工程Combobox绑定
        /// </summary>
        private void appComboBoxBind()
        {
            // WPF requires Items to be empty before ItemsSource is set and throws otherwise, so
            // the clear must come first.
            mComboBoxApp.Items.Clear();
            var apps = Global.CIRData.GetAllCData_App();
            mComboBoxApp.ItemsSource = apps;
            // Shows each app's AppName, so mComboBoxApp.Text holds that name. NewFlow and NewModul
            // use it to look up the app or flow.
            mComboBoxApp.DisplayMemberPath = "AppName";
            mComboBoxApp.SelectedIndex = 0;
        }

        /// <summary>
        /// 流程Combobox绑定
        /// </summary>
        private void flowComboBoxBind()
        {
            // The flow combo is filled through Items with CIRComboBoxItem entries, not through
            // ItemsSource. Content holds the name that CreateItemName reads, and Tag holds the
            // entity that MFlow compares.
            this.mComboBoxFlow.Items.Clear();

            CData_App app = this.mComboBoxApp.SelectedItem as CData_App;

            if (app == null)
            {
                return;
            }

            //1 找出所有流程
            var items = Global.CIRData.GetAllCData_Flow();
            //2 找到当前工程下的所有流程
            var flows = items.Where(c => c.AppName == app.AppName).ToList();
            //3 添加实体
            foreach (CData_Flow item in flows)
            {
                CIRComboBoxItem comboBoxItem = new CIRComboBoxItem()
                {
                    Content = item.FlowName,
                    Tag = item
                };
                this.mComboBoxFlow.Items.Add(comboBoxItem);
            }
        }

        /// <summary>
        /// 设置名称
        /// </summary>
        private void CreateItemName()
        {
            #region 设置工程名称(创建工程名称+_)
            // Builds the default name as a prefix plus "_". The flow name replaces the app name
            // when a flow is selected. For example, app "A1" alone gives "A1_", and app "A1" with
            // flow "F1" gives "F1_".
            mTextBoxNewItemName.Text = String.Empty;
            CData_App app = this.mComboBoxApp.SelectedItem as CData_App;
            if (app != null)
            {
                mTextBoxNewItemName.Text = string.Format("{0}_", app.AppName);
            }
            #endregion

            #region 设置流程名称(创建流程名称+_)
            string flowName = string.Empty;
            if (this.mComboBoxFlow.SelectedItem != null)
            {
                // Every entry added by flowComboBoxBind is a CIRComboBoxItem, so this cast
                // succeeds for any selected entry.
                flowName = (this.mComboBoxFlow.SelectedItem as CIRComboBoxItem).Content.ToString();
                if (!string.IsNullOrEmpty(flowName))
                {
                    mTextBoxNewItemName.Text = string.Format("{0}_", flowName);
                }
            }
            #endregion

            //设置焦点及光标坐标
            this.mTextBoxNewItemName.Focus();
            // Putting the caret after the trailing "_" lets the user type the rest of the name
            // straight after the prefix.
            mTextBoxNewItemName.CaretIndex = mTextBoxNewItemName.Text.Length;
        }

        #endregion

        #region 快捷键操作
        private CommandBinding CreateKeyCommand(KeyGesture keys, string displayString)
        {
            // The display text and the command name are both displayString, and this window's type
            // is the owner. The CanExecute handler below always answers true, so the shortcut is
            // never disabled.
            RoutedUICommand Custom = new RoutedUICommand(displayString, displayString, this.GetType(), new InputGestureCollection() { keys });
            CommandBinding b = new CommandBinding(Custom) { };
            b.CanExecute += new CanExecuteRoutedEventHandler((sender, e) => { e.CanExecute = true; });
            return b;
        }

        private void bindText_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //设置输入焦点
            this.mTextBoxNewItemName.Focus();
        }

        private void bindCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.OnCancel();
        }

        private void bindNew_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.OnNew();
        }
        #endregion

        #region Click事件
        private void mButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.OnCancel();
        }

        private void mButtonNew_Click(object sender, RoutedEventArgs e)
        {
            this.OnNew();
        }

        private void mComboBoxApp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The flow list is refilled before the name is built. The cleared list has no
            // selection, so after an app change the name always starts from the app prefix.
            this.flowComboBoxBind();
            this.CreateItemName();
        }

        private void mComboBoxFlow_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing a flow rebuilds the name so that it takes the flow prefix.
            this.CreateItemName();
        }
        #endregion
    }
}
