/*
 * Provides a job monitoring window whose header row filters by application, flow, module and title
 * through cascading combo boxes, and by job state through six check boxes plus an all box. Every
 * user change is written straight into the matching base-class filter property. Choosing an
 * application rebinds the flow list, and choosing a flow rebinds the module and title lists. The
 * state boxes and the all box are kept consistent both ways: clicks become a state list, and an
 * assigned list becomes box states. Refresh hands the base class's job list to the embedded page.
 */
using CIRData;
using CIRResources;
using WELVEMEX;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Monitor.UI
{
	/// <summary>
	/// 任务监控界面类
	/// </summary>
	public class UserControlJobMoni : WPF.MDI.MoniWindowBase
	{
		/// <summary>
		/// Job list view shown in the lower row; SelectItem reads its selection.
		/// </summary>
		private JobMoniPage mJobMoniPage;
		/// <summary>
		/// Holds only the six state boxes, which SetCheckBoxAll counts and SetStateCheckBoxes sets;
		/// the all box sits outside this grid, so those loops skip it.
		/// </summary>
		private MonitorGrid mGridState;
		private StackPanel mStackPanel;
		private CIRGroupBox mGroupBoxModule;
		private CIRGroupBox mGroupBoxState;
		//模块相关变量
		private MonitorComboBox appComboBox;
		private MonitorComboBox flowComboBox;
		private MonitorComboBox modulComboBox;
		private MonitorComboBox moniTitleComboBox;
		//状态相关变量
		private CIRCheckBox mCheckBoxNorun;
		private CIRCheckBox mCheckBoxRunning;
		private CIRCheckBox mCheckBoxError;
		private CIRCheckBox mCheckBoxFail;
		private CIRCheckBox mCheckBoxSuccess;
		private CIRCheckBox mCheckBoxOther;
		private CIRCheckBox mCheckBoxAll;

		#region 属性
		/// <summary>
		/// Each filter setter updates its combo box first and then the base value, so changes made
		/// from code also show in the header.
		/// </summary>
		public override string AppName
		{
			get
			{
				return base.AppName;
			}
			set
			{
				this.appComboBox.CurrentItem = value;
				base.AppName = value;
			}
		}

		public override string FlowName
		{
			get
			{
				return base.FlowName;
			}
			set
			{
				this.flowComboBox.CurrentItem = value;
				base.FlowName = value;
			}
		}

		public override string ModulName
		{
			get
			{
				return base.ModulName;
			}
			set
			{
				this.modulComboBox.CurrentItem = value;
				base.ModulName = value;
			}
		}

		public override string MoniTitle
		{
			get
			{
				return base.MoniTitle;
			}
			set
			{
				this.moniTitleComboBox.CurrentItem = value;
				base.MoniTitle = value;
			}
		}

		/// <summary>
		/// Assigning a list also checks exactly the boxes whose states it contains and refreshes
		/// the all box; the list must not be null.
		/// </summary>
		public override List<EMoniJobStateType> MoniJobStateList
		{
			get
			{
				return base.MoniJobStateList;
			}
			set
			{
				this.ConvertToCheckBox(value);
				base.MoniJobStateList = value;
			}
		}

		public override object SelectItem
		{
			get
			{
				return this.mJobMoniPage.SelectData;
			}
		}
		#endregion

		#region 模块事件函数
		/// <summary>
		/// Choosing an application stores it and rebinds the flow list to that application's flows.
		/// </summary>
		private void appComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			base.AppName = this.appComboBox.CurrentItem;
			this.flowComboBoxBind();
		}

		/// <summary>
		/// A new flow rebinds both the module list and the title list, since both filter on the
		/// flow name.
		/// </summary>
		private void flowComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			base.FlowName = this.flowComboBox.CurrentItem;
			this.modulComboBoxBind();
			this.moniTitleComboBoxBind();
		}

		/// <summary>
		/// The module and title choices only update the base filter; no other list depends on them.
		/// </summary>
		private void modulComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			base.ModulName = this.modulComboBox.CurrentItem;
		}

		private void moniTitleComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			base.MoniTitle = this.moniTitleComboBox.CurrentItem;
		}
		#endregion

		#region 状态事件函数
		/// <summary>
		/// After a single state box changes, the all box is recomputed and the whole state list is
		/// rebuilt from the boxes.
		/// </summary>
		private void mCheckBox_Click(object sender, RoutedEventArgs e)
		{
			this.SetCheckBoxAll();
			base.MoniJobStateList = this.ConvertFromCheckBox();
		}

		private void mCheckBoxAll_Click(object sender, RoutedEventArgs e)
		{
			CIRCheckBox checkbox = sender as CIRCheckBox;
			if (checkbox == null)
			{
				return;
			}
			// When the all box has a value it is copied to the six boxes; in the indeterminate
			// state they are left as they are, and the list is rebuilt either way.
			bool? flag = checkbox.IsChecked;
			if (flag.HasValue)
			{
				this.SetStateCheckBoxes(checkbox.IsChecked.Value);
			}
			base.MoniJobStateList = this.ConvertFromCheckBox();
		}

		/// <summary>
		/// 设置所有CheckBox控件
		/// </summary>
		private void SetCheckBoxAll()
		{
			// Counts boxes checked as true; unchecked and indeterminate ones are not counted. Six
			// makes the all box true, zero makes it false, and anything else, for example 4,
			// leaves it indeterminate (null).
			int num = 0;
			foreach (UIElement uiElement in this.mGridState.Children)
			{
				CIRCheckBox cIRCheckBox = uiElement as CIRCheckBox;
				if (cIRCheckBox != null)
				{
					bool? isChecked = cIRCheckBox.IsChecked;
					if (isChecked.GetValueOrDefault() && isChecked != null)
					{
						num++;
					}
				}
			}
			if (num == 6)
			{
				this.mCheckBoxAll.IsChecked = new bool?(true);
				return;
			}
			if (num == 0)
			{
				this.mCheckBoxAll.IsChecked = new bool?(false);
				return;
			}
			this.mCheckBoxAll.IsChecked = null;
		}

		/// <summary>
		/// 把状态CheckBox控件中的状态值,存到列表中
		/// </summary>
		private List<EMoniJobStateType> ConvertFromCheckBox()
		{
			// Collects checked states in a fixed order (Error, Fail, Norun, Other, Running,
			// Success) regardless of layout order; all six checked gives six items, none gives an
			// empty list.
			List<EMoniJobStateType> list = new List<EMoniJobStateType>();
			bool? isChecked = this.mCheckBoxError.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked != null)
			{
				list.Add(EMoniJobStateType.Error);
			}
			isChecked = this.mCheckBoxFail.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked != null)
			{
				list.Add(EMoniJobStateType.Fail);
			}
			isChecked = this.mCheckBoxNorun.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked != null)
			{
				list.Add(EMoniJobStateType.Norun);
			}
			isChecked = this.mCheckBoxOther.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked != null)
			{
				list.Add(EMoniJobStateType.Other);
			}
			isChecked = this.mCheckBoxRunning.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked != null)
			{
				list.Add(EMoniJobStateType.Running);
			}
			isChecked = this.mCheckBoxSuccess.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked != null)
			{
				list.Add(EMoniJobStateType.Success);
			}
			return list;
		}

		/// <summary>
		/// 把列表中的状态值转换到状态CheckBox上 
		/// </summary>
		/// <param name="stateList">状态列表</param>
		private void ConvertToCheckBox(List<EMoniJobStateType> stateList)
		{
			// Each box is checked exactly when the list contains its state; duplicates in the list
			// make no difference.
			this.mCheckBoxError.IsChecked = new bool?(stateList.Exists((EMoniJobStateType c) => c == EMoniJobStateType.Error));
			this.mCheckBoxFail.IsChecked = new bool?(stateList.Exists((EMoniJobStateType c) => c == EMoniJobStateType.Fail));
			this.mCheckBoxNorun.IsChecked = new bool?(stateList.Exists((EMoniJobStateType c) => c == EMoniJobStateType.Norun));
			this.mCheckBoxOther.IsChecked = new bool?(stateList.Exists((EMoniJobStateType c) => c == EMoniJobStateType.Other));
			this.mCheckBoxRunning.IsChecked = new bool?(stateList.Exists((EMoniJobStateType c) => c == EMoniJobStateType.Running));
			this.mCheckBoxSuccess.IsChecked = new bool?(stateList.Exists((EMoniJobStateType c) => c == EMoniJobStateType.Success));
			// Brings the all box in line with the new box states.
			this.SetCheckBoxAll();
		}

		/// <summary>
		/// 设置全部状态CheckBox
		/// </summary>
		/// <param name="isChecked">选中状态值</param>
		private void SetStateCheckBoxes(bool isChecked)
		{
			foreach (UIElement uiElement in this.mGridState.Children)
			{
				CIRCheckBox cIRCheckBox = uiElement as CIRCheckBox;
				if (cIRCheckBox != null)
				{
					cIRCheckBox.IsChecked = new bool?(isChecked);
				}
			}
		}
		#endregion

		#region 初始化函数
		private void InitLayout()
		{
			// Hands the content grid to the base class as the monitoring page before filling it.
			base.MoniPage = mContentGrid;
			//添加行定义
			this.mContentGrid.RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(80.0)
			});

			//添加Panel控件
			this.mStackPanel = new StackPanel
			{
				Orientation = Orientation.Horizontal,
				Margin = new Thickness(4.0)
			};
			this.mStackPanel.SetValue(Grid.RowProperty, 0);
			this.mContentGrid.Children.Add(this.mStackPanel);

			//添加模块GroupBox
			this.mGroupBoxModule = new CIRGroupBox();
			this.mGroupBoxModule.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
			this.mGroupBoxModule.Padding = new Thickness(12.0, 0.0, 4.0, 0.0);
			this.mGroupBoxModule.Header = "模 块";
			this.mGroupBoxModule.FontFamily = new FontFamily("宋体");
			this.mStackPanel.Children.Add(this.mGroupBoxModule);
			//添加模块GroupBox内嵌控件
			MonitorGrid gridModel = new MonitorGrid(2, 4);
			this.mGroupBoxModule.Content = gridModel;
			MonitorTextBlock tb = new MonitorTextBlock("工程名称:");
			tb.VerticalAlignment = VerticalAlignment.Center;
			gridModel.Children.Add(tb);
			appComboBox = new MonitorComboBox();
			appComboBox.Margin = new Thickness(4.0, 0.0, 4.0, 0.0);
			gridModel.Children.Add(appComboBox);
			MonitorTextBlock tb2 = new MonitorTextBlock("模块名称:");
			tb2.VerticalAlignment = VerticalAlignment.Center;
			tb2.Margin = new Thickness(8.0, 0.0, 0.0, 0.0);
			gridModel.Children.Add(tb2);
			modulComboBox = new MonitorComboBox();
			modulComboBox.Margin = new Thickness(4.0, 0.0, 4.0, 0.0);
			gridModel.Children.Add(modulComboBox);
			MonitorTextBlock tb3 = new MonitorTextBlock("流程名称:");
			tb3.VerticalAlignment = VerticalAlignment.Center;
			gridModel.Children.Add(tb3);
			flowComboBox = new MonitorComboBox();
			flowComboBox.Margin = new Thickness(4.0, 0.0, 4.0, 0.0);
			gridModel.Children.Add(flowComboBox);
			MonitorTextBlock tb4 = new MonitorTextBlock("标签名称:");
			tb4.VerticalAlignment = VerticalAlignment.Center;
			tb4.Margin=new Thickness(8.0,0,0,0);
			gridModel.Children.Add(tb4);
			moniTitleComboBox = new MonitorComboBox();
			moniTitleComboBox.Margin = new Thickness(4.0, 0.0, 4.0, 0.0);
			gridModel.Children.Add(moniTitleComboBox);
			gridModel.AutoHorizontal();
			//添加状态GridControl
			Grid gridCheckBoxAll = new Grid();
			// This grid has a single cell, so the state group box and the border holding the all
			// box overlap in it.
			this.mStackPanel.Children.Add(gridCheckBoxAll);
			//添加状态GroupBox
			this.mGroupBoxState = new CIRGroupBox
			{
				FontFamily = new FontFamily("宋体"),
				Padding = new Thickness(4.0, 4.0, 4.0, 0.0),
				Margin = new Thickness(4.0, 0.0, 0.0, 0.0),
				Header = "状 态"
			};
			gridCheckBoxAll.Children.Add(this.mGroupBoxState);
			// Top-aligned, 60 units in from the left and given a solid background, the border puts
			// the all box on the group box's top line beside its header and covers the line behind
			// it.
			Border border = new Border
			{
				BorderThickness = new Thickness(0.0),
				Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0")),
				Margin = new Thickness(60.0, 0.0, 0.0, 0.0),
				VerticalAlignment = VerticalAlignment.Top,
				Height = 20,
				Width = 56
			};
			gridCheckBoxAll.Children.Add(border);
			//添加状态GroupBox内嵌控件
			this.mCheckBoxAll = new CIRCheckBox
			{
				FontFamily = new FontFamily("宋体"),
				Content = "所 有",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 0.0, 0.0, 0.0),
			};
			border.Child= this.mCheckBoxAll;
			this.mGridState = new MonitorGrid(2, 3);
			this.mGroupBoxState.Content = this.mGridState;
			// Every state box starts checked, matching the all box's initial true.
			this.mCheckBoxNorun = new CIRCheckBox
			{
				Content = "未运行",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 2.0, 4.0, 2.0)
			};
			this.mGridState.Children.Add(this.mCheckBoxNorun);
			this.mCheckBoxRunning = new CIRCheckBox
			{
				Content = "正运行",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 2.0, 4.0, 2.0)
			};
			this.mGridState.Children.Add(this.mCheckBoxRunning);
			this.mCheckBoxError = new CIRCheckBox
			{
				Content = "错误再运行",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 2.0, 4.0, 2.0)
			};
			this.mGridState.Children.Add(this.mCheckBoxError);
			this.mCheckBoxFail = new CIRCheckBox
			{
				Content = "失 败",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 2.0, 4.0, 2.0)
			};
			this.mGridState.Children.Add(this.mCheckBoxFail);
			this.mCheckBoxSuccess = new CIRCheckBox
			{
				Content = "成 功",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 2.0, 4.0, 2.0)
			};
			this.mGridState.Children.Add(this.mCheckBoxSuccess);
			this.mCheckBoxOther = new CIRCheckBox
			{
				Content = "其 它",
				IsChecked = new bool?(true),
				Margin = new Thickness(4.0, 2.0, 4.0, 2.0)
			};
			this.mGridState.Children.Add(this.mCheckBoxOther);
			this.mGridState.AutoHorizontal();
			//添加行定义
			this.mContentGrid.RowDefinitions.Add(new RowDefinition());
			//添加任务界面
			this.mJobMoniPage = new JobMoniPage();
			// The job page goes into the second row, which has default star height and fills the
			// space below the 80-unit header.
			this.mJobMoniPage.SetValue(Grid.RowProperty, 1);
			this.mContentGrid.Children.Add(this.mJobMoniPage);
		}

		/// <summary>
		/// 绑定列表框
		/// </summary>
		private void moniTitleComboBoxBind()
		{
			List<CData_Job> list = new List<CData_Job>();
			// Takes jobs whose flow name matches the selected flow and whose MoniTitle flag is
			// vfSelf; jobs are matched on flow name only.
			list = (from c in (from c in Global.CIRData.GetAllCData_Job()
					   where c.FlowName == this.flowComboBox.CurrentItem
					   select c)
					where c.MoniTitle.vflag == EValueFlag.vfSelf
					select c).ToList<CData_Job>();
			List<CAttrValue<String>> mList = new List<CAttrValue<String>>();
			list.ForEach(delegate(CData_Job c)
			{
				mList.Add(c.MoniTitle);
			});
			// Distinct drops entries equal under CAttrValue's equality, and each item is shown by
			// its value member.
			this.moniTitleComboBox.DataBindWithAllStruct<CAttrValue<String>>(mList.Distinct<CAttrValue<String>>().ToList<CAttrValue<String>>(), "value");
		}

		/// <summary>
		/// 绑定列表框
		/// </summary>
		private void modulComboBoxBind()
		{
			// Modules are filtered by flow name and shown by ModulName.
			List<CData_Modul> list = (from c in Global.CIRData.GetAllCData_Modul()
									  where c.FlowName == this.flowComboBox.CurrentItem
									  select c).ToList<CData_Modul>();
			this.modulComboBox.DataBindWithAll<CData_Modul>(list, "ModulName");
		}

		/// <summary>
		/// 绑定列表框
		/// </summary>
		private void flowComboBoxBind()
		{
			List<CData_Flow> list = (from c in Global.CIRData.GetAllCData_Flow()
									 where c.AppName == this.appComboBox.CurrentItem
									 select c).ToList<CData_Flow>();
			this.flowComboBox.DataBindWithAll<CData_Flow>(list, "FlowName");
		}

		/// <summary>
		/// 绑定列表框
		/// </summary>
		private void appComboBoxBind()
		{
			// The application list is not filtered.
			List<CData_App> list = Global.CIRData.GetAllCData_App();
			this.appComboBox.DataBindWithAll<CData_App>(list, "AppName");
		}
		#endregion

		/// <summary>
		/// Created by its field initializer, so it exists before the constructor body calls
		/// InitLayout.
		/// </summary>
		private Grid mContentGrid = new Grid();
		public UserControlJobMoni() : base(WPF.MDI.EMoniWindowsType.MoniJob, Global.CIRData)
		{
			this.MToolBar.AddCMDButton(Commands.CMDShowJobAttribute, ECommonICON.BMJobAttribute, "任务属性");
			// The layout must be built before handlers are attached, because it creates the combo
			// boxes and check boxes.
			this.InitLayout();
			this.appComboBox.SelectionChanged += this.appComboBox_SelectionChanged;
			this.flowComboBox.SelectionChanged += this.flowComboBox_SelectionChanged;
			this.modulComboBox.SelectionChanged += this.modulComboBox_SelectionChanged;
			this.moniTitleComboBox.SelectionChanged += this.moniTitleComboBox_SelectionChanged;
			this.mCheckBoxAll.Click += this.mCheckBoxAll_Click;
			this.mCheckBoxNorun.Click += this.mCheckBox_Click;
			this.mCheckBoxRunning.Click += this.mCheckBox_Click;
			this.mCheckBoxError.Click += this.mCheckBox_Click;
			this.mCheckBoxFail.Click += this.mCheckBox_Click;
			this.mCheckBoxSuccess.Click += this.mCheckBox_Click;
			this.mCheckBoxOther.Click += this.mCheckBox_Click;
			// Binding the applications comes after the handlers are attached, so a selection
			// change raised while binding cascades into the flow, module and title lists.
			this.appComboBoxBind();
			// Refresh uses mJobMoniPage, which InitLayout has already created.
			this.Refresh();
		}

        public override void Refresh()
        {
            base.Refresh();
            // Passes the job list held by the base class to the page after the base refresh.
            mJobMoniPage.JobListSource = mJobList;
        }
	}
}
