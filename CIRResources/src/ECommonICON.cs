namespace CIRResources
{
    /// <summary>
    /// <para>Description	:图片id </para>
    /// </summary>
    public enum ECommonICON
    {
        /// <summary>
        /// 关于窗口图片
        /// </summary>
        BMAboutLogo = 0,

        /// <summary>
        /// 主窗口背景
        /// </summary>
        MainBackground =1,


        /// <summary>
        /// 画布背景
        /// </summary>
        CanvasBackground = 2,

        /// <summary>
        /// 资源管理器节点-cir
        /// </summary>
        BMResourceNodeCIR = 3,

        /// <summary>
        /// 资源管理器节点-app
        /// </summary>
        BMResourceNodeApp = 4,

        /// <summary>
        /// 资源管理器节点-流程
        /// </summary>
        BMResourceNodeFlow = 5,

        /// <summary>
        /// 资源管理器节点-检出流程
        /// </summary>
        BMResourceNodeFlowCheckOut = 6,

        /// <summary>
        /// 资源管理器节点-流程变量
        /// </summary>
        BMResourceNodeFlowVariable = 7,

        /// <summary>
        /// 资源管理器节点-模块
        /// </summary>
        BMResourceNodeModule = 8,
        /// <summary>
        /// 资源管理器节点-文件夹关闭
        /// </summary>
        BMFolderClosed = 9,
        /// <summary>
        /// 资源管理器节点-文件夹打开
        /// </summary>
        BMFolderOpened = 10,

        /// <summary>
        /// 刷新-刷新
        /// </summary>
        Refresh = 11,

        /// <summary>
        /// 资源管理器菜单-属性
        /// </summary>
        BMResourceProperty = 12,
        /// <summary>
        /// 资源管理器菜单-刷新
        /// </summary>
        BMResourceRefresh = 13,
        /// <summary>
        /// 资源管理器菜单-展开
        /// </summary>
        BMResourceExpand = 14,
        /// <summary>
        /// 资源管理器菜单-收起
        /// </summary>
        BMResourceCollapse = 15,
        /// <summary>
        /// 资源管理器菜单-检索
        /// </summary>
        BMResourceSearch = 16,

        /// <summary>
        /// 属性-上一模块
        /// </summary>
        BMLastModul = 17,
        /// <summary>
        /// 属性-首模块
        /// </summary>
        BMMainModule = 18,
        /// <summary>
        /// 属性-注释
        /// </summary>
        BMShowDesc = 19,
        /// <summary>
        /// 属性-流程表单关系
        /// </summary>
        BMRelationPictureForm = 20,
        /// <summary>
        /// 属性-流程目录结构
        /// </summary>
        BMRelationTreeForm = 21,
        /// <summary>
        /// 属性-设置本模块对应的作业
        /// </summary>
        BMRelationCurrItem = 22,
        /// <summary>
        /// 属性-设置后续首模块对应的作业
        /// </summary>
        BMRelationNextActive = 23,
        /// <summary>
        /// 属性-设置本错误处理模块对应的作业
        /// </summary>
        BMRelationErroItem = 24,

        /// <summary>
        /// 模块编辑-保存
        /// </summary>
        BMSave = 25,
        /// <summary>
        /// 模块编辑-保存全部
        /// </summary>
        BMSaveAll = 26,
        /// <summary>
        /// 模块编辑-新建模块
        /// </summary>
        BMNewModul = 27,
        /// <summary>
        /// 模块编辑-新建流程
        /// </summary>
        BMNewFlow = 28,
        /// <summary>
        /// 模块编辑-删除流程
        /// </summary>
        BMDeleteFlow = 29,
        /// <summary>
        /// 模块编辑-删除模块
        /// </summary>
        BMDeleteModul = 30,
        /// <summary>
        /// 模块编辑-编译流程
        /// </summary>
        BMCompileFlow = 31,
        /// <summary>
        /// Every member carries an explicit value, and the values run without gaps from 0 to 158.
        /// Moving a line therefore never renumbers anything. A new member must take an unused
        /// number, or two names will share one value.
        /// </summary>
        BMPublishFlow = 32,
        /// <summary>
        /// 模块编辑-流程检入
        /// </summary>
        BMFlowCheckIn = 33,
        /// <summary>
        /// 模块编辑-流程检出
        /// </summary>
        BMFlowCheckOut = 34,
        /// <summary>
        /// 模块编辑-剪切
        /// </summary>
        BMTextEditorCut = 35,
        /// <summary>
        /// 模块编辑-复制
        /// </summary>
        BMTextEditorCopy = 36,
        /// <summary>
        /// 模块编辑-粘贴
        /// </summary>
        BMTextEditorPlast = 37,
        /// <summary>
        /// 模块编辑-撤消
        /// </summary>
        BMTextEditorRepeal = 38,
        /// <summary>
        /// 模块编辑-重复
        /// </summary>
        BMTextEditorRedo = 39,
        /// <summary>
        /// 模块编辑-全选
        /// </summary>
        BMTextEditorAllSelect = 40,
        /// <summary>
        /// 模块编辑-删除
        /// </summary>
        BMTextEditorDelete = 41,

        /// <summary>
        /// 模块编辑-搜索并替换
        /// </summary>
        BMTextEditorSearchAndReplace = 42,

        /// <summary>
        /// 模块编辑-Canvas属性
        /// </summary>
        BMProperty = 43,

        /// <summary>
        /// 模块编辑-树形属性列表
        /// </summary>
        BMTreeProperty =44,

        /// <summary>
        /// 编译-编译
        /// </summary>
        BMCompile = 45,

        /// <summary>
        /// 编译-检索
        /// </summary>
        BMSearch = 46,

        /// <summary>
        /// 资源管理器-窗口最小化
        /// </summary>
        ToSmall = 47,
        
        /// <summary>
        /// 资源管理器-窗口最大化
        /// </summary>
        ToBig = 48,

        /// <summary>
        /// 属性列表-属性
        /// </summary>
        BMAllProperty=49,

        /// <summary>
        /// 工具窗口-代码 
        /// </summary>
        BMModulCode = 50,

        /// <summary>
        /// 工具窗口-关系
        /// </summary>
        BMModulJobRelation = 51,

        /// <summary>
        /// 工具窗口-作业流设计
        /// </summary>
        BMModulDesigner = 52,

        /// <summary>
        /// 工具窗口-节点盒
        /// </summary>
        BMNodeBox = 53,

        /// <summary>
        /// 工具窗口-结构树
        /// </summary>
        BMResourceTree = 54,

        /// <summary>
        /// 工具窗口-编译
        /// </summary>
        BMSearchFromFile = 55,

        /// <summary>
        /// 工具窗口-错误列表
        /// </summary>
        BMModulCodeErrorList = 56,

        /// <summary>
        /// 工具窗口-检索结果
        /// </summary>
        BMModulCodeSearchResultList = 57,

        /// <summary>
        /// 工具窗口-编译输出
        /// </summary>
        BMModulCodeCompileOutput = 58,

        /// <summary>
        /// 其它
        /// </summary>
        BMDockSplit = 59,
        /// <summary>
        /// BMDockSplit through BMShowDockFormListDialog sit under the single "其它" heading above.
        /// They hold consecutive values 59 to 65.
        /// </summary>
        BMDockFloat = 60,
        BMDockRely = 61,
        BMDockTabbedRely = 62,
        BMDockAutoHide = 63,
        BMDockHide =64,
        /// <summary>
        /// BMShowDockFormListDialog is 65, and the message icons continue directly at 66.
        /// </summary>
        BMShowDockFormListDialog =65,

        /// <summary>
        /// 输出红色错误
        /// </summary>
        MsgError = 66,

        /// <summary>
        /// 输出橙色警告
        /// </summary>
        MsgWarnning = 67,

        /// <summary>
        /// 输出蓝色信息
        /// </summary>
        MsgMessage = 68,

        /// <summary>
        /// MsgMsgClear and MsgAutoNewLine sit between the coloured message entries (66 to 68) and
        /// CodeSplite (71). That keeps the run unbroken at 69 and 70.
        /// </summary>
        MsgMsgClear = 69,

        MsgAutoNewLine = 70,

        /// <summary>
        /// 输出窗口拆分
        /// </summary>
        CodeSplite = 71,

        /// <summary>
        /// 合并
        /// </summary>
        CodeUnSpite = 72,


        /// <summary>
        /// DragBottom and DragTop take 73 and 74, straight after CodeUnSpite at 72.
        /// </summary>
        DragBottom=73,
        DragTop = 74,


        /// <summary>
        /// BMMdiFirstPage to BMMdiRefreshMonitor hold 75 to 79. BMMdiShowTotalPanel follows at 80.
        /// </summary>
        BMMdiFirstPage=75,
        BMMdiGoBack=76,
        BMMdiGoForward=77,
        BMMdiAutoMonitor=78,
        BMMdiRefreshMonitor=79,
        /// <summary>
        /// 监控-显示统计信息
        /// </summary>
        BMMdiShowTotalPanel=80,
        /// <summary>
        /// The BMPager members count down by name but up by value, from LastPage at 81 to Refresh
        /// at 85. Code that relies on their order should go by the numbers.
        /// </summary>
        BMPagerLastPage=81,
        BMPagerNextPage=82,
        BMPagerPrevPage=83,
        BMPagerFirstPage=84,
        BMPagerRefresh=85,

        /// <summary>
        /// 监控工具栏按钮-自动监控
        /// </summary>
        AutoMoni=86,

        /// <summary>
        /// 监控工具栏按钮-刷新监控
        /// </summary>
        MoniRefresh=87,

        /// <summary>
        /// 监控工具栏按钮-隐藏统计
        /// </summary>
        HideTotalPanel=88,


        /// <summary>
        /// 自绘最大化窗口关闭按钮
        /// </summary>
        MaximizedClose=89,
        /// <summary>
        /// 自绘最大化窗口最小化按钮
        /// </summary>
        MaximizedMinimize=90,
        /// <summary>
        /// 自绘最大化窗口还原按钮
        /// </summary>
        MaximizedRestore=91,

        /// <summary>
        /// BMNewMoniWin is 92, directly before the monitor-window entries that start at 93.
        /// </summary>
        BMNewMoniWin=92,

        /// <summary>
        /// 打开监控窗口-应用监控
        /// </summary>
        BMAppMonitor =93,
        /// <summary>
        /// 打开监控窗口-流程监控
        /// </summary>
        BMFlowMonitor =94,
        /// <summary>
        /// 打开监控窗口-模块监控
        /// </summary>
        BMModuleMonitor=95,
        /// <summary>
        /// 菜单-新建监控窗口-模块监控
        /// </summary>
        BMMoniTitleMonitor = 96,
        /// <summary>
        /// 菜单-新建监控窗口-依赖关系图
        /// </summary>
        BMRelationMonitor= 97,
        /// <summary>
        /// 菜单-新建监控窗口-作业列表
        /// </summary>
        BMJobMonitor= 98,

       
        /// <summary>
        /// BMClose is 99, paired by position with BMCloseAll at 100.
        /// </summary>
        BMClose=99,


        /// <summary>
        /// 关闭所有窗口
        /// </summary>
        BMCloseAll=100,

        /// <summary>
        /// 监控工具栏按钮-系统退出
        /// </summary>
        BMSysQuit=101,

        /// <summary>
        /// 监控工具栏按钮-流程启动
        /// </summary>
        BMFlowStart=102,

        /// <summary>
        /// 监控工具栏按钮-流程停止
        /// </summary>
        BMFlowStop=103,

        /// <summary>
        /// 监控工具栏按钮-流程暂停
        /// </summary>
        BMFlowPause=104,

        /// <summary>
        /// 监控工具栏按钮-流程解除暂停
        /// </summary>
        BMFlowUnPause=105,

        /// <summary>
        /// 监控工具栏按钮-流程重新加载
        /// </summary>
        BMFlowReload=106,

        /// <summary>
        /// 监控工具栏按钮-流程重置状态
        /// </summary>
        BMFlowReset=107,

       

        /// <summary>
        /// 工作目录右键菜单-运行中流程
        /// </summary>
        BMTreeFlowRunning = 108,

        /// <summary>
        /// 工作目录右键菜单-运行暂停中流程
        /// </summary>
        BMTreeFlowPause=109,

        /// <summary>
        /// 工作目录右键菜单-运行停止中流程
        /// </summary>
        BMTreeFlowEnd=110,


        /// <summary>
        /// 监控工具栏按钮-作业锁定
        /// </summary>
        BMJobLock=111,

        /// <summary>
        /// 监控工具栏按钮-作业解锁
        /// </summary>
        BMJobLockCancel=112,

        /// <summary>
        /// 监控工具栏按钮-作业启用
        /// </summary>
        BMJobEnable=113,

        /// <summary>
        /// 监控工具栏按钮-作业禁用
        /// </summary>
        BMJobDisable=114,

        /// <summary>
        /// 监控工具栏按钮-作业设置断点
        /// </summary>
        BMJobBreakPointAdd=115,

        /// <summary>
        /// 监控工具栏按钮-作业取消断点
        /// </summary>
        BMJobBreakPointRemove=116,


        /// <summary>
        /// BMJobPeriodEnable and BMJobPeriodDisable take 117 and 118. They sit between the
        /// breakpoint pair and BMJobSkip at 119.
        /// </summary>
        BMJobPeriodEnable=117,

        BMJobPeriodDisable=118,

        /// <summary>
        /// 监控工具栏按钮-作业跳过执行
        /// </summary>
        BMJobSkip=119,

        /// <summary>
        /// 监控工具栏按钮-作业重新执行
        /// </summary>
        BMJobReRun=120,

        /// <summary>
        /// 监控工具栏按钮-作业中断执行
        /// </summary>
        BMJobBreak=121,

        /// <summary>
        /// 监控工具栏按钮-作业分析
        /// </summary>
        BMJobAnalyse=122,


        /// <summary>
        /// 监控菜单-应用属性
        /// </summary>
        BMAppAttribute=123,

        /// <summary>
        /// 监控菜单-流程属性
        /// </summary>
        BMFlowAttribute=124,

        /// <summary>
        /// 监控菜单-流程变量
        /// </summary>
        BMFlowVariable=125,

        /// <summary>
        /// 监控菜单-模块属性
        /// </summary>
        BMModulAttribute=126,

        /// <summary>
        /// 监控菜单-作业属性
        /// </summary>
        BMJobAttribute=127,

        /// <summary>
        /// 监控菜单-作业日志
        /// </summary>
        BMJobLog=128,

        /// <summary>
        /// 监控菜单-调度日志
        /// </summary>
        BMDispatchingLog=129,

        /// <summary>
        /// 监控菜单-历史状态
        /// </summary>
        BMHistory=130,

        /// <summary>
        /// 登录用户列表菜单
        /// </summary>
        BMUserList=131,

        /// <summary>
        /// 重新登录
        /// </summary>
        BMRelogin=132,

        /// <summary>
        /// 退出登录
        /// </summary>
        BMLoginout=133,

        /// <summary>
        /// 登录系统
        /// </summary>
        BMSysLoginin=134,

        /// <summary>
        /// 工具栏
        /// </summary>
        BMToolBar=135,
        
        /// <summary>
        /// 状态条
        /// </summary>
        BMStatusBar=136,

        /// <summary>
        /// 窗口列表
        /// </summary>
        BMWindowsList=137,
        
        /// <summary>
        /// 工具设置
        /// </summary>
        BMToolSetting=138,

        /// <summary>
        /// 排列方式-层叠
        /// </summary>
        BMMdiCascade=139,

        /// <summary>
        /// 排列方式-纵向
        /// </summary>
        BMMdiVertical=140,

        /// <summary>
        /// 排列方式-横向
        /// </summary>
        BMMdiHorizontal=141,

        /// <summary>
        /// 帮助菜单-索引
        /// </summary>
        BMHelpIndex=142,

        /// <summary>
        /// 帮助菜单-使用帮助
        /// </summary>
        BMUseHelp=143,

        /// <summary>
        /// 帮助菜单-操作向导
        /// </summary>
        BMHelpGuide=144,

        /// <summary>
        /// 帮助菜单-关于
        /// </summary>
        BMSysAbout=145,

        /// <summary>
        /// 模块属性-全局变量新建item
        /// </summary>
        BMNewItem=146,

        /// <summary>
        /// 模块属性-全局变量删除item
        /// </summary>
        BMDelelteItem=147,

        /// <summary>
        /// 模块属性-全局变量编辑item
        /// </summary>
        BMEditItem=148,

        /// <summary>
        /// 模块属性-全局变量保存item
        /// </summary>
        BMSaveItem=149,

        /// <summary>
        /// 模块属性-全局变量取消item
        /// </summary>
        BMCancelItem=150,

        /// <summary>
        /// 登陆窗口-服务启动
        /// </summary>
        BMServerStart=151,

        /// <summary>
        /// 登陆窗口-服务停止
        /// </summary>
        BMServerStop=152,

        /// <summary>
        /// output window
        /// </summary>
        BMOutput=153,
       
        /// <summary>
        /// BMInput and BMReset continue the run at 154 and 155, after BMOutput at 153.
        /// </summary>
        BMInput=154,

        BMReset=155,
        /// <summary>
        /// WindowsListSelected and WindowsListNotSelected are 156 and 157, an adjacent pair.
        /// </summary>
        WindowsListSelected=156,
        WindowsListNotSelected=157,
        /// <summary>
        /// NULLICON is an ordinary value, 158, below endvalue. It therefore falls inside any 0
        /// to endvalue range built from this enum.
        /// </summary>
        NULLICON = 158,   
        BMNextModul,
        BMSysFullscreen,
        BMSysFullscreenExit,
        BMFlowCustom,
        /// <summary>
        /// endvalue is one past the last real member, so it equals their count. Members added
        /// after NULLICON take the next numbers, and endvalue follows them.
        /// </summary>
        endvalue
    }
}
