/*
 * Performs one request/reply exchange with a remote server over a fresh TCP connection, keeping
 * all state in static fields. SetSendMsg builds the nine-field header plus body into SendMsg.
 * SendToSocket then connects, logs the request with the password masked, sends it, receives the
 * reply, parses it into RetCode, RetMsg, RetCount and RecvBody, and closes the socket. Each
 * direction sends a zero-padded decimal length field, then the body in chunks of at most
 * M_JYCL_PKGLEN bytes, each chunk released by an acknowledgment flag from the receiver. A final
 * flag from the sender ends each direction. SetSendMsg must run before SendToSocket, and the
 * result properties are read after it.
 */
using System;
using System.Text;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.IO;
using CIRData;
using WELVEMEX;
using CIRPub;


namespace CIRComm
{
    //=========================socket通讯函数定义=========================//
    public static class SocketCommTick
    {
        /// <summary>
        /// 约定报文中需要后台传输的头信息
        /// 共有9个域，他们的意义是：
        /// msgnum|msgdesc|count|username|password|channel|checkcode|remark|sendbody
        /// msgnum:消息类型码
        /// msgdesc:消息码描述
        /// count:消息包数，不处理时缺省为1
        /// username:用户名
        /// password:密码
        /// channel:通道码
        /// checkcode:校验码，后台验证时使用
        /// remark:调用模块说明
        /// sendbody:发送体
        /// </summary>
        
        public static string IP = ""; //远程通讯地址
        public static int Port = 0;   //远程主机上相应的端口号
        /// <summary>
        /// mMsg and Count fill the second and third header fields. Since nothing in this class
        /// assigns them, every request carries an empty description and a count of 1.
        /// </summary>
        private static string mMsg = ""; //报文码描述
        private static int Count = 1; //报文发送包数
        public static string Username = ""; //用户名
	    public static string Password = ""; //口令
	    public static int Channel = EConnChannel.Tick; //通道号
        public static string CheckCode = ""; //校检码
        public static string Remark = "";//消息操作员备注信息
        private static string SendMsg = ""; //拼串后请求报文顺序为
                                            //请求类型|请求派发|用户名|密码|通道号|校验码||备注|
        private static string RecvMsg = ""; //拼串后响应报文顺序为
                                            //响应类型|响应信息|响应包数|备注
        private static string mSendBody = ""; //请求报文体
        private static string mRecvBody = ""; //响应报文体
        /// <summary>
        /// Set only after a reply has been fully received and parsed. Each exchange starts it at
        /// M_RET_FAILURE, so a failed exchange reads as a failure.
        /// </summary>
        private static int mRetCode = SocketDefine.M_RET_FAILURE; //远程响应处理码　0,成功；-1,失败
        private static string mRetMsg = ""; //远程响应信息
        private static int mRetCount = 0; //远程响应记录数
        /// <summary>
        /// Each SocketConnect replaces this with a new socket, and every send, receive and close
        /// helper uses whichever socket it currently holds.
        /// </summary>
        private static Socket mSocket = null;
        /// <summary>
        /// Set to WIND2UNIX, which makes SocketSendMsg turn CRLF into LF before sending and
        /// SocketRecvMsg turn LF back into CRLF after receiving.
        /// </summary>
        private static SocketDefine.SendType mSendType = SocketDefine.SendType.WIND2UNIX;

        //sendbody:请求报文体,只发送body部分,head部分会自行填写
        //code:消息类型码
	    public static void SetSendMsg(int code, string sendbody)
        {
            // Joins code, mMsg, Count, Username, Password, Channel, CheckCode, Remark and the body
            // with eight '|' separators. For example, SetSendMsg(8003, "0||") with user u,
            // password p, channel value ch and empty check code and remark gives
            // "8003||1|u|p|ch|||0||".
            StringBuilder msg = new StringBuilder();
            msg.Append(code);
            msg.Append("|");
            msg.Append(mMsg);
            msg.Append("|");
            msg.Append(Count);
            msg.Append("|");
            msg.Append(Username);
            msg.Append("|");
            msg.Append(Password);
            msg.Append("|");
            msg.Append(Channel);
            msg.Append("|");
            msg.Append(CheckCode);
            msg.Append("|");
            msg.Append(Remark);
            msg.Append("|");
            msg.Append(sendbody);
            SendMsg = msg.ToString();
        }

        /// <summary>
        /// After a failed exchange, RetMsg holds the local error text, while RetCount and RecvBody
        /// still hold the values of the last reply that was fully parsed.
        /// </summary>
        public static int RetCode
        {
            get
            {
                return mRetCode;
            }
        }
        public static string RetMsg
        {
            get
            {
                return mRetMsg;
            }
        }
        public static int RetCount
        {
            get
            {
                return mRetCount;
            }
        }
        public static string RecvBody
        {
            get
            {
                return mRecvBody;
            }
        }

