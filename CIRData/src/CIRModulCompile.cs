/*
 * Compiles one module's XML text into a tree of CData_Job objects. The text is first checked for
 * XML syntax and then parsed with line info. The root must be a serial whose first compound child
 * is begin and whose last is end. Every compound element then becomes a job node: it inherits its
 * parent job's values, takes its type from its element name (serial, parallel, or a registered job
 * type) and takes its properties from its leaf children, which are checked for length, naming
 * rules and period format. Problems go into the shared error container with line numbers. HasErr
 * decides the final result, and the job tree stays available through GetJobList until the next
 * compile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// One instance is reused across modules. Compile resets its per-module state (HasErr, the job
    /// tree and mFlowModul) on each call.
    /// </summary>
    public class CIRModulCompile
    {
        private CDataContainer_CompileErrInfo mErrInfoContainer;
        private CData_CompileInfo mCompileInfo;
        private CDataContainer_JobType mJobTypeList;
        private CDataContainer_CtlNode mCtlNodeList;
        /// <summary>
        /// Job tree of the module being compiled. Nodes are added in document order, parents before
        /// children.
        /// </summary>
        private CIRPub.CTreeList<CData_Job> mJobTree = new CTreeList<CData_Job>();
        /// <summary>
        /// Module being compiled. Every error in this class is attached to it.
        /// </summary>
        private CData_Modul mFlowModul;
        private XMLCompile mXMLCompile;
        /// <summary>
        /// Set by any checked error. Compile returns its negation, so a warning alone leaves the
        /// compile successful.
        /// </summary>
        private bool HasErr;

        public CIRModulCompile(CDataContainer_CompileErrInfo merrInfoContainer, CData_CompileInfo mdataCompileInfo, CDataContainer_JobType mjobTypeList, CDataContainer_CtlNode mctlNodeList)
        {
            mErrInfoContainer = merrInfoContainer;
            mCompileInfo = mdataCompileInfo;
            mJobTypeList = mjobTypeList;
            mCtlNodeList = mctlNodeList;
            mXMLCompile = new XMLCompile(mErrInfoContainer);
        }
        //得到XML文件的行号,暂时延用原JAVA设计
        private int getnline(XElement xnode)
        {
            // Line numbers are real only because GetFlowRoot parses with LoadOptions.SetLineInfo;
            // without line info IXmlLineInfo reports 0.
            IXmlLineInfo xmlLineInfo = (IXmlLineInfo)xnode;
            return xmlLineInfo.LineNumber;
        }
        //获取XML文件的<root></root>对象

        private XElement GetFlowRoot(string XML)
        {
            // Compile calls this only after the XML syntax check has passed; any parse exception
            // is not caught here.
            XDocument tmp = System.Xml.Linq.XDocument.Parse(XML, LoadOptions.SetLineInfo);
            return tmp.Root;
        }

        /*检查每个节点的Name值合法，由字母下划线数字组成且惟一*/
        private bool CheckName(CData_Job jobobject, XElement node)
        {
            // Value of an element is its text content, so this is the text of the name element.
            string tmp = node.Value;
            if (PubBase.base_StrLen(tmp) <= 0)
            {
                mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Error, "流程节点Name属性不能为空");
                this.HasErr = true;
                return false;
            }
            // A job name equal to its module's name is rejected, since include jobs refer to
            // modules by their name.
            if (tmp == mFlowModul.ModulName)
            {
                mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Error, "流程节点Name属性不能为模块名称");
                this.HasErr = true;
                return false;
            }
            // Only jobs already added are compared. The current job is not in the tree yet,
            // because DealOneFlowNode adds it after its properties are set, so each duplicate is
            // reported at the later occurrence.
            List<CData_Job> mylist = mJobTree.ToList();

            for (int i = 0; i < mylist.Count; i++)
            {
                if (mylist[i].Name == tmp)
                {
                    mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Error, "流程节点Name属性与" + mylist[i].Lineno.ToString() + "行流程节点Name属性重复");
                    this.HasErr = true;
                    return false;
                }

            }
            return true;

        }

        /*检查每个节点的程序Name值合法，******可带参数*/
        private void CheckProgName(CData_Job jobobject, string name)
        {

        }
        /// <summary>
        /// Checks a period string of exactly six space-separated fields. Field 3 (zero-based)
        /// chooses the mode: -1 means weekly with field 5 listing weekdays 0 to 6; * means monthly
        /// on any day; anything else lists days 0 to 31. In the day modes, field 4 lists months 1
        /// to 12 or is *. Each failure is logged, and the method returns false.
        /// </summary>
        private bool CheckPeriod(CAttrValue<String> tempPeriod, int lineNo)
        {
            int periodKind = 0;
            // RemoveEmptyEntries lets runs of spaces act as a single separator. For example, "0 30
            // 2  1,15 * *" still has six fields.
            String[] period = tempPeriod.value.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            bool checkFlag = true;
            // Example: "0 0 8 -1 * 1,3,5" is weekly with days 1, 3 and 5. Field 4 is not checked
            // in weekly mode.
            if (period.Length == 6)
            {
                //每周
                if (period[3].Trim().Equals("-1"))
                {
                    periodKind = 1;
                    // A star accepts every weekday. Otherwise each comma-separated entry must
                    // parse as an integer from 0 to 6, and checking stops at the first bad entry.
                    if (period[5].Trim().Equals("*"))
                    {
                        checkFlag = true;
                    }
                    else
                    {
                        String[] period1 = period[5].Trim().Split(',');
                        foreach (String element in period1)
                        {
                            int i = 0;
                            bool flag = Int32.TryParse(element, out i);
                            if (!flag)
                            {
                                mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性按周执行格式错误,不是数字");
                                checkFlag = false;
                                break;
                            }
                            if (i > 6 || i < 0)
                            {
                                mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性按周执行格式错误,请在0-6之间选择");
                                checkFlag = false;
                                break;
                            }
                        }
                    }
                    //具体每月
                }
                else
                    if (period[3].Trim().Equals("*"))
                    {
                        // A star in the day field accepts every day. It still sets the day-based
                        // mode, so the month field is checked below.
                        periodKind = 2;
                        checkFlag = true;
                        //每月
                    }
                    else
                        if (periodKind == 0 && !period[3].Trim().Equals("*"))
                        {
                            periodKind = 2;
                            // Splitting on both ',' and '-' checks range ends one by one. For
                            // example, "1-15,20" gives 1, 15 and 20, each required to be within 0
                            // to 31.
                            String[] period1 = period[3].Trim().Split(new char[] { ',', '-' });
                            foreach (String element in period1)
                            {
                                int i = 0;
                                bool flag = Int32.TryParse(element, out i);
                                if (!flag)
                                {
                                    mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性按日执行格式错误,不是数字");
                                    checkFlag = false;
                                    break;
                                }
                                if (i > 31 || i < 0)
                                {
                                    mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性按日执行格式错误,请在0-31之间选择");
                                    checkFlag = false;
                                    break;
                                }
                            }

                            //每周
                        }
                        // The month field is checked only in the day-based mode and only if the
                        // day field passed. For example, "0 30 2 1,15 3-5 *" checks 3 and 5, both
                        // within 1 to 12.
                        if (periodKind == 2 && checkFlag)
                            if (period[4].Trim().Equals("*"))
                            {
                                checkFlag = true;
                                //具体日期特定月
                            }
                            else
                                if (!period[4].Trim().Equals("*"))
                                {
                                    String[] period1 = period[4].Trim().Split(new char[] { ',', '-' });
                                    foreach (String element in period1)
                                    {
                                        int i = 0;
                                        bool flag = Int32.TryParse(element, out i);
                                        if (!flag)
                                        {
                                            mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性计划月份格式错误,不是数字");
                                            checkFlag = false;
                                            break;
                                        }
                                        if (i > 12 || i < 1)
                                        {
                                            mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性计划月份格式错误,请在1-12之间选择");
                                            checkFlag = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    checkFlag = true;
                                }

                // Reached only with six fields. checkFlag is false if any list entry failed.
                return checkFlag;
            }
            else
            {
                // Any field count other than six is a format error, whatever the fields contain.
                mErrInfoContainer.Add(mFlowModul, lineNo, EComileInfoType.Error, "period属性格式错误");
                return false;
            }

        }
        //返回值true,false表示解析内容

        /*检查节点非Name,非Control属性的属性*/
        /// <param name="jobobject">数据存储对象</param>
        /// <param name="node">当前xml节点对象</param>
        private bool SetNodeCommProp(CData_Job jobobject, XElement node)
        {
            // Direct children of the job element. Leaf children are read as properties below;
            // children with their own elements are nested jobs handled by ReadAll.
            List<XElement> NodeProp = node.Elements().ToList();
            bool haveName = false;
            bool haveProg = false;
            // The only case that returns false. Every other problem is logged with HasErr set
            // while true is returned, so the job is still added to the tree.
            if (NodeProp.Count == 0)
            {
                mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Warnning, "流程节点未定义属性");
                HasErr = true;
                return false;
            }
            string AttrName;
            int i;
            string strType;
            CAttrValue<String> monititle, para, exppara, condition, ostr, lean, period;
            
            for (i = 0; i < NodeProp.Count; i++)
            {
                // Nested job elements are skipped here. Leaf elements whose name matches no branch
                // below are ignored without any message.
                if (!NodeProp[i].HasElements)
                {


                    strType = NodeProp[i].Name.ToString();
                    AttrName = NodeProp[i].Value;
                    if (AttrName == null)
                    {
                        AttrName = "";
                    }
                    if (strType == "name")
                    {
                        // The result of the name check is not used to stop processing, so a
                        // rejected name is still stored below if its length fits.
                        CheckName(jobobject, NodeProp[i]);
                        haveName = true;
                        // An over-long name is logged and jobobject.Name is left as it came from
                        // Inherit or the fresh job.
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_NodeName)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "name属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_NodeName);
                            HasErr = true;
                        }
                        else
                        {
                            jobobject.Name = AttrName;
                        }

                    }
                    else if (strType == "progname")
                    {
                        CheckProgName(jobobject, AttrName);
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_ProgName)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "progname属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_ProgName);
                            HasErr = true;
                        }
                        else
                        {
                            jobobject.ProgName = AttrName;
                            // Only a non-empty progname counts as present for the warning at the
                            // end of this method.
                            if (AttrName.Length > 0)
                            {
                                haveProg = true;
                            }
                        }
                    }
                    else if (strType == "monititle")
                    {
                        // The optional text properties follow one pattern: an over-length value is
                        // an error, and an empty value, or one equal to the value inherited from
                        // the parent, is left as is. Only a new, different value is stored, marked
                        // vfSelf. For example, a parent with para -x and a child also giving -x
                        // keeps the inherited entry with its flag.
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_MoniTitle)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "monititle属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_MoniTitle);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !jobobject.MoniTitle.value.Equals(AttrName))
                        {
                            monititle.vflag = EValueFlag.vfSelf;
                            monititle.value = AttrName;
                            jobobject.MoniTitle = monititle;
                        }
                    }
                    else if (strType == "para")
                    {
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_Para)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "para属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_Para);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !(jobobject.Para.value.Equals(AttrName)))
                        {
                            para.vflag = EValueFlag.vfSelf;
                            para.value = AttrName;
                            jobobject.Para = para;
                        }
                    }
                    else if (strType == "exppara")
                    {
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_ExpPara)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "exppara属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_ExpPara);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !jobobject.ExpPara.value.Equals(AttrName))
                        {
                            exppara.vflag = EValueFlag.vfSelf;
                            exppara.value = AttrName;
                            jobobject.ExpPara = exppara;
                        }
                    }
                    else if (strType == "condition")
                    {
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_Condition)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "condition属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_Condition);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !jobobject.Condition.value.Equals(AttrName))
                        {
                            condition.vflag = EValueFlag.vfSelf;
                            condition.value = AttrName;
                            jobobject.Condition = condition;
                        }
                    }

                    else if (strType == "ostr")
                    {
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_Ostr)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "ostr属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_Ostr);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !jobobject.Ostr.value.Equals(AttrName))
                        {
                            ostr.vflag = EValueFlag.vfSelf;
                            ostr.value = AttrName;
                            jobobject.Ostr = ostr;
                        }
                    }
                    else if (strType == "lean")
                    {
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_Lean)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "lean属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_Lean);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !jobobject.Lean.value.Equals(AttrName))
                        {
                            lean.vflag = EValueFlag.vfSelf;
                            lean.value = AttrName;
                            jobobject.Lean = lean;
                        }
                    }
                    else if (strType == "period")
                    {
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_Period)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "period属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_Period);
                            HasErr = true;
                        }
                        else if (AttrName.Length > 0 && !jobobject.Period.value.Equals(AttrName))
                        {
                            period.vflag = EValueFlag.vfSelf;
                            period.value = AttrName;
                            jobobject.Period = period;
                            // The period format is checked only when the value is newly set here.
                            // A period equal to the inherited one is neither reassigned nor
                            // checked again.
                            if (!CheckPeriod(period, getnline(NodeProp[i])))
                            {
                                HasErr = true;
                            }
                        }
                    }
                    else if (strType == "jobdesc")
                    {
                        //特殊属性，	长度不得超过100字
                        if (AttrName.Length > CIRJobNodeFieldLen.M_FLEN_Node_JobDesc)
                        {
                            mErrInfoContainer.Add(mFlowModul, getnline(NodeProp[i]), EComileInfoType.Error, "jobdesc属性长度超过" + CIRJobNodeFieldLen.M_FLEN_Node_JobDesc);
                            HasErr = true;
                        }
                        else
                        {
                            jobobject.Desc = AttrName;
                        }
                    }
                }
            }
            // Set when no leaf name element was seen, even if a name was inherited from the
            // parent.
            if (!haveName)
            {
                mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Error, "流程节点未设置Name属性");
                HasErr = true;
            }
            String nodeName = node.Name.ToString();
            // Group and frame elements (serial, parallel, begin, end, include, nulljob) need no
            // progname. Any other job without one only gets a warning, which does not set HasErr.
            if (!nodeName.Equals("serial")
                    && !nodeName.Equals("parallel")
                    && !nodeName.Equals("begin")
                    && !nodeName.Equals("end")
                    && !nodeName.Equals("include")
                    && !nodeName.Equals("nulljob") && !haveProg)
            {
                mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Warnning, "流程任务节点未设置ProgName属性");
            }
            return true;
        }
        /*检查节点类型属性*/
        private bool SetNodeTypeProp(CData_Job jobobject, XElement node)
        {
            // serial and parallel are built-in group nodes and do not need a job-type entry. They
            // differ only in RunAttr.
            if (node.Name.ToString() == "serial")
            {
                jobobject.NodeAttr = EJobNodeAttr.jnaGroupNode;
                jobobject.RunAttr = EJobRunAttr.jraSerial;
                jobobject.TypeName = "serial";

            }
            else if (node.Name.ToString() == "parallel")
            {
                jobobject.NodeAttr = EJobNodeAttr.jnaGroupNode;
                jobobject.RunAttr = EJobRunAttr.jraParallel;
                jobobject.TypeName = "parallel";
            }
            else
            {
                // Every other element name, including begin, end, include and nulljob, must exist
                // in the job-type container or the node is rejected.
                CData_JobType jobType = mJobTypeList.GetByName(node.Name.ToString());
                if (jobType == null)
                {
                    mErrInfoContainer.Add(mFlowModul, getnline(node), EComileInfoType.Error, "不识别任务类型" + node.Name.ToString());
                    HasErr = true;
                    return false;
                }
                //在任务对象中,如果程序参数<para>,扩展参数<exppara>属性没有设值,使用jobType的默认值
                CAttrValue<String> defaultValue;
                // This runs before SetNodeCommProp, so the empty test sees the value inherited
                // from the parent. A para given on the node itself later replaces the default with
                // a vfSelf value.
                if (PubBase.base_StrLen(jobobject.Para.value) <= 0)
                {
                    defaultValue.value = jobType.DefaultPara;
                    defaultValue.vflag = EValueFlag.vfDefault;
                    jobobject.Para = defaultValue;
                }
                if (PubBase.base_StrLen(jobobject.ExpPara.value) <= 0)
                {
                    defaultValue.value = jobType.DefaultExpPara;
                    defaultValue.vflag = EValueFlag.vfDefault;
                    jobobject.ExpPara = defaultValue;
                }
                // The registered TypeName is stored. CIRFlowCompile finds include jobs by
                // comparing it with "include".
                jobobject.TypeName = jobType.TypeName;
            }
            return true;
        }
        /// <summary>
        /// Builds one job from a compound element and adds it under father. It returns null when
        /// the type or properties are rejected, and in that case nothing is added.
        /// </summary>
        private CTreeListNode<CData_Job> DealOneFlowNode(
    CTreeListNode<CData_Job> father,
    XElement node)
        {
            CData_Job tmp_job;
            // The root of a module starts from a new CData_Job. Every other node starts from a
            // copy of its parent's job made by Inherit, so values the node does not set carry
            // down.
            if (father == null || father.Data == null)
            {
                tmp_job = new CData_Job();
            }
            else
            {
                tmp_job = father.Data.Inherit();
            }
            // Set before validation so the stored job keeps its source line, which the name checks
            // use in their messages.
            tmp_job.Lineno = getnline(node);
            // The type is applied before the common properties, so job-type defaults are filled
            // first and explicit values override them.
            if (!SetNodeTypeProp(tmp_job, node))
            {
                return null;
            }
            if (!SetNodeCommProp(tmp_job, node))
            {
                return null;
            }
            // Set only for nodes that passed. CIRFlowCompile uses ModulObject to attach flow-level
            // errors to the right module.
            tmp_job.ModulObject = mFlowModul;
            return mJobTree.Add(father, tmp_job);

        }
        //递归迭代所有节点*/
        private void ReadAll(CIRPub.CTreeListNode<CData_Job> father, XElement node)
        {
            // Leaf elements are properties of their parent job, not jobs, so recursion stops at
            // them.
            if (!node.HasElements) return;
            // When this returns null, the children below receive null as parent and each starts
            // from a new CData_Job instead of inheriting.
            CTreeListNode<CData_Job> tmp_jobnode = DealOneFlowNode(father, node);

            List<XElement> all = node.Elements().ToList();
            for (int i = 0; i < all.Count; i++)
            {
                // Depth-first in document order, so parents always enter the tree before their
                // children.
                if (all[i].HasElements)
                    ReadAll(tmp_jobnode, all[i]);
            }



        }
        //检查基本流程框架是否存在,返回结果true/false
        //<serial> <begin><!--may more than one task--></begin> <!--must be single device-->
        //... <end><!--may more than one task--></end> <!--must be single device-->
        //</serial>
        private bool CheckBaseFrame(XElement rootnode)
        {
            // Checks only the outer frame. Leaf children such as name or period are skipped, while
            // the first child with its own elements must be begin and the last one must be end.
            if (rootnode.Name.ToString() != "serial")
            {
                mErrInfoContainer.Add(mFlowModul, 0, EComileInfoType.Error, "文件根节点必须为serial");
                return false;
            }
            List<XElement> all = rootnode.Elements().ToList();
            int i;
            // Example: serial with name, begin, a job element and end passes. The leaf name is
            // skipped, begin is the first compound child and end is the last.
            for (i = 0; i < all.Count; i++)
            {
                if (all[i].HasElements)
                {
                    if (all[i].Name.ToString() == "begin") break;
                    else
                    {
                        mErrInfoContainer.Add(mFlowModul, 0, EComileInfoType.Error, "文件缺乏begin或者end基本任务节点");
                        return false;
                    }
                }
            }

            // Scans from the end, so anything after end that has child elements fails the check.
            for (i = all.Count - 1; i >= 0; i--)
            {
                if (all[i].HasElements)
                {
                    if (all[i].Name.ToString() == "end") break;
                    else
                    {
                        mErrInfoContainer.Add(mFlowModul, 0, EComileInfoType.Error, "文件缺乏begin或者end基本任务节点");
                        return false;
                    }
                }
            }
            // A root with no compound children at all ends both loops without a mismatch and
            // passes.
            return true;
        }
        /// <summary>
        /// Returns the jobs of the most recently compiled module. CIRFlowCompile calls it right
        /// after each Compile.
        /// </summary>
        public List<CData_Job> GetJobList()
        {
            return mJobTree.ToList();
        }

        /// <summary>
        /// Runs the stages in order: XML syntax, frame check, node reading. A failure in either of
        /// the first two returns false before any node is read.
        /// </summary>
        public bool Compile(CData_Modul mflowModul)
        {
            // Reset per module, because the instance is shared across all modules of a flow.
            this.HasErr = false;
            //清理该模块数据
            mErrInfoContainer.ClearByDataObject(mflowModul);
            // The previous errors of this module object were cleared on the line above, so only
            // this run's findings remain against it.
            mCompileInfo.Add(mflowModul.FlowName, "正在分析模块" + mflowModul.ModulName + "XML语法", 2);
            if (!mXMLCompile.Compile(mflowModul))
            {
                mCompileInfo.Add(mflowModul.FlowName, "模块" + mflowModul.ModulName + "XML语法出错", 2);
                return false;
            }
            // Cleared only once the XML has passed, before any node of this module is added.
            mJobTree.Clear();
            // Must be set before parsing, since every helper logs its errors against mFlowModul.
            this.mFlowModul = mflowModul;

            XElement root = GetFlowRoot(this.mFlowModul.XMLString);
            mCompileInfo.Add(mflowModul.FlowName, "正在分析模块" + mflowModul.ModulName + "CIR流程语法与规则", 2);
            mCompileInfo.Add(mflowModul.FlowName, "检查模块" + mflowModul.ModulName + "的基本结构<serial><begin></begin><end></end></serial>", 2);
            if (!CheckBaseFrame(root))
            {
                mCompileInfo.Add(mflowModul.FlowName, "模块" + mflowModul.ModulName + "的基本结构错误", 1);
                return false;
            }
            mCompileInfo.Add(mflowModul.FlowName, "开始分析模块" + mflowModul.ModulName + "的节点信息", 5);
            // The root serial becomes the tree root with a null parent, so it starts from a new
            // job rather than an inherited one.
            ReadAll(null, root);//编译所有子节点
            // True when no checked error set HasErr during this run. Warnings other than the one
            // for an element without properties do not affect it.
            return !HasErr;
        }
    }
}
