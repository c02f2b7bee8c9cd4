/*
 * Groups three monitor toolbars into one container that places itself in grid row 1, column 0 of
 * the parent grid, and exposes only the third toolbar.
 */
namespace Monitor
{
    using WELVEMEX;
    using System.Windows.Controls;

    public class MonitorToolBarContainer : CIRToolBarContainer
    {
        private MonitorToolBar1 mCIRMainToolBar1;
        private MonitorToolBar2 mCIRMainToolBar2;
        private MonitorToolBar3 mCIRMainToolBar3;

        public MonitorToolBarContainer()
        {
            this.mCIRMainToolBar1 = new MonitorToolBar1();
            this.mCIRMainToolBar2 = new MonitorToolBar2();
            this.mCIRMainToolBar3 = new MonitorToolBar3();
            base.SetValue(Grid.RowProperty, 1);
            base.SetValue(Grid.ColumnProperty, 0);
            this.InitBar();
        }

        private void InitBar()
        {
            // The toolbars are added in order 1, 2, 3, which sets their order inside the
            // container.
            this.AddChild(this.mCIRMainToolBar1);
            this.AddChild(this.mCIRMainToolBar2);
            this.AddChild(this.mCIRMainToolBar3);
        }

        /// <summary>
        /// Returns the third toolbar; the first two have no accessor.
        /// </summary>
        public MonitorToolBar3 MCIRMainToolBar
        {
            get
            {
                return this.mCIRMainToolBar3;
            }
        }
    }
}
