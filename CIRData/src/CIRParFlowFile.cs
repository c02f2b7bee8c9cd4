/*
 * Converts a flow object to and from XML text rooted at def-flow, which holds the flow's own
 * attributes followed by a def-module list and a def-para list. ConvertToXML puts the caller's
 * flow in mFlow, and FlowToXML writes its fields, then appends the roots built by ModuleToXML and
 * FlowParaToXML. ConvertFromXML creates a fresh flow in mFlow, and ParseFlow reads the child
 * elements in one pass. The module and parameter sections are parsed after that pass, and the
 * start module is resolved by name last. All private helpers work through the mFlow field, which
 * each public call sets first.
 */
#region using
using CIRPub;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
#endregion

namespace CIRData
{
	public class CIRParFlowFile
	{
		#region private
		/// <summary>
		/// Builds a def-para document with one para element per container entry, in list order,
		/// each holding name, value, paratype and encry children; ParsePara reads the same shape
		/// back.
		/// </summary>
		private XDocument FlowParaToXML(CDataContainer_Para mContainer_Para)
		{
			XDocument mXDoc = XDocument.Parse("<def-para></def-para>");

			for (int i = 0; i < mContainer_Para.List.Count; i++)
			{
				CData_Para mPara = mContainer_Para.List[i];

				XElement mXEle_para = new XElement("para", "");
				XElement mXEle_name = new XElement("name", mPara.ParaName);
				mXEle_para.Add(mXEle_name);

				XElement mXEle_value = new XElement("value", mPara.ParaValue);
				mXEle_para.Add(mXEle_value);

				// 变量类型
				string szparatype = "";
				// Every type other than comm is written as "date", so the file only ever carries
				// these two strings.
				if (mPara.Type == ParaType.comm)
				{
					szparatype = "comm";
				}
				else
				{
					szparatype = "date";
				}
				XElement mXEle_paratype = new XElement("paratype", szparatype);
				mXEle_para.Add(mXEle_paratype);

                 
				// 加密标志
				string szencry = "";
				// Stored as Y or N; ParsePara treats Y or y as true and any other text as false.
				if (mPara.IsEncryption == true)
				{
					szencry = "Y";
				}
				else
				{
					szencry = "N";
				}
				XElement mXEle_encry = new XElement("encry", szencry);
				mXEle_para.Add(mXEle_encry);

				mXDoc.Root.Add(mXEle_para);
			}
			return mXDoc;
		}
        
		/// <summary>
		/// Builds a def-module document with one module element (name, desc) per entry; an empty
		/// container gives an empty def-module root.
		/// </summary>
		private XDocument ModuleToXML(CDataContainer_Modul mContainer_Modul)
		{
			XDocument mXDoc_p = XDocument.Parse("<def-module></def-module>");

			for (int i = 0; i < mContainer_Modul.List.Count; i++)
			{
				CData_Modul mModul = mContainer_Modul.List[i];

				XElement mXEle = new XElement("module", "");
				XElement mXEle_name = new XElement("name", mModul.ModulName);
				mXEle.Add(mXEle_name);
				XElement mXEle_desc = new XElement("desc", mModul.Desc);
				mXEle.Add(mXEle_desc);
				mXDoc_p.Root.Add(mXEle);
			}
			return mXDoc_p;
		}

