/*
 * Runs the split command for the active module designer: when it is not in view mode, it calls
 * Split on the XML editor and then copies the editor's IsSplited state onto the split button so
 * the button matches the editor.
 */
using System;

using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// 切换子界面
    /// </summary>
   public class SplitCodoFormCommand:DesignerCommand
    {
       /// <summary>
       /// 运行
       /// </summary>
        public override void Run()
        {
            
            if (Global.MainForm.dockManager.ActiveContent is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveContent as DocumentContentModulDesigner;
                if (!doc.ModulDesigner.IsShowView)
                {
                    doc.ModulDesigner.XMLEditor.MEditor.Split();
                    doc.ModulDesigner.MSplitButton.MIsSplit = doc.ModulDesigner.XMLEditor.MEditor.IsSplited;
                }
            }


        }
    }
}
