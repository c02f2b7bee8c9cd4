using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 外部调度
    /// </summary>
    public class LocalDeal8010:ILocalDeal
    {
        /// <summary>
        /// 设置成功返回结果: one entry per control node, state 5 (running) for a running node
        /// </summary>
        public void run()
        {
            CommInfo.mRecvInfo8010.InfoList.Clear();
            foreach (CData_CtlNode node in LocalDealGlobal.CIRData.DataContainer_CtlNode.List)
            {
                RecvInfo8010.C8010 c = new RecvInfo8010.C8010();
                c.id = node.CtlID;
                c.name = node.Name;
                c.ip = node.IP;
                c.port = node.Port;
                c.state = node.State == ECtlNodeState.cnsRun ? 5 : 2;
                CommInfo.mRecvInfo8010.InfoList.Add(c);
            }
            CommInfo.mRecvInfo8010.XYM = ERetCode.success;
            CommInfo.mRecvInfo8010.retmsg = "";
        }
    }
}
