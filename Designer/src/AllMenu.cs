/*
 * Builds the designer's main menu bar as a CIRMenu that owns one instance of each top-level menu,
 * adds them to its Items in a fixed order, and places itself in the top-left cell of its parent
 * Grid. The menu objects are created by field initializers, so they already exist when the
 * constructor calls InitMenu. The read-only properties return those same objects, which lets other
 * code reach items inside a given menu. OpenSubMenu lets callers open one item's submenu and move
 * keyboard focus into it.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;
using CIRResources;
using CIRPub;

namespace Designer
{
    public class AllMenu : CIRMenu
    {
        /// <summary>
        /// Each top-level menu is created once and kept for the life of the bar; the properties
        /// below hand out these same objects.
        /// </summary>
        private FileMenu mFileMenu = new FileMenu();        
        private FlowMenu mFlowMenu = new FlowMenu();
        private EditMenu mEditMenu = new EditMenu();
        private ViewMenu mViewMenu = new ViewMenu();
        private HelpMenu mHelpMenu = new HelpMenu();
        private WindowsMenu mWindowsMenu = new WindowsMenu(); 
        public AllMenu()
        {
            InitMenu();
        }        

        public FileMenu MFileMenu
        {
            get
            {
                return mFileMenu;
            }
        }
        public FlowMenu MFlowMenu
        {
            get
            {
                return mFlowMenu;
            }
        }
        public EditMenu MEditMenu
        {
            get
            {
                return mEditMenu;
            }
        }
        public HelpMenu MHelpMenu
        {
            get
            {
                return mHelpMenu;
            }
        }
        public WindowsMenu MWindowsMenu
        {
            get
            {
                return mWindowsMenu;
            }
        }        
        public ViewMenu MViewMenu
        {
            get
            {
                return mViewMenu;
            }
        }

        /// <summary>
        /// 打开子菜单显示
        /// </summary>
        /// <param name="menuItem"></param>
        public void OpenSubMenu(CIRMenuItem menuItem)
        {
            if (menuItem != null)
            {
                menuItem.IsSubmenuOpen = true;
                // If the item has children, focus moves to the first child so the keyboard works
                // inside the opened submenu; if it has none, the item itself takes focus.
                if (menuItem.Items.Count > 0)
                {
                    (menuItem.Items[0] as CIRMenuItem).Focus();                   
                }
                else
                {
                    menuItem.Focus();
                }
            }
        }

        private void InitMenu()
        {
            Name = "menu";
            Height = 25;
            // The order of these Add calls sets the left-to-right order on the bar: File, Flow,
            // Edit, View, Windows, Help. This differs from the order of the fields.
            Items.Add(mFileMenu);
            Items.Add(mFlowMenu);
            Items.Add(mEditMenu);
            Items.Add(mViewMenu);
            Items.Add(mWindowsMenu);
            Items.Add(mHelpMenu);   
            
            // The attached Grid properties put the bar in row 0, column 0 of whatever Grid hosts
            // it.
            SetValue(Grid.ColumnProperty, 0);
            SetValue(Grid.RowProperty, 0);
        }
    }
}
