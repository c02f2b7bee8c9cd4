// Stand-in for the scheduling server, a server that commands other machines and is not rebuilt
// here. It listens on 127.0.0.1 and speaks the framing of CIRComm.SocketComm, so the adapters'
// networked mode runs on this machine. Login (8030) succeeds with an unlicensed edition and the
// data folder's ctlconf.xml; the licence transactions 8041, 8042 and 8043 are always refused; the
// transactions whose clients cope with an empty body succeed with one; every other one is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SchedulerServer
{
    public class StandInServer
    {
        private const int LengthDigits = 7;
        private const int ChunkLength = 102400;
        private const string Ack = "&@RET@&";
        public const string LicenceRefused = "调度服务器替身不办理授权交易";
        public const string NotHandled = "调度服务器替身不办理交易";

        // Transactions whose adapters and callers take an empty success body (no fields, an empty
        // list or text); the others parse fields an empty body lacks, so they are refused.
        private static readonly HashSet<string> EmptyBodyCodes = new HashSet<string>
        {
            "1122", "1123", "1201", "1202", "1203", "1204", "2601", "2711", "2712", "2713",
            "2721", "2722", "2723", "2724", "2730", "2741", "3101", "3102", "3103", "3104",
            "3203", "3204", "3205", "3206", "3208", "3209", "3210", "8001", "8003", "8010"
        };

        private readonly TcpListener mListener;
        private readonly string mDataFolder;
        private readonly Encoding mEncoding;
        private int mSerial = 0;

        /// <summary>
        /// Port 0 takes a free port; a null folder is the shipped demo data; a null encoding is
        /// Encoding.Default, as SocketComm uses.
        /// </summary>
        public StandInServer(int port, string dataFolder, Encoding encoding)
        {
            mListener = new TcpListener(IPAddress.Loopback, port);
            mDataFolder = dataFolder ?? FindDemoFolder(Directory.GetCurrentDirectory());
            mEncoding = encoding ?? Encoding.Default;
        }

        public int Port
        {
            get { return ((IPEndPoint)mListener.LocalEndpoint).Port; }
        }

        public string DataFolder
        {
            get { return mDataFolder; }
        }

        /// <summary>
        /// The first folder named taskctldemo in start or one of its parents; start\taskctldemo when
        /// none is found.
        /// </summary>
        private static string FindDemoFolder(string start)
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "taskctldemo");
                if (Directory.Exists(path))
                {
                    return path;
                }
            }
            return Path.Combine(start, "taskctldemo");
        }

        public void Start()
        {
            mListener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            mListener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = mListener.AcceptSocket();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }
                Thread thread = new Thread(() => Serve(socket));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// One connection carries one transaction, as SocketComm sends it.
        /// </summary>
        private void Serve(Socket socket)
        {
            using (socket)
            {
                try
                {
                    socket.ReceiveTimeout = 30000;
                    string request = ReceiveRequest(socket);
                    SendReply(socket, Answer(request));
                    socket.Shutdown(SocketShutdown.Send);
                }
                catch (Exception)
                {
                    // A client that breaks the framing loses its connection.
                }
            }
        }

        /// <summary>
        /// 7-digit length, then an acknowledgement before every chunk of at most 102400 bytes (one
        /// even for an empty request), then the client's acknowledgement.
        /// </summary>
        private string ReceiveRequest(Socket socket)
        {
            int length = int.Parse(Encoding.ASCII.GetString(ReceiveExactly(socket, LengthDigits)));
            byte[] request = new byte[length];
            int done = 0;
            do
            {
                SendBytes(socket, Encoding.ASCII.GetBytes(Ack));
                int chunk = Math.Min(length - done, ChunkLength);
                Buffer.BlockCopy(ReceiveExactly(socket, chunk), 0, request, done, chunk);
                done += chunk;
            }
            while (done < length);
            if (Encoding.ASCII.GetString(ReceiveExactly(socket, Ack.Length)) != Ack)
            {
                throw new IOException("acknowledgement expected");
            }
            return mEncoding.GetString(request);
        }

        /// <summary>
        /// 7-digit length, then each chunk after the client's acknowledgement, then a closing
        /// acknowledgement.
        /// </summary>
        private void SendReply(Socket socket, string reply)
        {
            byte[] bytes = mEncoding.GetBytes(reply);
            SendBytes(socket, Encoding.ASCII.GetBytes(bytes.Length.ToString().PadLeft(LengthDigits, '0')));
            int done = 0;
            do
            {
                if (Encoding.ASCII.GetString(ReceiveExactly(socket, Ack.Length)) != Ack)
                {
                    throw new IOException("acknowledgement expected");
                }
                int chunk = Math.Min(bytes.Length - done, ChunkLength);
                SendBytes(socket, bytes, done, chunk);
                done += chunk;
            }
            while (done < bytes.Length);
            SendBytes(socket, Encoding.ASCII.GetBytes(Ack));
        }

        /// <summary>
        /// Request: code|msgdesc|count|username|password|channel|checkcode|remark|body.
        /// Reply: retcode|retmsg|retcount|||||||body, with LF line ends as a Unix server sends them.
        /// </summary>
        private string Answer(string request)
        {
            string code = request.Split('|')[0];
            switch (code)
            {
                case "8030":
                    string path = Path.Combine(mDataFolder, "ctlconf.xml");
                    if (!File.Exists(path))
                    {
                        return Reply(1, "找不到控制配置文件 " + path, "");
                    }
                    // uniqueid|softtype|ysdays|username|ctlconf: softtype 0 and ysdays 0 are the
                    // unlicensed edition, and there is no licensee name.
                    string uniqueid = DateTime.Now.ToString("yyyyMMddHHmmss") + Interlocked.Increment(ref mSerial).ToString().PadLeft(6, '0');
                    return Reply(0, "交易成功", uniqueid + "|0|0||" + File.ReadAllText(path, mEncoding));
                case "8041":
                case "8042":
                case "8043":
                    return Reply(1, LicenceRefused, "");
                default:
                    if (EmptyBodyCodes.Contains(code))
                    {
                        return Reply(0, "交易成功", "");
                    }
                    return Reply(1, NotHandled + code, "");
            }
        }

        private static string Reply(int retcode, string retmsg, string body)
        {
            return (retcode + "|" + retmsg + "|" + (retcode == 0 ? 1 : 0) + "||||||" + body).Replace("\r\n", "\n");
        }

        private static byte[] ReceiveExactly(Socket socket, int length)
        {
            byte[] buffer = new byte[length];
            int done = 0;
            while (done < length)
            {
                int ret = socket.Receive(buffer, done, length - done, SocketFlags.None);
                if (ret <= 0)
                {
                    throw new IOException("connection closed");
                }
                done += ret;
            }
            return buffer;
        }

        private static void SendBytes(Socket socket, byte[] bytes)
        {
            SendBytes(socket, bytes, 0, bytes.Length);
        }

        private static void SendBytes(Socket socket, byte[] bytes, int offset, int count)
        {
            int done = 0;
            while (done < count)
            {
                done += socket.Send(bytes, offset + done, count - done, SocketFlags.None);
            }
        }
    }
}
