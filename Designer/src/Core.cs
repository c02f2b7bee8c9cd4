/*
 * Holds application-wide static state for the designer and a property-grid converter that lists a
 * flow's modules. Global is filled in pieces: App.OnStartup calls InitApp, while InitCore and
 * InitCirData set the main window and the data object. Code that reads MainForm or CIRData
 * therefore has to run after those calls. PropertyGridComboBoxItemStartModul reads the object
 * currently shown in the property pane and, when that object is a flow, maps each module's index
 * to its name.
 */
using System.Windows;
using System.Windows.Forms.Integration;
using WELVEMEX;
using System.Windows.Controls;
using CIRComm;
using System.Net.Sockets;
using CIRData;
using System.Collections.Generic;
using CIRPub;
using static CIRResources.SImageManager;
using System.IO;
using System.Diagnostics;
using CIRResources;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using System.Runtime.Remoting.Channels;

namespace Designer
{
    public static class Global
    {
        public static Process MHelpProcess;

        public static Process MHelpGuide;

        public static App app;

        public static CIRSysType MCIRSysType = CIRSysType.Designer;

        public static int SoftType = 0;
        public static int YsDays = 0;

        public static string LoginUser;
        public static string LoginPassword;
        public static string LoginIP;
        public static int LoginPort;
        public static string UniqueID;

        /// <summary>
        /// Computed once from the working directory when Global is first used. App's startup copies
        /// the demo into this same folder.
        /// </summary>
        public static string EnvPath = Directory.GetCurrentDirectory() + "\\taskctl";

        public static ELoginType LoginType;

        public static MainWindow MainForm;

        public static CIRData.CIRData CIRData;

        public static void InitApp(App mApp)
        {
            app = mApp;
        }
        public static void InitCirData(CIRData.CIRData mCIRData)
        {
            CIRData = mCIRData;
        }

        public static void InitCore(MainWindow mainform)
        {
            MainForm = mainform;
        }
    }

    public class PropertyGridComboBoxItemStartModul : ComboBoxItemTypeConvert
    {
        private int count = 0;
        public int ItemCount
        {
            get
            {
                return count;
            }
        }
        public override void GetConvertHash()
        {
            CData_Flow dataFlow = Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject as CData_Flow;

            // When the pane shows something other than a flow, nothing is added and ItemCount
            // keeps its previous value.
            if (dataFlow == null)
            {
                return;
            }

            // Keys are list positions starting at 0. For example, modules A and B give 0 for A and
            // 1 for B.
            for (int i = 0; i < dataFlow.DataContainer_Modul.List.Count; i++)
            {
                _hash.Add(i, dataFlow.DataContainer_Modul.List[i].ModulName);
            }
            count = dataFlow.DataContainer_Modul.List.Count;
        }
    }
}
