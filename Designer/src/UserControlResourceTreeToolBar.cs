/*
 * Toolbar for the resource tree with expand-all and collapse-all buttons, a separator and a search
 * button. The first two act directly on the resource tree reached through the main form. The
 * search button gets no handler here and is exposed through ResourceSearchButton so its owner can
 * wire it.
 */
using System;
using WELVEMEX;
using CIRResources;

namespace Designer
{
    public class UserControlResourceTreeToolBar : CIRToolBar
    {
        private UserContrlToolButton btnOpenTree;
        private UserContrlToolButton btnCloseTree;
        private UserContrlToolButton btnResourceSearch;

        public UserContrlToolButton ResourceSearchButton
        {
            get { return btnResourceSearch; }
        }

        private UserContrlToolButton AddNewButton(ECommonICON icon, string toolTip)
        {
            UserContrlToolButton button = new UserContrlToolButton(icon);
            button.ToolTip = toolTip;
            base.AddChild(button);
            return button;
        }

        private void InitToolBar()
        {
            btnOpenTree = AddNewButton(ECommonICON.BMResourceExpand, "展开");
            btnOpenTree.Click += new EventHandler(btnOpenTree_Click);

            btnCloseTree = AddNewButton(ECommonICON.BMResourceCollapse, "收缩");
            btnCloseTree.Click += new EventHandler(btnCloseTree_Click);

            base.AddChild(new UserControlSeparator());

            btnResourceSearch = AddNewButton(ECommonICON.BMResourceSearch, "查询");
        }

        private void btnCloseTree_Click(object sender, EventArgs e)
        {
            // Walks the same main form path as the expand handler, so both need the main form and
            // its resource tree to exist at click time.
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.CollapseAll();
        }

        private void btnOpenTree_Click(object sender, EventArgs e)
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.ExpandAll();
        }

        public UserControlResourceTreeToolBar()
        {
            InitToolBar();
        }
    }
}
