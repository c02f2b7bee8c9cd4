/*
 * Reads, writes, lists, renames and deletes the control, flow and module configuration files kept
 * under the environment directory, and appends daily log files there. Paths follow
 * EnvPath\ctlconf.xml, EnvPath\<app>\flowNNNN\flowinfo.fxm and
 * EnvPath\<app>\flowNNNN\<module>.mxm, with the flow id zero-padded to four digits. File content
 * passes through LocalIODeal with the shared mEnCryFlag. The save methods create missing
 * directories first and map a negative LocalIODeal result to false.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;

using System.Threading;
namespace CIRComm
{
    public static class LocalIOControl
    {
    
        /// <summary>
        /// Evaluated once, when the static class is first initialised, so a later change to
        /// LocalDealGlobal.EnvPath does not move these files.
        /// </summary>
        public static string etcFileDir = LocalDealGlobal.EnvPath + "\\";

        /// <summary>
        /// Passed to every LocalIODeal read and write here, so changing it switches the mode for
        /// the control, flow and module files alike.
        /// </summary>
        public static EncryFlag mEnCryFlag= EncryFlag.no;
        //读配置设定文件
        public static string ReadCtlConf()
        {
            string dirpath = etcFileDir;
            string filename = "ctlconf.xml";
            // Returns whatever LocalIODeal.ReadFile yields for ctlconf.xml; no directory check is
            // made before reading.
            return LocalIODeal.ReadFile(dirpath + filename, mEnCryFlag);
        }

        //保存配置设定文件
        public static bool SaveCtlConf(string xmlstring)
        {
            string dirpath = etcFileDir;
            string filename = "ctlconf.xml";
            if (Directory.Exists(dirpath) == false)
            {
                Directory.CreateDirectory(dirpath);
            }
            int rsltnum = LocalIODeal.WriteFile(dirpath + filename, xmlstring, mEnCryFlag);
            if (rsltnum < 0)
            {
                return false;
            }
            return true;
        }

        //读目录下流程配置信息
        public static string GetFlowNameList(string appname)
        {
            StringBuilder strb = new StringBuilder();//格式：flowcode|flowcode|...
            string appdir = etcFileDir + appname + "\\";
            if (Directory.Exists(appdir))
            {
                // Only immediate subdirectories whose names start with "flow" are listed.
                string[] flowdirs = Directory.GetDirectories(appdir, "flow*", SearchOption.TopDirectoryOnly);

                for (int i = 0; i < flowdirs.Length; i++)
                {
                    int pos = flowdirs[i].LastIndexOf("\\");
                    // pos + 5 skips the backslash and the four letters "flow", then four
                    // characters are taken. For example, "...\demo\flow0012" yields "0012", so the
                    // result looks like "0001|0012|". A matched name with fewer than four
                    // characters after "flow" makes Substring throw, and longer suffixes are cut
                    // to four characters.
                    string flowcode = flowdirs[i].Substring(pos + 5, 4);
                    strb.Append(flowcode);
                    strb.Append("|");
                }
            }
            // Returns an empty string when the app directory does not exist.
            return strb.ToString();
        }

        //流程配置目录结构demoenv/flow0001
        public static string ReadFlowConf(string appname, int flowid)
        {
            string etcdir = etcFileDir + appname + "\\";
            // PadLeft only widens: flowid 7 gives "flow0007", while 12345 stays "flow12345".
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string flowfile = flowdir + "flowinfo.fxm";
            return LocalIODeal.ReadFile(etcdir + flowfile, mEnCryFlag);
        }

        //流程配置目录结构demoenv/flow0001
        public static bool SaveFlowConf(string appname, int flowid, string xmlstring)
        {
            string etcdir = etcFileDir + appname + "\\";
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string flowfile = flowdir + "flowinfo.fxm";
            if (Directory.Exists(etcdir + flowdir) == false)
            {
                Directory.CreateDirectory(etcdir + flowdir);
            }
            int rsltnum = LocalIODeal.WriteFile(etcdir + flowfile, xmlstring, mEnCryFlag);
            if (rsltnum < 0)
            {
                return false;
            }
            return true;
        }

        //删除流程配置
        public static bool DeleFlowConf(string appname, int flowid)
        {
            string etcdir = etcFileDir + appname + "\\";
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string flowfile = flowdir + "flowinfo.fxm";

            // Removal depends on flowinfo.fxm. Without it, the method returns false even if the
            // flow directory exists. With it, the whole flow directory, module files included, is
            // deleted recursively.
            if (File.Exists(etcdir + flowfile))
            {
                File.Delete(etcdir + flowfile);
                Directory.Delete(etcdir + flowdir, true);
                return true;
            }
            return false;
        }

        //读取模块
        public static string ReadModule(string appname, int flowid, string modulename)
        {
            string etcdir = etcFileDir + appname + "\\";
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string modulefilename = modulename + ".mxm";

            return LocalIODeal.ReadFile(etcdir + flowdir + modulefilename, mEnCryFlag);
        }

        //保存模块
        public static bool SaveModule(string appname, int flowid, string modulename, string xmlstring)
        {
            string etcdir = etcFileDir + appname + "\\";
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string modulefilename = modulename + ".mxm";
            if (Directory.Exists(etcdir + flowdir) == false)
            {
                Directory.CreateDirectory(etcdir + flowdir);
            }
            int rsltnum = LocalIODeal.WriteFile(etcdir + flowdir + modulefilename, xmlstring, mEnCryFlag);
            if (rsltnum < 0)
            {
                return false;
            }
            return true;
        }

        //删除模块
        public static bool DeleModule(string appname, int flowid, string modulename)
        {
            string etcdir = etcFileDir + appname + "\\";
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string modulefilename = modulename + ".mxm";
            // Returns false when the module file is absent, instead of throwing.
            if (File.Exists(etcdir + flowdir + modulefilename))
            {
                File.Delete(etcdir + flowdir + modulefilename);
                return true;
            }
            return false;
        }

        //重命名模块
        public static bool RenameModule(string appname, int flowid, string oldname, string newname)
        {
            string etcdir = etcFileDir + appname + "\\";
            string flowdir = "flow" + flowid.ToString().PadLeft(4, '0') + "\\";
            string oldmodulefilename = oldname + ".mxm";
            string newmodulefilename = newname + ".mxm";
            // A missing source returns false. File.Move throws IOException if a module with the
            // new name already exists in the flow directory.
            if (File.Exists(etcdir + flowdir + oldmodulefilename))
            {
                File.Move(etcdir + flowdir + oldmodulefilename, etcdir + flowdir + newmodulefilename);
            }
            else { return false; }

            return true;
        }

        //日志文件记录
        public static void Log(string msg)
        {

            string logdir = etcFileDir + "log\\";
            if (Directory.Exists(logdir) == false)
            {
                Directory.CreateDirectory(logdir);
            }

            // One file per day, named TASKCTL plus the date as yyyy-MM-dd with a .log suffix. Each
            // line starts with the current local time in its default format.
            string logfilename = logdir + "TASKCTL" + System.DateTime.Today.ToString("yyyy-MM-dd") + ".log";
            string msgstr = string.Format("{0} {1}", System.DateTime.Now, msg);
            // A failed append is retried once after 99 ms, and a second failure is swallowed, so
            // the write itself does not throw. The directory creation above sits outside the try.
            try
            {
                using (StreamWriter sw = new StreamWriter(logfilename, true))
                {
                    sw.WriteLine(msgstr);
                }
            }
            catch
            {
                Thread.Sleep(99);
                try
                {
                    using (StreamWriter sw = new StreamWriter(logfilename, true))
                    {
                        sw.WriteLine(msgstr);
                    }
                }
                catch
                {
                }
            }

        }

    }
}
