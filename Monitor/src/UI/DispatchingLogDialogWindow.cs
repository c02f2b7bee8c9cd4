/*
 * Dialog that shows the dispatch log of one flow in a read-only text editor hosted inside WPF. The
 * constructor stores the flow and then builds the panel, and building the panel creates the
 * editor. While creating the editor, the code writes the request fields from the flow and its
 * grandparent into the shared CommInfo.mSendInfo1123 object. It then runs MAdapter1123 and takes
 * the editor text from CommInfo.mRecvInfo1123.filemsg. The log is loaded once, at construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using System.Windows.Forms;
using System.Drawing;
using WELVEMEX;
using CIRData;
using CIRComm;

namespace Monitor.UI
{
    /// <summary>
    /// 调度日志对话框
    /// </summary>
    public class DispatchingLogDialogWindow : DialogWindowBase
    {
        #region Fild
        TextEditorControl mEditor;
        CData_Flow mFlow;
        #endregion

        #region constructor
        public DispatchingLogDialogWindow(CData_Flow flow)
            : base(string.Format("调度日志窗口-{0}", flow.FlowName))
        {
            ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            // Must be assigned before InitDocumentPanel, because InitEditor reads mFlow.
            mFlow = flow;

            InitDocumentPanel();              
        }
        #endregion
        #region 日志编辑控件
        void InitEditor()
        {
            mEditor = new TextEditorControl();
            mEditor.Dock = DockStyle.Fill;
            // Flips the highlight style: None becomes FullRow, and any other value becomes None.
            mEditor.LineViewerStyle = mEditor.LineViewerStyle == LineViewerStyle.None ? LineViewerStyle.FullRow : LineViewerStyle.None;
            mEditor.Document.FoldingManager.FoldingStrategy = new XmlFoldingStrategy();
            mEditor.AutoScroll = true;
            mEditor.IsReadOnly = true;
            mEditor.Font = new System.Drawing.Font("宋体", 10F);

            // The request goes through shared static fields, so every field is written before Run.
            // mFlow.Parent.Parent must be non-null.
            CommInfo.mSendInfo1123.svrname = mFlow.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo1123.appname = mFlow.AppName;
            CommInfo.mSendInfo1123.flowname = mFlow.FlowName;
            CommInfo.mSendInfo1123.svrid = mFlow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo1123.appid = mFlow.Parent.Parent.AppID;
            CommInfo.mSendInfo1123.flowid = mFlow.FlowID;
            CommInfo.mSendInfo1123.dataflag = EDataEnvFlag.work;
            CIRAdapters.MAdapter1123.Run();

            // Read only after Run has returned, from the shared receive object.
            mEditor.Text = CommInfo.mRecvInfo1123.filemsg;
        }
        #endregion

        #region panel
        private void InitDocumentPanel()
        {
            Grid mDocumentPanel = new Grid();
            mDocumentPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            mDocumentPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            WindowsFormsHost mEditorHost = new WindowsFormsHost();

            // Creates mEditor, so it must come before mEditor is assigned as the host's child.
            InitEditor();
            mEditorHost.Child = mEditor;
            mDocumentPanel.Children.Add(mEditorHost);

            this.BorderThickness = new Thickness(0);
            this.Content = mDocumentPanel;
        }
        #endregion
    }
}
