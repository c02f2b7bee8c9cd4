/*
 * Toolbar above the compile error grid, with three toggle buttons for errors, warnings and
 * messages. Each button's text shows a count, recomputed from the shared compile info container
 * whenever it raises its add or clear event. Each button's click copies its selected state into
 * the matching show flag of the grid passed to the constructor. All three buttons start selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELVEMEX;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms.Integration;
using CIRResources;
using CIRData;

namespace Designer
{
    class ErrInfoFormToolBar : CIRToolBar
    {
        /// <summary>
        /// Taken from Global when the toolbar is built, so Global.CIRData must exist before
        /// construction.
        /// </summary>
        private CDataContainer_CompileErrInfo mCDataContainer_CompileErrInfo = Global.CIRData.DataContainer_CompileErrInfo;
        private ErrFormToolButton mBtnErr;
        private ErrFormToolButton mBtnWarnning;
        private ErrFormToolButton mBtnMessage;

        private ErrDataGrid mErrDataGrid;

        /// <summary>
        /// Builds a button from the shared image for the icon, adds it to the toolbar in call
        /// order, and returns it so the caller can keep and wire it.
        /// </summary>
        private ErrFormToolButton AddNewButton(ECommonICON icon, string toolTip)
        {
            ImageSource imgSource = SImageManager.ImageManager.CommonICON(icon).Source;
            ErrFormToolButton button = new ErrFormToolButton(imgSource, toolTip);
            base.AddChild(button);
            return button;
        }

        public ErrInfoFormToolBar(ErrDataGrid errDataGrid)
        {
            mErrDataGrid = errDataGrid;
            InitToolBar();
            // Subscribed after InitToolBar so the button fields these handlers write to already
            // exist.
            mCDataContainer_CompileErrInfo.ListAdd += new EventHandler(mCDataContainer_CompileErrInfo_ListAdd);
            mCDataContainer_CompileErrInfo.ListClear += new EventHandler(mCDataContainer_CompileErrInfo_ListClear);
        }

        /// <summary>
        /// Counts over the whole current list rather than adjusting the old numbers, so a clear
        /// that leaves the list empty makes each label read zero.
        /// </summary>
        private void mCDataContainer_CompileErrInfo_ListClear(object sender, EventArgs e)
        {
            var list = mCDataContainer_CompileErrInfo.List;

            int MsgCount = list.Where(t => t.InfoType == EComileInfoType.Message).Count();
            int ErrCount = list.Where(t => t.InfoType == EComileInfoType.Error).Count();
            int WarnningCount = list.Where(t => t.InfoType == EComileInfoType.Warnning).Count();

            mBtnErr.Text = ErrCount.ToString() + "个错误";
            mBtnWarnning.Text = WarnningCount.ToString() + "个警告";
            mBtnMessage.Text = MsgCount.ToString() + "个消息";
        }

        /// <summary>
        /// Recounts every entry on each add: for a list of 2 errors, 1 warning and no messages, the
        /// labels become 2, 1 and 0, each followed by its unit text.
        /// </summary>
        private void mCDataContainer_CompileErrInfo_ListAdd(object sender, EventArgs e)
        {
            var list = mCDataContainer_CompileErrInfo.List;

            int MsgCount = list.Where(t => t.InfoType == EComileInfoType.Message).Count();
            int ErrCount = list.Where(t => t.InfoType == EComileInfoType.Error).Count();
            int WarnningCount = list.Where(t => t.InfoType == EComileInfoType.Warnning).Count();

            mBtnErr.Text = ErrCount.ToString() + "个错误";
            mBtnWarnning.Text = WarnningCount.ToString() + "个警告";
            mBtnMessage.Text = MsgCount.ToString() + "个消息";
        }

        private void InitToolBar()
        {
            // The text given here reads as a zero count until the first container event replaces
            // it.
            mBtnErr = AddNewButton(ECommonICON.MsgError, "0个错误");
            mBtnErr.HasSelect = true;
            mBtnErr.IsSelect = true;

            base.AddChild(new UserControlSeparator());
            mBtnErr.Click += new EventHandler(mBtnErr_Click);

            mBtnWarnning = AddNewButton(ECommonICON.MsgWarnning, "0个警告");
            base.AddChild(new UserControlSeparator());
            mBtnWarnning.HasSelect = true;
            mBtnWarnning.IsSelect = true;
            mBtnWarnning.Click += new EventHandler(mBtnWarnning_Click);

            mBtnMessage = AddNewButton(ECommonICON.MsgMessage, "0个消息");
            mBtnMessage.Click += new EventHandler(mBtnMessage_Click);
            mBtnMessage.HasSelect = true;
            mBtnMessage.IsSelect = true;
        }

        void mBtnMessage_Click(object sender, EventArgs e)
        {
            if (mBtnMessage.IsSelect == true)
            {
                mErrDataGrid.IsShowMsgInfo = true;
            }
            else
            {
                mErrDataGrid.IsShowMsgInfo = false;
            }
        }

        void mBtnWarnning_Click(object sender, EventArgs e)
        {
            if (mBtnWarnning.IsSelect == true)
            {
                mErrDataGrid.IsShowWarnningInfo = true;
            }
            else
            {
                mErrDataGrid.IsShowWarnningInfo = false;
            }
        }

        /// <summary>
        /// Reads IsSelect as it stands when Click fires and mirrors it into the grid, so the grid's
        /// error rows follow the button's toggle state; the warning and message handlers do the
        /// same for their own flags.
        /// </summary>
        void mBtnErr_Click(object sender, EventArgs e)
        {
            if (mBtnErr.IsSelect == true)
            {
                mErrDataGrid.IsShowErrInfo = true;
            }
            else
            {
                mErrDataGrid.IsShowErrInfo = false;
            }
        }
    }
}
