namespace CIRComm
{
     #region 获取代理配置信息
    /// <summary>
    /// Sends the info8003.  8003――获取代理配置信息
    /// </summary>
    public class SendInfo8003 
    {
        /// <summary>
        /// The svrname.
        /// </summary>
        public string svrname;
        /// <summary>
        /// The svrid.
        /// </summary>
        public string svrid;

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void clear()
        {
 
        }
        /// <summary>
        /// The JYM.
        /// </summary>
        protected int JYM = 8003;
        /// <summary>
        /// Initializes a new instance of the <see cref="SendInfo8003"/> class.
        /// </summary>
        public SendInfo8003()
        { }
    }

    /// <summary>
    /// Recvs the info8003.
    /// </summary>
    public class RecvInfo8003
    {
        /// <summary>
        /// The XYM.
        /// </summary>
        public ERetCode XYM;  //返回码
        /// <summary>
        /// The cfgfile.
        /// </summary>
        public string cfgfile; //代理配置数据流

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void clear()
        { 
        
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecvInfo8003"/> class.
        /// </summary>
        public RecvInfo8003()
        { }
    }
    #endregion
}
