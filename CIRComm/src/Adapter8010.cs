/*
 * Fetches a list of control nodes (transaction 8010) and parses it into
 * CommInfo.mRecvInfo8010.InfoList. SetRemotoSendInfo sends the fixed body "0|". After Run has sent
 * it, GetRemotoRecvInfo splits the reply body into rows on '&' and each row into twenty
 * '|'-separated fields, building one RecvInfo8010.C8010 per row. On a non-zero SocketComm.RetCode
 * only XYM and retmsg are written, and the list is left as it was.
 */
using System;
using System.Text;
using CIRPub;

namespace CIRComm
{
    /// <summary>
    /// 获取总控节点视图交易适配器
    /// </summary>
    public class Adapter8010 : AdapterBase
    {
        /// <summary>
        /// 获得
        /// </summary>
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo8010.XYM = ERetCode.success;
                // The raw body is kept in retmsg as well as being parsed below.
                CommInfo.mRecvInfo8010.retmsg = SocketComm.RecvBody;

                // Emptying the list first makes a repeated successful call replace the previous
                // rows instead of appending to them.
                if (CommInfo.mRecvInfo8010.InfoList != null)
                {
                    CommInfo.mRecvInfo8010.InfoList.Clear();
                }
                
                // A body such as "r1&r2&" splits into "r1", "r2" and an empty last piece; the
                // blank check below skips that piece, and skips rows made only of whitespace too.
                string[] rows = SocketComm.RecvBody.Split('&');

                foreach (string row in rows)
                {
                    int nTemp = 0;

                    if (string.IsNullOrEmpty(row.Trim())) continue;

                    RecvInfo8010.C8010 c = new RecvInfo8010.C8010();

                    // Numeric fields are assigned only when int.TryParse succeeds, so an empty or
                    // non-numeric field leaves that member as a new C8010 has it; string fields
                    // are trimmed of surrounding whitespace.
                    if (int.TryParse(PubBase.base_GetValue(row,'|',1),out nTemp))
                        c.id = nTemp;
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 2), out nTemp))
                        c.svrid = nTemp;
                    c.type = PubBase.base_GetValue(row, '|', 3).Trim();
                    c.name = PubBase.base_GetValue(row, '|', 4).Trim();
                    c.nodemem = PubBase.base_GetValue(row, '|', 5).Trim();
                    c.ip = PubBase.base_GetValue(row, '|', 6).Trim();
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 7), out nTemp))
                        c.port = nTemp;
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 8), out nTemp))
                        c.runmaxnum = nTemp;
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 9), out nTemp))
                        c.plugmaxnum = nTemp;
                    c.errdelay = PubBase.base_GetValue(row, '|', 10).Trim();
                    c.msgcommlog = PubBase.base_GetValue(row, '|', 11).Trim();
                    c.msgscancel = PubBase.base_GetValue(row, '|', 12).Trim();
                    c.logsavedays = PubBase.base_GetValue(row, '|', 13).Trim();
                    c.vjobflag = PubBase.base_GetValue(row, '|', 14).Trim();
                    c.vjobrtime = PubBase.base_GetValue(row, '|', 15).Trim();
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 16), out nTemp))
                        c.lastnode = nTemp;
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 17), out nTemp))
                        c.nextnode = nTemp;
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 18), out nTemp))
                        c.state = nTemp;
                    if (int.TryParse(PubBase.base_GetValue(row, '|', 19), out nTemp))
                        c.currrunnum = nTemp;
                    c.by1 = PubBase.base_GetValue(row, '|', 20).Trim();
                    

                    CommInfo.mRecvInfo8010.InfoList.Add(c);

                }
            }
            else
            {
                CommInfo.mRecvInfo8010.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8010.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("0");
            sb.Append("|");
            SocketComm.SetSendMsg(8010, sb.ToString());
            base.SetRemotoSendInfo();
        }

        public Adapter8010(ILocalDeal localDeal)
            : base(localDeal)
        {

        }
    }
}
