/*
 * Builds the top-level Edit menu. It has undo, redo, the clipboard actions, delete, select-all,
 * find and replace, XML formatting and creating a module from the selected text, each bound to a
 * shared command.
 */
using CIRResources;

namespace Designer
{
    public class EditMenu : WELVEMEX.CIRMenuItem
    {
        public EditMenu()
            : base("编辑(E)")
        {

           // InputGestureText sets the shortcut text shown on the item. The first seven items use
           // the Common binding.
           WELVEMEX.CIRMenuItem item =  AddCIRMenuItem("撤销", Commands.CMDTextEditorRepeal, ECommonICON.BMTextEditorRepeal, MainWindowCommandBinding.Common);
           item.InputGestureText = "Ctrl+Z";
           item = AddCIRMenuItem("重做", Commands.CMDTextEditorRedo, ECommonICON.BMTextEditorRedo, MainWindowCommandBinding.Common);
           item.InputGestureText = "Ctrl+Y";
           AddSeparator();
           item = AddCIRMenuItem("剪切", Commands.CMDTextEditorCut, ECommonICON.BMTextEditorCut, MainWindowCommandBinding.Common);
           item.InputGestureText = "Ctrl+X";
           item = AddCIRMenuItem("复制", Commands.CMDTextEditorCopy, ECommonICON.BMTextEditorCopy, MainWindowCommandBinding.Common);
           item.InputGestureText = "Ctrl+C";
           item = AddCIRMenuItem("粘贴", Commands.CMDTextEditorPlast, ECommonICON.BMTextEditorPlast, MainWindowCommandBinding.Common);
           item.InputGestureText = "Ctrl+V";
           item = AddCIRMenuItem("删除", Commands.CMDTextEditorDelete, ECommonICON.BMTextEditorDelete, MainWindowCommandBinding.Common);
           item.InputGestureText = "Del";
           AddSeparator();
           item = AddCIRMenuItem("全选", Commands.CMDTextEditorAllSelect, ECommonICON.BMTextEditorAllSelect, MainWindowCommandBinding.Common);
           item.InputGestureText = "Ctrl+A";
           // The last three items pass their own bindings (CTRL_F, CTRL_K, CTRL_P) instead of
           // Common and get no gesture text here.
           AddCIRMenuItem("查找和替换", Commands.CMDOpenFormTextEditorSearchAndReplace, ECommonICON.BMTextEditorSearchAndReplace, MainWindowCommandBinding.CTRL_F);
           AddSeparator();
           AddCIRMenuItem("XML格式化", Commands.CMDTextEditorFormatXML, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_K);
           AddCIRMenuItem("从选定文本建新模块", Commands.CMDTextEditorNewModulFromSelectedText, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_P);
            
         
        }
    }
}
