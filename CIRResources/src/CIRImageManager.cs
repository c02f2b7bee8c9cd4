/*
 * Loads the application's PNG icons and pictures from folders beneath the working directory into
 * WPF Image arrays, and hands them out by enum value. The constructor fills seven arrays in turn.
 * Each init method walks indices from 0 up to a bound, turns each index into a file name with
 * GetEnumValueName, and loads it through LoadPicFromFile; if the named file fails, it tries the
 * folder's default.png. The getters then index those arrays by casting the enum to int, so nothing
 * is read from disk again. The two user-define getters are the exception: they build a fresh Image
 * from disk on every call.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;

namespace CIRResources
{
    public class CIRImageManager
    {
        /// <summary>
        /// Read once as a field initializer, which runs before the constructor body, so every init
        /// method sees it. Changing it later affects only GetJobTreeImageUserDefine and
        /// GetJobRelationImageUserDefine, which read it on each call. The cached arrays keep the
        /// images loaded from the old directory.
        /// </summary>
        public string mCIRImagePath = Directory.GetCurrentDirectory();
        /// <summary>
        /// Relative folder that GetJobTreeImageUserDefine appends to mCIRImagePath. It starts with
        /// a slash because the two are joined by plain string concatenation, with no separator
        /// added.
        /// </summary>
        private string mJobTreePath = "/Image/Image/JobNode/Tree/usersrc/";
        /// <summary>
        /// Relative folder that GetJobRelationImageUserDefine appends to mCIRImagePath, joined the
        /// same way as mJobTreePath.
        /// </summary>
        private string mJobRelationPath = "/Image/Image/JobNode/Relation/usersrc/";

        /// <summary>
        /// Returns only the relative folder; a caller that needs a full path must prefix
        /// mCIRImagePath itself.
        /// </summary>
        public string JobTreePath { get { return this.mJobTreePath; } }
        public string JobRelationPath { get { return this.mJobRelationPath; } }

        private Image[,] FlowJobRelationList;
        /// <summary>
        /// Indexed by (int)ECommonICON and filled once by InitCommonICON during construction.
        /// </summary>
        private Image[] CommonICONList;
        /// <summary>
        /// Uses the same indices as CommonICONList but is loaded from the DisabledCommonICON
        /// folder. One ECommonICON value therefore selects a matching normal and disabled picture.
        /// </summary>
        private Image[] DisabledCommonICONList;
        private Image[] WelcomePictureList;
        private Image[] CtlNodePictureList;
        private String mPathRelationUserDefine;
        private String mPathTreeUserDefine;
        /// <summary>
        /// Has 30 slots whatever the enum bound is; InitJobRelationImageDefaultList fills only
        /// indices below EJobNodeImageType.endvalue.
        /// </summary>
        private Image[] JobRelationImageDefaultList;
        /// <summary>
        /// Has 30 slots, indexed like JobRelationImageDefaultList but holding the tree-folder
        /// pictures.
        /// </summary>
        private Image[] JobTreeImageDefaultList;
        /// <summary>
        /// Has 21 slots; InitJobStateList fills only indices below EJobImageState.endvalue.
        /// </summary>
        private Image[] JobStateList;

        /// <summary>
        /// Gives how many slots a list fills: indices run from 0 to this value minus one. For
        /// ECommonICON, endvalue means indices 0 to endvalue - 1. A type with no entry gives 0, so its loop loads
        /// nothing.
        /// </summary>
        private int GetEnumMaxValue(EEnumType enumtype)
        {
            switch (enumtype)
            {
                case EEnumType.EImageSize: return (int)EImageSize.endvalue;
                case EEnumType.EJobNodeImageType: return (int)EJobNodeImageType.endvalue;
                case EEnumType.EJobImageState: return (int)EJobImageState.endvalue;
                case EEnumType.ECommonICON: return (int)ECommonICON.endvalue;            
                case EEnumType.EWelcomePicture: return (int)EWelcomePicture.endvalue;
                case EEnumType.ECtlNode: return (int)ECtlNode.endvalue;
                default: break;
            }
            return 0;
        }

        /// <summary>
        /// Turns an index into the file-name stem used by the init loops. It compares the index
        /// against hard-coded integers and returns the matching enum member's ToString(), which is
        /// the member's identifier. For example, EJobNodeImageType with index 4 gives "Job", so the
        /// job-node loops load Job.png. The integers are written out rather than derived from the
        /// enum, so adding or reordering enum members needs a matching line here. Any type or index
        /// with no match falls through to the empty string at the end.
        /// </summary>
        private String GetEnumValueName(EEnumType enumtype, int no)
        {
            if (enumtype == EEnumType.EImageSize)
            {
                if (no == 1) return EImageSize.size16.ToString();
                if (no == 2) return EImageSize.size32.ToString();
                if (no == 0) return EImageSize.size8.ToString();
            }
            else if (enumtype == EEnumType.EJobNodeImageType)
            {
                // Checks are not in numeric order. Order does not matter, because each check
                // returns on the first equal integer.
                if (no == 2) return EJobNodeImageType.Begin.ToString();
                if (no == 3) return EJobNodeImageType.End.ToString();
                if (no == 6) return EJobNodeImageType.Flow.ToString();
                if (no == 5) return EJobNodeImageType.Include.ToString();
                if (no == 4) return EJobNodeImageType.Job.ToString();
                if (no == 1) return EJobNodeImageType.Parallel.ToString();
                if (no == 0) return EJobNodeImageType.Serial.ToString();
                if (no == 8) return EJobNodeImageType.Pointer.ToString();
                if (no == 7) return EJobNodeImageType.NullJob.ToString();
            }
            else if (enumtype == EEnumType.EJobImageState)
            {
                // Index 9 (Ignore) is the highest state mapped here; JobStateList has 21 slots to
                // hold it.
                if (no == 2) return EJobImageState.Error.ToString();
                if (no == 3) return EJobImageState.Failed.ToString();
                if (no == 0) return EJobImageState.Init.ToString();
                if (no == 8) return EJobImageState.Lock.ToString();
                if (no == 5) return EJobImageState.Other.ToString();
                if (no == 6) return EJobImageState.Pause.ToString();
                if (no == 1) return EJobImageState.Running.ToString();
                if (no == 4) return EJobImageState.Success.ToString();
                if (no == 7) return EJobImageState.Warnning.ToString();
                if (no == 9) return EJobImageState.Ignore.ToString();
            }
            else if (enumtype == EEnumType.ECommonICON)
            {
                // The ECommonICON checks also run in no particular numeric order. For example,
                // index 0 gives BMAboutLogo and index 25 gives BMSave.
                if (no == 1) return ECommonICON.MainBackground.ToString();
                if (no == 0) return ECommonICON.BMAboutLogo.ToString();
                if (no == 2) return ECommonICON.CanvasBackground.ToString();
                if (no == 4) return ECommonICON.BMResourceNodeApp.ToString();
                if (no == 45) return ECommonICON.BMCompile.ToString();
                if (no == 28) return ECommonICON.BMNewFlow.ToString();
                if (no == 27) return ECommonICON.BMNewModul.ToString();
                if (no == 29) return ECommonICON.BMDeleteFlow.ToString();
                if (no == 30) return ECommonICON.BMDeleteModul.ToString();
                if (no == 43) return ECommonICON.BMProperty.ToString();
                if (no == 31) return ECommonICON.BMCompileFlow.ToString();
                if (no == 32) return ECommonICON.BMPublishFlow.ToString();
                if (no == 33) return ECommonICON.BMFlowCheckIn.ToString();
                if (no == 34) return ECommonICON.BMFlowCheckOut.ToString();
                if (no == 25) return ECommonICON.BMSave.ToString();
                if (no == 26) return ECommonICON.BMSaveAll.ToString();
                if (no == 35) return ECommonICON.BMTextEditorCut.ToString();
                if (no == 36) return ECommonICON.BMTextEditorCopy.ToString();
                if (no == 37) return ECommonICON.BMTextEditorPlast.ToString();
                if (no == 38) return ECommonICON.BMTextEditorRepeal.ToString();
                if (no == 39) return ECommonICON.BMTextEditorRedo.ToString();
                if (no == 40) return ECommonICON.BMTextEditorAllSelect.ToString();
                if (no == 41) return ECommonICON.BMTextEditorDelete.ToString();
                if (no == 46) return ECommonICON.BMSearch.ToString();
                if (no == 42) return ECommonICON.BMTextEditorSearchAndReplace.ToString();
                if (no == 55) return ECommonICON.BMSearchFromFile.ToString();
                if (no == 44) return ECommonICON.BMTreeProperty.ToString();
                if (no == 3) return ECommonICON.BMResourceNodeCIR.ToString();
                if (no == 5) return ECommonICON.BMResourceNodeFlow.ToString();
                if (no == 6) return ECommonICON.BMResourceNodeFlowCheckOut.ToString();
                if (no == 8) return ECommonICON.BMResourceNodeModule.ToString();
                if (no == 9) return ECommonICON.BMFolderClosed.ToString();
                if (no == 10) return ECommonICON.BMFolderOpened.ToString();
                if (no == 7) return ECommonICON.BMResourceNodeFlowVariable.ToString();
                if (no == 59) return ECommonICON.BMDockSplit.ToString();
                if (no == 60) return ECommonICON.BMDockFloat.ToString();
                if (no == 61) return ECommonICON.BMDockRely.ToString();
                if (no == 62) return ECommonICON.BMDockTabbedRely.ToString();
                if (no == 63) return ECommonICON.BMDockAutoHide.ToString();
                if (no == 64) return ECommonICON.BMDockHide.ToString();
                if (no == 65) return ECommonICON.BMShowDockFormListDialog.ToString();
                if (no == 11) return ECommonICON.Refresh.ToString();
                if (no == 12) return ECommonICON.BMResourceProperty.ToString();
                if (no == 13) return ECommonICON.BMResourceRefresh.ToString();
                if (no == 14) return ECommonICON.BMResourceExpand.ToString();
                if (no == 15) return ECommonICON.BMResourceCollapse.ToString();
                if (no == 16) return ECommonICON.BMResourceSearch.ToString();
                if (no == 127) return ECommonICON.BMJobAttribute.ToString();
                if (no == 17) return ECommonICON.BMLastModul.ToString();
                if (no == 18) return ECommonICON.BMMainModule.ToString();
                if (no == 20) return ECommonICON.BMRelationPictureForm.ToString();
                if (no == 21) return ECommonICON.BMRelationTreeForm.ToString();
                if (no == 22) return ECommonICON.BMRelationCurrItem.ToString();
                if (no == 23) return ECommonICON.BMRelationNextActive.ToString();
                if (no == 24) return ECommonICON.BMRelationErroItem.ToString();
                if (no == 19) return ECommonICON.BMShowDesc.ToString();
                if (no == 49) return ECommonICON.BMAllProperty.ToString();
                if (no == 50) return ECommonICON.BMModulCode.ToString();
                if (no == 51) return ECommonICON.BMModulJobRelation.ToString();
                if (no == 52) return ECommonICON.BMModulDesigner.ToString();
                if (no == 53) return ECommonICON.BMNodeBox.ToString();
                if (no == 54) return ECommonICON.BMResourceTree.ToString();
                if (no == 56) return ECommonICON.BMModulCodeErrorList.ToString();
                if (no == 57) return ECommonICON.BMModulCodeSearchResultList.ToString();
                if (no == 58) return ECommonICON.BMModulCodeCompileOutput.ToString();
                if (no == 66) return ECommonICON.MsgError.ToString();
                if (no == 67) return ECommonICON.MsgWarnning.ToString();
                if (no == 68) return ECommonICON.MsgMessage.ToString();
                if (no == 69) return ECommonICON.MsgMsgClear.ToString();
                if (no == 70) return ECommonICON.MsgAutoNewLine.ToString();
                if (no == 48) return ECommonICON.ToBig.ToString();
                if (no == 47) return ECommonICON.ToSmall.ToString();
                if (no == 71) return ECommonICON.CodeSplite.ToString();
                if (no == 72) return ECommonICON.CodeUnSpite.ToString();
                if (no == 73) return ECommonICON.DragBottom.ToString();
                if (no == 74) return ECommonICON.DragTop.ToString();
                if (no == 75) return ECommonICON.BMMdiFirstPage.ToString();
                if (no == 76) return ECommonICON.BMMdiGoBack.ToString();
                if (no == 77) return ECommonICON.BMMdiGoForward.ToString();
                if (no == 78) return ECommonICON.BMMdiAutoMonitor.ToString();
                if (no == 79) return ECommonICON.BMMdiRefreshMonitor.ToString();
                if (no == 80) return ECommonICON.BMMdiShowTotalPanel.ToString();
                if (no == 81) return ECommonICON.BMPagerLastPage.ToString();
                if (no == 82) return ECommonICON.BMPagerNextPage.ToString();
                if (no == 83) return ECommonICON.BMPagerPrevPage.ToString();
                if (no == 84) return ECommonICON.BMPagerFirstPage.ToString();
                if (no == 85) return ECommonICON.BMPagerRefresh.ToString();
                if (no == 86) return ECommonICON.AutoMoni.ToString();
                if (no == 87) return ECommonICON.MoniRefresh.ToString();
                if (no == 88) return ECommonICON.HideTotalPanel.ToString();
                if (no == 89) return ECommonICON.MaximizedClose.ToString();
                if (no == 90) return ECommonICON.MaximizedMinimize.ToString();
                if (no == 91) return ECommonICON.MaximizedRestore.ToString();
                if (no == 92) return ECommonICON.BMNewMoniWin.ToString();
                if (no == 93) return ECommonICON.BMAppMonitor.ToString();
                if (no == 94) return ECommonICON.BMFlowMonitor.ToString();
                if (no == 96) return ECommonICON.BMMoniTitleMonitor.ToString();
                if (no == 95) return ECommonICON.BMModuleMonitor.ToString();
                if (no == 97) return ECommonICON.BMRelationMonitor.ToString();
                if (no == 98) return ECommonICON.BMJobMonitor.ToString();
                if (no == 99) return ECommonICON.BMClose.ToString();
                if (no == 100) return ECommonICON.BMCloseAll.ToString();
                if (no == 101) return ECommonICON.BMSysQuit.ToString();
                if (no == 110) return ECommonICON.BMTreeFlowEnd.ToString();
                if (no == 109) return ECommonICON.BMTreeFlowPause.ToString();
                if (no == 108) return ECommonICON.BMTreeFlowRunning.ToString();
                if (no == 102) return ECommonICON.BMFlowStart.ToString();
                if (no == 103) return ECommonICON.BMFlowStop.ToString();
                if (no == 104) return ECommonICON.BMFlowPause.ToString();
                if (no == 105) return ECommonICON.BMFlowUnPause.ToString();
                if (no == 106) return ECommonICON.BMFlowReload.ToString();
                if (no == 107) return ECommonICON.BMFlowReset.ToString();
                if (no == 111) return ECommonICON.BMJobLock.ToString();
                if (no == 112) return ECommonICON.BMJobLockCancel.ToString();
                if (no == 113) return ECommonICON.BMJobEnable.ToString();
                if (no == 114) return ECommonICON.BMJobDisable.ToString();
                if (no == 115) return ECommonICON.BMJobBreakPointAdd.ToString();
                if (no == 116) return ECommonICON.BMJobBreakPointRemove.ToString();
                if (no == 117) return ECommonICON.BMJobPeriodEnable.ToString();
                if (no == 118) return ECommonICON.BMJobPeriodDisable.ToString();
                if (no == 119) return ECommonICON.BMJobSkip.ToString();
                if (no == 120) return ECommonICON.BMJobReRun.ToString();
                if (no == 121) return ECommonICON.BMJobBreak.ToString();
                if (no == 122) return ECommonICON.BMJobAnalyse.ToString();
                if (no == 123) return ECommonICON.BMAppAttribute.ToString();
                if (no == 124) return ECommonICON.BMFlowAttribute.ToString();
                if (no == 125) return ECommonICON.BMFlowVariable.ToString();
                if (no == 126) return ECommonICON.BMModulAttribute.ToString();
                if (no == 127) return ECommonICON.BMJobAttribute.ToString();
                if (no == 128) return ECommonICON.BMJobLog.ToString();
                if (no == 129) return ECommonICON.BMDispatchingLog.ToString();
                if (no == 130) return ECommonICON.BMHistory.ToString();
                if (no == 131) return ECommonICON.BMUserList.ToString();
                if (no == 132) return ECommonICON.BMRelogin.ToString();
                if (no == 133) return ECommonICON.BMLoginout.ToString();
                if (no == 134) return ECommonICON.BMSysLoginin.ToString();
                if (no == 135) return ECommonICON.BMToolBar.ToString();
                if (no == 136) return ECommonICON.BMStatusBar.ToString();
                if (no == 137) return ECommonICON.BMWindowsList.ToString();
                if (no == 138) return ECommonICON.BMToolSetting.ToString();
                if (no == 141) return ECommonICON.BMMdiHorizontal.ToString();
                if (no == 140) return ECommonICON.BMMdiVertical.ToString();
                if (no == 139) return ECommonICON.BMMdiCascade.ToString();
                if (no == 142) return ECommonICON.BMHelpIndex.ToString();
                if (no == 143) return ECommonICON.BMUseHelp.ToString();
                if (no == 144) return ECommonICON.BMHelpGuide.ToString();
                if (no == 145) return ECommonICON.BMSysAbout.ToString();
                if (no == 146) return ECommonICON.BMNewItem.ToString();
                if (no == 147) return ECommonICON.BMDelelteItem.ToString();
                if (no == 148) return ECommonICON.BMEditItem.ToString();
                if (no == 149) return ECommonICON.BMSaveItem.ToString();
                if (no == 150) return ECommonICON.BMCancelItem.ToString();
                if (no == 151) return ECommonICON.BMServerStart.ToString();
                if (no == 152) return ECommonICON.BMServerStop.ToString();
                if (no == 153) return ECommonICON.BMOutput.ToString();
                if (no == 154) return ECommonICON.BMInput.ToString();
                if (no == 155) return ECommonICON.BMReset.ToString();
                // Nothing maps index 158 or the members after it, although the loops reach them
                // because the maximum is endvalue. Those slots load whatever the fallback gives.
                if (no == 156) return ECommonICON.WindowsListSelected.ToString();
                if (no == 157) return ECommonICON.WindowsListNotSelected.ToString();
            }
            else if (enumtype == EEnumType.EWelcomePicture)
            {
                // Indices 0 to 2 give Designer, Manager and Monitor in turn.
                if (no == 0) return EWelcomePicture.Designer.ToString();
                if (no == 1) return EWelcomePicture.Manager.ToString();
                if (no == 2) return EWelcomePicture.Monitor.ToString();
            }
            else if (enumtype == EEnumType.ECtlNode)
            {
                // Indices 0 to 3 give EM, Server, MAgent and SAgent; indices 4 to 7 give the same
                // four with a Min prefix.
                if (no == 0) return ECtlNode.EM.ToString();
                if (no == 1) return ECtlNode.Server.ToString();
                if (no == 2) return ECtlNode.MAgent.ToString();
                if (no == 3) return ECtlNode.SAgent.ToString();
                if (no == 4) return ECtlNode.MinEM.ToString();
                if (no == 5) return ECtlNode.MinServer.ToString();
                if (no == 6) return ECtlNode.MinMAgent.ToString();
                if (no == 7) return ECtlNode.MinSAgent.ToString();
            }
            // Reached for any type or index not matched above.
            return "";
        }


        /// <summary>
        /// Builds a BitmapImage from an absolute file path. Any exception from creating the Uri or
        /// from initializing the bitmap is swallowed and reported as null. Every caller treats that
        /// null as the signal to retry with default.png. If default.png also fails, the caller
        /// assigns null as the Image Source, so the Image shows nothing rather than throwing.
        /// </summary>
        private BitmapImage LoadPicFromFile(String filepath)
        {
            try
            {
                // UriKind.Absolute needs a rooted path. GetCurrentDirectory supplies the root
                // through mCIRImagePath; a relative path would throw here, and the method would
                // return null.
                System.Uri u = new Uri(filepath, UriKind.Absolute);
                BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                // BitmapImage properties such as UriSource may only be set between BeginInit and
                // EndInit; setting them afterwards raises an exception.
                bi.BeginInit();
                bi.UriSource = u;
                bi.EndInit();

                return bi;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads every cached list up front, so all disk reads for the arrays happen during
        /// construction. The order of the init calls does not matter, because each writes only its
        /// own array and reads only mCIRImagePath.
        /// </summary>
        public CIRImageManager()
        {
            InitJobRelationImageDefaultList();
            InitJobTreeImageDefaultList();

            InitCommonICON();
            InitDisabledCommonICON();
            InitJobStateList();
            InitWelcomePicture();
            InitCtlNodePicture();
        }

        /// <summary>
        /// Loads one PNG per ECommonICON index from the CommonICON folder. For example, index 25
        /// gives CommonICON/BMSave.png, and if that fails, CommonICON/default.png.
        /// </summary>
        private void InitCommonICON()
        {
            string path = mCIRImagePath + "/Image/Image/CommonICON/";
            // The array length equals the loop bound, so every slot below endvalue holds a non-null
            // Image.
            CommonICONList = new System.Windows.Controls.Image[GetEnumMaxValue(EEnumType.ECommonICON)];
            // GetEnumMaxValue is called again on every pass, but it returns the same constant each
            // time, so the bound never changes during the loop.
            for (int i = 0; i < GetEnumMaxValue(EEnumType.ECommonICON); i++)
            {
                CommonICONList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.ECommonICON, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                CommonICONList[i].Source = bmp;
            }
        }

        /// <summary>
        /// Mirrors InitCommonICON using the DisabledCommonICON folder. Its default.png fallback is
        /// also looked up in that folder, not in CommonICON.
        /// </summary>
        private void InitDisabledCommonICON()
        {
            String path = mCIRImagePath + "/Image/Image/DisabledCommonICON/";
            DisabledCommonICONList = new Image[GetEnumMaxValue(EEnumType.ECommonICON)];
            for (int i = 0; i < GetEnumMaxValue(EEnumType.ECommonICON); i++)
            {
                DisabledCommonICONList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.ECommonICON, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                DisabledCommonICONList[i].Source = bmp;
            }
        }

        /// <summary>
        /// Sizes the array by ECtlNode.endvalue and fills every slot. For example, index 0 loads
        /// CtlNode/EM.png and index 7 loads CtlNode/MinSAgent.png.
        /// </summary>
        private void InitCtlNodePicture()
        {
            String path = mCIRImagePath + "/Image/Image/CtlNode/";

            CtlNodePictureList = new Image[GetEnumMaxValue(EEnumType.ECtlNode)];
            for (int i = 0; i < GetEnumMaxValue(EEnumType.ECtlNode); i++)
            {
                CtlNodePictureList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.ECtlNode, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                CtlNodePictureList[i].Source = bmp;
            }
        }

        /// <summary>
        /// Sizes the array by EWelcomePicture.endvalue. For example, index 1 loads
        /// Welcome/Manager.png, falling back to Welcome/default.png.
        /// </summary>
        private void InitWelcomePicture()
        {
            String path = mCIRImagePath + "/Image/Image/Welcome/";

            WelcomePictureList = new Image[GetEnumMaxValue(EEnumType.EWelcomePicture)];
            for (int i = 0; i < GetEnumMaxValue(EEnumType.EWelcomePicture); i++)
            {
                WelcomePictureList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.EWelcomePicture, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                WelcomePictureList[i].Source = bmp;
            }
        }

        /// <summary>
        /// Loads one picture per EJobNodeImageType index from JobNode/Relation/default. For
        /// example, index 0 gives Serial.png and index 8 gives Pointer.png.
        /// </summary>
        private void InitJobRelationImageDefaultList()
        {
            String path = mCIRImagePath + "/Image/Image/JobNode/Relation/default/";

            // The length is fixed at 30, not taken from the enum. Slots the loop never reaches
            // stay null. The bound must not exceed 30, or the assignment throws
            // IndexOutOfRangeException.
            JobRelationImageDefaultList = new Image[30];
            for (int i = 0; i < GetEnumMaxValue(EEnumType.EJobNodeImageType); i++)
            {
                JobRelationImageDefaultList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.EJobNodeImageType, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                JobRelationImageDefaultList[i].Source = bmp;
            }
        }

        /// <summary>
        /// Same as InitJobRelationImageDefaultList but reads JobNode/Tree/default. The two arrays
        /// share indices, so one node type picks a matching tree picture and relation picture.
        /// </summary>
        private void InitJobTreeImageDefaultList()
        {
            String path = mCIRImagePath + "/Image/Image/JobNode/Tree/default/";

            // Same fixed length of 30 as the relation list, with the same limit on the loop bound.
            JobTreeImageDefaultList = new Image[30];
            for (int i = 0; i < GetEnumMaxValue(EEnumType.EJobNodeImageType); i++)
            {
                JobTreeImageDefaultList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.EJobNodeImageType, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                JobTreeImageDefaultList[i].Source = bmp;
            }
        }

        /// <summary>
        /// Loads one picture per EJobImageState index from the JobState folder. For example, index
        /// 1 gives Running.png and index 9 gives Ignore.png.
        /// </summary>
        private void InitJobStateList()
        {
            String path = mCIRImagePath + "/Image/Image/JobState/";

            // The length is fixed at 21; EJobImageState.endvalue must not exceed it, or the loop
            // throws IndexOutOfRangeException.
            JobStateList = new Image[21];
            for (int i = 0; i < GetEnumMaxValue(EEnumType.EJobImageState); i++)
            {
                JobStateList[i] = new Image();
                BitmapImage bmp = LoadPicFromFile(path + GetEnumValueName(EEnumType.EJobImageState, i) + ".png");
                if (bmp == null)
                {
                    bmp = LoadPicFromFile(path + "default.png");
                }
                JobStateList[i].Source = bmp;
            }
        }
                   

        /// <summary>
        /// Returns the cached Image, and the same instance comes back on every call. A WPF element
        /// can have only one visual parent at a time, so placing the result in two containers needs
        /// care, for example by reusing its Source in a new Image. A value past the array length
        /// throws IndexOutOfRangeException; a value inside the array but beyond the loop bound
        /// returns null.
        /// </summary>
        public Image GetJobRelationImageDefault(EJobNodeImageType type)
        {
            return JobRelationImageDefaultList[(int)type];
        }

        /// <summary>
        /// Indexes the cached JobStateList by (int)state, returning the same shared Image instance
        /// each time.
        /// </summary>
        public Image GetJobState(EJobImageState state)
        {
            return JobStateList[(int)state];
        }
        
        /// <summary>
        /// Indexes the cached JobTreeImageDefaultList; it behaves like GetJobRelationImageDefault.
        /// </summary>
        public Image GetJobTreeImageDefault(EJobNodeImageType type)
        {
            return JobTreeImageDefaultList[(int)type];
        }

        /// <summary>
        /// Reads from disk on every call, using mCIRImagePath + mJobTreePath + imagename + ".png".
        /// For example, "MyJob" loads .../JobNode/Tree/usersrc/MyJob.png, with usersrc/default.png
        /// as the fallback. Each call returns a new Image, so results can go into different
        /// parents, at the cost of a file read each time. If both files fail, Source is null.
        /// </summary>
        public Image GetJobTreeImageUserDefine(String imagename)
        {
            String path = mCIRImagePath + mJobTreePath;

            Image img = new Image();
            BitmapImage bmp = LoadPicFromFile(path + imagename + ".png");
            if (bmp == null)
            {
                bmp = LoadPicFromFile(path + "default.png");
            }
            img.Source = bmp;
            return img;
        }

        /// <summary>
        /// Same as GetJobTreeImageUserDefine but reads from the JobNode/Relation/usersrc folder via
        /// mJobRelationPath.
        /// </summary>
        public Image GetJobRelationImageUserDefine(String imagename)
        {
            String path = mCIRImagePath + mJobRelationPath;

            Image img = new Image();
            BitmapImage bmp = LoadPicFromFile(path + imagename + ".png");
            if (bmp == null)
            {
                bmp = LoadPicFromFile(path + "default.png");
            }
            img.Source = bmp;
            return img;
        }

        /// <summary>
        /// Returns the cached Image for the icon, shared across calls like the other cached
        /// getters.
        /// </summary>
        public Image CommonICON(ECommonICON no)
        {
            return CommonICONList[(int)no];
        }

        /// <summary>
        /// Returns the disabled counterpart stored at the same index as CommonICON(no).
        /// </summary>
        public Image DisabledCommonICON(ECommonICON no)
        {
            return DisabledCommonICONList[(int)no];
        }

        /// <summary>
        /// Returns the cached welcome picture indexed by (int)no.
        /// </summary>
        public Image WelcomePicture(EWelcomePicture no)
        {
            return WelcomePictureList[(int)no];
        }

        /// <summary>
        /// Returns the cached control-node picture indexed by (int)no.
        /// </summary>
        public Image CtlNodePicture(ECtlNode no)
        {
            return CtlNodePictureList[(int)no];
        }



    }
}
