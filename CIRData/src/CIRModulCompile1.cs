/*
 * Parses a module's XML job definition into a tree of CData_Job nodes held in the module's job
 * container. Compile resets the node counter, clears the container and calls GetFlowRoot, which
 * loads the XML, adds a data-less root plus any top-level declaration and comments, and returns
 * the first top-level serial element. ReadAll walks that element depth-first. IsFlowJobNode
 * decides which XML nodes become jobs, DealOneFlowNode builds each job from its parent, its
 * element name and its child elements, and AddNodeToTree attaches it and numbers it. mTreeRoot,
 * mFlowModul and mNodeNo hold per-run state, so an instance compiles one module at a time.
 */
using System;
using System.Xml;
using CIRPub;

namespace CIRData
{
    public class CIRModulCompile1
    {
        private CDataContainer_CompileErrInfo mErrInfoContainer;

        /// <summary>
        /// Job type registry looked up by element name, both to accept an element as a job and to
        /// supply default parameter values.
        /// </summary>
        private CDataContainer_JobType mJobTypeList;

        private CDataContainer_CtlNode mCtlNodeList;

        private CTreeList<CData_Job> mJobTree;

        /// <summary>
        /// Target module set by Compile; AddNodeToTree writes into its DataContainer_Job.
        /// </summary>
        private CData_Modul mFlowModul;

        /// <summary>
        /// Root created by GetFlowRoot with null Data; that null tells DealOneFlowNode to start the
        /// top-level serial from a fresh job instead of inheriting.
        /// </summary>
        private CTreeListNode<CData_Job> mTreeRoot;

        private CompileFlag mCompileFlag;

        private bool HasErr;

        /// <summary>
        /// Next ID to hand out; Compile resets it to 0 on each run.
        /// </summary>
        private int mNodeNo;

        public CIRModulCompile1(
            CDataContainer_CompileErrInfo merrInfoContainer,
            CDataContainer_JobType mjobTypeList,
            CDataContainer_CtlNode mctlNodeList
            )
        {
            mErrInfoContainer = merrInfoContainer;
            mJobTypeList = mjobTypeList;
            mCtlNodeList = mctlNodeList;
        }

        /// <summary>
        /// In Modul mode, which Compile sets, job and group nodes get consecutive IDs in the order
        /// they are added. ReadAll adds a parent before its children, so this is depth-first
        /// pre-order. Comments, declarations and the null root take no ID. For example,
        /// &lt;serial&gt;&lt;a/&gt;&lt;!--c--&gt;&lt;b/&gt;&lt;/serial&gt; with a and b registered
        /// gives serial 0, a 1, b 2.
        /// </summary>
        private CTreeListNode<CData_Job> AddNodeToTree(CTreeListNode<CData_Job> father, CData_Job job)
        {
            if (mCompileFlag == CompileFlag.Modul)
            {
                if (job != null)
                {
                    if (job.NodeAttr == EJobNodeAttr.jnaJobNode
                        || job.NodeAttr == EJobNodeAttr.jnaGroupNode)
                    {
                        job.NodeID = mNodeNo++;
                    }
                }
                return mFlowModul.DataContainer_Job.Add(father, job);
            }
            else
                return mJobTree.Add(father, job);
        }