		/// <summary>
		/// Returns an empty def-flow when mFlow is null; otherwise the children follow a fixed
		/// order: appid, appname, flowname, flowid, desc, flowstate, startmodule, workdateparaname,
		/// issubflow, maxjob, def-module, def-para.
		/// </summary>
		private XDocument FlowToXML()
		{
			XDocument mXDoc_f = XDocument.Parse("<def-flow></def-flow>");

			if (mFlow != null)
			{
				// appid is reached through two Parent links, and ParseFlow has no appid branch, so
				// this value is written but not read back on load.
				XElement mXEle_Appid = new XElement("appid", mFlow.Parent.Parent.AppID);
				mXDoc_f.Root.Add(mXEle_Appid);

				XElement mXEle_AppName = new XElement("appname", mFlow.AppName);
				mXDoc_f.Root.Add(mXEle_AppName);

				XElement mXEle_FlowName = new XElement("flowname", mFlow.FlowName);
				mXDoc_f.Root.Add(mXEle_FlowName);

				XElement xXEle_Flowid = new XElement("flowid", mFlow.FlowID);
				mXDoc_f.Root.Add(xXEle_Flowid);

				XElement mXEle_Desc = new XElement("desc", mFlow.Desc);
				mXDoc_f.Root.Add(mXEle_Desc);

				// Each state is written as the exact identifier text of its enum member; a state
				// matching none of the branches leaves szstate null, and the flowstate element is
				// then empty.
				string szstate = null;
				if (mFlow.State == EFlowState.fstInit)
				{
					szstate = "fstInit";
				}
				else if (mFlow.State == EFlowState.fstPause)
				{
					szstate = "fstPause";
				}
				else if (mFlow.State == EFlowState.fstRunning)
				{
					szstate = "fstRunning";
				}
				else if (mFlow.State == EFlowState.fstBeginning)
				{
					szstate = "fstBeginning";
				}
				else if (mFlow.State == EFlowState.fstEndding)
				{
					szstate = "fstEndding";
				}
				else if (mFlow.State == EFlowState.fstIdle)
				{
					szstate = "fstIdle";
				}
				else if (mFlow.State == EFlowState.fstQuit)
				{
					szstate = "fstQuit";
				}
				else if (mFlow.State == EFlowState.fstEnd)
				{
					szstate = "fstEnd";
				}
				else if (mFlow.State == EFlowState.fstQuitting)
				{
					szstate = "fstQuitting";
				}
				else if (mFlow.State == EFlowState.fstLock)
				{
					szstate = "fstLock";
				}
				XElement mXEle_FlowState = new XElement("flowstate", szstate);
				mXDoc_f.Root.Add(mXEle_FlowState);

				// StartModul and WorkDateParaName are dereferenced here, so both must be set
				// before saving; the name is lowercased, as ParseFlow also does on read.
				XElement mXEle_StartModul = new XElement("startmodule", mFlow.StartModul.ModulName);
				mXDoc_f.Root.Add(mXEle_StartModul);

				XElement mXEle_WorkPara = new XElement("workdateparaname", mFlow.WorkDateParaName.ToLower());
				mXDoc_f.Root.Add(mXEle_WorkPara);

				var mXEle_IsSubFlow = new XElement("issubflow");
				mXEle_IsSubFlow.Value = mFlow.IsSubFlow ? "Y" : "N";
				mXDoc_f.Root.Add(mXEle_IsSubFlow);

				XElement mXEle_Maxjob = new XElement("maxjob", mFlow.MaxJob);
				mXDoc_f.Root.Add(mXEle_Maxjob);

				XDocument mXDoc_Modul = ModuleToXML(mFlow.DataContainer_Modul);
				mXDoc_f.Root.Add(mXDoc_Modul.Root);

				XDocument mXDoc_Para = FlowParaToXML(mFlow.DataContainer_FlowPara);
				mXDoc_f.Root.Add(mXDoc_Para.Root);
			}

			return mXDoc_f;
		}

		/// <summary>
		/// Reads one para element into a StructPara. Missing children keep the struct defaults:
		/// null strings, ParaType.comm (the enum's first member) and IsEncryption false. An unknown
		/// paratype text also leaves comm in place.
		/// </summary>
		private void ParsePara(XElement root)
		{
			var lst = root.Elements().ToList();

			StructPara mStruPara;
			mStruPara = new StructPara();
			foreach (var xe in lst)
			{
				if (xe.Name == "name")
				{
					mStruPara.ParaName = xe.Value;
				}
				else if (xe.Name == "value")
				{
					mStruPara.ParaValue = xe.Value;
				}
				else if (xe.Name == "paratype")
				{
					if (xe.Value == "comm")
					{
						mStruPara.ParaType = ParaType.comm;
					}
					else if (xe.Value == "date")
					{
						mStruPara.ParaType = ParaType.date;
					}
				}
				else if (xe.Name == "encry")
				{
					if (xe.Value == "Y" || xe.Value == "y")
					{
						mStruPara.IsEncryption = true;
					}
					else
					{
						mStruPara.IsEncryption = false;
					}
				}
			}
			mFlow.DataContainer_FlowPara.Add(mStruPara);
		}

		/// <summary>
		/// Clears the parameter container first, so the loaded list replaces any existing entries;
		/// children other than para are skipped.
		/// </summary>
		private void ParseParas(XElement root)
		{
			var lst = root.Elements().ToList();

			mFlow.DataContainer_FlowPara.clear();

			foreach (var xe in lst)
			{
				if (xe.Name == "para")
				{
					ParsePara(xe);
				}
			}
		}

		/// <summary>
		/// Each name element calls Create, so the desc is applied after the loop to the last module
		/// created, whatever order name and desc appear in; a module element without a name has its
		/// desc discarded.
		/// </summary>
		private void ParseModule(XElement root)
		{
			var lst = root.Elements().ToList();

			string szDesc = string.Empty;
			CData_Modul mData_Modul=null ;
			foreach (var xe in lst)
			{
				if (xe.Name == "name")
				{
					mData_Modul = mFlow.DataContainer_Modul.Create(xe.Value, null);
				}
				else if (xe.Name == "desc")
				{
					szDesc = xe.Value;
				}
			}

			if (mData_Modul != null)
			{
				mData_Modul.Desc = szDesc;
			}
		}


		/// <summary>
		/// Unlike ParseParas this does not clear the container; it fills the empty flow that
		/// ConvertFromXML creates.
		/// </summary>
		private void ParseModules(XElement root)
		{
			var lst = root.Elements().ToList();

			foreach (var xe in lst)
			{
				if (xe.Name == "module")
				{
					ParseModule(xe);
				}
			}
		}

