/*
 * Draws the job relation picture of one module. CIRDrawJobNew is a single node (type icon, run
 * state badge, label); CDrawFlow builds one for each leaf job, places them on a grid from the
 * jobs' Pos values, puts a CDrawAllLine for the connecting lines under them and adds everything to
 * a DesignerCanvas. Selection goes through the module's job container: clicks on nodes write
 * SelectedJob, and SyncSelected, run on the container's SelectedChange and at the end of each
 * Draw, reads it back and frames the matching node. JobChanged refreshes only a node's label or
 * state icon; the constructor subscribes and draws, and Dispose unsubscribes and empties the
 * canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CIRPub;
using CIRData;
using CIRResources;
using static CIRResources.SImageManager;

namespace WELVEMEX
{
    /// <summary>
    /// 关系图中的一个作业节点：作业类型图标、右上角的运行状态图标和下方的名称（或备注）
    /// </summary>
    public class CIRDrawJobNew : Grid, IDisposable
    {
        private CData_Job mJob;
        /// <summary>
        /// Centre of the icon on the canvas, as given by the caller.
        /// </summary>
        private Point mJobPos;
        private double mLeft;
        private double mTop;
        /// <summary>
        /// The border is always 1 wide and only its brush changes, so selecting a node never shifts
        /// its layout.
        /// </summary>
        private Border mIconBorder = new Border() { BorderThickness = new Thickness(1), BorderBrush = Brushes.Transparent, HorizontalAlignment = HorizontalAlignment.Center };
        /// <summary>
        /// Sits in the icon grid's top-right corner, over the type icon.
        /// </summary>
        private Image mStateImage = new Image() { Width = 12, Height = 12, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
        /// <summary>
        /// Long labels end in an ellipsis; MaxWidth is set to the node width in the constructor.
        /// </summary>
        private TextBlock mLabel = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis, FontSize = 11 };
        private bool mIsShowDescription;

        /// <summary>
        /// Set once this job's start bar or arrowhead has been drawn (CDrawAllLine).
        /// </summary>
        public bool drawhead;
        public bool drawtail;

        /// <summary>
        /// 作业
        /// </summary>
        public CData_Job Job
        {
            get { return mJob; }
        }

        /// <summary>
        /// 作业图标中心在画布上的位置
        /// </summary>
        public Point JobPos
        {
            get { return mJobPos; }
        }

        /// <summary>
        /// 节点在画布上的左边位置
        /// </summary>
        public double MLeft
        {
            get { return mLeft; }
        }

        /// <summary>
        /// 节点在画布上的上边位置
        /// </summary>
        public double MTop
        {
            get { return mTop; }
        }

        /// <summary>
        /// 是否选中（选中时图标加框）
        /// </summary>
        public bool IsSelected
        {
            // Write-only: the node keeps no selection flag, only the brush.
            set { mIconBorder.BorderBrush = value ? Brushes.OrangeRed : Brushes.Transparent; }
        }

        /// <summary>
        /// 显示备注（备注为空时仍显示名称）或名称
        /// </summary>
        public bool IsShowDescription
        {
            set
            {
                mIsShowDescription = value;
                RefreshLabel();
            }
        }

        /// <summary>
        /// Example: Name "A", Desc "B" and description mode on give label "B" and tooltip "A" and
        /// "B" on two lines; with Desc empty the label falls back to "A" and the tooltip is just
        /// "A".
        /// </summary>
        public void RefreshLabel()
        {
            string text = mJob.Name;
            if (mIsShowDescription && !string.IsNullOrEmpty(mJob.Desc))
            {
                text = mJob.Desc;
            }
            mLabel.Text = text;
            ToolTip = mJob.Name + (string.IsNullOrEmpty(mJob.Desc) ? string.Empty : "\r\n" + mJob.Desc);
        }

        public void RefreshState()
        {
            // Maps the job's run state to an image state, then takes the source of that state's
            // image.
            mStateImage.Source = ImageManager.GetJobState(MoniStateConvert.ConvertJobStateToImageState(mJob.RunState)).Source;
        }

        public CIRDrawJobNew(CData_Job job, Point jobpos, CIRDrawFlowStyle style)
        {
            mJob = job;
            mJobPos = jobpos;
            double jobwidth = style.JobStyle.JobSize.Width;
            double jobheight = style.JobStyle.JobSize.Height;
            // One grid column: icon width plus the horizontal gap.
            double cellwidth = jobwidth + style.JobHoriaontalSpace;

            // The node is one column wide and centred on the job position; the icon's centre is
            // the job position.
            Width = cellwidth - 4;
            // Example: icon 32 wide, gap 40: cell 72, node 68 wide; job X 100 gives left 66, so
            // the node is centred on X.
            mLeft = jobpos.X - Width / 2;
            // Example: icon 32 high, job Y 100 gives top 83; the first row is 34 high (icon plus
            // its 1-pixel border on each side), so the icon centre falls at 83 + 1 + 16 = 100.
            mTop = jobpos.Y - jobheight / 2 - 1;
            SetValue(Canvas.LeftProperty, mLeft);
            SetValue(Canvas.TopProperty, mTop);

            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(jobheight + 2) });
            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            ImageSource source = null;
            // The icon comes from the job's type; an unknown type, or one without a relation icon,
            // falls back to the default job image.
            CData_JobType jobtype = SDataContainerJobType.MCDataContainer_JobType.GetByName(job.TypeName);
            if (jobtype != null)
            {
                source = jobtype.RelationICONSource;
            }
            if (source == null)
            {
                source = ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Job).Source;
            }
            Grid icongrid = new Grid() { Width = jobwidth, Height = jobheight };
            icongrid.Children.Add(new Image() { Source = source, Width = jobwidth, Height = jobheight, Stretch = Stretch.Uniform });
            // Added after the type icon so the state badge draws on top of it.
            icongrid.Children.Add(mStateImage);
            mIconBorder.Child = icongrid;
            Children.Add(mIconBorder);

            Grid.SetRow(mLabel, 1);
            mLabel.MaxWidth = Width;
            Children.Add(mLabel);

            // A transparent background makes the whole node rectangle take clicks, including the
            // gaps around the icon and label.
            Background = Brushes.Transparent;
            RefreshLabel();
            RefreshState();
        }

        /// <summary>
        /// Clears the children and lets go of the shared context menu; the job and position stay
        /// set.
        /// </summary>
        public void Dispose()
        {
            Children.Clear();
            ContextMenu = null;
        }
    }

    /// <summary>
    /// 模块作业关系图：按编译时CIRMCalcPos算出的位置把作业节点和连接线画到画布上，
    /// 与DataContainer_Job的选中作业同步，双击节点发出JobDubClik（sender为作业）
    /// </summary>
    public class CDrawFlow : IDisposable
    {
        private CData_Modul mModul;
        private Thumbnail.DesignerCanvas mCanvas;
        private CIRDrawFlowStyle mFlowStyle;
        /// <summary>
        /// One menu shared by every node.
        /// </summary>
        private ContextMenu mJobMenu;
        private List<CIRDrawJobNew> mDrawJobList = new List<CIRDrawJobNew>();
        private CDrawAllLine mDrawAllLine;
        private CIRDrawJobNew mCurrSelectedDrawJob;
        /// <summary>
        /// Kept so that nodes created by a later Draw take the same label mode.
        /// </summary>
        private bool mIsShowDescriptionToName;

        /// <summary>
        /// Raised with the CData_Job as sender, not the node.
        /// </summary>
        public event EventHandler JobDubClik;

        /// <summary>
        /// 当前选中作业的节点，没有时为null
        /// </summary>
        public CIRDrawJobNew MCurrSelectedDrawJob
        {
            get { return mCurrSelectedDrawJob; }
        }

        /// <summary>
        /// 节点显示备注（true）或名称（false）
        /// </summary>
        public bool IsShowDescriptionToName
        {
            set
            {
                mIsShowDescriptionToName = value;
                foreach (CIRDrawJobNew drawjob in mDrawJobList)
                {
                    drawjob.IsShowDescription = value;
                }
            }
        }

        /// <summary>
        /// Handlers are detached before disposal so discarded nodes no longer call into this
        /// object.
        /// </summary>
        private void ClearDraw()
        {
            foreach (CIRDrawJobNew drawjob in mDrawJobList)
            {
                drawjob.MouseLeftButtonDown -= drawjob_MouseLeftButtonDown;
                drawjob.PreviewMouseRightButtonDown -= drawjob_PreviewMouseRightButtonDown;
                drawjob.Dispose();
            }
            mDrawJobList.Clear();
            if (mDrawAllLine != null)
            {
                mDrawAllLine.Dispose();
                mDrawAllLine = null;
            }
            mCurrSelectedDrawJob = null;
            // Removes every child of the canvas, lines included.
            mCanvas.Children.Clear();
        }

        /// <summary>
        /// 按作业当前的位置（编译时由CIRMCalcPos算出）重新绘制
        /// </summary>
        public void Draw()
        {
            ClearDraw();

            // Only leaf jobs take part in the layout; groups are drawn through their jobs.
            List<CData_Job> jobs = mModul.DataContainer_Job.ToListNode().FindAll(c => c.NodeAttr == EJobNodeAttr.jnaJobNode);
            // With no leaf jobs the canvas stays empty, and there is no line object and no
            // selected node.
            if (jobs.Count == 0)
            {
                return;
            }
            // Subtracting the minimum puts the leftmost and topmost jobs on the layout margin.
            int minx = jobs.Min(c => c.Pos.x);
            int miny = jobs.Min(c => c.Pos.y);
            double cellwidth = mFlowStyle.JobStyle.JobSize.Width + mFlowStyle.JobHoriaontalSpace;
            double cellheight = mFlowStyle.JobStyle.JobSize.Height + mFlowStyle.JobVerticalSpace;
            // Example: Pos (3, 4), minimum (1, 2), cell 72 by 52, margin 20 and 10: X = 20 + 2 ×
            // 72 = 164, Y = 10 + 2 × 52 / 2 = 62.
            foreach (CData_Job job in jobs)
            {
                // Columns are one step apart in x; rows are two steps apart in y.
                Point pos = new Point(
                    mFlowStyle.LayOut.Left + (job.Pos.x - minx) * cellwidth,
                    mFlowStyle.LayOut.Top + (job.Pos.y - miny) * cellheight / 2);
                CIRDrawJobNew drawjob = new CIRDrawJobNew(job, pos, mFlowStyle);
                drawjob.IsShowDescription = mIsShowDescriptionToName;
                drawjob.ContextMenu = mJobMenu;
                drawjob.MouseLeftButtonDown += drawjob_MouseLeftButtonDown;
                drawjob.PreviewMouseRightButtonDown += drawjob_PreviewMouseRightButtonDown;
                mDrawJobList.Add(drawjob);
            }

            // The lines go in first, so the nodes are drawn over them.
            mDrawAllLine = new CDrawAllLine(mDrawJobList, mFlowStyle);
            // CDrawAllLine is built from the finished node list, so it is created after every node
            // exists.
            mCanvas.Children.Add(mDrawAllLine);
            foreach (CIRDrawJobNew drawjob in mDrawJobList)
            {
                mCanvas.Children.Add(drawjob);
            }
            // Run after the nodes exist, so a job selected before the redraw gets its frame again.
            SyncSelected();
        }

        private void SyncSelected()
        {
            CData_Job selected = mModul.DataContainer_Job.SelectedJob;
            mCurrSelectedDrawJob = null;
            foreach (CIRDrawJobNew drawjob in mDrawJobList)
            {
                // With no selected job, every node is unframed and the current node becomes null.
                bool isSelected = selected != null && drawjob.Job == selected;
                drawjob.IsSelected = isSelected;
                if (isSelected)
                {
                    mCurrSelectedDrawJob = drawjob;
                }
            }
        }

        private void drawjob_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CIRDrawJobNew drawjob = sender as CIRDrawJobNew;
            // Every press selects; the second press of a double click also raises JobDubClik.
            mModul.DataContainer_Job.SelectedJob = drawjob.Job;
            if (e.ClickCount == 2 && JobDubClik != null)
            {
                JobDubClik(drawjob.Job, EventArgs.Empty);
            }
        }

        private void drawjob_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The job menu acts on the selected job, so a right click selects first.
            mModul.DataContainer_Job.SelectedJob = (sender as CIRDrawJobNew).Job;
        }

        private void DataContainer_Job_SelectedChange(object sender, EventArgs e)
        {
            SyncSelected();
        }

        private void DataContainer_Job_JobChanged(object sender, EventArgs e)
        {
            // The sender is the job; events without field arguments, or for jobs that have no node
            // (such as group nodes), are ignored.
            EventJobFieldValueChangeArgs args = e as EventJobFieldValueChangeArgs;
            CIRDrawJobNew drawjob = mDrawJobList.Find(c => c.Job == sender);
            if (args == null || drawjob == null)
            {
                return;
            }
            // Only the name, description and run state are refreshed here; other fields, positions
            // among them, appear only after Draw.
            if (args.JobFieldID == EJobFieldID.Name || args.JobFieldID == EJobFieldID.Desc)
            {
                drawjob.RefreshLabel();
            }
            else if (args.JobFieldID == EJobFieldID.RunState)
            {
                drawjob.RefreshState();
            }
        }

        /// <summary>
        /// Draws at once, so the module and canvas must already be usable; both are used without a
        /// null check.
        /// </summary>
        public CDrawFlow(CData_Modul modul, Thumbnail.DesignerCanvas canvas, CIRDrawFlowStyle style, ContextMenu jobMenu)
        {
            mModul = modul;
            mCanvas = canvas;
            mFlowStyle = style;
            mJobMenu = jobMenu;
            // These subscriptions last until Dispose.
            mModul.DataContainer_Job.SelectedChange += DataContainer_Job_SelectedChange;
            mModul.DataContainer_Job.JobChanged += DataContainer_Job_JobChanged;
            Draw();
        }

        public void Dispose()
        {
            // Checks against null so a second Dispose does nothing beyond clearing the fields
            // again.
            if (mModul != null)
            {
                mModul.DataContainer_Job.SelectedChange -= DataContainer_Job_SelectedChange;
                mModul.DataContainer_Job.JobChanged -= DataContainer_Job_JobChanged;
            }
            if (mCanvas != null)
            {
                ClearDraw();
            }
            mModul = null;
            mCanvas = null;
            mJobMenu = null;
        }
    }
}
