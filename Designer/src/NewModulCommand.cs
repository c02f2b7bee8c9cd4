/*
 * Adds a new module to the flow that the resource tree selection belongs to. CanExecute and
 * RunWithReport resolve the selection in the same way: a flow gives its module container, a module
 * gives its parent container, and a container is used as is. The owning flow must be checked out.
 * Run sends request 2720 with an empty module name, takes the name that the reply returns, and
 * creates a local module with that name.
 */
using CIRData;
using CIRComm;
using CIRPub;

namespace Designer
{
    public class NewModulCommand : DesignerCommand
    {
        public NewModulCommand()
        {
            WaitText = "正在创建新项...";
        }

        public override bool CanExecute
        {
            get
            {
                object selectdata = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;

                // Any other kind of selection leaves the container null, which disables the
                // command.
                CDataContainer_Modul modulContainer=null;
                if (selectdata is CData_Flow)
                {
                    modulContainer = (selectdata as CData_Flow).DataContainer_Modul;
                }
                else if (selectdata is CData_Modul)
                {
                    modulContainer = (selectdata as CData_Modul).Parent;
                }
                else if (selectdata is CDataContainer_Modul)
                {
                    modulContainer = selectdata as CDataContainer_Modul;
                }

                // The container's Parent is the owning flow, and the flow's check-out state
                // decides whether the command is enabled.
                if (modulContainer == null || !(modulContainer.Parent.IsCheckOut))
                {
                    return false;
                }
                return true;
            }
        }

        protected override void RunWithReport()
        {
            object selectdata = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;



            CDataContainer_Modul modulContainer = null;
            if (selectdata is CData_Flow)
            {
                modulContainer = (selectdata as CData_Flow).DataContainer_Modul;
            }
            else if (selectdata is CData_Modul)
            {
                modulContainer = (selectdata as CData_Modul).Parent;
            }
            else if (selectdata is CDataContainer_Modul)
            {
                modulContainer = selectdata as CDataContainer_Modul;
            }


            if (modulContainer != null)
            {

                // The check-out state is checked again at run time and shown as an alert.
                if (modulContainer.Parent.IsCheckOut == false)
                {
                    CIRMessageBox.ShowAlert("流程" + modulContainer.Parent.FlowName + "未签出，不能新建");
                    return;
                }



                //发送新增模块请求
                CIRComm.CommInfo.mSendInfo2720.clear();
                CIRComm.CommInfo.mSendInfo2720.uniqueid = Global.UniqueID;
                // The container's Parent.Parent.Parent is the same object that other commands
                // reach as flow.Parent.Parent, and it holds CtlNode, AppID and AppName.
                CIRComm.CommInfo.mSendInfo2720.svrid = modulContainer.Parent.Parent.Parent.CtlNode.CtlID;
                CIRComm.CommInfo.mSendInfo2720.svrname = modulContainer.Parent.Parent.Parent.CtlNode.Name;
                CIRComm.CommInfo.mSendInfo2720.appid = modulContainer.Parent.Parent.Parent.AppID;
                CIRComm.CommInfo.mSendInfo2720.appname = modulContainer.Parent.Parent.Parent.AppName;
                CIRComm.CommInfo.mSendInfo2720.flowid = modulContainer.Parent.FlowID;
                CIRComm.CommInfo.mSendInfo2720.flowname = modulContainer.Parent.FlowName;
                // An empty name leaves the choice of name to the backend. The chosen name is read
                // back from the receive buffer after success.
                CIRComm.CommInfo.mSendInfo2720.modulname = string.Empty;
                CIRComm.CIRAdapters.MAdapter2720.Run();
                if (CIRComm.CommInfo.mRecvInfo2720.XYM != ERetCode.success)
                {
                    CIRMessageBox.ShowError("后台新增失败\r\n原因:" + CIRComm.CommInfo.mRecvInfo2720.retmsg);
                    return;
                }

                string NewModulName =CIRComm.CommInfo.mRecvInfo2720.modulname;


                //在数据模型新建模块对象
                CData_Modul newModul = modulContainer.Create(NewModulName);


                // The backend request has already succeeded at this point. A null result only
                // shows an error that quotes the reply's retmsg.
                if (newModul == null)
                {
                    CIRMessageBox.ShowError("新增模块失败\r\n原因:"+CIRComm.CommInfo.mRecvInfo2720.retmsg);
                    return;
                }
            }
        }
    }
}
