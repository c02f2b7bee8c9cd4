/*
 * Parses a control configuration XML string into the three containers passed to the constructor,
 * and rebuilds the same XML from them. The containers hold job types, control nodes and apps.
 * ConvertFromXML clears the control node and app containers, but not the job type container. It
 * then reads the document in a fixed order: job types, then control nodes with their apps and
 * parameters, then the node hierarchy. The hierarchy comes last because it finds already-loaded
 * nodes by name and sets their type and parent. ConvertToXml writes the sections in the same order
 * and uses the same element names, so a parsed document can be written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CIRPub;

namespace CIRData
{
    public class CIRParCTLConfig
    {

        /// <summary>
        /// These three references come from the constructor and are shared with the caller. Parsing
        /// fills the caller's containers directly, and serialising reads from them.
        /// </summary>
        CDataContainer_CtlNode mDataContainer_CtlNode;
        CDataContainer_JobType mDataContainer_JobType;
        CDataContainer_App mDataContainer_App;

        /// <summary>
        /// Any parse failure is replaced by a CIRException of type excpSystem. The original
        /// exception and its line details do not travel with it.
        /// </summary>
        private XElement GetRootNodeForCFG(String xmlstring)
        {
            try
            {
                XDocument xmldoc = XDocument.Parse(xmlstring, LoadOptions.SetLineInfo);
                return xmldoc.Root;
            }
            catch (Exception )
            {
                throw new CIRException("初始化XML信息失败", EExcptionType.excpSystem);
            }

        }

        /// <summary>
        /// Reads one jobtype element and adds exactly one job type to the shared container, even if
        /// no child matched. Unknown child names are ignored. If a child repeats, the later value
        /// overwrites the earlier. "type" is parsed with Int32.Parse, so a non-numeric value throws
        /// a FormatException, and nothing in this class catches it.
        /// </summary>
        private void ParJobTypeNode(XElement element)
        {
            List<XElement> list = element.Elements().ToList();

            CData_JobType mjobtype = new CData_JobType();

            foreach (XElement item in list)
            {
                if (item.Name == "typename")
                {
                    mjobtype.TypeName = item.Value;
                }
                else if (item.Name == "description")
                {
                    mjobtype.Description = item.Value;
                }
                else if (item.Name == "type")
                {
                    mjobtype.TypeID = Int32.Parse(item.Value);
                }
                else if (item.Name == "pluginname")
                {
                    mjobtype.PlugName = item.Value;
                }
                else if (item.Name == "stopplugin")
                {
                    mjobtype.StopPlugin = item.Value;
                }
                else if (item.Name == "defaultpara")
                {
                    mjobtype.DefaultPara = item.Value;
                }
                else if (item.Name == "defaultexppara")
                {
                    mjobtype.DefaultExpPara = item.Value;
                }
                else if (item.Name == "successv")
                {
                    mjobtype.SuccessV = item.Value;
                }
                else if (item.Name == "failedv")
                {
                    mjobtype.FailedV = item.Value;
                }
                else if (item.Name == "errorv")
                {
                    mjobtype.ErrorV = item.Value;
                }
                else if (item.Name == "ignoreerv")
                {
                    mjobtype.IgnoreerV = item.Value;
                }
                else if (item.Name == "relapicname")
                {
                    mjobtype.RelaPicName = item.Value;
                }
                else if (item.Name == "treepicname")
                {
                    mjobtype.TreePicName = item.Value;
                }

            }

            mDataContainer_JobType.Add(mjobtype);
        }

        /// <summary>
        /// Only direct "jobtype" children are read. Other children of def-jobtype are skipped.
        /// </summary>
        private void ParJobTypesNode(XElement element)
        {
            List<XElement> list = element.Elements().ToList();
            foreach (XElement item in list)
            {
                if (item.Name.ToString() == "jobtype")
                {
                    ParJobTypeNode(item);
                }

            }
        }

        /// <summary>
        /// Builds a StructPara from one para element and hands it to the node's parameter
        /// container. Any paratype text other than exactly "date" becomes comm. For encry, only "y"
        /// or "Y" mean encrypted. When an element is missing, that field keeps whatever a new
        /// StructPara holds.
        /// </summary>
        private void ParParaNode(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();

            StructPara mCtlNodePara = new StructPara();

            foreach (XElement item in list)
            {
                if (item.Name == "name")
                {
                    mCtlNodePara.ParaName = item.Value;
                }
                else if (item.Name == "value")
                {
                    mCtlNodePara.ParaValue = item.Value;
                }
                else if (item.Name == "paratype")
                {
                    if (item.Value == "date")
                    {
                        mCtlNodePara.ParaType = ParaType.date;
                    }
                    else
                    {
                        mCtlNodePara.ParaType = ParaType.comm;
                    }
                }
                else if (item.Name == "encry")
                {
                    if (item.Value == "y" || item.Value == "Y")
                    {
                        mCtlNodePara.IsEncryption = true;
                    }
                    else
                    {
                        mCtlNodePara.IsEncryption = false;
                    }
                }

            }
            ctlnode.DataContainer_CtlNodePara.Add(mCtlNodePara);

        }

        private void ParParasNode(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();

            foreach (XElement item in list)
            {
                if (item.Name == "para")
                {
                    ParParaNode(item, ctlnode);
                }
            }
        }

        /// <summary>
        /// The app is added to the shared app container, not to the control node. The node is
        /// linked only through app.CtlNode. AppsToXML later regroups apps by matching node names.
        /// </summary>
        private void ParAppNode(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();
            CData_App app = new CData_App();
            foreach (XElement item in list)
            {
                if (item.Name == "name")
                {
                    app.AppName = item.Value;
                }
                else if (item.Name == "bz")
                {
                    app.AppBZ = item.Value;
                }
                else if (item.Name == "appid")
                {
                    // If appid is not a valid integer, AppID is left unchanged instead of raising
                    // an error.
                    int tmp = 0;
                    if (Int32.TryParse(item.Value, out tmp))
                        app.AppID = tmp;
                }

            }
            app.CtlNode = ctlnode;
            mDataContainer_App.Add(app);
        }

        private void ParAppsNode(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();
            foreach (XElement item in list)
            {
                if (item.Name == "app")
                {
                    ParAppNode(item, ctlnode);
                }
            }
        }

        /// <summary>
        /// Reads one ctlnode element. The def-app and def-para children are only remembered during
        /// the loop, and they are parsed after the node is added. Because of this they may appear
        /// in any order relative to the scalar fields. If either appears more than once, the last
        /// one is the one parsed.
        /// </summary>
        private void ParCtlNodeNode(XElement element)
        {
            List<XElement> list = element.Elements().ToList();

            CData_CtlNode mctl = new CData_CtlNode();

            XElement def_app_node = null;
            XElement def_para_node = null;
            // tmp is reused by every TryParse below. A failed parse leaves the matching property
            // untouched rather than writing the zero that TryParse outputs.
            int tmp = 0;

            foreach (XElement item in list)
            {
                if (item.Name == "id")
                {
                    // id and port use int.Parse and throw on bad input. The other numeric fields
                    // use TryParse and are skipped without error.
                    mctl.CtlID = int.Parse(item.Value);
                }
                else if (item.Name == "name")
                {
                    mctl.Name = item.Value;
                }
                else if (item.Name == "ip")
                {
                    mctl.IP = item.Value;
                }
                else if (item.Name == "port")
                {
                    mctl.Port = int.Parse(item.Value);
                }
                else if (item.Name == "runmaxnum")
                {
                    if (Int32.TryParse(item.Value, out tmp))
                    {
                        mctl.MaxParallel = tmp;
                    }
                }
                else if (item.Name == "maxaddlimtval")
                {
                    if (Int32.TryParse(item.Value, out tmp))
                    {
                        mctl.MaxLimit = tmp;
                    }
                }
                else if (item.Name == "errdelay")
                {
                    if (Int32.TryParse(item.Value, out tmp))
                    {
                        mctl.ResetErrorInterval = tmp;
                    }
                }
                else if (item.Name == "logsavedays")
                {
                    if (Int32.TryParse(item.Value, out tmp))
                    {
                        mctl.LogSaveDays = tmp;
                    }
                }
                else if (item.Name == "hissavedays")
                {
                    if (Int32.TryParse(item.Value, out tmp))
                    {
                        mctl.HisSaveDays = tmp;
                    }
                }
                else if (item.Name == "scandelay")
                {
                    if (Int32.TryParse(item.Value, out tmp))
                    {
                        mctl.ScanProcInterval = tmp;
                    }
                }
                else if (item.Name == "desc")
                {
                    mctl.Desc = item.Value;
                }
                else if (item.Name == "def-app")
                {
                    def_app_node = item;
                }
                else if (item.Name == "def-para")
                {
                    def_para_node = item;
                }
            }
            // The node goes into the shared container before its apps and parameters are parsed.
            mDataContainer_CtlNode.Add(mctl);
            if (def_app_node != null)
            {
                ParAppsNode(def_app_node, mctl);
            }

            if (def_para_node != null)
            {
                ParParasNode(def_para_node, mctl);
            }
        }

        private void ParCtlNodesNode(XElement element)
        {
            List<XElement> list = element.Elements().ToList();
            foreach (XElement item in list)
            {
                if (item.Name == "ctlnode")
                {
                    ParCtlNodeNode(item);
                }
            }
        }

        /// <summary>
        /// This is the innermost level of the hierarchy. The first "name" child is looked up among
        /// the loaded nodes, marked as a secondary agent, and given the enclosing node as its
        /// LastCtlNode. An unknown name changes nothing.
        /// </summary>
        private void ParSagtNodeRela(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();
            CData_CtlNode node = null;
            foreach (XElement item in list)
            {
                if (item.Name == "name")
                {
                    node = mDataContainer_CtlNode.GetByName(item.Value);
                    if (node == null)
                        break;

                    node.LastCtlNode = ctlnode;
                    node.CtlNodeType = ECtlNodeType.cntSAgent;
                    break;
                }
            }


        }

        /// <summary>
        /// Marks the named node as a main agent under ctlnode. The name lookup runs in its own loop
        /// before the sagt-node loop, so each secondary agent gets the resolved node as its parent
        /// wherever the name element sits. An unknown name returns before any children are read.
        /// </summary>
        private void ParMagtNodeRela(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();
            CData_CtlNode node = null;
            XElement sagt_node = null;
            foreach (XElement item in list)
            {
                if (item.Name == "name")
                {
                    node = mDataContainer_CtlNode.GetByName(item.Value);
                    if (node == null)
                        return;
                    node.LastCtlNode = ctlnode;
                    node.CtlNodeType = ECtlNodeType.cntMAgent;
                    break;
                }
            }

            foreach (XElement item in list)
            {
                if (item.Name == "sagt-node")
                {
                    sagt_node = item;
                    ParSagtNodeRela(sagt_node, node);
                }

            }
        }

        /// <summary>
        /// Handles the server level in the same way. The named node becomes a server under the
        /// given node, and each magt-node child is then processed with the server as its parent.
        /// </summary>
        private void ParSrvNodeRela(XElement element, CData_CtlNode ctlnode)
        {
            List<XElement> list = element.Elements().ToList();
            CData_CtlNode node = null;
            XElement magt_node = null;
            foreach (XElement item in list)
            {
                if (item.Name == "name")
                {
                    node = mDataContainer_CtlNode.GetByName(item.Value);
                    if (node == null)
                        return;
                    node.CtlNodeType = ECtlNodeType.cntServer;
                    node.LastCtlNode = ctlnode;
                    break;
                }
            }

            foreach (XElement item in list)
            {
                if (item.Name == "magt-node")
                {
                    magt_node = item;
                    ParMagtNodeRela(magt_node, node);
                }

            }

        }

        /// <summary>
        /// This is the root level. The named node becomes the EM node, with a null LastCtlNode.
        /// Each srv-node child is then attached beneath it. Example: em-node E containing srv-node
        /// S containing magt-node M gives S a parent of E and M a parent of S.
        /// </summary>
        private void ParEMNodeRela(XElement element)
        {
            List<XElement> list = element.Elements().ToList();
            CData_CtlNode node = null;
            XElement srv_node = null;
            foreach (XElement item in list)
            {
                if (item.Name == "name")
                {
                    node = mDataContainer_CtlNode.GetByName(item.Value);
                    if (node == null)
                        return;
                    node.CtlNodeType = ECtlNodeType.cntEM;
                    node.LastCtlNode = null;
                    break;
                }
            }



            foreach (XElement item in list)
            {
                if (item.Name == "srv-node")
                {
                    srv_node = item;
                    ParSrvNodeRela(srv_node, node);
                }
            }
        }

        /// <summary>
        /// Only the first em-node inside def-noderela is processed. Any later ones are ignored.
        /// </summary>
        private void ParNodeRela(XElement element)
        {
            List<XElement> list = element.Elements().ToList();

            foreach (XElement item in list)
            {
                if (item.Name == "em-node")
                {
                    ParEMNodeRela(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Each section is handled only at its first occurrence under the root.
        /// </summary>
        private void ParAll(XElement rootnode)
        {
            List<XElement> list = rootnode.Elements().ToList();





            foreach (XElement item in list)
            {
                if (item.Name == "def-jobtype")
                {
                    ParJobTypesNode(item);
                    break;
                }
            }

            foreach (XElement item in list)
            {
                if (item.Name == "def-ctlnode")
                {

                    ParCtlNodesNode(item);
                    break;

                }
            }

            // The relation section is skipped when no control nodes were loaded, because every
            // relation step resolves node names through that container.
            if (mDataContainer_CtlNode.List.Count <= 0)
                return;




            foreach (XElement item in list)
            {
                if (item.Name == "def-noderela")
                {
                    ParNodeRela(item);
                    break;
                }
            }


        }

        /// <summary>
        /// Rebuilds def-jobtype with the same child names that ParJobTypeNode reads.
        /// </summary>
        private XDocument JobTypesToXml()
        {
            XDocument mXDocument = XDocument.Parse("<def-jobtype></def-jobtype>");

            for (int i = 0; i < mDataContainer_JobType.List.Count; i++)
            {
                XElement mXElement = new XElement("jobtype");

                CData_JobType mJobType = mDataContainer_JobType.List[i];

                // Job types named include, begin, end, flow or nulljob are left out of the output.
                if (mJobType.TypeName == "include" || mJobType.TypeName == "begin" || mJobType.TypeName == "end" || mJobType.TypeName == "flow" || mJobType.TypeName == "nulljob")
                    continue;

                XElement telement = new XElement("typename", mJobType.TypeName);
                mXElement.Add(telement);


                telement = new XElement("description", mJobType.Description);
                mXElement.Add(telement);


                telement = new XElement("type", mJobType.TypeID);
                mXElement.Add(telement);

                telement = new XElement("pluginname", mJobType.PlugName);
                mXElement.Add(telement);

                telement = new XElement("stopplugin", mJobType.StopPlugin);
                mXElement.Add(telement);

                telement = new XElement("defaultpara", mJobType.DefaultPara);
                mXElement.Add(telement);


                telement = new XElement("defaultexppara", mJobType.DefaultExpPara);
                mXElement.Add(telement);

                telement = new XElement("successv", mJobType.SuccessV);
                mXElement.Add(telement);

                telement = new XElement("failedv", mJobType.FailedV);
                mXElement.Add(telement);

                telement = new XElement("errorv", mJobType.ErrorV);
                mXElement.Add(telement);

                telement = new XElement("ignoreerv", mJobType.IgnoreerV);
                mXElement.Add(telement);


                telement = new XElement("relapicname", mJobType.RelaPicName);
                mXElement.Add(telement);


                telement = new XElement("treepicname", mJobType.TreePicName);
                mXElement.Add(telement);


                mXDocument.Root.Add(mXElement);

            }

            return mXDocument;
        }

        /// <summary>
        /// Rebuilds the hierarchy from each node's CtlNodeType and LastCtlNode. Nodes are grouped
        /// by type and nested with four loops. A child is attached when its LastCtlNode's name
        /// equals the candidate parent's name, so matching is by name, not by reference. Example:
        /// EM "E", server "S" with parent E, main agent "M" with parent S, and secondary agent "A"
        /// with parent M give em-node(name E, srv-node(name S, magt-node(name M, sagt-node(name
        /// A)))).
        /// </summary>
        private XDocument NodeRelaToXML()
        {
            XDocument mXml = XDocument.Parse("<def-noderela></def-noderela>");

            // All EM nodes share this single em-node element. With several EM nodes, each one adds
            // another name child here.
            XElement em_node = new XElement("em-node");

            List<CData_CtlNode> lem_node = mDataContainer_CtlNode.List.Where(c => c.CtlNodeType == ECtlNodeType.cntEM).ToList();
            List<CData_CtlNode> lsrv_node = mDataContainer_CtlNode.List.Where(c => c.CtlNodeType == ECtlNodeType.cntServer).ToList();
            List<CData_CtlNode> lmagt_node = mDataContainer_CtlNode.List.Where(c => c.CtlNodeType == ECtlNodeType.cntMAgent).ToList();
            List<CData_CtlNode> lsagt_node = mDataContainer_CtlNode.List.Where(c => c.CtlNodeType == ECtlNodeType.cntSAgent).ToList();

            for (int i = 0; i < lem_node.Count; i++)
            {
                XElement mNameElement = new XElement("name", lem_node[i].Name);

                em_node.Add(mNameElement);
                // A fresh srv-node element is built for every EM node. It is added only when the
                // server's parent name equals that EM's name.
                for (int j = 0; j < lsrv_node.Count; j++)
                {
                    XElement srv_node = new XElement("srv-node");

                    XElement mSrvNameElement = new XElement("name", lsrv_node[j].Name);

                    srv_node.Add(mSrvNameElement);

                    for (int k = 0; k < lmagt_node.Count; k++)
                    {
                        XElement magt_node = new XElement("magt-node");

                        XElement mMagtNameElement = new XElement("name", lmagt_node[k].Name);

                        magt_node.Add(mMagtNameElement);

                        for (int l = 0; l < lsagt_node.Count; l++)
                        {



                            XElement sagt_node = new XElement("sagt-node");

                            XElement mSagtNameElement = new XElement("name", lsagt_node[l].Name);

                            sagt_node.Add(mSagtNameElement);

                            if (lsagt_node[l].LastCtlNode.Name ==
                                lmagt_node[k].Name)
                            {
                                magt_node.Add(sagt_node);
                            }

                        }
                        if (lmagt_node[k].LastCtlNode.Name ==
                            lsrv_node[j].Name)
                        {
                            srv_node.Add(magt_node);
                        }

                    }

                    if (lsrv_node[j].LastCtlNode.Name ==
                        lem_node[i].Name)
                    {
                        em_node.Add(srv_node);
                    }
                }
            }

            mXml.Root.Add(em_node);

            return mXml;
        }

        /// <summary>
        /// Writes the node's parameters back in the format ParParaNode reads.
        /// </summary>
        private XDocument ParasToXML(CData_CtlNode ctlnode)
        {
            XDocument mXDocument = XDocument.Parse("<def-para></def-para>");

            for (int i = 0; i < ctlnode.DataContainer_CtlNodePara.List.Count; i++)
            {
                XElement mXElement = new XElement("para", "");
                CData_Para mPara = ctlnode.DataContainer_CtlNodePara.List[i];

                XElement telement = new XElement("name", mPara.ParaName);
                mXElement.Add(telement);


                // Written through the ParaValue getter. For a parameter named "sysdate", the
                // output holds the current date, not the stored value.
                telement = new XElement("value", mPara.ParaValue);
                mXElement.Add(telement);


                // The enum name is written, which gives "date" or "comm", the text ParParaNode
                // maps back to the same type.
                telement = new XElement("paratype", mPara.Type.ToString());
                mXElement.Add(telement);

                string encry;
                // Written as "Y" or "N". The parser treats only "y" or "Y" as true.
                if (mPara.IsEncryption)
                    encry = "Y";
                else
                    encry = "N";

                telement = new XElement("encry", encry);
                mXElement.Add(telement);


                mXDocument.Root.Add(mXElement);
            }

            return mXDocument;
        }

        /// <summary>
        /// Scans every app in the shared container and keeps only those whose CtlNode name equals
        /// this node's name.
        /// </summary>
        private XDocument AppsToXML(CData_CtlNode ctlnode)
        {
            XDocument mXDocument = XDocument.Parse("<def-app></def-app>");

            for (int i = 0; i < mDataContainer_App.List.Count; i++)
            {
                XElement mXElement = new XElement("app");
                CData_App mapp = mDataContainer_App.List[i];

                if (ctlnode.Name != mapp.CtlNode.Name)
                    continue;

                XElement telement = new XElement("appid", mapp.AppID);
                mXElement.Add(telement);

                telement = new XElement("name", mapp.AppName);
                mXElement.Add(telement);


                telement = new XElement("bz", mapp.AppBZ);
                mXElement.Add(telement);

                mXDocument.Root.Add(mXElement);




            }

            return mXDocument;
        }

        /// <summary>
        /// Writes each control node with its scalar fields, then nests its def-app and def-para
        /// sections.
        /// </summary>
        private XDocument CtlNodesToXML()
        {
            XDocument mXDocument = XDocument.Parse("<def-ctlnode></def-ctlnode>");

            for (int i = 0; i < mDataContainer_CtlNode.List.Count; i++)
            {
                XElement mXElement = new XElement("ctlnode");
                CData_CtlNode mctl = mDataContainer_CtlNode.List[i];

                XElement telement = new XElement("id", mctl.CtlID);
                mXElement.Add(telement);

                telement = new XElement("name", mctl.Name);
                mXElement.Add(telement);


                telement = new XElement("desc", mctl.Desc);
                mXElement.Add(telement);

                telement = new XElement("ip", mctl.IP);
                mXElement.Add(telement);

                telement = new XElement("port", mctl.Port);
                mXElement.Add(telement);

                telement = new XElement("runmaxnum", mctl.MaxParallel);
                mXElement.Add(telement);

                telement = new XElement("maxaddlimtval", mctl.MaxLimit);
                mXElement.Add(telement);

                telement = new XElement("errdelay", mctl.ResetErrorInterval);
                mXElement.Add(telement);

                // These elements, and vjobflag, vjobrtime and plugmaxnum below, are always written
                // empty. The parser does not read them.
                telement = new XElement("msgcommlog", "");
                mXElement.Add(telement);

                telement = new XElement("msgscancel", "");
                mXElement.Add(telement);

                telement = new XElement("logsavedays", mctl.LogSaveDays);
                mXElement.Add(telement);

                telement = new XElement("vjobflag", "");
                mXElement.Add(telement);

                telement = new XElement("vjobrtime", "");
                mXElement.Add(telement);

                telement = new XElement("plugmaxnum", "");
                mXElement.Add(telement);

                telement = new XElement("hissavedays", mctl.HisSaveDays);
                mXElement.Add(telement);

                telement = new XElement("scandelay", mctl.ScanProcInterval);
                mXElement.Add(telement);


                XDocument mXAppDocument = AppsToXML(mctl);

                mXElement.Add(mXAppDocument.Root);


                XDocument mXParaDocument = ParasToXML(mctl);

                mXElement.Add(mXParaDocument.Root);


                mXDocument.Root.Add(mXElement);

            }

            return mXDocument;
        }

        /// <summary>
        /// The job type container is not cleared here. Repeated calls add the parsed job types
        /// again to what is already there.
        /// </summary>
        public void ConvertFromXML(String xmlstring)
        {
            mDataContainer_CtlNode.List.Clear();
            mDataContainer_App.List.Clear();
            XElement mRootNode = GetRootNodeForCFG(xmlstring);

            ParAll(mRootNode);

        }

        /// <summary>
        /// The three sections are placed under a fixed root element in the same order that ParAll
        /// reads them.
        /// </summary>
        public String ConvertToXml()
        {
            XDocument mDocument = XDocument.Parse("<zenrenix-cir></zenrenix-cir>");

            XDocument tXDocument = JobTypesToXml();

            XDocument tXDocument2 = CtlNodesToXML();

            XDocument tXDocument3 = NodeRelaToXML();

            mDocument.Root.Add(tXDocument.Root);

            mDocument.Root.Add(tXDocument2.Root);

            mDocument.Root.Add(tXDocument3.Root);

            return mDocument.ToString();
        }

        /// <summary>
        /// The containers are stored by reference, so data parsed later is visible to whoever
        /// passed them in.
        /// </summary>
        public CIRParCTLConfig(CDataContainer_CtlNode mContainer_CtlNode, CDataContainer_JobType mContainer_JobType, CDataContainer_App mContainer_App)
        {
            mDataContainer_CtlNode = mContainer_CtlNode;
            mDataContainer_JobType = mContainer_JobType;
            mDataContainer_App = mContainer_App;

        }

    }
}
