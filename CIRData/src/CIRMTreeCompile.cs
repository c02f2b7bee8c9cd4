/*
 * Turns a module's job tree into XML text in two passes. Compile walks the tree depth-first from
 * the root, numbering every node below the root in visit order. It fills each attribute marked
 * vfInherit from the already-resolved parent, so values flow down through several levels.
 * TreeToString then rebuilds the tree as an XmlDocument, expanding group nodes recursively through
 * AddAllNode and writing each job with OneJobNodeToXMLNode. Only values a node sets itself are
 * written, so inherited values live in the model but not in the XML. GetXMLString runs both passes
 * and changes the module's jobs as a side effect.
 */
using System.Collections.Generic;
using System.Text;
using CIRPub;
using System.Xml;
using System.IO;
using CIRResources;

namespace CIRData
{
    public class CIRMTreeCompile
    {
        /// <summary>
        /// Job container of the module being compiled; Compile sets it and DealOneFlowJobNode reads
        /// it while walking the tree.
        /// </summary>
        private CDataContainer_Job mCDataContainer_Job;
        /// <summary>
        /// Running counter for NodeID; Compile resets it to 0 and SetOneByParent pre-increments it,
        /// so the first numbered node gets 1.
        /// </summary>
        int nodeno;

        /// <summary>
        /// Builds one element named after the job's TypeName. A name child is always added.
        /// progname and jobdesc are added when their text is non-empty, and every other child only
        /// when the job sets that value itself (vfSelf). Children are appended in a fixed order, so
        /// their relative order never depends on which values are present.
        /// </summary>
        private XmlElement OneJobNodeToXMLNode(XmlDocument xmldoc, CData_Job job)
        {
            //节点的类型名
            XmlElement jobNode = xmldoc.CreateElement(job.TypeName);
            //名字
            XmlElement nameNode = xmldoc.CreateElement("name");
            // InnerText escapes markup characters such as < and &, so any name text becomes text
            // content rather than markup.
            nameNode.InnerText = job.Name;
            jobNode.AppendChild(nameNode);
            //执行的程序
            if (PubBase.base_StrLen(job.ProgName) > 0)
            {
                XmlElement prognameNode = xmldoc.CreateElement("progname");
                prognameNode.InnerText = job.ProgName;
                jobNode.AppendChild(prognameNode);
            }
            //监控名
            if (job.MoniTitle.vflag == EValueFlag.vfSelf)
            {
                XmlElement monititleNode = xmldoc.CreateElement("monititle");
                monititleNode.InnerText = job.MoniTitle.value;
                jobNode.AppendChild(monititleNode);
            }
            //程序参数
            if (job.Para.vflag == EValueFlag.vfSelf)
            {
                XmlElement paraNode = xmldoc.CreateElement("para");
                paraNode.InnerText = job.Para.value;
                jobNode.AppendChild(paraNode);
            }
            //程序扩展参数
            if (job.ExpPara.vflag == EValueFlag.vfSelf)
            {
                XmlElement exparaNode = xmldoc.CreateElement("exppara");
                exparaNode.InnerText = job.ExpPara.value;
                jobNode.AppendChild(exparaNode);
            }            
            //最大执行次数
            if (job.MaxNum.vflag == EValueFlag.vfSelf)
            {
                XmlElement maxnumNode = xmldoc.CreateElement("maxnum");
                maxnumNode.InnerText = job.MaxNum.value.ToString();
                jobNode.AppendChild(maxnumNode);
            }
            if (PubBase.base_StrLen(job.Desc) > 0)
            {
                XmlElement jobdesctNode = xmldoc.CreateElement("jobdesc");
                jobdesctNode.InnerText = job.Desc;
                jobNode.AppendChild(jobdesctNode);
            }
            //作业执行组ID
            if (job.AgentID.vflag == EValueFlag.vfSelf)
            {
                XmlElement agentidNode = xmldoc.CreateElement("agentid");
                agentidNode.InnerText = job.AgentID.value;
                jobNode.AppendChild(agentidNode);
            }
            //作业周期
            if (job.Cycle.vflag == EValueFlag.vfSelf)
            {
                XmlElement cycleNode = xmldoc.CreateElement("cycle");
                cycleNode.InnerText = job.Cycle.value.ToString();
                jobNode.AppendChild(cycleNode);
            }
            //忽略错误
            if (job.IgnoreErr.vflag == EValueFlag.vfSelf)
            {
                XmlElement ignoreerrNode = xmldoc.CreateElement("ignoreerr");
                if (job.IgnoreErr.value != null)
                {
                    ignoreerrNode.InnerText = job.IgnoreErr.value.ToString();
                }
                else
                {
                    // A self-set IgnoreErr with a null value still produces the element, holding
                    // the fixed text 否 instead of being left empty.
                    ignoreerrNode.InnerText = "否";
                }                
                jobNode.AppendChild(ignoreerrNode);
            }
            //节点周期
            if (job.Lean.vflag == EValueFlag.vfSelf)
            {
                XmlElement leanNode = xmldoc.CreateElement("lean");
                leanNode.InnerText = job.Lean.value;
                jobNode.AppendChild(leanNode);
            }
            //节点权限组
            if (job.Ostr.vflag == EValueFlag.vfSelf)
            {
                XmlElement ostrNode = xmldoc.CreateElement("ostr");
                ostrNode.InnerText = job.Ostr.value ;
                jobNode.AppendChild(ostrNode);
            }
            //调度时间段
            if (job.Period.vflag == EValueFlag.vfSelf)
            {
                XmlElement periodNode = xmldoc.CreateElement("period");
                periodNode.InnerText = job.Period.value;
                jobNode.AppendChild(periodNode);
            }
            //调度日期类型
            if (job.DateType.vflag == EValueFlag.vfSelf)
            {
                XmlElement datetypeNode = xmldoc.CreateElement("datetype");
                datetypeNode.InnerText = job.DateType.value;
                jobNode.AppendChild(datetypeNode);
            }
            //调度条件
            if (job.Condition.vflag == EValueFlag.vfSelf)
            {
                XmlElement conditionNode = xmldoc.CreateElement("condition");
                conditionNode.InnerText = job.Condition.value;
                jobNode.AppendChild(conditionNode);
            }
            //附加限制条件
            if (job.AddLimtValue.vflag == EValueFlag.vfSelf)
            {
                XmlElement addlimitvalueNode = xmldoc.CreateElement("addlimtval");
                addlimitvalueNode.InnerText = job.AddLimtValue.value.ToString();
                jobNode.AppendChild(addlimitvalueNode);
            }
            return jobNode;
        }

