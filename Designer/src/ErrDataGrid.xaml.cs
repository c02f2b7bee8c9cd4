/*
 * Shows compile diagnostics in a data grid and lets the user jump to the source line of one.
 * ErrListData wraps each CIRData_CompileErrInfo record and picks an icon from its info type.
 * ErrDataGrid keeps an observable list bound to the grid and rebuilds it from the global
 * compile-info container whenever that container raises ListAdd or ListClear, or when one of the
 * three show flags is set. Row double-click and mouse-up handlers read the selected row and call
 * the go-to-line command with the line number minus one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CIRData;
using CIRResources;

namespace Designer
{
    /// <summary>
    /// 编译信息列表数据
    /// </summary>
    public class ErrListData
    {
        /// <summary>
        /// Backing field for InfoType; the InfoType setter also updates ICON from it.
        /// </summary>
        EComileInfoType mInfoType;
        public string AppName
        {
            get;
            set;
        }

        public string FlowName
        {
            get;
            set;
        }

        public string ModulName
        {
            get;
            set;
        }

        public int LineNo
        {
            get;
            set;
        }
        public string Message
        {
            get;
            set;
        }
        public EComileInfoType InfoType
        {
            get
            {
                return mInfoType;
            }
            set
            {
                mInfoType = value;
                // Only Error, Message and Warnning set an icon; any other type leaves ICON as it was,
                // null for a new row.
                if (mInfoType == EComileInfoType.Error)
                {
                    ICON = SImageManager.ImageManager.CommonICON(ECommonICON.MsgError).Source;
                }
                else if (mInfoType == EComileInfoType.Message)
                {
                    ICON = SImageManager.ImageManager.CommonICON(ECommonICON.MsgMessage).Source;
                }
                else if (mInfoType == EComileInfoType.Warnning)
                {
                    ICON = SImageManager.ImageManager.CommonICON(ECommonICON.MsgWarnning).Source;
                }
            }
        }

        public System.Windows.Media.ImageSource ICON
        {
            get;
            set;
        }
        /// <summary>
        /// Copies each field of the compile record; InfoType is assigned last, and its setter
        /// derives ICON.
        /// </summary>
        public ErrListData(CIRData_CompileErrInfo data)
        {
            this.AppName = data.AppName;
            this.FlowName = data.FlowName;
            this.ModulName = data.ModulName;
            this.Message = data.Message;
            this.LineNo = data.LineNo;
            this.InfoType = data.InfoType;
        }
    }
    /// <summary>
    /// ErrDataGrid.xaml 的交互逻辑
    /// </summary>
    public partial class ErrDataGrid : UserControl
    {
        /// <summary>
        /// Kept so the constructor can subscribe to this container's events; GenGridList reads the
        /// global container directly.
        /// </summary>
        CDataContainer_CompileErrInfo mCDataContainer_CompileErrInfo;
        /// <summary>
        /// The three filters start true, so a new grid shows every error, message and warning.
        /// </summary>
        bool mIsShowErrInfo = true;
        bool mIsShowWarnningInfo = true;
        bool mIsShowMsgInfo = true;
        /// <summary>
        /// Set by a row double-click; row_MouseUp repeats the navigation while it is set, then
        /// clears it.
        /// </summary>
        bool mIsDoubleClick = false;
        /// <summary>
        /// Bound as the grid's DataContext; because it is observable, the Clear and Add calls in
        /// GenGridList update the grid without rebinding.
        /// </summary>
        ObservableCollection<ErrListData> mShowList = new ObservableCollection<ErrListData>();

        /// <summary>
        /// Wraps each record of list2 in a new ErrListData and appends it to list1 in list2's
        /// order; an empty list2 adds nothing.
        /// </summary>
        private void AddRange(ObservableCollection<ErrListData> list1, List<CIRData_CompileErrInfo> list2)
        {
            for (int i = 0; i < list2.Count(); i++)
            {
                ErrListData data = new ErrListData(list2[i]);
                list1.Add(data);
            }
        }


        /// <summary>
        /// Rebuilds the shown list from scratch: it is cleared, then filled by category in the
        /// fixed order errors, messages, warnings, each group keeping the container's order. For
        /// example, with records W1, E1, M1, E2 and all flags on, the list becomes E1, E2, M1, W1;
        /// with messages hidden it becomes E1, E2, W1. Records of any other type are not shown.
        /// </summary>
        public void GenGridList()
        {
            mShowList.Clear();
            if (mIsShowErrInfo)
            {
                List<CIRData_CompileErrInfo> list1 = Global.CIRData.DataContainer_CompileErrInfo.List.Where(t => { return t.InfoType == EComileInfoType.Error; }).ToList();
                AddRange(mShowList,list1);
            }
            if (mIsShowMsgInfo)
            {
                List<CIRData_CompileErrInfo> list1 = Global.CIRData.DataContainer_CompileErrInfo.List.Where(t => { return t.InfoType == EComileInfoType.Message; }).ToList();
                AddRange(mShowList, list1);
            }
            if (mIsShowWarnningInfo)
            {
                List<CIRData_CompileErrInfo> list1 = Global.CIRData.DataContainer_CompileErrInfo.List.Where(t => { return t.InfoType == EComileInfoType.Warnning; }).ToList();
                AddRange(mShowList, list1);
            }
            
        }
        /// <summary>
        /// Write-only; each of the three setters stores its flag and rebuilds the whole list at
        /// once, even when the value is unchanged.
        /// </summary>
        public bool IsShowErrInfo
        {
            set
            {
                mIsShowErrInfo = value;
                GenGridList();
            }
        }

        public bool IsShowMsgInfo
        {
            set
            {
                mIsShowMsgInfo = value;
                GenGridList();
            }
        }

        public bool IsShowWarnningInfo
        {
            set
            {
                mIsShowWarnningInfo = value;
                GenGridList();
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>        
        public ErrDataGrid()
        {
            // InitializeComponent runs first so that DG exists before it is bound and its events
            // are wired.
            InitializeComponent();
            mCDataContainer_CompileErrInfo = Global.CIRData.DataContainer_CompileErrInfo;
            // Both container events only trigger a full rebuild; their event arguments are
            // ignored.
            mCDataContainer_CompileErrInfo.ListAdd += mCDataContainer_CompileErrInfo_ListAdd;
            mCDataContainer_CompileErrInfo.ListClear += mCDataContainer_CompileErrInfo_ListClear;
            DG.DataContext = mShowList;
            // Initial fill, so diagnostics already in the container appear before any event fires.
            GenGridList();
            DG.LoadingRow += new EventHandler<DataGridRowEventArgs>(DG_LoadingRow);
        }


        void mCDataContainer_CompileErrInfo_ListClear(object sender, EventArgs e)
        {
            GenGridList();
        }

        void mCDataContainer_CompileErrInfo_ListAdd(object sender, EventArgs e)
        {
            GenGridList();
        }

        #region DataGrid事件

        /// <summary>
        /// Hooks the double-click and mouse-up handlers onto each row as the grid loads it.
        /// </summary>
        void DG_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (sender is DataGrid)
            {
                DataGridRow row = e.Row;
                row.MouseDoubleClick += new MouseButtonEventHandler(row_MouseDoubleClick);
                row.MouseUp+=new MouseButtonEventHandler(row_MouseUp);
            }
        }

        /// <summary>
        /// 双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void row_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (mIsDoubleClick)
            {
                Object i = DG.SelectedItem;
                ErrListData data = i as ErrListData;
                if (data != null)
                {
                    Commands.CMDGoToModulLine.GoToModulLine(data.AppName, data.FlowName, data.ModulName, data.LineNo - 1);
                }
            }
            mIsDoubleClick = false;
        }
        /// <summary>
        /// Acts only when the selection is an ErrListData and the sender is a row; it sets the flag
        /// before navigating, so the next mouse-up on a row navigates once more and clears the
        /// flag.
        /// </summary>
        void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Object i = DG.SelectedItem;
            if (i is ErrListData && sender is DataGridRow)
            {
                mIsDoubleClick = true;
                ErrListData data = i as ErrListData;
                if (data != null)
                {
                    Commands.CMDGoToModulLine.GoToModulLine(data.AppName, data.FlowName, data.ModulName, data.LineNo - 1);
                }
            }
        }

        #endregion
    }

}
