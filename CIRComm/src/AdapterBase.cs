/*
 * Runs one transaction either over the network or in-process, chosen on each call by the global
 * AdapterType.Type. In remote mode the order is fixed: the subclass writes the request in
 * SetRemotoSendInfo, the message is sent, and then GetRemotoRecvInfo reads the result. Otherwise
 * the stored ILocalDeal handler runs and writes CommInfo itself.
 */
using System;
using CIRPub;
namespace CIRComm
{
    /// <summary>
    /// 交易适配器基类
    /// </summary>
    public class AdapterBase
    {
        private ILocalDeal mLocalDeal = null;

        /// <summary>
        /// 设置远程适配器需要设置的发送信息
        /// </summary>
        protected virtual void SetRemotoSendInfo()
        {

        }
        /// <summary>
        /// 获得远程适配器需要设置的接收信息
        /// </summary>
        protected virtual void GetRemotoRecvInfo()
        {

        }
        /// <summary>
        /// 运行交易适配器
        /// </summary>
        public void Run()
        {
            Run(true);
        }

        public void Run(bool isneedreport)
        {
            if (AdapterType.Type == EAdapterType.Remoto)
            {
                SetRemotoSendInfo();
                SocketComm.SendToSocket(isneedreport);
                GetRemotoRecvInfo();
            }
            else
            {
                mLocalDeal.run();
            }
        }

        /// <summary>
        /// Same sequence as Run, but the send goes through SocketCommTick and takes no report flag.
        /// </summary>
        public void RunTick()
        {
            if (AdapterType.Type == EAdapterType.Remoto)
            {
                SetRemotoSendInfo();
                SocketCommTick.SendToSocket();
                GetRemotoRecvInfo();
            }
            else
            {
                mLocalDeal.run();
            }
        }

        protected void SetLocalDeal(ILocalDeal localDeal)
        {
            mLocalDeal = localDeal;
        }

        public AdapterBase(ILocalDeal localDeal)
        {
            mLocalDeal = localDeal;
        }



        /// <summary>
        /// Leaves mLocalDeal null, so local mode needs SetLocalDeal before Run.
        /// </summary>
        public AdapterBase()
        { }
    }
}
