/*
 * Hosts a modal flow customization dialog with a tree control for the flow and a preview control
 * whose JobList becomes the result, both placed in two borders by InitLayout during construction.
 * Setting MTreeFlow hands the flow to the tree, and each CheckChanged from the tree passes the
 * tree on to the preview. Confirm copies the preview's JobList into mJobList before closing, and
 * Cancel clears it. A caller reading JobList after the dialog closes therefore gets null unless
 * the user confirmed.
 */
using System;
using System.Windows;

namespace Monitor.UI
{
    public partial class FlowCustomDialogWindow : Window
    {
        FlowCustomTreeUserControl mFlowCustomTreeUserControl;

        FlowCustomPreviewUserControl mFlowCustomPreviewUserControl;

        public CIRData.CData_Flow MTreeFlow
        {
            set
            {
                // MTreeFlow must be set after construction, once InitLayout has created the tree
                // control. The handler is attached before SetDefault, so a CheckChanged raised
                // there also reaches the preview.
                if (mFlowCustomTreeUserControl != null)
                {
                    mFlowCustomTreeUserControl.MFlow = value;
                }
                if (mFlowCustomTreeUserControl != null)
                {
                    mFlowCustomTreeUserControl.MFlowCustomTree.CheckChanged += new EventHandler(MFlowCustomTree_CheckChanged);
                    mFlowCustomTreeUserControl.MFlowCustomTree.SetDefault();
                }
            }
        }

        System.Collections.Generic.List<CIRData.CData_Job> mJobList;
        public System.Collections.Generic.List<CIRData.CData_Job> JobList
        {
            get { return mJobList; }
            set { mJobList = null; }
        }

        public FlowCustomDialogWindow()
        {
            this.InitializeComponent();
            this.Owner = Global.MainForm;
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            // The window gets a light gray background, a fixed font and display text rendering,
            // and it is centred on screen with the main form as owner.
            this.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#F0F0F0"));
            this.FontFamily = new System.Windows.Media.FontFamily("宋体");
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.SetValue(System.Windows.Media.RenderOptions.BitmapScalingModeProperty, System.Windows.Media.BitmapScalingMode.NearestNeighbor);
            this.SetValue(System.Windows.Media.TextOptions.TextFormattingModeProperty, System.Windows.Media.TextFormattingMode.Display);
            this.SetValue(System.Windows.Media.TextOptions.TextRenderingModeProperty, System.Windows.Media.TextRenderingMode.ClearType);
            this.InitLayout();
        }

        void MFlowCustomTree_CheckChanged(object sender, EventArgs e)
        {
            mFlowCustomPreviewUserControl.MTree = mFlowCustomTreeUserControl.MFlowCustomTree;
        }

        private void InitLayout()
        {
            mFlowCustomTreeUserControl = new FlowCustomTreeUserControl();
            this.mBorderTree.Child = mFlowCustomTreeUserControl;
            mFlowCustomPreviewUserControl = new FlowCustomPreviewUserControl();
            this.mBorderPreview.Child = mFlowCustomPreviewUserControl;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            mJobList = null;
            this.Close();
        }

        private void btnComfirm_Click(object sender, RoutedEventArgs e)
        {
            mJobList = mFlowCustomPreviewUserControl.JobList;
            this.Close();
        }
    }
}
