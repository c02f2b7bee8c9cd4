/*
 * Reloads one flow from the backend. The flow comes from the resource tree: either the selected
 * flow node or the flow that owns the selected module. After the user confirms, request 2602 is
 * sent with the server, application and flow IDs. On success the old flow object in the
 * application's flow container is replaced with one parsed from the reply. Module code is then
 * recompiled, followed by the whole flow, and the tree node is rebound to the new object. Graph
 * windows of the flow are closed before the swap and reopened on the new module objects
 * afterwards. The request and reply go through the shared CommInfo buffers.
 */
using System.Collections.Generic;
using System.Windows;
using CIRData;
using CIRComm;
using CIRPub;
 
namespace Monitor.Control
{
    /// <summary>
    /// 从主窗口 资源树重载 指定流程数据命令
    /// </summary>
    public class FlowReloadFromResourceTreeCommand : MonitorCommand
    {
        /// <summary>
        /// Maps the selected tree node's Tag to a flow. An application node yields null. A flow
        /// node is returned as is. Any other tag is treated as a module, and its flow is looked up
        /// by the module's AppName and FlowName. Being virtual, subclasses can take the flow from
        /// another source.
        /// </summary>
        protected virtual CData_Flow GetSelectedFlowFromTree()
        {
            object obj = Global.MainForm.MResourceTree.MTreeView.SelectedCIRItem.Tag;

            if (obj is CData_App)//选中节点是工程
            {
                return null;
            }
            else if(obj is CData_Flow)//选中节点是流程
            {
                return obj as CData_Flow;
            }
            else//选中节点是模块
            {
                CData_Modul data_modul = obj as CData_Modul;
                return Global.CIRData.GetDataObject_Flow(data_modul.AppName, data_modul.FlowName);
            }
        }

        /// <summary>
        /// 运行性命令
        /// </summary>
        public FlowReloadFromResourceTreeCommand()
        {
            // Status texts for the command; RunWithReport overwrites EndText on each exit path
            // after the confirmation.
            BeginText = "正在重载数据...";
            EndText = "重载数据成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow data_flow = GetSelectedFlowFromTree();
            // An application node gives no flow, so nothing is sent or changed.
            if (data_flow == null)
            {
                return;
            }

            // Answering No sets the cancel text and leaves data and windows untouched.
            if (CIRMessageBox.ShowConfirm(string.Format("确定要重载流程: {0} ?",
                data_flow.FlowName)) == System.Windows.MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }

            // The request buffer lives in shared CommInfo state, so it is cleared and then filled.
            // The server and application IDs come from the flow's grandparent (Parent.Parent), the
            // flow ID from the flow itself. The reply is read from mRecvInfo2602 after Run.
            CommInfo.mSendInfo2602.clear();
            CommInfo.mSendInfo2602.svrid = data_flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2602.appid = data_flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2602.flowid = data_flow.FlowID;
            CIRAdapters.MAdapter2602.Run();

            // On any non-success code the method returns before touching local data, so the old
            // flow and its open windows remain. A noloadflow code gets a fixed reason; other codes
            // show retmsg.
            if (CommInfo.mRecvInfo2602.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo2602.retmsg);
                if (CommInfo.mRecvInfo2602.XYM == ERetCode.noloadflow)
                {
                    EndText = "重载流程数据失败,原因是:后台无流程数据";
                }
                else
                {
                    EndText = "重载流程数据失败,原因是:" + CommInfo.mRecvInfo2602.retmsg;
                }
                return;
            }

            //记录原来监控窗口的依附模块
            List<string> my_oldmodllist = new List<string>();

            //从Mdi中关闭对应监控窗口
            for (int i = 0; i < Global.MainForm.MMdiManager.MMdiContainer.Children.Count; i++)
            {
                // Only the graph windows of this flow are closed (the others keep valid module
                // objects), and each one's module name is remembered so it can be reopened.
                WPF.MDI.MdiChild mdiChild = Global.MainForm.MMdiManager.MMdiContainer.Children[i];
                if (mdiChild is WPF.MDI.CIRMdiChild)
                {
                    WPF.MDI.CIRMdiChild cirMdiChild = mdiChild as WPF.MDI.CIRMdiChild;
                    // Children whose current page is not a graph monitor are skipped.
                    UI.UserControlGraphMoni graphPage = cirMdiChild.GetCurrPage() as UI.UserControlGraphMoni;
                    if (graphPage != null && graphPage.MModul.AppName == data_flow.AppName && graphPage.MModul.FlowName == data_flow.FlowName)
                    {
                        my_oldmodllist.Add(graphPage.ModulName);

                        mdiChild.Close();
                        mdiChild.RaiseEvent(new RoutedEventArgs(WPF.MDI.MdiChild.ClosedEvent));//发送关闭事件
                        // Close takes the child out of Children, so the next child now sits at i.
                        i--;
                    }
                }
            }


