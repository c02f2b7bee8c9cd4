/*
 * Builds the flow customization toolbar once at construction: two buttons with a separator between
 * them.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;
using CIRResources;
using Monitor.Control;

namespace Monitor
{
    /// <summary>
    /// 流程定制工具栏
    /// </summary>
    public class FlowCustomGridToolBar : CIRToolBar
    {
        void InitToolBar()
        {
            //删除所选项
            base.AddCMDButton(Commands.CMDResourceTreeRefresh, ECommonICON.BMDelelteItem, "删除所选项");
            //分隔符
            base.AddChild(new UserControlSeparator());
            //全部删除
            base.AddCMDButton(Commands.CMDResourceTreeRefresh, ECommonICON.BMDelelteItem, "全部删除");

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowCustomGridToolBar()
        {
            InitToolBar();

        }

    }
}