        /// <summary>
        /// Only SocketException becomes a false return, with a message naming the address and port.
        /// Other exceptions, such as a FormatException from IPAddress.Parse on a malformed IP,
        /// reach the caller.
        /// </summary>
        private static bool SocketConnect()
        {
            try
            {
                IPAddress ipa = IPAddress.Parse(IP);
                IPEndPoint ep = new IPEndPoint(ipa, Port);
                mSocket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                mSocket.Connect(IP, Port);

                return true;
            }
            catch (SocketException)
            {
                mRetMsg = "连接服务器 " + IP + " " + Port + " 失败";
                return false;
            }
        }

        /// <summary>
        /// Reads exactly len bytes into buf, placing each partial read at offset len - tlen. For
        /// len 100, a 60-byte read lands at 0 and a following 40-byte read lands at 60. Returns
        /// len, or M_RET_FAILURE on an exception or a zero-byte read.
        /// </summary>
        private static int SockRecv(ref byte[] buf, int len)
        {
            int iRecvLen;
            int tlen = len;
            // The scratch buffer is M_JYCL_PKGLEN bytes long, so len must not exceed that.
            byte[] tbuf = new byte[SocketDefine.M_JYCL_PKGLEN];

            do
            {
                try
                {
                    iRecvLen = mSocket.Receive(tbuf, tlen, SocketFlags.None);
                }
                catch (Exception)
                {
                    return SocketDefine.M_RET_FAILURE;
                }
                // A zero-byte read means the peer has closed the connection, so it is treated as
                // failure instead of looping forever.
                if (iRecvLen <= 0)
                {
                    return SocketDefine.M_RET_FAILURE;
                }
                System.Buffer.BlockCopy(tbuf, 0, buf, (len - tlen), iRecvLen);
                tlen -= iRecvLen;
            }
            while (tlen > 0);
            return len;
        }

        /// <summary>
        /// Sends exactly len bytes from buf. On each pass it copies the unsent tail to the front of
        /// the scratch buffer, so len must not exceed M_JYCL_PKGLEN.
        /// </summary>
        private static int SockSend(ref byte[] buf, int len)
        {
            int iSendLen;
            int tlen = len;
            byte[] tbuf = new byte[SocketDefine.M_JYCL_PKGLEN];

            do
            {
                System.Buffer.BlockCopy(buf, (len - tlen), tbuf, 0, tlen);
                try
                {
                    iSendLen = mSocket.Send(tbuf, tlen, SocketFlags.None);
                }
                catch (Exception)
                {
                    return SocketDefine.M_RET_FAILURE;
                }

                if (iSendLen < 0)
                {
                    return SocketDefine.M_RET_FAILURE;
                }
                tlen -= iSendLen;
            }
            while (tlen > 0);

            return len;
        }

        private static void SocketDisConnect()
        {
            if (mSocket != null)
            {
                // Close(1) lets the socket spend up to one second sending data still queued before
                // it is released.
                mSocket.Close(1);
            }
        }

