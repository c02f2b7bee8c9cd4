// Stand-in for the scheduling server, a server that commands other machines and is not rebuilt
// here. Start: dotnet run --project stubs/SchedulerServer -- [port] [datafolder] [encoding]
// (port 18581, the shipped demo data taskctldemo and Encoding.Default when left out; give the
// client's code page, e.g. 936, when the client runs on .NET Framework under Windows).
using System;
using System.Text;
using System.Threading;

namespace SchedulerServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18581;
            string folder = args.Length > 1 ? args[1] : null;
            Encoding encoding = null;
            if (args.Length > 2)
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                int codepage;
                encoding = int.TryParse(args[2], out codepage) ? Encoding.GetEncoding(codepage) : Encoding.GetEncoding(args[2]);
            }
            StandInServer server = new StandInServer(port, folder, encoding);
            server.Start();
            Console.WriteLine("Scheduling server stand-in on 127.0.0.1:" + server.Port + ", data " + server.DataFolder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
