/*
 * Opens a resizable dialog that shows text fetched for one job in a read-only WinForms text editor
 * hosted inside WPF. The constructor stores the job before building the panel, because InitEditor
 * reads it to fill the shared request for message 1122. The request takes server, application and
 * flow names and ids from the job's ancestors. It runs synchronously while the window is being
 * constructed, and the reply's filemsg becomes the editor text.
 */
using CIRComm;
using CIRData;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Monitor.UI
{
	public class JobLogDialogWindow : DialogWindowBase
	{
		private ICSharpCode.TextEditor.TextEditorControl mEditor;
		private CData_Job mJob;

		/// <summary>
		/// The title is built from job.Name before the body runs, so job cannot be null.
		/// </summary>
		public JobLogDialogWindow(CData_Job job) : base(string.Format("任务日志窗口-{0}", job.Name))
		{
            this.ResizeMode = ResizeMode.CanResizeWithGrip;
			this.mJob = job;
			this.InitDocumentPanel();
		}

		private void InitEditor()
		{
			this.mEditor = new ICSharpCode.TextEditor.TextEditorControl();
			this.mEditor.Dock = DockStyle.Fill;
            // Flips the line highlight: FullRow if it was None, otherwise None.
            this.mEditor.LineViewerStyle = ((this.mEditor.LineViewerStyle == ICSharpCode.TextEditor.Document.LineViewerStyle.None) ? ICSharpCode.TextEditor.Document.LineViewerStyle.FullRow : ICSharpCode.TextEditor.Document.LineViewerStyle.None);
            this.mEditor.Document.FoldingManager.FoldingStrategy = new WELVEMEX.XmlFoldingStrategy();
            this.mEditor.AutoScroll = true;
            this.mEditor.IsReadOnly = true;
            this.mEditor.Font = new System.Drawing.Font("宋体",10);

            CommInfo.mSendInfo1122.svrname = this.mJob.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo1122.svrid = this.mJob.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo1122.appname = this.mJob.Parent.Parent.Parent.Parent.AppName;
            CommInfo.mSendInfo1122.appid = this.mJob.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo1122.flowname = this.mJob.Parent.Parent.Parent.Parent.FlowName;
            CommInfo.mSendInfo1122.flowid = this.mJob.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo1122.jobname = this.mJob.Name;
            CommInfo.mSendInfo1122.dataflag = EDataEnvFlag.flowcfg;
             CIRAdapters.MAdapter1122.Run();
             this.mEditor.Text = CommInfo.mRecvInfo1122.filemsg;

		}

		private void InitDocumentPanel()
		{
			Grid grid = new Grid();
			grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			grid.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			WindowsFormsHost winForm = new WindowsFormsHost();
			// InitEditor must run before the editor is given to the host, since mEditor is null
			// until then.
			this.InitEditor();
			winForm.Child=this.mEditor;
			grid.Children.Add(winForm);
			this.BorderThickness = new Thickness(0);
			this.Content = grid;
		}
	}
}
