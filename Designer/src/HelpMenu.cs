/*
 * Top-level help menu headed "帮助(H)" whose items run the shared help, quick guide and about
 * commands. The constructor builds it once.
 */
using WELVEMEX;
using CIRData;
using System.Windows;
using System.Windows.Controls;

namespace Designer
{
    public class HelpMenu : CIRMenuItem
    {
        CIRMenuItem mHelpIndexesMenuItem;//帮助目录
        CIRMenuItem mHelpDocMenuItem;

        CIRMenuItem mQuickGuideMenuItem;//快速指南
        CIRMenuItem mAboutMenuItem;

        private void InitMenu()
        {
            // Adds the help and quick guide items, a separator, then the about item, and keeps
            // each in a field.
            mHelpDocMenuItem = base.AddCIRMenuItem("使用帮助", Commands.CMDShowUseHelpCommand, CIRResources.ECommonICON.BMUseHelp, null);
            mQuickGuideMenuItem = base.AddCIRMenuItem("快速指南", Commands.CMDShowHelpGuideCommand, CIRResources.ECommonICON.BMHelpGuide);
            base.AddSeparator();
            mAboutMenuItem = base.AddCIRMenuItem("关于", Commands.CMDShowSysAboutCommand, CIRResources.ECommonICON.BMSysAbout);
        }

        public HelpMenu()
            : base("帮助(H)")
        {
            InitMenu();
        }
    }
}
