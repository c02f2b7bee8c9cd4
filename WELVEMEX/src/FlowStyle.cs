/*
 * These classes hold the settings for drawing a process flow. FlowDrawLayOut gives the drawing
 * origin and direction, and FlowJobStyle gives the node size and whether names are shown.
 * CIRDrawFlowStyle bundles these with the line settings and the gaps between nodes. Each class
 * only stores values; the default constructors supply starting values, and nothing here checks
 * ranges, so zero or negative sizes and gaps reach whatever code reads them.
 */
using System.Windows;

namespace WELVEMEX
{
    /// <summary>
    /// 绘图布局
    /// </summary>
    public class FlowDrawLayOut
    {
        private double mTop;
        private double mLeft;
        private EFlowWay mFlowWay;
        /// <summary>
        /// 定义绘图上边距
        /// </summary>
        public double Top
        {
            get { return mTop; }
            set { mTop = value; }
        }
        /// <summary>
        /// 定义绘图左边边距
        /// </summary>
        public double Left
        {
            get { return mLeft; }
            set { mLeft = value; }
        }
        /// <summary>
        /// 定义绘图方向
        /// </summary>
        public EFlowWay FlowWay
        {
            get { return mFlowWay; }
            set { mFlowWay = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowDrawLayOut()
        {
            // By default the origin is 100 from the left and from the top, and the flow runs in
            // the EFlowWay.Horiaontal direction.
            mLeft = 100;
            mTop = 100;
            mFlowWay = EFlowWay.Horiaontal;

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="top">距离上边距</param>
        /// <param name="left">距离左边距</param>
        /// <param name="flowway">绘图方向</param>
        public FlowDrawLayOut(double top, double left, EFlowWay flowway)
        {
            mLeft = left;
            mTop = top;
            mFlowWay = flowway;
        }

    }
    /// <summary>
    /// 工序图形设置
    /// </summary>
    public class FlowJobStyle
    {
        private Size mJobSize;
        private bool mIsShowName;
        /// <summary>
        /// 节点尺寸
        /// </summary>
        public Size JobSize
        {
            get { return mJobSize; }
            set { mJobSize = value; }
        }
        /// <summary>
        /// 是否显示节点名称
        /// </summary>
        public bool IsShowName
        {
            get { return mIsShowName; }
            set { mIsShowName = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowJobStyle()
        {
            // Size takes width then height, so a node defaults to 36 wide and 30 tall, with its
            // name shown.
            mJobSize = new Size(36, 30);
            mIsShowName = true;
        }
    }
    /// <summary>
    /// 工序连接线样式设置
    /// </summary>
    public class FlowLineStyle
    {
        public FlowLineStyle()
        {

        }
    }
    /// <summary>
    /// 绘图样式控制
    /// </summary>
    public class CIRDrawFlowStyle
    {
        private FlowDrawLayOut mLayOut;
        private FlowJobStyle mJobStyle;
        private FlowLineStyle mLineStyle;
        private double mJobHoriaontalSpace;
        private double mJobVerticalSpace;

        /// <summary>
        /// 绘图布局设定
        /// </summary>
        public FlowDrawLayOut LayOut
        {
            get { return mLayOut; }
            set { mLayOut = value; }
        }
        /// <summary>
        /// 工序样式设定
        /// </summary>
        public FlowJobStyle JobStyle
        {
            get { return mJobStyle; }
            set { mJobStyle = value; }
        }
        /// <summary>
        /// 流程连接线设定
        /// </summary>
        public FlowLineStyle LineStyle
        {
            get { return mLineStyle; }
            set { mLineStyle = value; }
        }
        /// <summary>
        /// 工序之间水平距离
        /// </summary>
        public double JobHoriaontalSpace
        {
            get { return mJobHoriaontalSpace; }
            set { mJobHoriaontalSpace = value; }
        }
        /// <summary>
        /// 工序之间的垂直距离
        /// </summary>
        public double JobVerticalSpace
        {
            get { return mJobVerticalSpace; }
            set { mJobVerticalSpace = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public CIRDrawFlowStyle()
        {
            // Default gaps are 60 between nodes horizontally and 40 vertically. Each new style
            // also gets its own default layout, node and line objects, so none of the three
            // properties is null unless a caller assigns null.
            mJobVerticalSpace = 40;
            mJobHoriaontalSpace = 60;
            mLayOut = new FlowDrawLayOut();
            mJobStyle = new FlowJobStyle();
            mLineStyle = new FlowLineStyle();
        }
    }

}
