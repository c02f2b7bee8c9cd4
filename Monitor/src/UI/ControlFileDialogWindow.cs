/*
 * Dialog that loads a module into a UserControlModulXMLEditor and blocks editing. It disposes the
 * editor when the window closes.
 */
using System;
using System.Windows;
using CIRData;
using WELVEMEX;

namespace Monitor.UI
{
    /// <summary>
    /// 模块代码窗口: shows the module's XML code read-only in the module XML editor.
    /// </summary>
    public class ControlFileDialogWindow : DialogWindowBase
    {
        private UserControlModulXMLEditor mXMLEditor;

        /// <summary>
        /// modul.ModulName is read in the base call, so a null module throws before the editor is
        /// built.
        /// </summary>
        public ControlFileDialogWindow(CData_Modul modul)
            : base(string.Format("模块代码-{0}", modul.ModulName))
        {
            this.ResizeMode = ResizeMode.CanResizeWithGrip;
            Height = 560;
            Width = 760;
            mXMLEditor = new UserControlModulXMLEditor(modul);
            mXMLEditor.MEditor.IsReadOnly = true;
            this.Content = mXMLEditor;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The editor is disposed before the base close handling runs.
            mXMLEditor.Dispose();
            base.OnClosed(e);
        }
    }
}