        /// <summary>
        /// Appends the children of one tree node under xmlnode. Comment nodes become XML comments
        /// and every other node becomes an element. Only group nodes are descended into, so the
        /// children of a non-group node are not written. Recursion depth equals the depth of group
        /// nesting.
        /// </summary>
        private void AddAllNode(System.Xml.XmlDocument xmldoc, System.Xml.XmlElement xmlnode, CTreeListNode<CData_Job> jobtreenode)
        {
            List<CTreeListNode<CData_Job>> ChildNodes = jobtreenode.Childs;
            for (int j = 0; j < ChildNodes.Count; j++)
            {
                // A comment node contributes only its Comment text; none of its job attributes are
                // written.
                if (ChildNodes[j].Data.NodeAttr == EJobNodeAttr.jnaComment)
                {
                    XmlComment c = xmldoc.CreateComment(ChildNodes[j].Data.Comment);
                    xmlnode.AppendChild(c);
                }
                else
                {
                    XmlElement jobNode = OneJobNodeToXMLNode(xmldoc, ChildNodes[j].Data);
                    xmlnode.AppendChild(jobNode);
                    if (ChildNodes[j].Data.NodeAttr == EJobNodeAttr.jnaGroupNode)
                    {
                        AddAllNode(xmldoc, jobNode, ChildNodes[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Handles three kinds of top-level child and skips any other NodeAttr found there.
        /// XmlDocument allows one document element, so a second top-level group node makes
        /// AppendChild throw. The declaration must also be the first node appended.
        /// </summary>
        private string TreeToString(CTreeList<CData_Job> tree)
        {
            XmlDocument xmldoc = new XmlDocument();

            CTreeListNode<CData_Job> rootnode = tree.Root;
            List<CTreeListNode<CData_Job>> ChildNodes = rootnode.Childs;
            for (int i = 0; i < ChildNodes.Count; i++)
            {
                if (ChildNodes[i].Data.NodeAttr == EJobNodeAttr.jnaXmlDeclaration)
                {
                    // The declaration always names version 1.0 and utf-8, whatever the job data
                    // holds, and that encoding decides the bytes Save writes below.
                    XmlDeclaration declaration = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                    xmldoc.AppendChild(declaration);
                }
                else if (ChildNodes[i].Data.NodeAttr == EJobNodeAttr.jnaGroupNode)
                {
                    XmlElement jobNode = OneJobNodeToXMLNode(xmldoc, ChildNodes[i].Data);
                    xmldoc.AppendChild(jobNode);
                    AddAllNode(xmldoc, jobNode, ChildNodes[i]);
                }
                else if (ChildNodes[i].Data.NodeAttr == EJobNodeAttr.jnaComment)
                {
                    XmlComment c = xmldoc.CreateComment(ChildNodes[i].Data.Comment);
                    xmldoc.AppendChild(c);
                }
            }
            System.IO.MemoryStream mstream = new System.IO.MemoryStream();
            xmldoc.Save(mstream);
            // Rewinding is needed because Save leaves the position at the end of the stream;
            // without it Read would copy no data.
            mstream.Seek(0, System.IO.SeekOrigin.Begin);
            int len = (int)mstream.Length;
            byte[] buffer = new byte[len];
            mstream.Read(buffer, 0, len);
            // The stream starts with the UTF-8 byte order mark; it is no part of the XML text.
            return Encoding.UTF8.GetString(buffer, 0, buffer.Length).TrimStart('\uFEFF');
        }


        /// <summary>
        /// Gives node the next NodeID, then, for each attribute flagged vfInherit, takes the
        /// parent's value and marks it vfInherit again. Parents are resolved before their children.
        /// With root → A (Para "x" set on A itself) → B (inherit) → C (inherit), both B and C end
        /// up holding "x". Attributes flagged vfSelf are left as they are, and ProgName, Desc and
        /// Name take no part.
        /// </summary>
        private void SetOneByParent(CData_Job parent, CData_Job node)
        {
            node.NodeID = ++nodeno;
            //监控名
            if (node.MoniTitle.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.MoniTitle;
                // The flag is set again because the parent's value may carry vfSelf; the child
                // must stay marked as inherited so OneJobNodeToXMLNode does not write the value
                // under the child.
                tmp.vflag = EValueFlag.vfInherit;
                node.MoniTitle = tmp;
            }
            //程序参数
            if (node.Para.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.Para ;
                tmp.vflag = EValueFlag.vfInherit;
                node.Para = tmp;
            }
            //程序扩展参数
            if (node.ExpPara.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.ExpPara;
                tmp.vflag = EValueFlag.vfInherit;
                node.ExpPara = tmp;
            }
            //作业执行组ID
            if (node.AgentID.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.AgentID;
                tmp.vflag = EValueFlag.vfInherit;
                node.AgentID = tmp;
            }
            //作业周期
            if (node.Lean.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.Lean;
                tmp.vflag = EValueFlag.vfInherit;
                node.Lean = tmp;
            }
            //节点权限组
            if (node.Ostr.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.Ostr;
                tmp.vflag = EValueFlag.vfInherit;
                node.Ostr = tmp;
            }
            //时间段
            if (node.Period.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.Period;
                tmp.vflag = EValueFlag.vfInherit;
                node.Period = tmp;
            }
            //日期类型
            if (node.DateType.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.DateType;
                tmp.vflag = EValueFlag.vfInherit;
                node.DateType = tmp;
            }
            //周期条件
            if (node.Condition.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.Condition;
                tmp.vflag = EValueFlag.vfInherit;
                node.Condition = tmp;
            }
            //周期附加条件
            if (node.AddLimtValue.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<int> tmp = parent.AddLimtValue;
                tmp.vflag = EValueFlag.vfInherit;
                node.AddLimtValue = tmp;
            }
            //最大执行次数
            if (node.MaxNum.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<int> tmp = parent.MaxNum;
                tmp.vflag = EValueFlag.vfInherit;
                node.MaxNum = tmp;
            }
            //迭代周期
            if (node.Cycle.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<int> tmp = parent.Cycle;
                tmp.vflag = EValueFlag.vfInherit;
                node.Cycle = tmp;
            }
            //忽略错误
            if (node.IgnoreErr.vflag == EValueFlag.vfInherit)
            {
                CAttrValue<string> tmp = parent.IgnoreErr;
                tmp.vflag = EValueFlag.vfInherit;
                node.IgnoreErr = tmp;
            }
        }
        /// <summary>
        /// 处理每一个流程节点
        /// 作用是进行数据继承
        /// </summary>
        /// <param name="node"></param>
        private void DealOneFlowJobNode(CData_Job parent, CTreeListNode<CData_Job> node)
        {
            CData_Job tmpjob = node.Data;
            // The root is passed with a null parent, so it gets no NodeID and inherits nothing;
            // its direct children inherit from it.
            if (parent != null)
            {
                //根据父节点更新次节点
                SetOneByParent(parent, tmpjob);
            }
            //获取流程节点的子节点
            List<CTreeListNode<CData_Job>> Nodes = mCDataContainer_Job.ChildNodes(node);
            // Children come from the job container here, while TreeToString reads Childs directly;
            // each child is resolved against this node after this node has itself been resolved.
            for (int i = 0; i < Nodes.Count; i++)
            {
                DealOneFlowJobNode(tmpjob, Nodes[i]);
            }
            return;
        }
        /// <summary>
        /// 模块的编译函数
        /// 作用是进行数据继承
        /// </summary>
        /// <param name="modul"></param>
        /// <returns></returns>
        public void Compile(CData_Modul modul)
        {
            // Compile can run again on another module: the container and counter are replaced, so
            // numbering restarts at 1 on each call.
            mCDataContainer_Job = modul.DataContainer_Job;
            nodeno = 0;
            CTreeListNode<CData_Job> rootnode = mCDataContainer_Job.RootNode();
            DealOneFlowJobNode(null, rootnode);
        }

        /// <summary>
        /// Compile runs first so that NodeIDs and inherited values in the module are current. The
        /// returned text carries no byte order mark.
        /// </summary>
        public string GetXMLString(CData_Modul modul)
        {
            Compile(modul);
            return TreeToString(modul.DataContainer_Job.TreeList);
        }

    }
}
