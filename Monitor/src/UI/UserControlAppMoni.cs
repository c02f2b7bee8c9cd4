/*
 * Monitoring page built on MoniWindowBase: the toolbar gets commands for flow, module, label and
 * job monitoring plus the app attributes, and an AppMoniPage displays the data. Refresh runs the
 * base Refresh first, then hands the inherited mJobList to the page, and SelectItem returns the
 * page's current SelectData.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CIRData;
using Monitor.Control;
using WPF.MDI;
using CIRResources;
using WELVEMEX;
using System.Windows.Media.Animation;



namespace Monitor.UI
{
    public class UserControlAppMoni : MoniWindowBase
    {

        AppMoniPage mAppMoniPage;

        public override void Refresh()
        {
            base.Refresh();
            mAppMoniPage.JobListSource = mJobList;
        }

        public override object SelectItem
        {
            get
            {
                return mAppMoniPage.SelectData;

            }

        }
        public override void OnTotalPanelClick()
        {
            // A click on the total panel opens a job monitor through
            // CMDNewPageJobMoniFromTotalPanel.
            Commands.CMDNewPageJobMoniFromTotalPanel.Run();
        }
        public UserControlAppMoni()
            : base(0, Global.CIRData)
        {
            //功能按钮
            MToolBar.AddCMDButton(Commands.CMDNewPageFlowMoni, ECommonICON.BMFlowMonitor, "流程监控");
            MToolBar.AddCMDButton(Commands.CMDNewPageModulMoni, ECommonICON.BMModuleMonitor, "模块监控");
            MToolBar.AddCMDButton(Commands.CMDNewPageMoniTitleMoni, ECommonICON.BMMoniTitleMonitor, "标签监控");
            MToolBar.AddCMDButton(Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor, "任务监控");
            MToolBar.AddChild(new UserControlSeparator());
            MToolBar.AddCMDButton(Commands.CMDShowAppAttributeFromMdi, ECommonICON.BMAppAttribute, "工程属性");

            mAppMoniPage = new AppMoniPage();
            MoniPage = mAppMoniPage;

            // The page must be created and assigned before this call, since Refresh dereferences
            // mAppMoniPage.
            Refresh();
        }
        

 
    }
}
