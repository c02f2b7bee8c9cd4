/*
 * Builds the Help top-level menu. The base constructor receives the caption with its H
 * accelerator, then InitMenu adds use help, quick guide, a separator and About. Each item runs a
 * shared command from Commands. MonitorToolBar3 places the same three commands on its help
 * buttons, so the menu and the toolbar act alike.
 */
using CIRData;
using CIRResources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Monitor.UI;
using WELVEMEX;
using CIRPub;
using System.Windows.Forms;

namespace Monitor
{
    /// <summary>
    /// 帮助菜单
    /// </summary>
    public class HelpMenu : CIRMenuItem
    {
        //打开帮助文档
        private CIRMenuItem mHelpIndexesMenuItem;
        //打开使用帮助文档
        private CIRMenuItem mHelpDocMenuItem;
        //打开帮助指南文档
        private CIRMenuItem mQuickGuideMenuItem;
        //关于
        private CIRMenuItem mAboutMenuItem;
        //初始菜单
        private void InitMenu()
        {
            // The returned items are kept in fields, but nothing else in this class reads them
            // after creation.
            mHelpDocMenuItem = AddCIRMenuItem("使用帮助", Commands.CMDShowUseHelpCommand, ECommonICON.BMUseHelp);
            mQuickGuideMenuItem = AddCIRMenuItem("快速指南", Commands.CMDShowHelpGuideCommand, ECommonICON.BMHelpGuide);
            AddSeparator();
            mAboutMenuItem = AddCIRMenuItem("关于", Commands.CMDShowSysAboutCommand, ECommonICON.BMSysAbout);
        }

        /// <summary>
        /// 构造器
        /// </summary>
        public HelpMenu()
            : base("帮助(H)")
        {
            InitMenu();
        }
    }
}
