/*
 * Keeps the modules of one flow in a single in-memory list and answers name, membership, root and
 * child queries from it. Add rejects empty or duplicate names and, like Delete, raises
 * ModulCountChanged after the list has changed. The Create overloads generate a name and a starter
 * XML body when needed, and the first two make a module created into an empty list the parent
 * flow's StartModul. MTree rebuilds a tree from the list by following each module's LastModul link
 * down from a root with null data. Open refills the list only in the ostClose state and then marks
 * it open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Linq;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// 模块容器类型
    /// </summary>
    public class CDataContainer_Modul : IDisposable
    {
        /// <summary>
        /// Kept in insertion order: Add appends, Delete removes one entry, and Open clears it
        /// before reloading. Every query, the tree build and GenNewModulName scan it from start to
        /// end, so each of them costs time in proportion to the module count.
        /// </summary>
        private List<CData_Modul> mList; //模块列表
        /// <summary>
        /// Read through OptionState; after construction only Open writes it, setting it to ostOpen
        /// once a reload has finished.
        /// </summary>
        private EOptionState mOptionState; //加载状态
        /// <summary>
        /// Owning flow, stored as given. AppName and FlowName cope with null here by returning
        /// null. Create (when it makes the first module), GetRootModul, GetChildsModul and
        /// AddTestData read members of it without a null check, so with a null parent they throw
        /// NullReferenceException.
        /// </summary>
        private CData_Flow mParent = null;
        //模块树
        private CTreeList<CData_Modul> mTree = new CTreeList<CData_Modul>();

        //事件部分
        public event EventHandler ModulCountChanged; //模块数量改变事件

        /// <summary>
        /// No modules are loaded here. The list starts empty and stays so until a Create overload,
        /// Open or a caller working on the List property fills it.
        /// </summary>
        public CDataContainer_Modul(CData_Flow parent)
        {
            mParent = parent;
            mList = new List<CData_Modul>();
            mOptionState = EOptionState.ostOpen;
        }

        /// <summary>
        /// 加载状态
        /// </summary>
        public EOptionState OptionState
        {
            // Reports the load state kept in mOptionState; this getter never changes it.
            get { return mOptionState; }
        }

        /// <summary>
        /// 父流程
        /// </summary>
        public CData_Flow Parent
        {
            // Returns the flow passed to the constructor; nothing in this class reassigns it.
            get { return mParent; }
        }

        /// <summary>
        /// 模块列表
        /// </summary>
        public List<CData_Modul> List
        {
            // Returns the live list, not a copy. Callers see later adds and deletes, and changes
            // they make through it skip the name checks in Add and raise no ModulCountChanged.
            get { return mList; }
        }

        /// <summary>
        /// Rebuilds the tree from the current list on every read. Each read clears and refills the
        /// same mTree instance, so a tree obtained earlier changes when the property is read again.
        /// Example: module A with LastModul null and module B with LastModul A give root → A → B. A
        /// module whose LastModul chain does not lead back to null, such as one pointing at a
        /// module outside this list or one inside a LastModul cycle, is never reached from the root
        /// and is left out.
        /// </summary>
        public CTreeList<CData_Modul> MTree
        {
            get
            {
                // Clearing first keeps the nodes from a previous read from piling up next to the
                // new ones.
                mTree.Clear();
                // The root carries null data, so AddModulToTree matches it against modules whose
                // LastModul is null; those become the top-level nodes.
                CTreeListNode<CData_Modul> root = mTree.Add(null, null); //创建根节点
                AddModulToTree(root);
                return mTree;
            }
        }

        /// <summary>
        /// Reads the parent's AppName on each call, or returns null without a parent.
        /// GenNewModulXMLInfo puts this value into the header comment of new module XML, where a
        /// null turns into empty text under string concatenation.
        /// </summary>
        public string AppName
        {
            get
            {
                if (mParent == null) return null;
                else return mParent.AppName;
            }
        }

        /// <summary>
        /// Reads the parent's FlowName on each call, or returns null without a parent. It is used
        /// in the header comment of new module XML, and a null there becomes empty text.
        /// </summary>
        public string FlowName
        {
            get
            {
                if (mParent == null) return null;
                else return mParent.FlowName;
            }
        }

        /// <summary>
        /// Depth-first build: for the given node it scans the whole list for modules whose
        /// LastModul equals the node's data, adds each match as a child in list order and recurses
        /// into that child before looking for the next match. Each module has one LastModul, so
        /// during one rebuild from MTree a module is added under at most one parent node. The scan
        /// runs again for every node added, so work grows with the square of the module count.
        /// </summary>
        public void AddModulToTree(CTreeListNode<CData_Modul> node)
        {
            // Guards callers that pass null; the recursive calls below pass the node just returned
            // by mTree.Add.
            if (node == null) return;
            // Indexing against mList.Count on each pass works here because nothing inside the loop
            // adds to or removes from mList.
            for (int i = 0; i < mList.Count; i++)
            {
                // Compares with ==, so matching follows the LastModul link as an object rather
                // than by name; the root with null data matches every module whose LastModul is
                // null.
                if (mList[i].LastModul == node.Data)
                {
                    //添加子节点
                    CTreeListNode<CData_Modul> newnode = mTree.Add(node, mList[i]);
                    //递归添加子节点
                    AddModulToTree(newnode);
                }
            }
        }

        /// <summary>
        /// 判断模块是否属于该容器
        /// </summary>
        /// <param name="modul"></param>
        /// <returns></returns>
        public bool IsThisFlow(CData_Modul modul)
        {
            // Membership test by == against each entry. A null module gives false unless a null
            // entry was put into the list through the List property. GetRootModul and
            // GetChildsModul use this to check that the parent's StartModul belongs to this
            // container.
            return mList.Exists((c) => { return c == modul; });
        }

        /// <summary>
        /// 通过模块名称获取模块
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CData_Modul GetByName(string name)
        {
            // Returns the first module whose ModulName equals name under string ==, which is exact
            // and case-sensitive, or null when none matches. Add refuses duplicate names, so at
            // most one match exists unless the list was edited directly.
            return this.mList.FirstOrDefault(c => c.ModulName == name);
        }

        /// <summary>
        /// Builds the event arguments with the kind of change and the affected module, then calls
        /// the handlers when at least one is attached. Add calls it after appending and Delete
        /// after removing, so handlers see the list already updated.
        /// </summary>
        private void OnModulCountChanged(EModulChangeType type, CData_Modul modul)
        {
            EventModulCountChangedArgs e = new EventModulCountChangedArgs();
            e.ChangeModul = modul;
            e.ModulChangeType = type;
            // With no subscribers the event field is null, and invoking it without this check
            // would throw NullReferenceException.
            if (ModulCountChanged != null)
            {
                ModulCountChanged(this, e);
            }
        }

        /// <summary>
        /// 删除模块
        /// </summary>
        /// <param name="modul"></param>
        public void Delete(CData_Modul modul)
        {
            // Remove drops only the first entry equal to modul. When the module is not in the list
            // nothing is removed, yet the event below is still raised and Parent still cleared.
            mList.Remove(modul);
            // The event fires before Parent is cleared, so handlers can still read the module's
            // Parent while reacting to the deletion.
            OnModulCountChanged(EModulChangeType.Delete, modul);
            // Detaches the module from this container last. A null modul passes Remove and the
            // event and then throws NullReferenceException here.
            modul.Parent = null;
        }

        /// <summary>
        /// 增加模块
        /// </summary>
        /// <param name="modulname"></param>
        /// <param name="xmlstring"></param>
        /// <returns></returns>
        private CData_Modul Add(string modulname, string xmlstring)
        {
            // The name length comes from PubBase.base_StrLen; a result of zero or less rejects the
            // name before anything is created, added or announced.
            if (CIRPub.PubBase.base_StrLen(modulname) <= 0)
            {
                throw new CIRException("模块名称不能为空", EExcptionType.etError);
            }
            // Duplicate check by exact name through GetByName. Example: with SubModul0 already
            // present, Add("SubModul0", …) throws CIRException and the list and event stay
            // untouched.
            if (this.GetByName(modulname) != null)
            {
                throw new CIRException("模块名称" + modulname + "重复", EExcptionType.etError);
            }
            // The new module receives this container as its owner together with its name and XML
            // text; what happens to the XML is decided inside CData_Modul.
            CData_Modul modul = new CData_Modul(this, modulname, xmlstring);
            // Appended at the end, so the list keeps creation order; the event follows only once
            // the module is in the list.
            mList.Add(modul);
            OnModulCountChanged(EModulChangeType.Add, modul);
            // Rejected names leave through CIRException above, so a module reaching this point is
            // always in the list and has been announced.
            return modul;
        }


        /// <summary>
        /// Builds the starter XML text for a new module: an XML comment header carrying the
        /// application, flow and module names, then a root serial element whose name, begin and end
        /// children are derived from the module name, with an empty area left between begin and
        /// end. For modulname SubModul0 the three names are SubModul0_rootnode, SubModul0_beginjob
        /// and SubModul0_endjob.
        /// </summary>
        private string GenNewModulXMLInfo(string modulname)
        {
            // Lines are joined with explicit CRLF pairs, so the generated text is identical
            // whatever platform builds it.
            return "<!--************************************************************* \r\n"
              + "  ZENRENIX-CIR调度平台流程模块文件 \r\n"
              + "     工程名称：" + this.AppName + "\r\n"
              + "     流程名称: " + this.FlowName + "\r\n"
              + "     模块名称: " + modulname + "\r\n"
              + "                                                             \r\n"
              + "*****************************************************************-->\r\n"
              + "<serial>\r\n"
              + "  <name>" + modulname + "_rootnode</name>\r\n"
              + "  <begin>\r\n"
              + "     <name>" + modulname + "_beginjob</name>\r\n"
              + "  </begin>\r\n"
              + "  <!--  用户模块代码自定义区开始 -->\r\n"
              + "  \r\n"
              + "  \r\n"
              + "  \r\n"
              + "  \r\n"
              + "  <!--  用户模块代码自定义区结束 -->\r\n"
              + "  <end>\r\n"
              + "     <name>" + modulname + "_endjob</name>\r\n"
              + "  </end>\r\n"
              + "</serial>\r\n";
        }

        /// <summary>
        /// Finds the lowest free name of the form SubModul&lt;i&gt; by trying i = 0, 1, 2 … and
        /// scanning the whole list for each candidate. Example: with SubModul0 and SubModul2
        /// present, i = 0 clashes, i = 1 is free, so SubModul1 is returned. Matching is exact and
        /// case-sensitive, so a module named subModul1 does not block SubModul1. The loop has no
        /// bound of its own and ends because the list is finite.
        /// </summary>
        private string GenNewModulName()
        {
            string name = "";
            for (int i = 0; ; i++)
            {
                // Reset for each candidate; set to 1 when any existing module already carries the
                // candidate name.
                int IsConflict = 0;
                name = "SubModul" + i.ToString();
                for (int j = 0; j < mList.Count; j++)
                {
                    if (name == mList[j].ModulName)
                    {
                        IsConflict = 1;
                        // Stops scanning the list at the first clash; the outer loop then tries
                        // the next number.
                        break;
                    }
                }
                if (IsConflict == 0)
                {
                    // Leaves the otherwise endless outer loop as soon as a candidate has no clash.
                    break;
                }
            }
            return name;
        }


        /// <summary>
        /// 新建模块
        /// </summary>
        /// <returns></returns>
        public CData_Modul Create()
        {
            // The name is chosen from the list as it stands, so Add's duplicate check passes for
            // it.
            string modulname = GenNewModulName();
            string xmlinfo = GenNewModulXMLInfo(modulname);
            // Add appends the module and raises ModulCountChanged before the start-module step
            // below runs, so handlers see the module before it becomes the start module.
            CData_Modul modul = this.Add(modulname, xmlinfo);
            //-------------------------------
            //如果流程只有一个模块，则自动设置为该流程的起始模块，用于改变状态栏上的状态
            if (this.mList.Count == 1)
            {
                // The count is taken after Add, so this branch runs only when the list was empty
                // before this call; with two or more modules StartModul is left alone. The flag is
                // set to false around the assignment and set to true afterwards, whatever its
                // value was before.
                this.Parent.IsFlowChangeEventActive = false;
                // Reaches through Parent without a null check; a container built with a null
                // parent throws here when it creates its first module.
                this.Parent.StartModul = modul;
                this.Parent.IsFlowChangeEventActive = true;
            }
            // Set only after the module has been added and the start-module step has run, so the
            // flag is turned on last.
            modul.IsModulChangeEventActive = true; //激活监听
            return modul;
        }

        /// <summary>
        /// 新建带名称模块
        /// </summary>
        /// <returns></returns>
        public CData_Modul Create(string modulname)
        {
            // Unlike Add, a taken name returns null here instead of throwing, so callers must
            // check the result. An empty name is not caught here; it reaches Add and throws
            // CIRException.
            if (this.GetByName(modulname) != null) return null;
            string xmlinfo = GenNewModulXMLInfo(modulname);
            CData_Modul modul = this.Add(modulname, xmlinfo);
            //-------------------------------
            //如果流程只有一个模块，则自动设置为该流程的起始模块，用于改变状态栏上的状态
            if (this.mList.Count == 1)
            {
                // Same first-module rule as the parameterless overload: a named module created
                // into an empty list becomes the parent's StartModul, with the parent's flag set
                // to false for the assignment and to true afterwards.
                this.Parent.IsFlowChangeEventActive = false;
                this.Parent.StartModul = modul;
                this.Parent.IsFlowChangeEventActive = true;
            }
            // Turned on only after the start-module step, as in the parameterless overload.
            modul.IsModulChangeEventActive = true; //激活监听
            return modul;
        }

        /// <summary>
        /// 新建带名称带配置文件的模块
        /// </summary>
        /// <returns></returns>
        public CData_Modul Create(string name, string xmlinfo)
        {
            // Passes the caller's XML through unchanged and, unlike the other two overloads, never
            // touches the parent's StartModul, even for the first module. Empty or duplicate names
            // throw CIRException from Add.
            CData_Modul modul = this.Add(name, xmlinfo);
            if (modul != null)
            {
                modul.IsModulChangeEventActive = true; //激活监听
            }
            return modul;
        }

        /// <summary>
        /// 获取根模块
        /// </summary>
        /// <returns></returns>
        public CData_Modul GetRootModul()
        {
            // Returns the parent's StartModul only when that exact object is in this list, and
            // null when the start module is unset or belongs to another container. Throws
            // NullReferenceException when the container has no parent.
            if (this.IsThisFlow(this.Parent.StartModul))
            {
                return this.Parent.StartModul;
            }

            return null;
        }

        /// <summary>
        /// 获取根模块的子节点模块
        /// </summary>
        /// <returns></returns>
        public List<CData_Modul> GetChildsModul(CData_Modul modul)
        {
            // The guard tests the parent's start module, not the argument: when StartModul is not
            // in this list the method returns null even if modul has children here.
            if (!this.IsThisFlow(this.Parent.StartModul))
            {
                return null;
            }

            // FindAll returns a new list, empty when nothing matches, so callers can change it
            // without touching mList. Passing null returns the top-level modules, those whose
            // LastModul is null, the same set MTree hangs under its root.
            return mList.FindAll((c) => { return c.LastModul == modul; });
        }


        /// <summary>
        /// 打开任务
        /// </summary>
        public List<CData_Modul> Open()
        {
            // Loading happens only while the state is ostClose. The constructor starts at ostOpen,
            // so a second call just returns the current list.
            if (mOptionState == EOptionState.ostClose)
            {
                // Clearing first makes a reload replace the modules rather than add to them, and
                // keeps the fixed names added below from clashing with a previous load. No
                // ModulCountChanged is raised for the removed entries, while each Add in
                // AddTestData raises one for a new module.
                mList.Clear();
                // Fills the list for the parent flow and assigns the parent's StartModul.
                this.AddTestData();
                // Set only after loading finishes, so an exception from AddTestData leaves the
                // state at ostClose and the next Open tries again.
                mOptionState = EOptionState.ostOpen; //状态变化为打开
            }

            // Returns mList itself, the same object the List property exposes.
            return mList;

        }

        /// <summary>
        /// Loads fixed module XML only when the parent's flow is named exactly ecifflow1, then
        /// points the parent's StartModul at the module named ecifflow1_main. The three modules go
        /// through Add, so the name rules apply and ModulCountChanged is raised once per module.
        /// Because Open clears the list first, a parent with any other flow name ends up with an
        /// empty list here and a null StartModul.
        /// </summary>
        private void AddTestData()
        {
            // Exact, case-sensitive comparison; mParent is dereferenced without a null check, so a
            // container without a parent throws here.
            if (mParent.FlowName == "ecifflow1")
            {
                // XML body for the main module: a serial root with begin and end steps around
                // nested serial and parallel groups of exe and job steps. Its two include elements
                // name Sub_Flow1 and Sub_Flow2, the names given to the other two modules added
                // below. The verbatim literal keeps the leading line break and the indentation
                // exactly as written.
                string s1 =
@"
<serial>
	<name>CRM_Main</name>
	<begin>
		<name>beginjob</name>
	</begin>
	<serial>
		<name>flow</name>
	  <exe>
		  <name>passday_crm</name>
		  <monititle>翻天任务</monititle>
	  </exe>
    <serial>
      <name>OCRM2C_TIME_24_ALL</name>
      <parallel>
        <name>OCRM2C_TIME_24_01</name>
        <job>
          <name>VER3TeltevanOrgManageTypeToOcrm</name>
          <progname>VER3TeltevanOrgManageTypeToOcrm</progname>
        </job>
        <include>
          <name>Sub_Flow1</name>
        </include>
       <job>
          <name>VER3TeltevanOrgMasterRelEmpToTmp</name>
          <progname>VER3TeltevanOrgMasterRelEmpToTmp</progname>
        </job>
      </parallel>
      <parallel>
        <name>OCRM2C_TIME_24_02</name>
        <job>
          <name>VER3CCBORGNonPlanTaskOcrm</name>
          <progname>VER3CCBORGNonPlanTaskOcrm</progname>
        </job>
       <include>
          <name>Sub_Flow2</name>
        </include>
      </parallel>
    </serial>
  </serial>
   <end>
		<name>endjob</name>
   </end>
</serial>
                ";
                // Short serial body holding only begin and end steps; it is stored under the
                // module name Sub_Flow1.
                string s2 =
@"
<serial>
    <name>SubFlow1</name>
	<begin>
		<name>Sub_Flow1_beginjob</name>
	</begin>

	<end>
		<name>Sub_Flow1_endjob</name>
	</end>
</serial>

";
                // Long serial body stored under the module name Sub_Flow2. It nests serial and
                // parallel groups of job, sh and python steps, and several elements carry extra
                // children such as maxnum, monititle, lean, para, datetype and period.
                // Placeholders written as $name or %NAME% stay literal text; nothing in this class
                // expands them.
                string s3 =
@"
    <serial>
        <!--每日帐户导入流程   begin-->
        <begin>
            <name>ocrm2cenddddd</name>
        </begin>
        <maxnum>3</maxnum>
        <name>OCRM2C_MAIN</name>
        <ostr>OCRM2C_TIME_24,OCRM2C_TIME_07</ostr>
        <!--beginwork-->
        <serial>
            <name>OCRM2C_MAIN_BEGIN</name>
            <serial>
                <!--OCRM对公文件导入-->
                <name>G_OCRM2C_FILE</name>
                <serial>
                    <monititle>等待接收CCBS文件</monititle>
                    <name>ccbs_fileend</name>
                    <python>
                        <!--ccbs_fileend-->
                        <maxnum>0</maxnum>
                        <name>check_ccbs_fileend</name>
                        <progname>$workhome/bin/comm/checkreadyfile.py</progname>
                        <para> -f OCRM2C_CCBS_%PROVINCES%_ORGData_READY_$wdatepath.xml -p $udifilepath -w $wdatepath </para>
                    </python>
                </serial>
                <serial>
                    <!--帐户数据导入MDB和OCRM begin-->
                    <monititle>取流程执行标志_CCBS</monititle>
                    <name>G_OCRM2C_02</name>
                    <lean>ccbs_fileend</lean>
                    <!--判断主流程和客户流程互斥 begin-->
                    <sh>
                        <maxnum>0</maxnum>
                        <name>getflag_ccbs</name>
                        <progname>$workhome/bin/ocrmo/etl/getprocessflag.sh</progname>
                        <para>$etldbname $etluser $etlpassword $ctlid $depgroupid</para>
                    </sh>
                    <sh>
                        <name>updateflag_ccbs</name>
                        <progname>$workhome/bin/ocrmo/etl/updateflag.sh</progname>
                        <para>$etldbname $etluser $etlpassword $ctlid taskflag  21</para>
                    </sh>
                    <!--判断主流程和客户流程互斥 end-->
                    <parallel>
                        <!--对公CCBS文件入MDB-->
                        <monititle>对公CCBS文件导入MDB</monititle>
                        <name>G_OCRM2C_0201</name>
                        <serial>
                            <!--ETL_OrgTdacn （并） begin-->
                            <name>G_OCRM2C_020101</name>
                            <python>
                                <name>getmdbfile_020101</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CCBS_%PROVINCES%_ETL_OrgTdacn_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3DEPOSITTOMdb</name>
                                <progname>VER3DEPOSITTOMdb</progname>
                            </job>
                            <!--ETL_OrgTdacn （并）end -->
                        </serial>
                        <serial>
                            <!--ETL_OrgReacc （并） begin-->
                            <name>G_OCRM2C_020102</name>
                            <python>
                                <name>getmdbfile_020102</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CCBS_%PROVINCES%_ETL_OrgReacc_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3TELTEVANReAccAccToMDB</name>
                                <progname>VER3TELTEVANReAccAccToMDB</progname>
                            </job>
                            <!--ETL_OrgReacc （并）end -->
                        </serial>
                        <serial>
                            <!--ETL_OrgLnlns （并） begin-->
                            <name>G_OCRM2C_020103</name>
                            <python>
                                <name>getmdbfile_020103</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CCBS_%PROVINCES%_ETL_OrgLnlns_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3TELTEVANOrgLoanToMDB</name>
                                <progname>VER3TELTEVANOrgLoanToMDB</progname>
                            </job>
                            <!--ETL_OrgLnlns （并）end -->
                        </serial>
                        <serial>
                            <!--ETL_OrgSaacn （并） begin-->
                            <name>G_OCRM2C_020104</name>
                            <python>
                                <name>getmdbfile_020104</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>   -f CCBS_%PROVINCES%_ETL_OrgSaacn_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3TeltevanOrgSavingHToMDBAdded</name>
                                <progname>VER3TeltevanOrgSavingHToMDBAdded</progname>
                            </job>
                            <sh>
                                <name>load_G_OCRM2C_020104</name>
                                <progname>$workhome/bin/comm/load.sh</progname>
                                <para>$etldbname $etluser $etlpassword $db2loaddatapath/ccborgsaving/ETLSAACNACN.DEL ETLSAACNACN $loadcfgdir/ETLSAACNACN.cfg</para>
                            </sh>
                            <!--ETL_OrgSaacn （并）end -->
                        </serial>
                        <serial>
                            <!--ETL_OrgSaamt （并） begin-->
                            <name>G_OCRM2C_020105</name>
                            <python>
                                <name>getmdbfile_020105</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CCBS_%PROVINCES%_ETL_OrgSaamt_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3TeltevanOrgSavingHToMDBCapitalAdded</name>
                                <progname>VER3TeltevanOrgSavingHToMDBCapitalAdded</progname>
                            </job>
                            <sh>
                                <name>load_G_OCRM2C_020105</name>
                                <progname>$workhome/bin/comm/load.sh</progname>
                                <para>$etldbname $etluser $etlpassword $db2loaddatapath/ccborgsaving/ETLSAACNAMT.DEL  ETLSAACNAMT $loadcfgdir/ETLSAACNAMT.cfg</para>
                            </sh>
                            <!--ETL_OrgSaamt （并）end -->
                        </serial>
                        <!--对公CCBS文件入MDB（并）-->
                    </parallel>
                    <parallel>
                        <monititle>MDB导入OCRM(CCBS)</monititle>
                        <name>G_OCRM2C_03</name>
                        <serial>
                            <name>G_OCRM2C_0301</name>
                            <serial>
                                <!--对公定存主档导入OCRM （并） begin-->
                                <name>G_OCRM2C_030101</name>
                                <job>
                                    <name>VER3ORGSAVING2OCRM</name>
                                    <progname>VER3ORGSAVING2OCRM</progname>
                                </job>
                                <parallel>
                                    <name>G_OCRM2C_03010101</name>
                                    <python>
                                        <name>UpdateFileToDb_0301010101</name>
                                        <maxnum>3</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                    <python>
                                        <name>UpdateFileToDb_0301010102</name>
                                        <maxnum>3</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                                              </python>
                                </parallel>
                                <parallel>
                                    <name>G_OCRM2C_03010102</name>
                                    <python>
                                        <name>UpdateFileToDb_0301010201</name>
                                        <maxnum>1</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                    <python>
                                        <name>UpdateFileToDb_0301010202</name>
                                        <maxnum>1</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                </parallel>
                                <!--对公定存主档导入OCRM （并） end-->
                            </serial>
                            <serial>
                                <!--对公活期导入OCRM （并） begin-->
                                <name>G_OCRM2C_030102</name>
                                <job>
                                    <name>VER3TELTEVANOrgSavingToOCRM</name>
                                    <progname>VER3TELTEVANOrgSavingToOCRM</progname>
                                </job>
                                <parallel>
                                    <name>G_OCRM2C_03010201</name>
                                    <python>
                                        <name>UpdateFileToDb_0301020101</name>
                                        <maxnum>3</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                    <python>
                                        <name>UpdateFileToDb_0301020102</name>
                                        <maxnum>3</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                </parallel>
                                <parallel>
                                    <name>G_OCRM2C_03010202</name>
                                    <python>
                                        <name>UpdateFileToDb_0301020201</name>
                                        <maxnum>1</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                    <python>
                                        <name>UpdateFileToDb_0301020202</name>
                                        <maxnum>1</maxnum>
                                        <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                    </python>
                                </parallel>
                                <!--对公活期导入OCRM （并） end-->
                            </serial>
                        </serial>
                        <serial>
                            <!--对公放款主档导入OCRM （并） begin-->
                            <name>G_OCRM2C_0302</name>
                            <job>
                                <name>VER3TELTEVANOrgLoanToOCRM</name>
                                <progname>VER3TELTEVANOrgLoanToOCRM</progname>
                            </job>
                            <parallel>
                                <name>UpdateFileToDb_030201</name>
                                <python>
                                    <name>UpdateFileToDb_03020101</name>
                                    <maxnum>3</maxnum>
                                    <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                </python>
                                <python>
                                    <name>UpdateFileToDb_03020102</name>
                                    <maxnum>3</maxnum>
                                    <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                </python>
                            </parallel>
                            <parallel>
                                <name>UpdateFileToDb_030202</name>
                                <python>
                                    <name>UpdateFileToDb_03020201</name>
                                    <maxnum>1</maxnum>
                                    <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                </python>
                                <python>
                                    <name>UpdateFileToDb_03020202</name>
                                    <maxnum>1</maxnum>
                                    <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                                </python>
                            <!--对公放款主档导入OCRM （并） end-->
                            </parallel>
                        </serial>
                        <serial>
                            <!--银行承兑汇票导入OCRM （并） begin-->
                            <name>G_OCRM2C_0303</name>
                            <job>
                                <name>VER3TELTEVANReAccAccToOCRM</name>
                                <progname>VER3TELTEVANReAccAccToOCRM</progname>
                            </job>
                            <!--银行承兑汇票导入OCRM （并） end-->
                        </serial>
                    </parallel>
                </serial>
                <serial>
                    <monititle>等待接收CLPM文件</monititle>
                    <name>clpm_fileend</name>
                    <python>
                        <!--clpm_fileend-->
                        <maxnum>0</maxnum>
                        <name>check_clpm_fileend</name>
                        <progname>$workhome/bin/comm/checkreadyfile.py</progname>
                        <para> -f OCRM2C_CLPM_ORGData_READY_$wdatepath.xml -p $udifilepath -w $wdatepath </para>
                        <!--clpm_fileend-->
                    </python>
                </serial>
                <serial>
                    <monititle>取流程执行标志_CLPM</monititle>
                    <name>G_OCRM2C_04</name>
                    <lean>clpm_fileend</lean>
                    <!--判断主流程和客户流程互斥 begin-->
                    <sh>
                        <maxnum>0</maxnum>
                        <name>getflag_clpm</name>
                        <progname>$workhome/bin/ocrmo/etl/getprocessflag.sh</progname>
                        <para>$etldbname $etluser $etlpassword $ctlid $depgroupid</para>
                    </sh>
                    <sh>
                        <name>updateflag_clpm</name>
                        <progname>$workhome/bin/ocrmo/etl/updateflag.sh</progname>
                        <para>$etldbname $etluser $etlpassword $ctlid taskflag  31</para>
                    </sh>
                    <!--判断主流程和客户流程互斥 end-->
                    <parallel>
                        <!--对公CLPM文件入MDB（并）-->
                        <monititle>对公CLPM文件导入MDB</monititle>
                        <name>G_OCRM2C_0401</name>
                        <serial>
                            <!--ETL_InterEvalResult（并） begin-->
                            <name>G_OCRM2C_040101</name>
                            <python>
                                <name>getmdbfile_040101</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CLPM_ETL_InterEvalResult_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3TELTEVANInterResultToMDB</name>
                                <progname>VER3TELTEVANInterResultToMDB</progname>
                            </job>
                            <!--ETL_InterEvalResult （并）end -->
                        </serial>
                        <serial>
                            <!--ETL_ClassificationResult （并） begin-->
                            <name>G_OCRM2C_040102</name>
                            <python>
                                <name>getmdbfile_040102</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CLPM_ETL_ClassificationResult_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3CLASSTOMdb</name>
                                <progname>VER3CLASSTOMdb</progname>
                            </job>
                            <!--ETL_ClassificationResult （并） end-->
                        </serial>
                        <serial>
                            <!--ETL_AssetClsLoanS （并） begin-->
                            <name>G_OCRM2C_040103</name>
                            <python>
                                <name>getmdbfile_040103</name>
                                <progname>$workhome/bin/comm/getmdbfile.py</progname>
                                <para>  -f CLPM_ETL_AssetClsLoanS_INIT_$wdatepath.dat -p $udifilepath -w $wdatepath -t $filedir </para>
                            </python>
                            <job>
                                <name>VER3CLASSADDTOMdb</name>
                                <progname>VER3CLASSADDTOMdb</progname>
                            </job>
                            <!--ETL_AssetClsLoanS （并） end-->
                        </serial>
                        <!--对公CLPM文件入MDB（并）-->
                    </parallel>
                    <parallel>
                        <monititle>MDB导入OCRM(CLPM)</monititle>
                        <name>G_OCRM2C_0402</name>
                        <!--内部评级信息导入OCRM （并） begin-->
                        <job>
                            <name>VER3TELTEVANInterResultToOCRM</name>
                            <progname>VER3TELTEVANInterResultToOCRM</progname>
                        </job>
                        <!--内部评级信息导入OCRM （并） end-->
                        <serial>
                            <!--内部评级信息导入OCRM （并） begin-->
                            <name>G_OCRM2C_040201</name>
                            <!--十二级分类信息导入OCRM （并） begin-->
                            <job>
                                <name>VER3CCBORGLoanCat2OCRM</name>
                                <progname>VER3CCBORGLoanCat2OCRM</progname>
                            </job>
                            <python>
                                <name>UpdateFileToDb_04020101</name>
                                <maxnum>3</maxnum>
                                <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                            </python>
                            <python>
                                <name>UpdateFileToDb_04020102</name>
                                <maxnum>3</maxnum>
                                <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                            </python>
                            <python>
                                <name>UpdateFileToDb_04020103</name>
                                <maxnum>1</maxnum>
                                <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                            </python>
                            <python>
                                <name>UpdateFileToDb_04020104</name>
                                <maxnum>1</maxnum>
                                <progname>$workhome/src/comm/python/UpdateFileToDb.py</progname>
                            </python>
                            <!--十二级分类信息导入OCRM （并） end-->
                        </serial>
                    </parallel> 
                </serial>
            </serial> 
            <parallel>
                <monititle>OCRM所有反抽</monititle>
                <name>G_OCRM2C_07</name>
                <serial>
                    <name>G_OCRM2C_0701</name>
                    <!-- 更新贷款客户标志 begin-->
                    <job>
                        <name>VER3ISLOANCUST</name>
                        <progname>VER3ISLOANCUST</progname>
                    </job>
                    <!--更新贷款客户标志  begin-->
                    <!--反抽STACUSORG表 （并） begin-->
                    <job>
                        <name>VER2CusOrgToMDB_FST</name>
                        <progname>VER2CusOrgToMDB</progname>
                    </job>
                    <sh>
                        <name>load_G_OCRM2C_0701</name>
                        <progname>$workhome/bin/ocrmo/etl/ocrm2mdb/stacusorg.sh</progname>
                        <para>  $etldbname $etluser $etlpassword</para>
                    </sh>
                </serial>           
                <serial>
                    <name>G_OCRM2C_0702</name>
                    <serial>
                        <name>G_OCRM2C_070201</name>
                        <!--反抽RPTORGORGDIMEN表 （并） end-->
                        <job>
                            <name>VER2TeltevanOrgOrganInfoToMDB</name>
                            <progname>VER2TeltevanOrgOrganInfoToMDB</progname>
                        </job>
                        <!--反抽RPTORGORGDIMEN表 （并） begin-->
                    </serial>
                    <serial>
                        <!--反抽客户经理姓名表 begin-->
                        <name>G_OCRM2C_070202</name>
                        <job>
                            <name>VER2OrgRmNameToMDB</name>
                            <progname>VER2OrgRmNameToMDB</progname>
                        </job>
                        <sh>
                            <name>load_G_OCRM2C_07020201</name>
                            <progname>$workhome/bin/ocrmo/etl/ocrm2mdb/mdborgrmname.sh</progname>
                            <para>$etldbname $etluser $etlpassword</para>
                        </sh>
                        <!--反抽客户经理姓名表 end-->
                    </serial>
                    <serial>
                        <!--反抽客户与客户经理关系 begin-->
                        <name>G_OCRM2C_070203</name>
                        <job>
                            <name>VER2OrgCifRmToMDB</name>
                            <progname>VER2OrgCifRmToMDB</progname>
                        </job>
                        <sh>
                            <name>load_G_OCRM2C_07020301</name>
                            <progname>$workhome/bin/ocrmo/etl/ocrm2mdb/mdborgcifrm.sh</progname>
                            <para>$etldbname $etluser $etlpassword</para>
                        </sh>
                        <!--反抽客户与客户经理关系 end-->
                    </serial>
                </serial>
                <serial>
                    <!--反抽产品参数表 begin-->
                    <name>G_OCRM2C_0703</name>
                    <job>
                        <name>VER2TeltevanOrgProductToMDB</name>
                        <progname>VER2TeltevanOrgProductToMDB</progname>
                    </job>
                    <job>
                        <name>VER2TeltevanOrgProductRelToMDB</name>
                        <progname>VER2TeltevanOrgProductRelToMDB</progname>
                    </job>
                    <!--反抽产品参数表 end-->
                </serial>
                <serial>
                    <!--反抽集团客户表 begin-->
                    <name>G_OCRM2C_0704</name>
                    <job>
                        <name>VER2OrgGroupListToMDB</name>
                        <progname>VER2OrgGroupListToMDB</progname>
                    </job>
                    <!--反抽集团客户表 end-->
                </serial>
            </parallel>
            <serial>
                <monititle>每日核心计算</monititle>
                <name>G_OCRM2C_08</name>
                <parallel>
                    <!--生成Src/Cor/Cus/Org层数据-->
                    <name>G_OCRM2C_0801</name>
                    <serial>
                        <!--生成SrcCusOrg-->
                        <name>exec_G_OCRM2C_080101_Src</name>
                        <serial>
                            <name>exec_G_OCRM2C_080101</name>
                            <sh>
                                <name>exec_G_OCRM2C_08010101</name>
                                <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                <para>$etldbname $etluser $etlpassword NULL $workhome/loadtmp $workhome/CORE/org/SrcCusOrg_Export.sql</para>
                            </sh>
                            <sh>
                                <name>exec_G_OCRM2C_0801010101</name>
                                <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                <para>$etldbname $etluser $etlpassword SrcCusOrg $workhome/loadtmp $workhome/CORE/org/SrcCusOrg_Load.sql</para>
                            </sh>
                        </serial>
                        <parallel>
                            <!--生成Src层其他表-->
                            <name>exec_G_OCRM2C_080102</name>
                            <serial>
                                <name>exec_G_OCRM2C_080102_Sav</name>
                                <sh>
                                    <name>exec_G_OCRM2C_08010201</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword NULL $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgSaving_Export.sql</para>
                                </sh>
                                <sh>
                                    <name>exec_G_OCRM2C_0801020101</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword SrcTeltevanOrgSaving $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgSaving_Load.sql</para>
                                </sh>
                            </serial>
                            <serial>
                                <name>exec_G_OCRM2C_080102_Loan</name>
                                <sh>
                                    <name>exec_G_OCRM2C_08010202</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword NULL $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoan_Export.sql</para>
                                </sh>
                                <sh>
                                    <name>exec_G_OCRM2C_0801020201</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword SrcTeltevanOrgLoan $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoan_Load.sql</para>
                                </sh>
                            </serial>
                            <serial>
                                <name>exec_G_OCRM2C_080102_LoanCat</name>
                                <sh>
                                    <name>exec_G_OCRM2C_08010203</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword NULL $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoanCat_Export.sql</para>
                                </sh>
                                <sh>
                                    <name>exec_G_OCRM2C_0801020301</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword SrcTeltevanOrgLoanCat $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoanCat_Load.sql</para>
                                </sh>
                            </serial>
                            <serial>
                                <name>exec_G_OCRM2C_080102_Rap</name>
                                <sh>
                                    <name>exec_G_OCRM2C_08010204</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword NULL $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgBredRap_Export.sql</para>
                                </sh>
                                <sh>
                                    <name>exec_G_OCRM2C_0801020401</name>
                                    <progname>$workhome/bin/comm/ExecSql.sh</progname>
                                    <para>$etldbname $etluser $etlpassword SrcTeltevanOrgBredRap $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgBredRap_Load.sql</para>
                                </sh>
                            </serial>
                            <!--生成Src层其他表-->
                        </parallel>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_080104</name>
                        <sh>
                            <name>exec_G_OCRM2C_08010401</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword OrgRmOrgan $workhome/loadtmp $workhome/CORE/org/OrgRmOrgan.sql</para>
                        </sh>
                    </serial>
                </parallel>
                <parallel>
                    <!--生成Cus层其他表-->
                    <name>G_OCRM2C_0802</name>
                    <serial>
                        <name>exec_G_OCRM2C_0802_Sav</name>
                        <sh>
                            <name>exec_G_OCRM2C_080201</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgSavingCust $workhome/loadtmp $workhome/CORE/org/CorOrgSavingCust.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0802_LoanCat</name>
                        <sh>
                            <name>exec_G_OCRM2C_080202</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgLoanCatCust $workhome/loadtmp $workhome/CORE/org/CorOrgLoanCatCust.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0802_Loan</name>
                        <sh>
                            <name>exec_G_OCRM2C_080203</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgLoanCust $workhome/loadtmp $workhome/CORE/org/CorOrgLoanCust_FromLoan.sql</para>
                        </sh>
                        <sh>
                            <name>exec_G_OCRM2C_080204</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgLoanCust $workhome/loadtmp $workhome/CORE/org/CorOrgLoanCust_FromSav.sql</para>
                        </sh>
                    </serial>
                    <!--生成Cus层其他表-->
                </parallel>
                <parallel>
                    <!--生成Cor层其他表-->
                    <name>G_OCRM2C_0803</name>
                    <serial>
                        <name>exec_G_OCRM2C_0803_SavMgr</name>
                        <sh>
                            <name>exec_G_OCRM2C_080301</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgSavingMgr $workhome/loadtmp $workhome/CORE/org/CorOrgSavingMgr.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0803_SavOrg</name>
                        <sh>
                            <name>exec_G_OCRM2C_080302</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgSavingOrg $workhome/loadtmp $workhome/CORE/org/CorOrgSavingOrg.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0803_LonaMgr</name>
                        <sh>
                            <name>exec_G_OCRM2C_080303</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgLoanMgr $workhome/loadtmp $workhome/CORE/org/CorOrgLoanMgr.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0803_LoanOrg</name>
                        <sh>
                            <name>exec_G_OCRM2C_080304</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword CorOrgLoanOrg $workhome/loadtmp $workhome/CORE/org/CorOrgLoanOrg.sql</para>
                        </sh>
                    </serial>
                    <!--生成Cor层其他表-->
                </parallel>
            </serial>
            <serial>
                <monititle>报表外围数据生成</monititle>
                <name>G_OCRM2C_09</name>
                <maxnum>3</maxnum>
                <parallel>
                    <!--报表外围数据生成-->
                    <name>G_OCRM2C_0901</name>
                    <serial>
                        <name>exec_G_OCRM2C_0901_Sav</name>
                        <sh>
                            <name>exec_G_OCRM2C_090101</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword MdbOrgSavRank $workhome/loadtmp $workhome/CORE/org/MdbOrgSavRank.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0901_Loan</name>
                        <sh>
                            <name>exec_G_OCRM2C_090102</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword MdbOrgLoanRank $workhome/loadtmp $workhome/CORE/org/MdbOrgLoanRank.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0901_SavRank</name>
                        <sh>
                            <name>exec_G_OCRM2C_090103</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword MdbOrgSavChangeRank $workhome/loadtmp $workhome/CORE/org/MdbOrgSavChangeRank.sql</para>
                        </sh>
                    </serial>
                    <serial>
                        <name>exec_G_OCRM2C_0901_LoanRank</name>
                        <sh>
                            <name>exec_G_OCRM2C_090104</name>
                            <progname>$workhome/bin/comm/ExecSql.sh</progname>
                            <para>$etldbname $etluser $etlpassword MdbOrgLoanChangeRank $workhome/loadtmp $workhome/CORE/org/MdbOrgLoanChangeRank.sql</para>
                        </sh>
                    </serial>
                    <!--报表外围数据生成-->
                </parallel>
                <serial>
                    <!--报表外围数据生成-->
                    <name>exec_G_OCRM2C_0902</name>
                    <sh>
                        <name>exec_G_OCRM2C_090201</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname $etluser $etlpassword MdbOrgRankCustDetail $workhome/loadtmp $workhome/CORE/org/MdbOrgRankCustDetail.sql</para>
                    </sh>
                    <!--报表外围数据生成-->
                </serial>
            </serial>
            <parallel>
                <monititle>其他数据处理</monititle>
                <name>G_OCRM2C_10</name>
                <parallel>
                    <name>G_OCRM2C_1003</name>
                    <serial>
                        <!--各级机构存贷款账户汇总余额 （串） begin-->
                        <name>G_OCRM2C_100301</name>
                        <job>
                            <name>VER1TELTEVANOrgSavingLoanSum</name>
                            <progname>VER1TELTEVANOrgSavingLoanSum</progname>
                        </job>
                        <sh>
                            <name>load_G_OCRM2C_10030101</name>
                            <progname>$workhome/bin/comm/load.sh</progname>
                            <para>$etldbname $etluser $etlpassword $db2loaddatapath/account/account.dat  CCBORGAccountBalanceSum  $loadcfgdir/etlaccountsum.cfg</para>
                        </sh>
                        <!--各级机构存贷款账户汇总余额  （串） end-->
                    </serial>
                    <serial>
                        <!--存款账户的汇总信息 （串） begin-->
                        <name>G_OCRM2C_100302</name>
                        <job>
                            <name>VER1TeltevanOrgSavingSum</name>
                            <progname>VER1TeltevanOrgSavingSum</progname>
                        </job>
                        <!--存款账户的汇总信息  （串） end-->
                    </serial>
                    <serial>
                        <!--贷款账户的汇总信息 （串） begin-->
                        <name>G_OCRM2C_100303</name>
                        <job>
                            <name>VER1TeltevanOrgLoanSum</name>
                            <progname>VER1TeltevanOrgLoanSum</progname>
                        </job>
                        <!--贷款账户的汇总信息  （串） end-->
                    </serial>
                    <serial>
                        <!--统计存款帐号的部分信息 （串） begin-->
                        <name>G_OCRM2C_100305</name>
                        <job>
                            <name>VER1CCBORGSavingYearAVG</name>
                            <progname>VER1CCBORGSavingYearAVG</progname>
                        </job>
                        <!--统计存款帐号的部分信息  （串） end-->
                    </serial>
                    <serial>
                        <!--统计贷款账号的部分信息 （串） begin-->
                        <name>G_OCRM2C_100306</name>
                        <job>
                            <name>VER1CCBORGLoanYearAVG</name>
                            <progname>VER1CCBORGLoanYearAVG</progname>
                        </job>
                        <!--统计贷款账号的部分信息  （串） end-->
                    </serial>
                </parallel>
                <serial>
                    <name>G_OCRM2C_1004</name>
                    <serial>
                        <!--为账户部分增加备忘录信息（贷款）  begin-->
                        <name>G_OCRM2C_100402</name>
                        <job>
                            <name>VER1CCBORGNoteByAcctLoan</name>
                            <progname>VER1CCBORGNoteByAcctLoan</progname>
                        </job>
                        <sh>
                            <name>sh_updatekey_10040201</name>
                            <progname>$workhome/bin/comm/updatekey</progname>
                            <para>CCBORGNoteKy CCBORGNOTE $ocrmdbname $ocrmuser $ocrmpassword</para>
                        </sh>
                        <!--为账户部分增加备忘录信息（贷款）  end-->
                    </serial>
                    <serial>
                        <!--为账户部分增加备忘录信息（汇票）  begin-->
                        <name>G_OCRM2C_100403</name>
                        <job>
                            <name>VER1CCBORGNoteByAcctRap</name>
                            <progname>VER1CCBORGNoteByAcctRap</progname>
                        </job>
                        <sh>
                            <name>sh_updatekey_10040301</name>
                            <progname>$workhome/bin/comm/updatekey</progname>
                            <para>CCBORGNoteKy CCBORGNOTE $ocrmdbname $ocrmuser $ocrmpassword</para>
                        </sh>
                        <!--为账户部分增加备忘录信息（汇票）  end-->
                    </serial>
                    <serial>
                        <!--为账户部分增加备忘录信息（存款）  begin-->
                        <name>G_OCRM2C_100404</name>
                        <job>
                            <name>VER1CCBORGNoteByAcctSaving</name>
                            <progname>VER1CCBORGNoteByAcctSaving</progname>
                        </job>
                        <sh>
                            <name>sh_updatekey_10040401</name>
                            <progname>$workhome/bin/comm/updatekey</progname>
                            <para>CCBORGNoteKy CCBORGNOTE $ocrmdbname $ocrmuser $ocrmpassword</para>
                        </sh>
                        <!--为账户部分增加备忘录信息（存款）  end-->
                    </serial>
                </serial>
                <serial>
                    <!--清空CCBOrgmngsumtmp表 begin-->
                    <name>G_OCRM2C_1006</name>
                    <sh>
                        <name>exec_G_OCRM2C_100601</name>
                        <progname>$workhome/bin/comm/emptytable.sh</progname>
                        <para>$ocrmdbname  $ocrmuser  $ocrmpassword TELTEVANOrgmngsumtmp</para>
                    </sh>
                    <!--清空CCBOrgmngsumtmp表 end-->
                </serial>
            </parallel>
            <serial>
                <monititle>月底备份数据</monititle>
                <name>passmonth</name>
                <datetype>buss</datetype>
                <period>10 1 1 1 * *</period>
                <maxnum>1</maxnum>
                <sh>
                    <name>passmonth_ocrmo</name>
                    <progname>$workhome/bin/comm/passmon.sh</progname>
                    <para>$etldbname $etluser $etlpassword $ctlid</para>
                </sh>
                <parallel>
                    <name>passmonth_task</name>
                    <sh>
                        <name>passmonth_task_0101</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword TeltevanOrgProductHis $workhome/loadtmp $workhome/CORE/org/TeltevanOrgProductHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0201</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword TeltevanOrgProductRelHis $workhome/loadtmp $workhome/CORE/org/TeltevanOrgProductRelHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0301</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword OrgRmOrganHis $workhome/loadtmp $workhome/CORE/org/OrgRmOrganHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0401</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword MdbOrgRmNameHis $workhome/loadtmp $workhome/CORE/org/MdbOrgRmNameHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0501</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword MdbOrgCifRmHis $workhome/loadtmp $workhome/CORE/org/MdbOrgCifRmHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0701</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcCusOrg1st $workhome/loadtmp $workhome/CORE/org/SrcCusOrg1st.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0801</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcCusOrgHis $workhome/loadtmp $workhome/CORE/org/SrcCusOrgHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_0901</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgSaving1st $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgSaving1st.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1001</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgSavingHis $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgSavingHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1101</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgLoan1st $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoan1st.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1201</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgLoanHis $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoanHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1301</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgLoanCat1st $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoanCat1st.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1401</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgLoanCatHis $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgLoanCatHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1601</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgBredRap1st $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgBredRap1st.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1701</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword SrcTeltevanOrgBredRapHis $workhome/loadtmp $workhome/CORE/org/SrcTeltevanOrgBredRapHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1801</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname  $etluser  $etlpassword CorOrgLoanCatCustHis $workhome/loadtmp $workhome/CORE/org/CorOrgLoanCatCustHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_1901</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname $etluser $etlpassword CorGroupListHis $workhome/loadtmp $workhome/CORE/org/CorGroupListHis.sql</para>
                    </sh>
                    <sh>
                        <name>passmonth_task_2001</name>
                        <progname>$workhome/bin/comm/ExecSql.sh</progname>
                        <para>$etldbname $etluser $etlpassword RptOrgOrgDimenHis $workhome/loadtmp $workhome/CORE/org/RptOrgOrgDimenHis.sql</para>
                    </sh>
                </parallel>
            </serial>
            <serial>
                <name>ocrmo_success</name>
                <monititle>翻天任务</monititle>
                <sh>
                    <name>ocrmo_updateflag</name>
                    <progname>$workhome/bin/ocrmo/etl/updateflag.sh</progname>
                    <para>$etldbname $etluser $etlpassword $ctlid taskflag  00</para>
                </sh>
                <!--结束任务-->
                <sh>
                    <name>ocrmo_passday</name>
                    <progname>$workhome/bin/comm/passday.sh</progname>
                    <para>$etldbname $etluser $etlpassword $ctlid</para>
                </sh>
            </serial>
        </serial>
        <end>
            <name>ocrm2cend</name>
        </end>
        <!--每日帐户导入流程   end-->
    </serial>


";
                // Added first, so the main module sits at the front of the list. Each Add here
                // checks the name and raises ModulCountChanged; loading the same names into a list
                // that still held them would throw, which the Clear in Open prevents.
                Add("ecifflow1_main", s1);
                // This name matches the first include element in the main module's XML.
                Add("Sub_Flow1", s2);
                // This name matches the second include element in the main module's XML; its body
                // is the long s3 text.
                Add("Sub_Flow2", s3);
            }

            // Runs for every flow name, not just inside the branch. For ecifflow1 it finds the
            // main module; otherwise GetByName searches the list Open has just cleared and
            // StartModul is set to null.
            Parent.StartModul = this.GetByName("ecifflow1_main");
        }

        //释放资源
        public void Dispose()
        {

        }
    }

}
