namespace CIRComm
{
    /// <summary>
    /// Channel numbers a connection announces in its message header. The Monitor's status
    /// refresher polls on the tick channel, the number SocketCommTick starts with.
    /// </summary>
    public static class EConnChannel
    {
        public const int Tick = 5000;
    }

    /// <summary>
    /// socket通讯定义
    /// </summary>
    public static class SocketDefine
    {
        /// <summary>
        /// WIND2UNIX converts line endings on send and receive; WIND2WIND sends text unchanged.
        /// </summary>
        public enum SendType
        {
            WIND2UNIX = 0,
            WIND2WIND = 1
        }

        /// <summary>
        /// 前置报文长度固定值
        /// </summary>
        public static int M_JYCL_BWLEN = 7;
        /// <summary>
        /// The largest chunk sent or received per acknowledgement, in bytes. Every socket buffer is
        /// sized to it.
        /// </summary>
        public static int M_JYCL_PKGLEN = 102400;
        public static int M_RET_FAILURE = -1;
        public static int M_JYCL_RET_LEN = 7;
        /// <summary>
        /// Acknowledgement token exchanged between chunks. Its length must equal M_JYCL_RET_LEN
        /// (7).
        /// </summary>
        public static string M_JYCL_RET_FLAG = "&@RET@&";
    }
}
