/*
 * Both overrides only call the AdapterBase versions, so code 1205 adds no request body or reply
 * parsing of its own.
 */
namespace CIRComm
{
    public class Adapter1205 : AdapterBase
    {

        public Adapter1205(ILocalDeal localDeal) : base(localDeal) { }

        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

        }

    }
}