        /// <summary>
        /// Returns the first direct child of type Text; CDATA sections and nested elements are
        /// other node types and are skipped. "&lt;name&gt;x&lt;!--c--&gt;y&lt;/name&gt;" yields
        /// "x", and an element with no text yields "".
        /// </summary>
        private string GetNodeValue(XmlNode node)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].NodeType == XmlNodeType.Text)
                {
                    return node.ChildNodes[i].Value;
                }
            }
            return "";
        }

        private XmlNode GetFlowRoot(string xml)
        {
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the text
            // refers to.
            xmldoc.XmlResolver = null;
            // Malformed XML throws XmlException here, after Compile has already cleared the
            // container and before the root exists.
            xmldoc.LoadXml(xml);
            // The root is added before scanning so that a leading declaration and comments can be
            // attached under it.
            mTreeRoot = AddNodeToTree(null, null);
            // Only document-level children are scanned. Anything after the serial element is not
            // reached, and a document whose element is not named serial yields null.
            foreach (XmlNode node in xmldoc.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.XmlDeclaration)
                {
                    CData_Job job_obj = new CData_Job();
                    job_obj.NodeAttr = EJobNodeAttr.jnaXmlDeclaration;
                    job_obj.Comment = node.Value;
                    this.AddNodeToTree(mTreeRoot, job_obj);
                }
                else if (node.NodeType == XmlNodeType.Comment)
                {
                    CData_Job job_obj = new CData_Job();
                    job_obj.NodeAttr = EJobNodeAttr.jnaComment;
                    job_obj.Comment = node.Value;
                    this.AddNodeToTree(mTreeRoot, job_obj);
                }
                else if (node.NodeType == XmlNodeType.Element
                    && node.Name == "serial")
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Comments are always kept as tree nodes, text and other non-element nodes are dropped,
        /// and an element counts if its name is a registered job type or is serial or parallel.
        /// </summary>
        private bool IsFlowJobNode(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Comment)
            {
                return true;
            }
            else if (node.NodeType != XmlNodeType.Element)
            {
                return false;
            }
            CData_JobType job_type;
            job_type = mJobTypeList.GetByName(node.Name.ToString());
            if (job_type != null)
            {
                return true;
            }
            if (node.Name.ToString() != "serial" && node.Name.ToString() != "parallel")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only direct child elements are read, matched by exact, case-sensitive name. Unknown
        /// names are ignored, and a repeated element overwrites the earlier value. Every CAttrValue
        /// built here is flagged vfSelf to mark it as set on this node. Always returns true.
        /// </summary>
        private bool SetNodeCommProp(CData_Job jobobject, XmlNode node)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].NodeType == XmlNodeType.Element)
                {
                    XmlNode node0 = node.ChildNodes[i];
                    string xmlstr = node0.Name.ToString();
                    if (xmlstr == "name")
                    {
                        string value = GetNodeValue(node0);
                        jobobject.Name = value;
                    }
                    else if (xmlstr == "progname")
                    {
                        string value = GetNodeValue(node0);
                        jobobject.ProgName = value;
                    }
                    else if (xmlstr == "monititle")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.MoniTitle = value;
                    }
                    else if (xmlstr == "para")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.Para = value;
                    }
                    else if (xmlstr == "exppara")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.ExpPara = value;
                    }
                    else if (xmlstr == "jobdesc")
                    {
                        string value = GetNodeValue(node0);
                        jobobject.Desc = value;
                    }
                    else if (xmlstr == "agentid")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.AgentID = value;
                    }
                    else if (xmlstr == "maxnum")
                    {
                        CAttrValue<int> value = new CAttrValue<int>();
                        value.vflag = EValueFlag.vfSelf;
                        // Unparsable text and negative numbers both become 1, but 0 is kept: "-2"
                        // gives 1, "0" gives 0, "abc" gives 1.
                        try
                        {
                            value.value = int.Parse(GetNodeValue(node0));
                        }
                        catch (Exception ex0)
                        {
                            value.value = 1;
                        }
                        if (value.value < 0)
                        {
                            value.value = 1;
                        }
                        jobobject.MaxNum = value;
                    }
                    else if (xmlstr == "cycle")
                    {
                        CAttrValue<int> value = new CAttrValue<int>();
                        value.vflag = EValueFlag.vfSelf;
                        // Cycle has a minimum of 1, so "0" and "-5" both become 1, as does
                        // unparsable text.
                        try
                        {
                            value.value = int.Parse(GetNodeValue(node0));
                        }
                        catch (Exception ex0)
                        {
                            value.value = 1;
                        }
                        if (value.value < 1)
                        {
                            value.value = 1;
                        }
                        jobobject.Cycle = value;
                    }
                    else if (xmlstr == "ignoreerr")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        try
                        {
                            value.value = GetNodeValue(node0);
                        }
                        catch (Exception ex0)
                        {
                            value.value = "N";
                        }
                        // Anything other than an exact "Y" is normalised to "N", so "y" and "yes"
                        // become "N".
                        if (value.value != "Y")
                        {
                            value.value = "N";
                        }
                        jobobject.IgnoreErr = value;
                    }
                    else if (xmlstr == "lean")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.Lean = value;
                    }
                    else if (xmlstr == "ostr")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.Ostr = value;
                    }
                    else if (xmlstr == "period")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.Period = value;
                    }
                    else if (xmlstr == "datetype")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.DateType = value;
                    }
                    else if (xmlstr == "condition")
                    {
                        CAttrValue<string> value = new CAttrValue<string>();
                        value.vflag = EValueFlag.vfSelf;
                        value.value = GetNodeValue(node0);
                        jobobject.Condition = value;
                    }
                    else if (xmlstr == "addlimtval")
                    {
                        CAttrValue<int> value = new CAttrValue<int>();
                        value.vflag = EValueFlag.vfSelf;
                        int temp = 0;
                        // Text that is not an integer falls back to 10; negative numbers are kept
                        // as written.
                        if (int.TryParse(GetNodeValue(node0), out temp))
                        {
                            value.value = temp;
                        }
                        else
                        {
                            value.value = 10;
                        }
                        jobobject.AddLimtValue = value;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// serial and parallel become group nodes with the matching run attribute. Any other name
        /// is taken as a registered job type and becomes a job node whose type name comes from the
        /// registry entry.
        /// </summary>
        private bool SetNodeTypeProp(CData_Job jobobject, XmlNode node)
        {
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
                CAttrValue<string> value = new CAttrValue<string>();
                CData_JobType job_type;
                job_type = mJobTypeList.GetByName(node.Name.ToString());
                jobobject.NodeAttr = EJobNodeAttr.jnaJobNode;
                jobobject.RunAttr = EJobRunAttr.jraJobNode;
                // DealOneFlowNode calls this before SetNodeCommProp, so this length check sees the
                // inherited or fresh value; a para or exppara child element read afterwards
                // replaces the vfDefault value with a vfSelf one.
                if (PubBase.base_StrLen(jobobject.Para.value) <= 0)
                {
                    value.value = job_type.DefaultPara;
                    value.vflag = EValueFlag.vfDefault;
                    jobobject.Para = value;
                }
                if (PubBase.base_StrLen(jobobject.ExpPara.value) <= 0)
                {
                    value.value = job_type.DefaultExpPara;
                    value.vflag = EValueFlag.vfDefault;
                    jobobject.ExpPara = value;
                }
                jobobject.TypeName = job_type.TypeName;
            }
            return true;
        }

        /// <summary>
        /// A comment becomes a comment node carrying its text and inherits nothing. Any other node
        /// starts from father.Data.Inherit(), except under the data-less root, where it starts from
        /// a new CData_Job; the type and then the element's own properties are applied before it is
        /// attached.
        /// </summary>
        private CTreeListNode<CData_Job> DealOneFlowNode(
            CTreeListNode<CData_Job> father,
            System.Xml.XmlNode node
            )
        {
            if (node.NodeType == XmlNodeType.Comment)
            {
                CData_Job job_object;
                job_object = new CData_Job();
                job_object.NodeAttr = EJobNodeAttr.jnaComment;
                job_object.Comment = node.Value;
                return this.AddNodeToTree(father, job_object);
            }
            CData_Job jobobject;
            if (father.Data == null)
            {
                jobobject = new CData_Job();
            }
            else
            {
                jobobject = father.Data.Inherit();
            }
            if (!this.SetNodeTypeProp(jobobject, node))
            {
                return null;
            }
            if (!this.SetNodeCommProp(jobobject, node))
            {
                return null;
            }
            return this.AddNodeToTree(father, jobobject);
        }

        /// <summary>
        /// Once father is a job node this returns at once, so a job's child elements such as name
        /// or para are never treated as jobs and are read only through SetNodeCommProp. Group nodes
        /// recurse into every child, and IsFlowJobNode discards the children that are not jobs.
        /// </summary>
        private void ReadAll(
            CTreeListNode<CData_Job> father,
            System.Xml.XmlNode node
            )
        {
            if (father.Data != null && father.Data.NodeAttr == EJobNodeAttr.jnaJobNode)
            {
                return;
            }
            if (!IsFlowJobNode(node))
            {
                return;
            }
            CTreeListNode<CData_Job> obj0 = DealOneFlowNode(father, node);
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                ReadAll(obj0, node.ChildNodes[i]);
            }
        }

        /// <summary>
        /// The container is cleared before parsing, so a failed or rootless compile leaves it
        /// without the previous tree.
        /// </summary>
        public void Compile(
            CData_Modul mflowModul
            )
        {
            mNodeNo = 0;
            mCompileFlag = CompileFlag.Modul;
            mFlowModul = mflowModul;
            mFlowModul.DataContainer_Job.Clear();
            System.Xml.XmlNode xmlroot = GetFlowRoot(mFlowModul.XMLString);
            // Without a top-level serial element the tree keeps only its root.
            if (xmlroot != null)
            {
                ReadAll(mTreeRoot, xmlroot);
            }
        }
    }
}
