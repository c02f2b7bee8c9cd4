/*
 * Switches the main window into and out of a full-screen view of a graph monitoring page. Entering
 * saves whether the status bar, toolbar, resource tree and window list are shown, then hides them
 * along with the menu. It also maximizes the active child and hides the page's tree and total
 * panel. Leaving puts the saved panels back.
 */
using System.Windows;
using System.Windows.Controls;
using WPF.MDI;

namespace Monitor.UI
{
    /// <summary>
    /// 全屏显示
    /// </summary>
    public  class Fullscreen
    {
        //是否全屏显示
        bool isFullsreen;
        /// <summary>
        /// The getter only reports the state; the setter does the switching, and setting false when
        /// not in full screen does nothing.
        /// </summary>
        public bool IsFullscreen
        {
            get { return isFullsreen; }
            set
            {
                // Full screen is entered only when the active child is a CIRMdiChild whose current
                // page is a UserControlGraphMoni; otherwise the call changes nothing and
                // IsFullscreen stays false.
                if (value) //全屏
                {
                    MdiChild childNow = Global.MainForm.MMdiManager.CurrMidChild;
                    if (childNow != null)
                    {
                        CIRMdiChild childCIR = childNow as CIRMdiChild;
                        if (childCIR != null)
                        {
                            UserControlGraphMoni graphMonitor = childCIR.GetCurrPage() as UserControlGraphMoni;
                            // The flags must be saved before anything is hidden, since afterwards
                            // each would read false. Leaving restores the four saved flags and
                            // always shows the menu; the graph page's tree and total panel and the
                            // child's maximized state are left as they are.
                            if (graphMonitor != null)
                            {
                                //状态栏判断
                                isShowStatusBar = Global.MainForm.IsShowStatusBar;

                                //工具栏判断
                                isShowToolBar = Global.MainForm.IsShowToolBar;

                                //资源树判断
                                isShowResourceTree = Global.MainForm.MNavigationForm.IsShowResourceTree;

                                //窗口列表判断
                                isShowWindowsList = Global.MainForm.MNavigationForm.IsShowWindowsList;

                                //隐藏状态栏
                                Global.MainForm.IsShowStatusBar = false;

                                //隐藏工具栏
                                Global.MainForm.IsShowToolBar = false;

                                //隐藏资源树
                                Global.MainForm.MNavigationForm.IsShowResourceTree = false;

                                //隐藏窗口列表
                                Global.MainForm.MNavigationForm.IsShowWindowsList = false;

                                //隐藏菜单栏
                                Global.MainForm.IsShowMenu = false;

                                //最大化子窗口
                                childNow.WindowState = WindowState.Maximized;

                                //隐藏图形监控窗口的树
                                graphMonitor.IsShowTree = false;

                                //隐藏图形监控窗口的总计面板
                                graphMonitor.IsShowTotalPanel = false;

                                //全屏
                                ExpendMethod.GoFullscreen(Global.MainForm);

                                //设置为全屏
                                isFullsreen = true;
                            }
                        }
                    }
                }
                else if (isFullsreen) //非全屏
                {
                    //显示状态栏
                    Global.MainForm.IsShowStatusBar = isShowStatusBar;
                    //显示工具栏
                    Global.MainForm.IsShowToolBar = isShowToolBar;
                    //显示资源树
                    Global.MainForm.MNavigationForm.IsShowResourceTree = isShowResourceTree;
                    //显示窗口列表
                    Global.MainForm.MNavigationForm.IsShowWindowsList = isShowWindowsList;
                    //显示菜单栏
                    Global.MainForm.IsShowMenu = true;

                    //退出全屏
                    ExpendMethod.ExitFullscreen(Global.MainForm);

                    //设置非全屏
                    isFullsreen = false;
                }
            }
        }

        /// <summary>
        /// Visibility captured on entering full screen and written back on leaving; these hold
        /// meaning only while isFullsreen is true.
        /// </summary>
        bool isShowStatusBar;   //状态栏是否显示
        bool isShowToolBar;     //工具栏是否显示
        bool isShowResourceTree;    //资源树是否显示
        bool isShowWindowsList;     //窗口列表是否显示
    }
}