            // The tree node is found through the old flow object before that object is deleted, so
            // it can later be rebound to the new flow.
            UI.ResourceTreeContent my_ResourceTree = Global.MainForm.MResourceTree;
            //获取流程树节点
            WELVEMEX.CIRTreeViewItem flowitem = my_ResourceTree.MTreeView.FindFlowItemFromRootByID(data_flow);

            //更新工程对象实际数据
            CData_App data_app = Global.CIRData.GetDataObject_App(data_flow.AppName);
            //对工程对象中的流程容器执行删除
            data_app.DataContainer_Flow.Delete(data_flow);

            //新工程对象文件
            string new_flowfile = CommInfo.mRecvInfo2602.flowinfo;
            // The reply's flowinfo holds two fields split by the same marker: field 1 is the flow
            // XML, field 2 the module list.
            string part1 = PubBase.base_GetValue(new_flowfile, "0B57E56505C2", 1); 
            string part2 = PubBase.base_GetValue(new_flowfile, "0B57E56505C2", 2); 

            //生成新的流程数据对象
            CData_Flow newdata_flow = Global.CIRData.ParFlowFile.ConvertFromXML(part1);
            //流程数据对象添加到总工程数据对象中
            data_app.DataContainer_Flow.Add(newdata_flow);


            // Module entries are addressed from 1, like the fields above. The loop stops when
            // base_GetValue returns null. With three entries, indexes 1 to 3 are handled and index
            // 4 ends the loop.
            int module_num = 1;

            while (true)
            {
                string module_text = PubBase.base_GetValue(part2, "0B57E56505C3", module_num);
                if (module_text == null)
                {
                    break;
                }

                // Each module entry splits into a name and code. An entry missing either part, or
                // naming a module absent from the new flow, is skipped, but module_num still
                // advances.
                string module_name = PubBase.base_GetValue(module_text, "0B57E56505C4", 1);
                string module_code = PubBase.base_GetValue(module_text, "0B57E56505C4", 2);

                if (module_name != null && module_code != null)
                {
                    //获取模块对象
                    CData_Modul data_modul = newdata_flow.DataContainer_Modul.GetByName(module_name);
                    if (data_modul != null)
                    {
                        // The module's code is stored and compiled into its tree for each module
                        // first; the whole flow is compiled only after the loop ends.
                        data_modul.XMLString = module_code;
                        Global.CIRData.CIRCompile.CompileModulCodeToTree(data_modul);
                    }
                }

                module_num++;
            }
            Global.CIRData.CIRCompile.CompileFlow(newdata_flow);//编译


            //更新窗口记录的老对象
            my_ResourceTree.UpdateTreeNodeData(flowitem, newdata_flow);

            // If no graph window of this flow was open, its start module is shown so that at least
            // one view exists.
            if (my_oldmodllist == null || my_oldmodllist.Count == 0)
            {
                // The fallback window is bound to the new flow's StartModul.
                UI.UserControlGraphMoni my_mon = new UI.UserControlGraphMoni();
                my_mon.MModul = newdata_flow.StartModul;
                Global.MainForm.MMdiManager.AddMoniWind(my_mon);
            }

            //因为之前关闭监控窗口并没有操作资源树
            //所以分开来处理
            for (int i = my_oldmodllist.Count - 1; i >= 0; i--)
            {
                //从新流程中依次获取对应 模块
                CData_Modul data_modul = newdata_flow.DataContainer_Modul.GetByName(my_oldmodllist[i]);
                // Windows are reopened in reverse of the order they were closed. Modules no longer
                // present in the reloaded flow get no window.
                if (data_modul != null)
                {
                    //重新生成模块图形监控
                    UI.UserControlGraphMoni my_mon = new UI.UserControlGraphMoni();
                    my_mon.MModul = data_modul;
                    Global.MainForm.MMdiManager.AddMoniWind(my_mon);
                }
            }

            // The success text uses the new flow object's name.
            EndText = newdata_flow.FlowName + " 流程重载数据成功";
        }
    }
}
