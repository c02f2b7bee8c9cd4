/*
 * Command for tool settings whose Run only shows a message that the feature is not implemented
 * yet.
 */
using System.Windows;
using System.Windows.Controls;
using CIRData;
using CIRPub;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Util;
using CIRResources;
using Monitor.UI;

namespace Monitor.Control
{
    public class ShowToolSettingCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
