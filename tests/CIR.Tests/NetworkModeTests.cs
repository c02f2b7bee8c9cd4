/*
 * Runs adapters in networked mode against a StandInServer listening on a loopback port.
 * StartServer starts the server and points the process-wide AdapterType, SocketComm and
 * SocketCommTick settings at it. Each test stops its server in a finally block. Dispose, which
 * xUnit calls after every test, switches the adapters back to Local so later tests run in local
 * mode. The tests cover login 8030, the refused licence 8042, pause 3103, a closed port and a
 * reply spanning several packets.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CIRComm;
using CIRData;
using SchedulerServer;
using Xunit;

namespace CIR.Tests
{
    /// <summary>
    /// Networked mode as the login forms set it up, against the scheduling server's stand-in on a
    /// free loopback port. Each test leaves the adapters in local mode again.
    /// </summary>
    public class NetworkModeTests : IDisposable
    {
        public void Dispose()
        {
            AdapterType.Type = EAdapterType.Local;
        }

        private static StandInServer StartServer(string dataFolder)
        {
            // A null folder makes the server use its own data folder, which tests then read back
            // through server.DataFolder.
            StandInServer server = new StandInServer(0, dataFolder, null);
            server.Start();
            AdapterType.Type = EAdapterType.Remoto;
            SocketComm.IP = "127.0.0.1";
            // The port is read back after Start, because the server was created with 0 and picks a
            // free port.
            SocketComm.Port = server.Port;
            SocketComm.Username = "admin";
            SocketComm.Password = "secret";
            SocketComm.Channel = 2;
            SocketCommTick.IP = "127.0.0.1";
            SocketCommTick.Port = server.Port;
            return server;
        }

        /// <summary>
        /// SocketComm turns the LF line ends the server sends into CRLF.
        /// </summary>
        private static string AsReceived(string text)
        {
            // Normalising to LF first stops existing CRLF pairs from doubling; for example,
            // "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
            return text.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        [Fact]
        public void Login8030ReturnsTheConfigurationAndTheUnlicensedValues()
        {
            StandInServer server = StartServer(null);
            try
            {
                // Non-zero values are preset, so the zeros asserted below can only come from this
                // reply.
                CommInfo.mRecvInfo8030.softtype = 9;
                CommInfo.mRecvInfo8030.ysdays = 9;

                CIRAdapters.MAdapter8030.Run(false);

                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8030.XYM);
                Assert.Equal(0, CommInfo.mRecvInfo8030.softtype);
                Assert.Equal(0, CommInfo.mRecvInfo8030.ysdays);
                string expected = File.ReadAllText(Path.Combine(server.DataFolder, "ctlconf.xml"));
                Assert.Equal(AsReceived(expected), CommInfo.mRecvInfo8030.ctlconf);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Licence8042IsRefusedAndTheAdapterReportsIt()
        {
            StandInServer server = StartServer(null);
            try
            {
                CommInfo.mSendInfo8042.licence = "LICENCE-TEXT";
                // Success is preset so that failed can only come from the refusal.
                CommInfo.mRecvInfo8042.XYM = ERetCode.success;

                CIRAdapters.MAdapter8042.Run(false);

                Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo8042.XYM);
                Assert.Equal(StandInServer.LicenceRefused, CommInfo.mRecvInfo8042.retmsg);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Pause3103WithFlag1IsReportedAsPaused()
        {
            StandInServer server = StartServer(null);
            try
            {
                CommInfo.mSendInfo3103.opflag = 1;

                CIRAdapters.MAdapter3103.Run(false);

                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3103.XYM);
                // The exact reply text is compared, together with the fstPause state.
                Assert.Equal("暂停成功", CommInfo.mRecvInfo3103.retmsg);
                Assert.Equal(EFlowState.fstPause, CommInfo.mRecvInfo3103.flowstate);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AClosedPortGivesTheConnectionFailureAndNoStaleSuccess()
        {
            StandInServer server = StartServer(null);
            try
            {
                // Both connections first succeed, so the failures checked later cannot be results
                // left over from an earlier run.
                CIRAdapters.MAdapter8030.Run(false);
                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8030.XYM);
                CIRAdapters.MAdapter1202.RunTick();
                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1202.XYM);
            }
            finally
            {
                server.Stop();
            }
            // Binding to port 0 and stopping at once gives a loopback port that nothing is
            // listening on.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            SocketComm.Port = SocketCommTick.Port = closedPort;

            CIRAdapters.MAdapter8030.Run(false);
            CIRAdapters.MAdapter1202.RunTick();

            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo8030.XYM);
            // The failure message includes the IP and port that were tried.
            Assert.Equal("连接服务器 127.0.0.1 " + closedPort + " 失败", CommInfo.mRecvInfo8030.retmsg);
            // The Monitor's poll has its own connection and return code.
            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo1202.XYM);
        }

        [Fact]
        public void AReplyLargerThanOneChunkArrivesWhole()
        {
            string folder = Path.Combine(Path.GetTempPath(), "NetworkModeTests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            StringBuilder sb = new StringBuilder("<ctlconf>\n");
            // Node elements are appended until the text reaches three times M_JYCL_PKGLEN, so the
            // reply must span several packets.
            for (int i = 0; sb.Length < 3 * SocketDefine.M_JYCL_PKGLEN; i++)
            {
                sb.Append("<node id=\"" + i + "\" name=\"控制节点" + i + "\"/>\n");
            }
            sb.Append("</ctlconf>");
            File.WriteAllText(Path.Combine(folder, "ctlconf.xml"), sb.ToString());
            StandInServer server = StartServer(folder);
            try
            {
                CIRAdapters.MAdapter8030.Run(false);

                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8030.XYM);
                // The text was built with LF line ends, so it is converted before comparison.
                Assert.Equal(AsReceived(sb.ToString()), CommInfo.mRecvInfo8030.ctlconf);
            }
            finally
            {
                server.Stop();
                // The temporary folder is deleted only after the server has stopped reading from
                // it.
                Directory.Delete(folder, true);
            }
        }
    }
}
