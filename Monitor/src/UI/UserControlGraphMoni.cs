/*
 * A graph monitor window for one module. It has a toolbar, a collapsible module navigation row and
 * a GraphMoniPage, laid out in a two-row grid. Setting MModul is the central step: it feeds the
 * navigation bar, the base name fields and the graph page, and it hooks double-click handling on
 * the drawn flow. Double-clicking an include job, or clicking a navigation entry, assigns MModul
 * again and so rebinds the whole window. The job search box matches names by substring as the user
 * types and selects a job when its dropdown closes. Toolbar toggles push their state into
 * GraphMoniPage, and the state split button uses its tooltip text to choose which "go to" command
 * runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using WPF.MDI;
using Cursors = System.Windows.Input.Cursors;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;

namespace Monitor.UI
{
	public class UserControlGraphMoni : MoniWindowBase
	{
		/// <summary>
		/// The module currently shown; Refresh and the handlers read it, so it must be set before
		/// they run.
		/// </summary>
		private CData_Modul mModul;
		private GraphMoniPage mGraphMoniPage;
        private CIRToolBarComboBox comboBox = null;
        private UserContrlToolButton btnShowRelation = null;
        private UserContrlToolButton btnShowTree = null;
        private MenuButton stateButton;
        private UserContrlToolButton btnShowDesc = null;
        /// <summary>
        /// Shows the run state of the module's grandparent and is updated only by Refresh.
        /// </summary>
        private TextBlock tbFlowState;
        public override void Refresh()
        {
            base.Refresh();
            // The state text is read from MModul.Parent.Parent.MoniRunState, so Refresh expects
            // MModul to be set already.
            tbFlowState.Text = mModul.Parent.Parent.MoniRunState;
        }

        public override string AppName
        {
            get
            {
                return base.AppName;
            }
        }

        public override string FlowName
        {
            get
            {
                return base.FlowName;
            }
        }

        public override string ModulName
        {
            get
            {
                return base.ModulName;
            }
        }

		public GraphMoniPage MGraphMoniPage
		{
			get { return mGraphMoniPage; }
		}

	    /// <summary>
	    /// Write-only. It keeps the graph page's tree visibility and the toolbar toggle's selected
	    /// state in step when set from code.
	    /// </summary>
	    public bool IsShowTree
	    {
           set 
	       {
               MGraphMoniPage.MIsShowTree = value;
               btnShowTree.IsSelect = value;
	       }
	    }

        public bool IsShowRelation
        {
            set
            {
                MGraphMoniPage.MIsShowRelation = value;
                btnShowRelation.IsSelect = value;
            }
        }

        /// <summary>
        /// Brings the selected job into view in both the node tree and the relation diagram.
        /// </summary>
        public void ToSelectItem()
        {
            mGraphMoniPage.MJobNodeTree.MTreeView.ToSelectedItem();
            mGraphMoniPage.MJobRelation.ScrollToSelected();
        }

        /// <summary>
        /// The navigation bar in the top grid row. It receives the module tree and the current
        /// module whenever MModul changes.
        /// </summary>
        private CIRMenuNavigation mCIRMenuNavigation = new CIRMenuNavigation();

        public CData_Modul MModul
		{
			get
			{
				return mModul;
			}
			set
			{
			    // Assigning the same module again does nothing, so the handler below is not
			    // attached twice for the same value.
			    if (mModul == null || mModul != value)
			    {
			        mModul = value;
			        // The navigation bar is updated only for a non-null module.
			        if (mModul != null)
			        {
			            mCIRMenuNavigation.MTree = MModul.Parent.MTree;
			            mCIRMenuNavigation.MModul = MModul;
			        }
					// The names are copied into the base class fields so that the AppName,
					// FlowName and ModulName overrides return the current module's values.
					mAppName = mModul.AppName;
					mFlowName = mModul.FlowName;
					ModulName = mModul.ModulName;
					mGraphMoniPage.MModul = mModul;
                    // The double-click handler is attached only after the graph page has received
                    // the module, and only if the relation view and its flow drawing exist.
                    if (mGraphMoniPage.MJobRelation != null && mGraphMoniPage.MJobRelation.MDrawFlow != null) mGraphMoniPage.MJobRelation.MDrawFlow.JobDubClik += new EventHandler(MDrawFlow_JobDubClik);
                }
			}
		}

        /// <summary>
        /// The match is case-insensitive because both the name and the pattern are lowercased. For
        /// example, the pattern "ab" matches a job named "JobAB1". All matches are returned in
        /// ToListNode order, and the list is empty when nothing matches.
        /// </summary>
        private System.Collections.Generic.List<CData_Job> GetSearchResult(string Pattern)
        {
            System.Collections.Generic.List<CData_Job> resultList = mModul.DataContainer_Job.ToListNode().FindAll(delegate(CData_Job c)
            {
                return c.Name.ToLower().Contains(Pattern.ToLower());
            }
                                                                                                                 );
            return resultList;
        }

        public override void OnTotalPanelClick()
        {
            Commands.CMDNewPageJobMoniFromTotalPanel.Run();
        }


        /// <summary>
        /// The combo text is looked up as an exact job name. The selection is set before the
        /// command runs so that the command scrolls to the new job; an unknown name changes
        /// nothing.
        /// </summary>
        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            string jobName = comboBox.Text;
            CData_Job job = mModul.DataContainer_Job.GetByName(jobName);
            if (job != null)
            {
                mModul.DataContainer_Job.SelectedJob = job;
                Commands.CMDRelationAndTreeToSelected.Run();
            }
        }

        /// <summary>
        /// An empty pattern cancels the binding instead of listing every job.
        /// </summary>
        protected void CIRComboBox_PatternChanged(object sender, CIRToolBarComboBox.AutoCompleteArgs args)
        {
            if (string.IsNullOrEmpty(args.Pattern))
            {
                args.CancelBinding = true;
                return;
            }
            args.DataSource = GetSearchResult(args.Pattern);
        }

        /// <summary>
        /// For an include job, the module of the same name is looked up in the module container
        /// three parents above the job, and the window switches to it. If no such module exists,
        /// nothing happens. Any other job opens its attributes.
        /// </summary>
        private void MDrawFlow_JobDubClik(object sender, EventArgs e)
        {
            CData_Job jb = mModul.DataContainer_Job.SelectedJob;
            if (jb != null)
            {
                if (jb.TypeName == "include")
                {
                    CDataContainer_Modul md = jb.Parent.Parent.Parent ;
                    CData_Modul m = md.GetByName(jb.Name);
                    if (m != null)
                    {
                        MModul = m;
                        return;
                    }
                }
                else
                {
                    Commands.CMDShowJobAttribute.Run();
                }
            }
        }

        /// <summary>
        /// The toolbar toggle has already changed its selected state, so its value is passed to the
        /// page as is.
        /// </summary>
        private void btnShowTree_Click(object sender, EventArgs e)
        {
            mGraphMoniPage.MIsShowTree = btnShowTree.IsSelect;
        }

        private void btnShowRelation_Click(object sender, EventArgs e)
        {
            mGraphMoniPage.MIsShowRelation = btnShowRelation.IsSelect;
        }

        /// <summary>
        /// A click anywhere in the window moves keyboard focus to the search box.
        /// </summary>
        private void UserControlGraphMoni_MouseDown(object sender, MouseButtonEventArgs e)
        {
            comboBox.Focus();
        }

       /// <summary>
       /// One row object is shared with the grid so that the expander can collapse it to height 0
       /// and restore it to 24 later.
       /// </summary>
       RowDefinition mRowModulNavigation = new RowDefinition() { Height = new GridLength(24) };
        private void MExpanderButton_Click(object sender, RoutedEventArgs e)
        {
            if (MExpanderButton.IsUp)
            {
                mRowModulNavigation.Height = new GridLength(0);
            }
            else
            {
                mRowModulNavigation.Height = new GridLength(24);
            }
        }

		/// <summary>
		/// Toolbar controls are appended in order. The relation toggle starts selected and the tree
		/// toggle starts unselected, which matches the MIsShowTree = false set further down.
		/// </summary>
		public UserControlGraphMoni()
			: base(EMoniWindowsType.MoniGraph, Global.CIRData)
		{
            btnShowRelation = MToolBar.AddCMDSelectButton(null, ECommonICON.BMRelationPictureForm, "隐藏关系图", "显示关系图");
            btnShowRelation.IsSelect = true;
            btnShowRelation.Click += new EventHandler(btnShowRelation_Click);
            btnShowTree = MToolBar.AddCMDSelectButton(null, ECommonICON.BMRelationTreeForm, "隐藏节点树", "显示节点树");
            btnShowTree.IsSelect = false;
            btnShowTree.Click += new EventHandler(btnShowTree_Click);
            // Only this toggle sets HasSelect; its two texts are the tooltips for its two states.
            btnShowDesc = MToolBar.AddCMDSelectButton(null, ECommonICON.BMShowDesc, "显示备注", "显示名称");
            btnShowDesc.HasSelect = true;
            btnShowDesc.IsSelect = false;
            btnShowDesc.Click += new EventHandler(btnShowDesc_Click);
            MToolBar.AddChild(new UserControlSeparator());
            // A split button whose default action goes to the next active item. The three entries
            // in its menu change which target it goes to.
            stateButton = new MenuButton();
            stateButton.MECommonICON = ECommonICON.BMRelationNextActive;
            stateButton.ToolTip = "到当前活动项";
            stateButton.CIRCommand = Commands.CMDRelationAndTreeToNextActive;
            stateButton.Click += new EventHandler(stateButton_Click);
            CIRContextMenu activeContextMenu = new CIRContextMenu();
            CIRMenuItem item = new CIRMenuItem();
            // The header strings act as keys: mMenuItem_Click copies the header into the button's
            // tooltip, and stateButton_Click switches on that tooltip. The texts here, the initial
            // tooltip and the case labels must therefore match exactly.
            item.Header = "到当前活动项";
            item.Click += new RoutedEventHandler(mMenuItem_Click);
            item.MCommand = Commands.CMDRelationAndTreeToNextActive;
            activeContextMenu.Items.Add(item);
            item = new CIRMenuItem();
            item.Header = "到当前选择项";
            item.Click += new RoutedEventHandler(mMenuItem_Click);
            item.MCommand = Commands.CMDRelationAndTreeToSelected;
            activeContextMenu.Items.Add(item);
            item = new CIRMenuItem();
            item.Header = "到当前错误项";
            item.Click += new RoutedEventHandler(mMenuItem_Click);
            item.MCommand = Commands.CMDRelationAndTreeToErroItem;
            activeContextMenu.Items.Add(item);
            stateButton.Menu = activeContextMenu;
            MToolBar.AddChild(stateButton);
            MToolBar.AddChild(new UserControlSeparator());
            MToolBar.AddBlank(8);
            TextBlock label = new TextBlock();
            label.Text = "搜索节点：";
            label.VerticalAlignment = VerticalAlignment.Center;
            label.TextTrimming = TextTrimming.CharacterEllipsis;
            label.TextWrapping = TextWrapping.NoWrap;
            label.TextAlignment = TextAlignment.Left;
            MToolBar.AddBlank(10);
            MToolBar.AddChild(label);
            comboBox = new CIRToolBarComboBox();
            comboBox.DisplayMemberPath = "Name";
            comboBox.Width = 200;
            comboBox.Height = 20;
            MToolBar.AddChild(comboBox);
            MToolBar.AddChild(new UserControlSeparator());

            MToolBar.AddBlank(10);
            label = new TextBlock();
            label.Text = "本流程状态：";
            label.VerticalAlignment = VerticalAlignment.Center;
            label.TextTrimming = TextTrimming.CharacterEllipsis;
            label.TextWrapping = TextWrapping.NoWrap;
            label.TextAlignment = TextAlignment.Left;
            MToolBar.AddChild(label);
            tbFlowState = new TextBlock();
            tbFlowState.VerticalAlignment = VerticalAlignment.Center;
            tbFlowState.TextTrimming = TextTrimming.CharacterEllipsis;
            tbFlowState.TextWrapping = TextWrapping.NoWrap;
            tbFlowState.TextAlignment = TextAlignment.Left;
            MToolBar.AddChild(tbFlowState);
           
            //最上部的导航区
            IsShowExpanderButton = true;
            MExpanderButton.Click += new RoutedEventHandler(MExpanderButton_Click);
            MExpanderButton.IsUp = false;
            

            //创建上下布局界面
            Grid mainGrid = new Grid();
            // Row 0 holds the navigation bar at the shared row height; row 1 uses the default star
            // height so the graph page fills the rest of the window.
            mainGrid.RowDefinitions.Add(mRowModulNavigation);
            mCIRMenuNavigation.SetValue(Grid.RowProperty, 0);
            mainGrid.Children.Add(mCIRMenuNavigation);
            mCIRMenuNavigation.Click += new EventHandler(mCIRMenuNavigation_Click);
 
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mGraphMoniPage = new GraphMoniPage();
            mGraphMoniPage.SetValue(Grid.RowProperty, 1);
            mainGrid.Children.Add(mGraphMoniPage);

			MoniPage = mainGrid;

            mGraphMoniPage.MIsShowTree = false;

            // The search handlers are attached after the combo box and the graph page exist.
            comboBox.DropDownClosed += new EventHandler(comboBox_DropDownClosed);
            comboBox.PatternChanged += new CIRToolBarComboBox.AutoCompleteHandler(CIRComboBox_PatternChanged);
            MouseDown += new MouseButtonEventHandler(UserControlGraphMoni_MouseDown);
		}

        /// <summary>
        /// The target is chosen from the current tooltip, and any text other than the first two
        /// cases falls through to the error-item command. The wait state wraps the command call.
        /// </summary>
        void stateButton_Click(object sender, EventArgs e)
        {
            CIRApplication.SetWait(true, stateButton);

            switch (stateButton.ToolTip.ToString())
            {
                case "到当前活动项":
                    Commands.CMDRelationAndTreeToNextActive.Run();
                    break;
                case "到当前选择项":
                    Commands.CMDRelationAndTreeToSelected.Run();
                    break;
                default:
                    Commands.CMDRelationAndTreeToErroItem.Run();
                    break;
            }

            CIRApplication.SetWait(false, stateButton);
        }

        /// <summary>
        /// Choosing a menu entry only changes the button's icon, command and tooltip; the command
        /// itself runs on the next click of the button.
        /// </summary>
        void mMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CIRMenuItem item = sender as CIRMenuItem;
            CIRApplication.SetWait(true, stateButton);
            switch (item.Header.ToString())
            {
                case "到当前活动项":
                    stateButton.MECommonICON = ECommonICON.BMRelationNextActive;
                    stateButton.CIRCommand = Commands.CMDRelationAndTreeToNextActive;
                    break;
                case "到当前选择项":
                    stateButton.MECommonICON = ECommonICON.BMRelationCurrItem;
                    stateButton.CIRCommand = Commands.CMDRelationAndTreeToSelected;
                    break;
                default:
                    stateButton.MECommonICON = ECommonICON.BMRelationErroItem;
                    stateButton.CIRCommand = Commands.CMDRelationAndTreeToErroItem;
                    break;
            }
            stateButton.ToolTip = item.Header.ToString();
            CIRApplication.SetWait(false, stateButton);
        }

        /// <summary>
        /// When the toggle is selected, the flow drawing shows descriptions in place of names. The
        /// tooltip is then set to the label for the other mode, which is the mode the next click
        /// switches to.
        /// </summary>
        private void btnShowDesc_Click(object sender, EventArgs e)
        {
            UserControlModulJobRelation ctrl = mGraphMoniPage.MJobRelation;
            ctrl.MDrawFlow.IsShowDescriptionToName = btnShowDesc.IsSelect;
            if (btnShowDesc.IsSelect)
            {
                btnShowDesc.ToolTip = "显示名称";
            }
            else
            {
                btnShowDesc.ToolTip = "显示备注";
            }
        }

        /// <summary>
        /// The status bar shows a wait text while the module is switched and is reset afterwards.
        /// The module is reassigned only when the clicked entry carries a module different from the
        /// current one.
        /// </summary>
        void mCIRMenuNavigation_Click(object sender, EventArgs e)
        {
            Global.MainForm.MStatusBar.SetWaitText("正在加载...", sender);
            if (sender is CIRMenuNavigation)
            {
                CData_Modul md = (sender as CIRMenuNavigation).ClickData;
                if (md != null && MModul != md)
                {
                    MModul = md;
                }
            }
            Global.MainForm.MStatusBar.Reset();
        }
	}
}
