/*
 * Checks XML text and keeps the apps of a CIRData object. XMLCompile only tests whether a string,
 * or a module's XMLString, parses; each parse failure becomes an error entry, with line and
 * message, in the error container given at construction. CDataContainer_App holds the app list and
 * refuses a second app with the same name or id. Add gives an app without an id the smallest
 * positive id not yet in use. Each CData_App carries its name, remark, id and control node, and
 * owns the flow container for its flows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CIRData
{
    public class XMLCompile
    {
        /// <summary>
        /// 对xml string进行语法检查
        /// </summary>
        /// <param name="XMLString"></param>
        /// <returns>true 正常,false 异常</returns>
        public bool Compile(string XMLString)
        {
            XmlDocument o = new XmlDocument();
            try
            {
                // Only a parse failure (XmlException) is caught and reported; the parsed document
                // is dropped, since the check is all the caller gets.
                o.LoadXml(XMLString);
                return true;
            }
            catch (XmlException e)
            {
                // The cast selects the CData_Modul overload of Add, so the entry is tied to no
                // module; e.LineNumber is the line of XMLString where parsing stopped.
                mErrInfoContainer.Add((CData_Modul)null, e.LineNumber, EComileInfoType.Error, e.Message);
                return false;
            }
        }

        /// <summary>
        /// 对mModul中xml string进行语法检查
        /// </summary>
        /// <param name="mModul"></param>
        /// <returns>true 正常,false 异常</returns>
        public bool Compile(CData_Modul mModul)
        {
            XmlDocument o = new XmlDocument();
            try
            {
                o.LoadXml(mModul.XMLString);
                return true;
            }
            catch (XmlException e)
            {
                // Here the entry is tied to mModul, so the error can be traced back to that
                // module.
                mErrInfoContainer.Add(mModul, e.LineNumber, EComileInfoType.Error, e.Message);
                return false;
            }
        }

        //结果集合
        private CDataContainer_CompileErrInfo mErrInfoContainer;

        //构造函数
        public XMLCompile(CDataContainer_CompileErrInfo container)
        {
            mErrInfoContainer = container;
        }

    }

    /// <summary>
    /// Names and ids stay unique within the list, because Add drops any app that would repeat
    /// either of them.
    /// </summary>
    public class CDataContainer_App
    {
        public EOptionState OptionState { get { return mOptionState; } }
        public CIRData Parent { get { return mParent; } }
        public List<CData_App> List { get { return mList; } }

        //根据名称查对象
        public CData_App GetByName(string name)
        {
            return mList.FirstOrDefault(c => c.AppName == name);
        }

        //根据ID查对象
        public CData_App GetByID(int id)
        {
            return mList.FirstOrDefault(c => c.AppID == id);
        }

        //添加
        public void Add(CData_App app)
        {
            //已经存在
            if (GetByName(app.AppName) != null)
            {
                // A repeated name is dropped silently, so the caller cannot tell from Add whether
                // the app went in.
                return;
            }

            //ID自动分配
            if (app.AppID <= 0)
            {
                // An id of zero or less counts as unassigned and gets the lowest free one.
                app.AppID = GenAppID();

            }
            else if (GetByID(app.AppID) != null)
            {
                // An app that brings its own id, when that id is already taken, is dropped as
                // well.
                return;
            }

            // Parent is set only once the app is accepted.
            app.Parent = this;
            mList.Add(app);
        }

        //初始化，加载或新建
        public List<CData_App> Open()
        {
            // The constructor sets ostOpen, so this block runs only after the state has been set
            // to ostClose. The sample apps go straight into the list without passing through Add.
            if (mOptionState == EOptionState.ostClose)
            {
                mList.Clear();
                //测试数据
                CData_App insapp = new CData_App(this);
                insapp.AppName = "OCRM"; mList.Add(insapp);
                insapp = new CData_App(this); insapp.AppName = "ECIF"; mList.Add(insapp);
                //启动成功
                mOptionState = EOptionState.ostOpen;
            }
            return mList;
        }

        //生成AppID
        private int GenAppID()
        {
            // Counts up from 1 until no app in the list has that id; with ids 1, 2 and 4 present
            // it returns 3.
            int ret = 1;
            bool exist;
            while (true)
            {
                exist = false;
                for (int i = 0; i < mList.Count; i++)
                {
                    if (mList[i].AppID == ret)
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    return ret;
                }
                ret++;
            }
        }

        public CDataContainer_App(CIRData parent)
        {
            mList = new List<CData_App>();
            mOptionState = EOptionState.ostOpen;
            mParent = parent;
        }

        private List<CData_App> mList;
        private EOptionState mOptionState;
        private CIRData mParent;
    }

    public class CData_App
    {
        public string AppName
        {
            get { return mAppName; }
            set
            {
                String.IsNullOrEmpty(value);
                // The stored name is trimmed; a value that is still longer than 20 characters
                // after trimming is ignored and the old name stays, e.g. "  ABC  " is kept as
                // "ABC".
                string tmp = value.Trim();
                if (tmp.Length > 20)
                {
                    return;
                }
                mAppName = tmp;
            }
        }
        /// <summary>The name a grid shows for the app.</summary>
        public override string ToString()
        {
            return AppName;
        }
        public CData_CtlNode CtlNode
        {
            get { return mCtlNode; }
            set{mCtlNode = value;}
        }
        public string AppBZ
        {
            get { return mAppBZ; }
            set
            {
                String.IsNullOrEmpty(value);
                // The remark follows the same rule as the name, with a limit of 100 characters.
                string tmp = value.Trim();
                if (tmp.Length > 100)
                {
                    return;
                }
                mAppBZ = tmp;
            }
        }
        public int AppID
        {
            get { return mAppID; }
            set { mAppID = value; }
        }
        public CDataContainer_App Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }
        public CDataContainer_Flow DataContainer_Flow { get { return mDataContainer_Flow; } }

        private string mAppName;        //不允许重复
        private string mAppBZ;
        /// <summary>
        /// -1 marks an app without an id, which Add then replaces through GenAppID.
        /// </summary>
        private int mAppID = -1;                     //不允许重复
        private CData_CtlNode mCtlNode;
        private CDataContainer_App mParent;
        private CDataContainer_Flow mDataContainer_Flow;

        public CData_App()
        {
            // Each app owns its flow container, and that container is created with the app as its
            // parent.
            mDataContainer_Flow = new CDataContainer_Flow(this);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent">所属CDataContainer_App</param>
        public CData_App(CDataContainer_App parent)
        {
            // This only records the container; the app is not in its list until it passes through
            // Add.
            Parent = parent;
            mDataContainer_Flow = new CDataContainer_Flow(this);
        }
    }
}
