using System.IO;
using System.Xml;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// 编译功能: the one entry to the module and flow compilers. Errors go into the shared error
    /// container, progress messages into the shared compile info.
    /// </summary>
    public class CIRCompile
    {
        private static CIRMCalcPos mCIRMCalcPos = new CIRMCalcPos();

        private XMLCompile mXMLCompile;
        private CIRModulCompile mCIRModulCompile;
        private CIRModulCompile1 mCIRModulCompile1;
        private CIRFlowCompile mCIRFlowCompile;
        private CIRMCompileGX mCIRMCompileGX = new CIRMCompileGX();

        /// <summary>
        /// 位置计算(作业关系图、控制节点关系图)
        /// </summary>
        public static CIRMCalcPos MCIRMCalcPos
        {
            get { return mCIRMCalcPos; }
        }

        public CIRCompile(CDataContainer_CompileErrInfo errinfo, CData_CompileInfo compileinfo,
                          CDataContainer_JobType jobtypelist, CDataContainer_CtlNode ctlnodelist)
        {
            mXMLCompile = new XMLCompile(errinfo);
            mCIRModulCompile = new CIRModulCompile(errinfo, compileinfo, jobtypelist, ctlnodelist);
            mCIRModulCompile1 = new CIRModulCompile1(errinfo, jobtypelist, ctlnodelist);
            mCIRFlowCompile = new CIRFlowCompile(errinfo, compileinfo, mCIRModulCompile);
        }

        /// <summary>
        /// Rebuilds the module's job tree from its XML, then works out each job's predecessors
        /// (GXLean) and its place in the relation diagram (Pos). XML that does not parse is
        /// reported in the error container and leaves the tree as it was.
        /// </summary>
        public void CompileModulCodeToTree(CData_Modul modul)
        {
            if (!mXMLCompile.Compile(modul))
            {
                return;
            }
            mCIRModulCompile1.Compile(modul);
            mCIRMCompileGX.CompileGX(modul);
            mCIRMCalcPos.CalcPos(modul);
        }

        /// <summary>
        /// Checks every module of the flow and the rules across them (names, includes, start
        /// module).
        /// </summary>
        public void CompileFlow(CData_Flow flow)
        {
            mCIRFlowCompile.Compile(flow);
        }

        /// <summary>
        /// Writes the module's job tree back into its XML.
        /// </summary>
        public void CompileModulTreeToCode(CData_Modul modul)
        {
            modul.XMLString = new CIRMTreeCompile().GetXMLString(modul);
        }

        /// <summary>
        /// Checks the module's XML (syntax, frame, job types, properties) into the error container.
        /// </summary>
        public void CompileModul_Code(CData_Modul modul)
        {
            mCIRModulCompile.Compile(modul);
        }

        /// <summary>
        /// The XML indented by two spaces per level, lines ending in CRLF. Text that is not
        /// well-formed XML comes back unchanged.
        /// </summary>
        public string FormatXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException)
            {
                return xml;
            }
            StringWriter sw = new StringWriter();
            sw.NewLine = "\r\n";
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 2;
            doc.WriteTo(writer);
            writer.Flush();
            return sw.ToString();
        }
    }
}