        /// <summary>
        /// Sends the length field, then loops: wait for an acknowledgment, send the next chunk.
        /// After the last chunk it sends its own acknowledgment and returns the number of body
        /// bytes sent.
        /// </summary>
        private static int SocketSendMsg()
        {
            int iLen = -1; //请求报文长度
            int iBytes = 0; //已发送长度
            int tLen = 0; //未发送长度
            byte[] bwbuf = new Byte[SocketDefine.M_JYCL_BWLEN]; //长度域字节数组
            byte[] recv = new Byte[SocketDefine.M_JYCL_RET_LEN];
            byte[] sbuf = new Byte[SocketDefine.M_JYCL_PKGLEN];

            if (mSendType == SocketDefine.SendType.WIND2UNIX)
            {
                SendMsg = SendMsg.Replace("\r\n", "\n");
            }
            byte[] bodybuf = Encoding.Default.GetBytes(SendMsg); //报文字节数组
            // The length counts bytes after line-ending conversion and Encoding.Default encoding,
            // so a multi-byte character counts once per byte. A 1500-byte message is sent as the
            // digits 1500 left-padded with '0' to M_JYCL_BWLEN characters.
            string sBW = bodybuf.Length.ToString().PadLeft(SocketDefine.M_JYCL_BWLEN,'0'); //报文长度

            bwbuf = Encoding.Default.GetBytes(sBW);

            try
            {
                //发送报文长度
                iLen = SockSend(ref bwbuf, SocketDefine.M_JYCL_BWLEN);
                if (iLen != SocketDefine.M_JYCL_BWLEN)
                {
                    mRetMsg = "交易发送报文长度失败 ret = " + iLen;
                    return SocketDefine.M_RET_FAILURE;
                }

                iBytes = 0;
                tLen = bodybuf.Length;

                while (true)
                {
                    //接收服务器应答
                    iLen = SockRecv(ref recv, SocketDefine.M_JYCL_RET_LEN);
                    // Every chunk waits for exactly M_JYCL_RET_LEN bytes that must equal
                    // M_JYCL_RET_FLAG; any other reply aborts the send.
                    if ((iLen != SocketDefine.M_JYCL_RET_LEN) || (SocketDefine.M_JYCL_RET_FLAG.CompareTo(Encoding.Default.GetString(recv)) != 0))
                    {
                        mRetMsg = "接受确认信息失败 ret = " + iLen;
                        return SocketDefine.M_RET_FAILURE;
                    }

                    // A body of 2*M_JYCL_PKGLEN+10 bytes goes out as two full chunks and then a
                    // 10-byte chunk, which takes three acknowledgments. An empty body still waits
                    // for one acknowledgment and sends a zero-length chunk.
                    if (tLen <= SocketDefine.M_JYCL_PKGLEN)
                    {
                        System.Buffer.BlockCopy(bodybuf, iBytes, sbuf, 0, tLen);
                        iLen = SockSend(ref sbuf, tLen);
                        if (iLen != tLen)
                        {
                            mRetMsg = "交易发送报文长度失败 ret = " + iLen;
                            return SocketDefine.M_RET_FAILURE;
                        }
                        else
                        {
                            iBytes += iLen;
                            break;
                        }
                    }
                    else
                    {
                        System.Buffer.BlockCopy(bodybuf, iBytes, sbuf, 0, SocketDefine.M_JYCL_PKGLEN);
                        iLen = SockSend(ref sbuf, SocketDefine.M_JYCL_PKGLEN);
                        if (iLen != SocketDefine.M_JYCL_PKGLEN)
                        {
                            mRetMsg = "交易发送报文长度失败 ret = " + iLen;
                            return SocketDefine.M_RET_FAILURE;
                        }
                        tLen -= iLen;
                        iBytes += iLen;
                    }
                }

                //发送确认信息
                recv = Encoding.Default.GetBytes(SocketDefine.M_JYCL_RET_FLAG);
                // After the last chunk the sender sends the same flag itself, which the receiver
                // checks to close its side of the exchange.
                iLen = SockSend(ref recv, SocketDefine.M_JYCL_RET_LEN);
                if (iLen != SocketDefine.M_JYCL_RET_LEN)
                {
                    mRetMsg = "交易发送确认信息失败 ret = " + iLen;
                    return SocketDefine.M_RET_FAILURE;
                }

                return iBytes;
            }
            catch (SocketException)
            {
                mRetMsg = "信息发送异常";
                return SocketDefine.M_RET_FAILURE;
            }
        }

