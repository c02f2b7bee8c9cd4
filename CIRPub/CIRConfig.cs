using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CIRPub
{
    /// <summary>
    /// A user saved by a successful login, with the addresses ("ip:port") used.
    /// </summary>
    public class CIRLoginUserInfo
    {
        public string UserName { get; set; }
        public List<string> IpList { get; set; }

        public CIRLoginUserInfo()
        {
            IpList = new List<string>();
        }
    }

    /// <summary>
    /// A document left open at exit. ModuleUrl is "app--flow--modul" for a module designer and
    /// "app--flow" for a flow's variables (IsVariable).
    /// </summary>
    public class CIROprationInfo
    {
        public bool IsVariable { get; set; }
        public string ModuleUrl { get; set; }
        public bool IsShowView { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// The program's own settings: the logins saved for the login form's user list and the
    /// documents each user left open. They are kept in CIRConfig.xml beside the program:
    /// &lt;circonfig&gt;
    ///   &lt;logins&gt;&lt;user name=".."&gt;&lt;ip logintype=".."&gt;ip:port&lt;/ip&gt;..&lt;/user&gt;..&lt;/logins&gt;
    ///   &lt;options&gt;&lt;user name=".."&gt;&lt;opration isvariable=".." moduleurl=".." isshowview=".." isselected=".."/&gt;..&lt;/user&gt;..&lt;/options&gt;
    /// &lt;/circonfig&gt;
    /// A missing or unreadable file counts as empty.
    /// </summary>
    public class CIRConfig
    {
        private const string ConfigFileName = "CIRConfig.xml";
        private const string RootName = "circonfig";
        private const string LoginsName = "logins";
        private const string OptionsName = "options";
        private const string UserName = "user";

        private static string ConfigFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName); }
        }

        /// <summary>
        /// Saves a successful login: the address ip:port is added to the user's list unless it is
        /// already there, with the login type it was used with.
        /// </summary>
        public static void CreateLoginConfig(string user, string ip, string port, string loginType)
        {
            XmlDocument doc = LoadConfig();
            XmlElement userElement = GetUserElement(doc, LoginsName, user);
            string address = ip + ":" + port;
            XmlElement ipElement = null;
            foreach (XmlElement one in userElement.SelectNodes("ip"))
            {
                if (one.InnerText == address)
                {
                    ipElement = one;
                    break;
                }
            }
            if (ipElement == null)
            {
                ipElement = doc.CreateElement("ip");
                ipElement.InnerText = address;
                userElement.AppendChild(ipElement);
            }
            ipElement.SetAttribute("logintype", loginType ?? string.Empty);
            doc.Save(ConfigFile);
        }

        /// <summary>
        /// The saved users with their addresses, in the order they were first saved.
        /// </summary>
        public List<CIRLoginUserInfo> GetUserList()
        {
            List<CIRLoginUserInfo> list = new List<CIRLoginUserInfo>();
            XmlDocument doc = LoadConfig();
            foreach (XmlElement userElement in doc.DocumentElement.SelectNodes(LoginsName + "/" + UserName))
            {
                CIRLoginUserInfo info = new CIRLoginUserInfo();
                info.UserName = userElement.GetAttribute("name");
                foreach (XmlElement ipElement in userElement.SelectNodes("ip"))
                {
                    info.IpList.Add(ipElement.InnerText);
                }
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// The documents the user left open, in saved order; empty when none were saved.
        /// </summary>
        public static List<CIROprationInfo> GetOptionConfig(string user)
        {
            List<CIROprationInfo> list = new List<CIROprationInfo>();
            XmlDocument doc = LoadConfig();
            XmlElement userElement = FindUserElement(doc, OptionsName, user);
            if (userElement == null)
            {
                return list;
            }
            foreach (XmlElement one in userElement.SelectNodes("opration"))
            {
                CIROprationInfo info = new CIROprationInfo();
                info.IsVariable = one.GetAttribute("isvariable") == bool.TrueString;
                info.ModuleUrl = one.GetAttribute("moduleurl");
                info.IsShowView = one.GetAttribute("isshowview") == bool.TrueString;
                info.IsSelected = one.GetAttribute("isselected") == bool.TrueString;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Replaces the user's saved open documents by list.
        /// </summary>
        public static void CreateOptionConfig(string user, List<CIROprationInfo> list)
        {
            XmlDocument doc = LoadConfig();
            XmlElement userElement = GetUserElement(doc, OptionsName, user);
            userElement.RemoveAll();
            userElement.SetAttribute("name", user ?? string.Empty);
            if (list != null)
            {
                foreach (CIROprationInfo info in list)
                {
                    XmlElement one = doc.CreateElement("opration");
                    one.SetAttribute("isvariable", info.IsVariable.ToString());
                    one.SetAttribute("moduleurl", info.ModuleUrl ?? string.Empty);
                    one.SetAttribute("isshowview", info.IsShowView.ToString());
                    one.SetAttribute("isselected", info.IsSelected.ToString());
                    userElement.AppendChild(one);
                }
            }
            doc.Save(ConfigFile);
        }

        private static XmlDocument LoadConfig()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                if (File.Exists(ConfigFile))
                {
                    doc.Load(ConfigFile);
                }
            }
            catch (XmlException)
            {
                doc = new XmlDocument();
            }
            if (doc.DocumentElement == null || doc.DocumentElement.Name != RootName)
            {
                doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(RootName));
            }
            return doc;
        }

        private static XmlElement FindUserElement(XmlDocument doc, string section, string user)
        {
            string name = user ?? string.Empty;
            foreach (XmlElement one in doc.DocumentElement.SelectNodes(section + "/" + UserName))
            {
                if (one.GetAttribute("name") == name)
                {
                    return one;
                }
            }
            return null;
        }

        private static XmlElement GetUserElement(XmlDocument doc, string section, string user)
        {
            XmlElement userElement = FindUserElement(doc, section, user);
            if (userElement != null)
            {
                return userElement;
            }
            XmlElement sectionElement = doc.DocumentElement[section];
            if (sectionElement == null)
            {
                sectionElement = doc.CreateElement(section);
                doc.DocumentElement.AppendChild(sectionElement);
            }
            userElement = doc.CreateElement(UserName);
            userElement.SetAttribute("name", user ?? string.Empty);
            sectionElement.AppendChild(userElement);
            return userElement;
        }
    }
}
