/*
 * Finds the requested flow by app ID and then flow ID. If found, it serializes the flow and its
 * modules into one string in mRecvInfo2602.flowinfo. A missing app or a missing flow both yield
 * noloadflow with a message.
 */
using System.Text;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 服务器监控查询
    /// </summary>
    public class LocalDeal2602 : ILocalDeal
    {
        /// <summary>
        /// Answers with the running copy of the flow, packed as 1201 packs the work flows: flow
        /// XML, then each module's name and XML.
        /// </summary>
        public void run()
        {
            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo2602.appid);
            // A missing app short-circuits to a null flow, so both lookups fall into the same
            // noloadflow reply.
            CData_Flow flow = app == null ? null : app.DataContainer_Flow.GetByID(CommInfo.mSendInfo2602.flowid);
            if (flow == null)
            {
                CommInfo.mRecvInfo2602.XYM = ERetCode.noloadflow;
                CommInfo.mRecvInfo2602.retmsg = "流程没有加载";
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow));
            // The fixed marker strings act only as separators. One closes the flow XML. Each
            // module writes its name and its XML, each followed by a second marker, and ends with
            // a third. The first marker then closes the module list. With no modules, the result
            // is the flow XML followed by two copies of the first marker.
            sb.Append("0B57E56505C2");
            foreach (CData_Modul modul in flow.DataContainer_Modul.List)
            {
                sb.Append(modul.ModulName);
                sb.Append("0B57E56505C4");
                sb.Append(modul.XMLString);
                sb.Append("0B57E56505C4");
                sb.Append("0B57E56505C3");
            }
            sb.Append("0B57E56505C2");
            CommInfo.mRecvInfo2602.XYM = ERetCode.success;
            CommInfo.mRecvInfo2602.retmsg = "";
            CommInfo.mRecvInfo2602.flowinfo = sb.ToString();
        }
    }
}