        /// <summary>
        /// Reads the reply the same way SocketSendMsg writes, with the roles reversed. It reads the
        /// length field, sends an acknowledgment before each chunk, copies each chunk into bodybuf
        /// at the running offset, and finally expects the sender's flag.
        /// </summary>
        private static int SocketRecvMsg()
        {
            int iLen = -1; //响应报文体长度
            int iBytes = 0; //已接收长度
            int tLen = 0; //未接收长度
            byte[] bwbuf = new Byte[SocketDefine.M_JYCL_BWLEN]; //长度域字节数组
            byte[] recv = new Byte[SocketDefine.M_JYCL_RET_LEN];
            byte[] rbuf = new Byte[SocketDefine.M_JYCL_PKGLEN];
            try
            {
                //接收交易报文长度
                iLen = SockRecv(ref bwbuf, SocketDefine.M_JYCL_BWLEN);
                if (iLen != SocketDefine.M_JYCL_BWLEN)
                {
                    mRetMsg = "接收报文长度失败 ret = " + iLen;
                    return SocketDefine.M_RET_FAILURE;
                }

                int bodyLen;
                // NumberStyles.None accepts digits only. A zero-padded field such as 00001500
                // parses to 1500, while a sign, a space or any other character fails the exchange.
                if (!int.TryParse(Encoding.Default.GetString(bwbuf), NumberStyles.None, CultureInfo.InvariantCulture, out bodyLen))
                {
                    mRetMsg = "接收报文长度失败 ret = " + iLen;
                    return SocketDefine.M_RET_FAILURE;
                }
                iLen = bodyLen;

                tLen = iLen;
                iBytes = 0;
                byte[] bodybuf = new byte[iLen];

                // recv now holds the flag bytes sent before each chunk. The same buffer then
                // receives the closing acknowledgment.
                recv = Encoding.Default.GetBytes(SocketDefine.M_JYCL_RET_FLAG);

                while (true)
                {
                    //发送确认信息
                    iLen = SockSend(ref recv, SocketDefine.M_JYCL_RET_LEN);
                    if (iLen != SocketDefine.M_JYCL_RET_LEN)
                    {
                        mRetMsg = "发送确认信息失败: ret = " + iLen;
                        return SocketDefine.M_RET_FAILURE;
                    }

                    if (tLen <= SocketDefine.M_JYCL_PKGLEN)
                    {
                        //接收交易报文
                        iLen = SockRecv(ref rbuf, tLen);
                        if (iLen != tLen)
                        {
                            mRetMsg = "接受信息失败: ret = " + iLen;
                            return SocketDefine.M_RET_FAILURE;
                        }

                        System.Buffer.BlockCopy(rbuf, 0, bodybuf, iBytes, tLen);
                        iBytes += iLen;
                        break;
                    }
                    else
                    {
                        iLen = SockRecv(ref rbuf, SocketDefine.M_JYCL_PKGLEN);
                        if (iLen != SocketDefine.M_JYCL_PKGLEN)
                        {
                            mRetMsg = "接受信息失败: ret = " + iLen;
                            return SocketDefine.M_RET_FAILURE;
                        }

                        System.Buffer.BlockCopy(rbuf, 0, bodybuf, iBytes, SocketDefine.M_JYCL_PKGLEN);
                        iBytes += iLen;
                        tLen -= iLen;
                    }
                }

                //接受确认信息
                iLen = SockRecv(ref recv, SocketDefine.M_JYCL_RET_LEN);

                if ((iLen != SocketDefine.M_JYCL_RET_LEN) || (SocketDefine.M_JYCL_RET_FLAG.CompareTo(Encoding.Default.GetString(recv)) != 0))
                {
                    mRetMsg = "接受信息失败: ret = " + iLen;
                    return SocketDefine.M_RET_FAILURE;
                }

                // Undoes the sender-side conversion: with WIND2UNIX, every LF in the decoded reply
                // becomes CRLF before parsing.
                if (mSendType == SocketDefine.SendType.WIND2UNIX)
                {
                    RecvMsg = Encoding.Default.GetString(bodybuf).Replace("\n", "\r\n");
                }
                else
                {
                    RecvMsg = Encoding.Default.GetString(bodybuf);
                }
                return iBytes;
            }
            catch (SocketException)
            {
                mRetMsg = "接收远程信息异常";
                return SocketDefine.M_RET_FAILURE;
            }
        }

        /// <summary>
        /// Runs one full exchange using the SendMsg prepared by SetSendMsg. Returns false when
        /// connecting, sending or receiving fails, and true once the reply has been parsed. The
        /// caller then inspects RetCode for the server's own result.
        /// </summary>
        public static bool SendToSocket()
        {
            mRetCode = SocketDefine.M_RET_FAILURE;
            if (!SocketConnect())
            {
                return false;
            }
            // The mask is skipped for an empty password because replacing "||" would blank every
            // empty field. Any other field whose whole value equals the password is masked as
            // well.
            string logMsg = string.IsNullOrEmpty(Password) ? SendMsg : SendMsg.Replace("|" + Password + "|", "|******|");
            LocalIOControl.Log("交易请求报文:【" + logMsg + "】");
            try
            {
                // The request must be fully sent, including the closing acknowledgment, before the
                // reply is read.
                if (0 > SocketSendMsg())
                {
                    return false;
                }
                if (0 > SocketRecvMsg())
                {
                    return false;
                }
                LocalIOControl.Log("交易响应报文:【" + RecvMsg + "】");

                // Takes fields 1, 2 and 3 as numbered by base_GetValue. int.Parse throws on a
                // non-numeric field, and that exception leaves the method only after the socket is
                // closed.
                mRetCode = int.Parse(PubBase.base_GetValue(RecvMsg, '|', 1));
                mRetMsg = PubBase.base_GetValue(RecvMsg, '|', 2);
                mRetCount = int.Parse(PubBase.base_GetValue(RecvMsg, '|', 3));
                // The body is everything after the separator that base_GetCharPos reports as the
                // eighth, so any '|' inside the body is kept intact.
                mRecvBody = RecvMsg.Substring(PubBase.base_GetCharPos(RecvMsg, '|', 8) + 1);
            }
            finally
            {
                // The socket is closed on every path once connected, whether the exchange
                // succeeded, failed or threw.
                SocketDisConnect();
            }

            return true;
        }
    }
}
