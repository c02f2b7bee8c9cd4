//************************************
// 文件名：Designer/UI/Ctl/UserControlMainToolBar.cs
// 文件功能描述：
//
// 主窗体工具栏
//
//************************************

using System.Windows;
using System.Windows.Controls;
using CIRResources;
using CIRComm;
using System.Security;
using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// 主窗体工具栏
    /// </summary>
    public class DesignerToolBar : CIRMainToolBar
    {       
        private UserContrlToolButton tbNewFlow;
        private UserContrlToolButton tbNewModul;        
        private UserContrlToolButton tbCompileFlow;
        
        /// <summary>
        /// 左侧系统工具按钮
        /// </summary>
        private void SysButton()
        {
        }

        private void FlowButton()
        {
            // The "New" drop-down button goes first, followed by a separator, then the compile
            // button.
            MenuButton btnCreateNew = CreateNewItems();
            this.AddChild(btnCreateNew);
            this.AddChild(new UserControlSeparator());
        
            // The compile button is bound to CMDCompileFlow with the F6 key binding. Its tooltip
            // text "编译(F6)" names that key, so both must change together.
            tbCompileFlow = AddCMDButton(Commands.CMDCompileFlow, ECommonICON.BMCompileFlow, "编译(F6)", MainWindowCommandBinding.F6);            
        }

        /// <summary>
        /// Builds a menu button that runs CMDNewItemFlow with Ctrl+N. Its attached drop-down offers
        /// both "new flow" (Ctrl+L) and "new module" (Ctrl+M).
        /// </summary>
        private MenuButton CreateNewItems()
        {
             //-----------------------------------------------------------------------------
            //设置新建菜单
            //-----------------------------------------------------------------------------
            CIRContextMenu newItemMenu = new CIRContextMenu();
           
            newItemMenu.Items.Add(new CIRMenuItem("新流程", Commands.CMDNewItemFlow, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_L));
            newItemMenu.Items.Add(new CIRMenuItem("新模块", Commands.CMDNewItemModul, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_M));

            MenuButton btnFile = new MenuButton("新建(Ctrl+N)", Commands.CMDNewItemFlow, ECommonICON.BMNewFlow, MainWindowCommandBinding.CTRL_N);
            // The context menu becomes the button's drop-down, so the two entries are reached
            // through the "New" button.
            btnFile.Menu = newItemMenu;
            return btnFile;
        }        
        
        private void InitToolBar()
        {
            // The toolbar is given a fixed element name.
            this.Name = "mainToolBar";
            //--------------------------------------------
            //设置左侧按钮
            //--------------------------------------------
            this.AddBlank(3);
            FlowButton();          
        }

        public DesignerToolBar()
            : base()
        {
            // All buttons are created in the constructor, so the toolbar is complete as soon as it
            // exists.
            InitToolBar();
        }
    }
}