		/// <summary>
		/// Single pass over the flow's children. Int32.Parse throws on a non-numeric flowid or
		/// maxjob, and ConvertFromXML does not catch it. Unrecognized flowstate or issubflow text
		/// leaves the current value unchanged.
		/// </summary>
		private void ParseFlow(XElement root)
		{
			var lst = root.Elements().ToList();
			XElement moduleroot = null, paraeroot = null;

			foreach (var xe in lst)
			{
				if (xe.Name == "appname")
				{
					mFlow.InitAppName = xe.Value;
				}
				else if (xe.Name == "flowname")
				{
					mFlow.FlowName = xe.Value;
				}
				else if (xe.Name == "flowid")
				{
					mFlow.FlowID = Int32.Parse(xe.Value);
				}
				else if (xe.Name == "desc")
				{
					mFlow.Desc = xe.Value;
				}
				else if (xe.Name == "maxjob")
				{
					mFlow.MaxJob = Int32.Parse(xe.Value);
				}
				else if (xe.Name == "flowstate")
				{
					if (xe.Value == "fstInit")
					{
						mFlow.State = EFlowState.fstInit;
					}
					else if (xe.Value == "fstPause")
					{
						mFlow.State = EFlowState.fstPause;
					}
					else if (xe.Value == "fstRunning")
					{
						mFlow.State = EFlowState.fstRunning;
					}
					else if (xe.Value == "fstBeginning")
					{
						mFlow.State = EFlowState.fstBeginning;
					}
					else if (xe.Value == "fstEndding")
					{
						mFlow.State = EFlowState.fstEndding;
					}
					else if (xe.Value == "fstIdle")
					{
						mFlow.State = EFlowState.fstIdle;
					}
					else if (xe.Value == "fstQuit")
					{
						mFlow.State = EFlowState.fstQuit;
					}
					else if (xe.Value == "fstEnd")
					{
						mFlow.State = EFlowState.fstEnd;
					}
					else if (xe.Value == "fstQuitting")
					{
						mFlow.State = EFlowState.fstQuitting;
					}
					else if (xe.Value == "fstLock")
					{
						mFlow.State = EFlowState.fstLock;
					}
				}
				else if (xe.Name == "startmodule")
				{
					// Only the name is kept here, because the modules may not be created yet when
					// this element comes before def-module.
					mStartModulName = xe.Value;
				}
				else if (xe.Name == "workdateparaname")
				{
					mFlow.WorkDateParaName = xe.Value.ToLower();
				}
				else if (xe.Name == "issubflow")
				{
					if (xe.Value == "Y")
					{
						mFlow.IsSubFlow = true;
					}
					else if (xe.Value == "N")
					{
						mFlow.IsSubFlow = false;
					}
				}
				else if (xe.Name == "def-para")
				{
					// The two sections are only remembered here and parsed after the loop, so the
					// lookup at the end sees every module regardless of element order.
					paraeroot = xe;
				}
				else if (xe.Name == "def-module")
				{
					moduleroot = xe;
				}
			}

			if (moduleroot != null)
			{
				ParseModules(moduleroot);
			}

			if (paraeroot != null)
			{
				ParseParas(paraeroot);
			}

			// Resolved last, after ParseModules has created the modules, so the lookup can find
			// the named start module.
			mFlow.StartModul = mFlow.DataContainer_Modul.GetByName(mStartModulName);
		}
		#endregion

		#region public
		/// <summary>
		/// Returns a newly built flow. If the text is not well-formed XML, it shows an error
		/// message and returns null; exceptions raised later in ParseFlow propagate to the caller.
		/// </summary>
		public CData_Flow ConvertFromXML(string xmlstring)
		{
			XElement root = null;
			// Assigned before parsing so that every Parse helper fills this new object.
			mFlow = new CData_Flow();
			try
			{
				var pXDoc = XDocument.Parse(xmlstring);
				root = pXDoc.Root;
			}
			catch (System.Exception)
			{
				CIRMessageBox.ShowError("流程文件内存在不可识别的字符!");
				return null;
			}

			ParseFlow(root);

			return mFlow;
		}

		/// <summary>
		/// Serializes the caller's flow object itself; XDocument.ToString yields indented XML
		/// without an XML declaration.
		/// </summary>
		public string ConvertToXML(CData_Flow mData_Flow)
		{
			mFlow = mData_Flow;
			XDocument mXDoc = FlowToXML();

			return mXDoc.ToString();
		}
		#endregion

		#region fields
		/// <summary>
		/// Holds the startmodule text between ParseFlow's loop and its final lookup.
		/// </summary>
		private string mStartModulName;
		/// <summary>
		/// The flow currently being read or written, shared by all private helpers.
		/// </summary>
		private CData_Flow mFlow;
		#endregion
	}
}
