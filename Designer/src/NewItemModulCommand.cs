//************************************
// 文件名：Designer/Commands/Ctl/MainWindowCommands/NewItemModulCommand.cs
// 文件功能描述：
// 
// 添加模块
//
//************************************

using CIRData;
using System.Windows;
using System.Windows.Controls;
using CIRPub;
using System.Security.Cryptography;
using CIRComm;

namespace Designer
{
    /// <summary>
    /// 添加模块
    /// </summary>
    public class NewItemModulCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {
            // The dialog opens in new-module mode. The rest of Run only pre-fills which app and
            // flow the new module belongs to.
            NewItemForm newItem = new NewItemForm(NewItemForm.ItemType.NewModul);
            newItem.Owner = Global.MainForm;
            // The current selection in the resource tree decides the pre-filled app and flow. Any
            // other selection type leaves both at the dialog's own values.
            object selectValue = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;

            if (selectValue is CData_App)
            {
                newItem.MApp = selectValue as CData_App;
            }
            else if (selectValue is CData_Flow)
            {
                CData_Flow flow = selectValue as CData_Flow;
                // A flow's Parent.Parent is its app.
                newItem.MApp = flow.Parent.Parent;
                newItem.MFlow = flow;
            }
            else if (selectValue is CData_Modul)
            {
                CData_Modul modul = selectValue as CData_Modul;
                // A module's Parent.Parent is its flow, and two more Parent steps reach the app.
                // That is why four steps are used here.
                newItem.MApp = modul.Parent.Parent.Parent.Parent;
                newItem.MFlow = modul.Parent.Parent;
            }
            else if (selectValue is CDataContainer_Modul)
            {
                CDataContainer_Modul dataModul = selectValue as CDataContainer_Modul;
                // A module container's Parent is the flow, and three steps reach the app.
                newItem.MApp = dataModul.Parent.Parent.Parent;
                newItem.MFlow = dataModul.Parent;
            }
            else if (selectValue is CDataContainer_Para)
            {
                // 绑定到局部变量 
                CDataContainer_Para dataPara = selectValue as CDataContainer_Para;
                // A parameter container has no parent chain used here. The app and flow are looked
                // up by the AppName and FlowName it stores.
                newItem.MApp = Global.CIRData.GetDataObject_App(dataPara.AppName);
                newItem.MFlow = Global.CIRData.GetDataObject_Flow(dataPara.AppName, dataPara.FlowName);
            }
            // Shown modally with the main window as owner. The result leads to no further action
            // in this method.
            if (newItem.ShowDialog() == true)
            {

            }
        }

    }
}
