/*
 * Builds the resource tree toolbar. It has refresh, then expand and collapse, then object query,
 * with separators between the groups. Each button only runs a shared command from Commands. The
 * Ctrl+F text is just part of the query button's label.
 */
using CIRResources;
using WELVEMEX;

namespace Monitor
{
    /// <summary>
    /// 资源树工具栏
    /// </summary>
    public class ResourceTreeToolBar : CIRToolBar
    {
        private void InitToolBar()
        {
            base.AddCMDButton(Commands.CMDResourceTreeRefresh, ECommonICON.BMResourceRefresh, "刷新");
            //分隔符
            base.AddChild(new UserControlSeparator());
            // These use the same commands as the selected-node expand and collapse entries in
            // ResourceTreeCIRContextMenuApp.
            base.AddCMDButton(Commands.CMDResourceTreeExpandAll, ECommonICON.BMResourceExpand, "展开");
            base.AddCMDButton(Commands.CMDResourceTreeCollapseAll, ECommonICON.BMResourceCollapse, "折叠");
            //分隔符
            base.AddChild(new UserControlSeparator());
            base.AddCMDButton(Commands.CMDShowResourceQueryMdiChild, ECommonICON.BMResourceSearch, "对象查询(Ctrl+F)");
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceTreeToolBar()
        {
            InitToolBar();
        }
    }
}
