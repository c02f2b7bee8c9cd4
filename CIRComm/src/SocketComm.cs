/*
 * Runs request-reply exchanges with a TCP server, holding one exchange at a time in static fields.
 * An adapter first calls SetSendMsg, which wraps its body in a pipe-separated header. SendToSocket
 * then connects, sends, receives, splits the reply into RetCode, RetMsg, RetCount and RecvBody,
 * and disconnects; the adapter reads those properties afterwards. Both directions use the same
 * framing: a 7-byte zero-padded length, then the payload in pieces of at most M_JYCL_PKGLEN bytes,
 * each piece sent only after the receiver answers with M_JYCL_RET_FLAG, and a closing
 * acknowledgement. All state is static, so overlapping exchanges would overwrite each other.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using CIRPub;
using System.Net;

namespace CIRComm
{
    public static class SocketComm
    {
        /// <summary>
        /// socket通讯进度条
        /// </summary>
        public static WELVEMEX.CIRStatusBar MCIRStatusBar
        {
            set;
            get;
        }



        #region 基本通讯定义
        /// <summary>
        /// 服务器地址
        /// </summary>
        public static string IP;
        /// <summary>
        /// 服务器端口
        /// </summary>
        public static int Port;
        /// <summary>
        /// 用户名
        /// </summary>
        public static string Username;
        /// <summary>
        /// 口令
        /// </summary>
        public static string Password;
        /// <summary>
        /// 通道号
        /// </summary>
        public static int Channel;
        /// <summary>
        /// 校验码
        /// </summary>
        public static string CheckCode;
        /// <summary>
        /// 备注信息
        /// </summary>
        public static string Remark;

        /// <summary>
        /// 发送信息
        /// </summary>
        private static string SendMsg;
 
        /// <summary>
        /// 接受
        /// </summary>
        private static string RecvMsg;


        /// <summary>
        /// 应用请求数据
        /// </summary>
        private static string mSendBody;
        /// <summary>
        /// 应用响应数据
        /// </summary>
        private static string mRecvBody;
        

        //事物ID
        private static string mMsg = "";
        //远程响应返回码
        private static int mRetCode = SocketDefine.M_RET_FAILURE;
        //远程响应返回错误信息
        private static string mRetMsg;
        //交易计数
        private static int Count = 1;
        //远程响应返回数据笔数
        private static int mRetCount = 0;
        //Socket
        private static Socket mSocket = null;
        //发送类型
        private static SocketDefine.SendType mSendType = SocketDefine.SendType.WIND2UNIX;
        #endregion

        #region 发送信息组织
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="code"></param>
        /// <param name="sendbody"></param>
        public static void SetSendMsg(int code, string sendbody)
        {
            // The header is code|mMsg|Count|Username|Password|Channel|CheckCode|Remark| followed
            // by the body, so the body starts after the eighth separator. MaskPassword relies on
            // Password being field index 4.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(code);  //交易码（功能号）
            sb.Append("|");
            sb.Append(mMsg);
            sb.Append("|");
            sb.Append(Count);
            sb.Append("|");
            sb.Append(Username);
            sb.Append("|");
            sb.Append(Password);
            sb.Append("|");
            sb.Append(Channel);
            sb.Append("|");
            sb.Append(CheckCode);
            sb.Append("|");            //备注
            sb.Append(Remark);
            sb.Append("|");            //请求数据
            sb.Append(sendbody);
            // Only stored here. Nothing reaches the socket until SendToSocket, which sends
            // whatever SendMsg held last.
            SocketComm.SendMsg = sb.ToString();

        }

        /// <summary>
        /// SendToSocket sets this to -1 at its start and replaces it only once a reply is parsed,
        /// so any failed exchange reads as non-zero.
        /// </summary>
        public static int RetCode
        {
            get
            {
                return mRetCode;
            }
        }
        /// <summary>
        /// Holds either the message parsed from the reply or the reason text set by whichever step
        /// failed.
        /// </summary>
        public static string RetMsg
        {
            get
            {
                return mRetMsg;
            }
        }
        /// <summary>
        /// Set only when a reply is parsed; a failed exchange leaves the previous count.
        /// </summary>
        public static int RetCount
        {
            get
            {
                return mRetCount;
            }
        }

        /// <summary>
        /// Set only on a parsed reply, so after a failure it still holds the earlier body.
        /// </summary>
        public static string RecvBody
        {
            get
            {
                return mRecvBody;
            }
        }
        #endregion

        #region 基础通讯处理
        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <returns></returns>
        private static bool SocketConnect()
        {
            try
            {
                // IP must be a literal address. A host name fails TryParse and is reported as a
                // format error without any connection attempt.
                IPAddress iP = IPAddress.None;
                if (IPAddress.TryParse(IP, out iP))
                {
                    IPEndPoint iPEndPoint = new IPEndPoint(iP, Port);
                    // The endpoint is used only to pick the address family for the new socket;
                    // Connect itself takes the IP string and Port.
                    mSocket = new Socket(iPEndPoint.AddressFamily,
                SocketType.Stream, ProtocolType.Tcp);
                    mSocket.Connect(IP, Port);
                    return true;
                }
                else
                {
                    mRetMsg = "IP地址格式错误!";
                    return false;
                }
            }
            catch (SocketException)
            {
                // Only SocketException becomes a false return with a message; other exceptions
                // reach the caller.
                mRetMsg = "连接服务器 " + IP + " " + Port + " " + "失败";
                return false;
            }
        }
        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="buf">接受缓冲区</param>
        /// <param name="len">接受长度</param>
        /// <returns></returns>
        private static int SockRecv(ref byte[] buf, int len)
        {
            // Loops until exactly len bytes have arrived, because one Receive may return fewer.
            // With len 7, a first Receive of 3 bytes fills buf[0..2] and leaves now_recv at 4; the
            // next Receive writes from offset 3. Returns len, or -1 when Receive throws or returns
            // 0. len must not exceed M_JYCL_PKGLEN or the size of buf.
            int ret;
            int now_recv = len;
            byte[] now_buf = new byte[SocketDefine.M_JYCL_PKGLEN];
            do
            {
                try
                {
                    ret = mSocket.Receive(now_buf, now_recv, SocketFlags.None);
                }
                catch (Exception)
                {
                    return SocketDefine.M_RET_FAILURE;
                }


                if (ret <= 0)
                {
                    return SocketDefine.M_RET_FAILURE;
                }
                else
                {
                    System.Buffer.BlockCopy(now_buf, 0, buf, len - now_recv, ret);
                }
                now_recv -= ret;

            }
            while (now_recv > 0);
            return len;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buf">缓冲区</param>
        /// <param name="len">长度</param>
        /// <returns>实际发送数据</returns>
        private static int SockSend(ref byte[] buf, int len)
        {
            // Repeats Send until all len bytes are accepted. Each pass copies the unsent tail of
            // buf to the start of now_buf. Returns len, or -1 when Send throws or reports a
            // negative count.
            int ret;
            int now_send = len;
            byte[] now_buf = new byte[SocketDefine.M_JYCL_PKGLEN];
            do
            {
                System.Buffer.BlockCopy(buf, len - now_send, now_buf, 0, now_send);
                try
                {
                    ret = mSocket.Send(now_buf, now_send, SocketFlags.None);
                }
                catch (Exception)
                {
                    return SocketDefine.M_RET_FAILURE;
                }
                if (ret < 0)
                {
                    return SocketDefine.M_RET_FAILURE;
                }
                now_send -= ret;

            }
            while (now_send > 0);
            return len;
        }
        /// <summary>
        /// 断开服务器
        /// </summary>
        private static void SocketDisConnect()
        {
            if (mSocket != null)
            {
                // Close(1) lets queued data go out for up to one second before the socket is
                // released.
                mSocket.Close(1);
            }
        }
        #endregion

        #region 应用交易处理
        /// <summary>
        /// 向服务器发送数据
        /// </summary>
        /// <returns></returns>
        private static int SocketSendMsg()
        {
            int ret = -1;
            int now_len_send = 0;
            int rest_len_send = 0;
            byte[] sendbuf_len = new byte[SocketDefine.M_JYCL_BWLEN];
            byte[] sendbuf_check = new byte[SocketDefine.M_JYCL_RET_LEN];
            byte[] sendbuf = new byte[SocketDefine.M_JYCL_PKGLEN];

            // With WIND2UNIX, CRLF becomes LF before encoding, and SocketRecvMsg turns LF back
            // into CRLF on the reply.
            if (mSendType == SocketDefine.SendType.WIND2UNIX)
            {
                SendMsg = SendMsg.Replace("\r\n", "\n");
            }

            //先发送数据的长度，每次收到确认信息后分段发送全部数据

            byte[] msg_bytes = System.Text.Encoding.Default.GetBytes(SendMsg);
            //更改下发报文长度
            string str = msg_bytes.Length.ToString().PadLeft(SocketDefine.M_JYCL_BWLEN, '0');
            // The length counts bytes under Encoding.Default, not characters, padded to
            // M_JYCL_BWLEN digits. A 345-byte message is announced as 0000345.
            sendbuf_len = System.Text.Encoding.Default.GetBytes(str);

            try
            {
                //发送报文长度

                ret = SockSend(ref sendbuf_len, SocketDefine.M_JYCL_BWLEN);
                // A short or failed length write ends the exchange before any payload is sent.
                if (ret != SocketDefine.M_JYCL_BWLEN)
                {
                    mRetMsg = "交易发送报文长度失败 ret = " + ret;
                    return SocketDefine.M_RET_FAILURE;
                }

                now_len_send = 0;
                rest_len_send = msg_bytes.Length;
                // Each pass first waits for the receiver's acknowledgement, then sends one piece.
                // For 250000 bytes: ack, 102400 sent, 147600 left; ack, 102400 sent, 45200 left;
                // ack, the last 45200 sent, and the loop ends.
                while (true)
                {
                    //确认信息
                    ret = SockRecv(ref sendbuf_check, SocketDefine.M_JYCL_RET_LEN);
                    // The 7 bytes received must decode to exactly M_JYCL_RET_FLAG; anything else
                    // aborts the send.
                    if (ret != SocketDefine.M_JYCL_RET_LEN || SocketDefine.M_JYCL_RET_FLAG.CompareTo(System.Text.Encoding.Default.GetString(sendbuf_check)) != 0)
                    {
                        mRetMsg = "接受确认信息失败 ret = " + ret;
                        return SocketDefine.M_RET_FAILURE;
                    }
                    //发数据
                    if (rest_len_send <= SocketDefine.M_JYCL_PKGLEN)
                    {
                        // The last piece may be shorter than a full package, so only rest_len_send
                        // bytes are copied and sent.
                        System.Buffer.BlockCopy(msg_bytes, now_len_send, sendbuf, 0, rest_len_send);
                        ret = SockSend(ref sendbuf, rest_len_send);
                        if (ret != rest_len_send)
                        {
                            mRetMsg = "交易发送报文长度失败 ret = " + ret;
                            return SocketDefine.M_RET_FAILURE;
                        }
                        now_len_send += ret;
                        break;
                    }
                    System.Buffer.BlockCopy(msg_bytes, now_len_send, sendbuf, 0, SocketDefine.M_JYCL_PKGLEN);
                    ret = SockSend(ref sendbuf, SocketDefine.M_JYCL_PKGLEN);
                    if (ret != SocketDefine.M_JYCL_PKGLEN)
                    {
                        mRetMsg = "交易发送报文长度失败 ret = " + ret;
                        return SocketDefine.M_RET_FAILURE;
                    }
                    rest_len_send -= ret;
                    now_len_send += ret;

                }

                // After the last piece the sender adds its own acknowledgement, which
                // SocketRecvMsg waits for at its end.
                sendbuf_check = System.Text.Encoding.Default.GetBytes(SocketDefine.M_JYCL_RET_FLAG);

                ret = SockSend(ref sendbuf_check, SocketDefine.M_JYCL_RET_LEN);
                if (ret != SocketDefine.M_JYCL_RET_LEN)
                {
                    mRetMsg = "交易发送确认信息失败 ret = " + ret;
                    return SocketDefine.M_RET_FAILURE;
                }
                // Returns the payload byte count; the length field and acknowledgements are not
                // included.
                return now_len_send;

            }
            catch (SocketException)
            {
                mRetMsg = "信息发送异常";
                return SocketDefine.M_RET_FAILURE;
            }
        }

        /// <summary>
        /// 接收服务器返回的数据
        /// </summary>
        /// <returns></returns>
        private static int SocketRecvMsg()
        {
            int ret = -1;
            int all_message_length = 0;
            int left_message_length = 0;
            int recv_offset = 0;

            byte[] recvbuf_len = new byte[SocketDefine.M_JYCL_BWLEN];
            byte[] recvbuf_ret = new byte[SocketDefine.M_JYCL_RET_LEN];
            byte[] recvbuf = new byte[SocketDefine.M_JYCL_PKGLEN];

            try
            {
                //收报文长度
                ret = SockRecv(ref recvbuf_len, SocketDefine.M_JYCL_BWLEN);
                // The 7 length bytes are then read with int.Parse. Non-digit text throws
                // FormatException, which the SocketException handler does not catch.
                if (ret != SocketDefine.M_JYCL_BWLEN)
                {
                    mRetMsg = "接收报文长度失败 ret = " + ret;
                    return SocketDefine.M_RET_FAILURE;
                }

                //将得到Body报文长度
                all_message_length = int.Parse(System.Text.Encoding.Default.GetString(recvbuf_len));

                left_message_length = all_message_length;
                recv_offset = 0;

                // The whole reply is buffered at once, sized from the announced length.
                byte[] recv_bytes = new byte[all_message_length];
                recvbuf_ret = System.Text.Encoding.Default.GetBytes(SocketDefine.M_JYCL_RET_FLAG);

                // Mirror of the send loop: this side sends the acknowledgement before each piece.
                // For 150000 bytes: ack, 102400 received, 47600 left; ack, 47600 received, and the
                // loop ends with recv_offset 150000.
                while (true)
                {
                    ret = SockSend(ref recvbuf_ret, SocketDefine.M_JYCL_RET_LEN);
                    if (ret != SocketDefine.M_JYCL_RET_LEN)
                    {
                        mRetMsg = "发送确认信息失败: ret = " + ret;
                        return SocketDefine.M_RET_FAILURE;
                    }

                    //收包体
                    if (left_message_length <= SocketDefine.M_JYCL_PKGLEN)
                    {
                        ret = SockRecv(ref recvbuf, left_message_length);
                        if (ret != left_message_length)
                        {
                            mRetMsg = "接受信息失败: ret = " + ret;
                            return SocketDefine.M_RET_FAILURE;
                        }
                        // recv_offset is the write offset into recv_bytes, not the bytes
                        // still to come.
                        System.Buffer.BlockCopy(recvbuf, 0, recv_bytes, recv_offset, left_message_length);
                        recv_offset += ret;
                        break;
                    }

                    //没接受到完整的数据，分段接受数据
                    ret = SockRecv(ref recvbuf, SocketDefine.M_JYCL_PKGLEN);

                    if (ret != SocketDefine.M_JYCL_PKGLEN)
                    {
                        mRetMsg = "接受信息失败: ret = " + ret;
                        return SocketDefine.M_RET_FAILURE;
                    }

                    System.Buffer.BlockCopy(recvbuf, 0, recv_bytes, recv_offset, SocketDefine.M_JYCL_PKGLEN);
                    recv_offset += ret;

                    left_message_length -= ret;


                }


                //收确认信息
                ret = SockRecv(ref recvbuf_ret, SocketDefine.M_JYCL_RET_LEN);
                // RecvMsg is decoded only after the sender's closing acknowledgement matches;
                // otherwise it keeps the previous reply.
                if (ret != SocketDefine.M_JYCL_RET_LEN || SocketDefine.M_JYCL_RET_FLAG.CompareTo(System.Text.Encoding.Default.GetString(recvbuf_ret)) != 0)
                {
                    mRetMsg = "接受信息失败: ret = " + ret;
                    return SocketDefine.M_RET_FAILURE;
                }
                if (mSendType == SocketDefine.SendType.WIND2UNIX)
                {
                    // Expands LF back to CRLF, undoing the conversion made before sending.
                    RecvMsg = System.Text.Encoding.Default.GetString(recv_bytes).Replace("\n", "\r\n");
                }
                else//WIND2WIND方式
                {
                    RecvMsg = System.Text.Encoding.Default.GetString(recv_bytes);
                }

                // Returns the number of body bytes received, which equals the announced length.
                return recv_offset;
              
           
            }
            catch (SocketException)
            {
                mRetMsg = "接收远程信息异常";
                return SocketDefine.M_RET_FAILURE;
            }
        }
        #endregion

        #region 数据处理
    
        /// <summary>
        /// 发送报文数据
        /// </summary>
        public static bool SendToSocket(bool isneedreport)
        {
            // Reset first so that every early return leaves RetCode at -1, and adapters see a
            // failure.
            mRetCode = SocketDefine.M_RET_FAILURE;
            //进度条处理
            if (isneedreport)
            {
                // Progress moves through 0, 20, 50, 80 and 100 across connect, send, receive and
                // parse. Any failure jumps straight to 100.
                SocketComm.SetProgress(0);
            }
            //连接服务器
            if (!SocketConnect())
            {
                 //进度条处理
                if (isneedreport)
                {
                    SocketComm.SetProgress(100);
                }
                // SocketConnect has already stored the reason in RetMsg.
                return false;
            }
              
            if (isneedreport)
            {
                SocketComm.SetProgress(20);
            }
            //发送报文
            LocalIOControl.Log("交易请求报文:【" + MaskPassword(SendMsg) + "】");
            // SocketSendMsg returns -1 on any failure after setting RetMsg. The request logged
            // just above had its password field replaced by MaskPassword.
            if (SocketSendMsg() < 0)
            {
                 //进度条处理
                if (isneedreport)
                {
                    SocketComm.SetProgress(100);
                }
                return false;
            }
            if (isneedreport)
            {
                SocketComm.SetProgress(50);
            }
           //返回里报文
            if (SocketRecvMsg() < 0)
            {
                 //进度条处理
                if (isneedreport)
                {
                    SocketComm.SetProgress(100);
                }
                return false;
            }
            if (isneedreport)
            {
                SocketComm.SetProgress(80);
            }
         
            //处理报文
            LocalIOControl.Log("交易响应报文:【" + RecvMsg + "】");

            // RetCode, RetMsg and RetCount are the base_GetValue results for positions 1, 2 and 3.
            // RecvBody is everything after the position base_GetCharPos gives for the eighth
            // separator. int.Parse throws on a non-numeric code or count, and RetCode then stays
            // -1.
            mRetCode = int.Parse(PubBase.base_GetValue(RecvMsg, '|', 1));
            mRetMsg = PubBase.base_GetValue(RecvMsg, '|', 2);
            mRetCount = int.Parse(PubBase.base_GetValue(RecvMsg, '|', 3));
            mRecvBody = RecvMsg.Substring(PubBase.base_GetCharPos(RecvMsg, '|', 8) + 1);
            // Each SendToSocket opens a new connection, and this call closes it once the reply is
            // parsed.
            SocketDisConnect();
            if (isneedreport)
            {
                SetProgress(100);
            }
            return true;
            
        }

        /// <summary>
        /// 隐藏报文中的口令
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static string MaskPassword(string msg)
        {
            // Null or empty text is returned unchanged.
            if (string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            string[] fields = msg.Split('|');
            if (fields.Length > 4)
            {
                // Field index 4 is Password in the SetSendMsg layout, so "1122|a|1|user|pw|rest"
                // becomes "1122|a|1|user|******|rest". A message with fewer than five fields is
                // returned as it is.
                fields[4] = "******";
            }
            return string.Join("|", fields);
        }

        /// <summary>
        /// 设置进度条值
        /// </summary>
        /// <param name="p"></param>
        private static void SetProgress(int p)
        {
            // With no status bar assigned, progress updates do nothing.
            if (MCIRStatusBar != null)
            {
                MCIRStatusBar.SetProgress(p);
            }
        }

        #endregion
    }
}
