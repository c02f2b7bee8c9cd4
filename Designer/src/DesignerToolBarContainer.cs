/*
 * Builds the designer's toolbar area: the container creates its three toolbars as fields, adds
 * them as children in field order, and places itself in row 1, column 0 of a parent Grid. The
 * three read-only properties return the same instances the container holds, so callers change the
 * toolbars it shows.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// 设计器工具栏容器
    /// </summary>
    public class DesignerToolBarContainer : CIRToolBarContainer
    {
        DesignerToolBar mCIRMainToolBar = new DesignerToolBar();
        DesignerToolBar1 mCIRMainToolBar1 = new DesignerToolBar1();
        DesignerToolBar2 mCIRMainToolBar2 = new DesignerToolBar2();

        public DesignerToolBar MCIRMainToolBar
        {
            get { return mCIRMainToolBar; }
        }
        public DesignerToolBar1 MCIRMainToolBar1
        {
            get { return mCIRMainToolBar1; }
        }
        public DesignerToolBar2 MCIRMainToolBar2
        {
            get { return mCIRMainToolBar2; }
        }

        /// <summary>
        /// 初始化命令栏
        /// </summary>
        private void InitBar()
        {
            // Children are added in the fixed order toolbar, toolbar1, toolbar2.
            this.AddChild(mCIRMainToolBar);
            this.AddChild(mCIRMainToolBar1);
            this.AddChild(mCIRMainToolBar2);
        }

        /// <summary>
        /// 构造函数
        /// </summary>        
        public DesignerToolBarContainer()
            : base()
        {
            // The attached Grid row and column only take effect when the parent panel is a Grid.
            this.SetValue(Grid.RowProperty, 1);
            this.SetValue(Grid.ColumnProperty, 0);
            InitBar();
        }
    }
}
