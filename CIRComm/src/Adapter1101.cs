/*
 * Adapter for function 1101. Both hooks only call their AdapterBase versions, so this class adds
 * nothing to the request body or to reply handling beyond what AdapterBase does.
 */
namespace CIRComm
{
    /// <summary>
    /// 功能号1101适配器
    /// </summary>
    public class Adapter1101:AdapterBase
    {
        /// <summary>
        /// 获取服务器返回数据
        /// </summary>
        protected override void  GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
        }

        /// <summary>
        /// 组织向服务器发送的数据
        /// </summary>
        protected override void  SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();
        }


        /// <param name="localDeal"></param>
        public Adapter1101(ILocalDeal localDeal)
            : base(localDeal)
        { 
        }

    }
}
