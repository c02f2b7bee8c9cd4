/*
 * Shared enums, small structs and field-length constants used across the CIRData namespace.
 * CIRParFlowFile writes and reads EFlowState and ParaType members by name in its XML, and fills
 * StructPara values from para elements. Most enums rely on implicit numbering, so their integer
 * values depend on member order.
 */
using System;

namespace CIRData
{
    /// <summary>
    /// Plain pair of integers; default(CPoint) is (0, 0).
    /// </summary>
    public struct CPoint
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// 作业表字段ID
    /// </summary>
    public enum EJobFieldID
    {
        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order, so ModulName is 0 and
        /// IsPause is 29; inserting or reordering members shifts every later value.
        /// </summary>
        ModulName, FlowName, AppName, NodeID,
        JobType, TypeName,
        Name, ProgName, MoniTitle, Para, ExpPara, Desc,
        AgentID,
        RunAttr, NodeAttr, AddLimtValue,
        MaxNum, Cycle, IgnoreErr, Lean, Ostr, Period, DateType, Condition,
        RunState, Lineno, GXLean, Pos, Comment, IsPause
    };

    public enum EIconState
    {
        isMouseOn,    //icon被鼠标单击选中的状态   
        isShow,	  //显示icon	   
        isHidden		  //隐藏icon
    }

    public enum EValueFlag
    {
        vfDefault,		    //对应{*}
        vfInherit,		    //对应{}
        vfSelf				//对应其他字符
    }

    /// <summary>
    /// Pairs a value with an EValueFlag that tells whether the value is the default, inherited or
    /// the item's own.
    /// </summary>
    public struct CAttrValue<T>
    {
        public T value;
        public EValueFlag vflag;
    }

    public enum ELoginType
    {
        Local,
        Server
    }

    public enum ECtlNodeType
    {
        /// <summary>
        /// Implicit values run from 0 for cntNotDefine to 4 for cntSAgent.
        /// </summary>
        cntNotDefine,	//没有定义类型
        cntEM,			//EM
        cntServer,	    //Server
        cntMAgent,		//主AGENT
        cntSAgent,		//备AGENT
    }

    public enum ECtlNodeState
    {
        cnsRun,			//运行状态
        cnsNotInit,	    //没有初始化状态
    }

    public struct Stru_CtlNodedd
    {
        public Int32 ctlnid;
        public String name;
        public String ip;
        public Int32 port;
        /// <summary>
        /// svrname is an Int32 here, while stru_App carries its svrname as a string.
        /// </summary>
        public Int32 svrname;
        public ECtlNodeType type;
        public ECtlNodeState state;
        public string lastnode; //用于树状加载，父节点
    }

    public enum EJobRunAttr
    {
        jraJobNode,		//不分配JOB一个节点
        jraSerial,	    //串行的通配JOB节点
        jraParallel,	//并行
    }

    public enum EJobNodeAttr
    {
        jnaJobNode,		//JOB节点
        jnaGroupNode,	//组节点
        jnaComment,	    //注释节点
        jnaXmlDeclaration //XML声明
    }

    public enum EJobRunState
    {
        /// <summary>
        /// Negative values are error codes, and -6 is not assigned.
        /// </summary>
        jrsNetErr = -1, // 网络异常
        jrsNOCOMMFILE = -2,
        jrsNOPLUGIN = -3,
        jrsCTLNODEERR = -4,
        jrsMSGERR = -5,
        jrsSYSOERR = -7,
        jrsNOISSUE = -8,
        jrsROUTEERR = -9,
        jrsNONETINFO = -10,
        /// <summary>
        /// Counting restarts at 0, so jrsINIT is 1, jrsRUNNING 2, jrsCYCLE 3, jrsERR 4 and jrsLOCK
        /// 5.
        /// </summary>
        jrsSYSBUSS = 0,		//业务错
        jrsINIT,	        //未运行
        jrsRUNNING,		    //运行中
        jrsCYCLE,	        //循环运行
        jrsERR,			    //失败等待确认
        jrsLOCK,			//上锁
        /// <summary>
        /// The explicit 10 leaves 6 to 9 unused; the members after it continue 11 to 14, ending at
        /// jrsDISABLE.
        /// </summary>
        jrsFAILED = 10,		//失败
        jrsSUCCESS,		    //成功
        jrsOKPERIOD,		//OK时成功
        jrsIGNOREERR,		//忽略错误
        jrsDISABLE,		    //禁用
    }

    public enum EOstrUserFlag
    {
        notuse,		//不使用
        useed	    //使用
    }

    public enum EJobInsertWay
    {
        Top,		//将作业插入到作业链的最开头   
        Center,	    //将作业插入到作业链的中间   
        Bottom,	    //将作业插入到作业链的结尾
        Insert_Up,	    //插入到目标节点之前
        Insert_Down,	//插入到目标节点之后
        Insert_Childs	//作为目标节点的子节点
    }

    public enum EComileInfoType
    {
        Error,
        Warnning,
        Message
    }

    /// <summary>
    /// 模块字段ID
    /// </summary>
    public enum EModulFieldID
    {
        ModulName, XMLString, Desc
    }

    /// <summary>
    /// 流程参数表字段ID
    /// </summary>
    public enum EFlowFieldID
    {
        FlowName, DateType, Desc, StartModul, MaxJob, IsSubFlow, State
    }


    public enum CIRSysType
    {
        /// <summary>
        /// The explicit 0 matches implicit numbering, so Designer through Simulate are 1 to 4.
        /// </summary>
        Manager=0, //管理信息系统
        Designer,  //流程定制系统
        Monitor,  //监控系统
        ClientServer, //本地交易保留已有状态
        Simulate  //本地交易模拟运行,状态复位为等待
    }

    public enum ParaType
    {
        /// <summary>
        /// CIRParFlowFile stores these as the strings "comm" and "date"; comm is also
        /// default(ParaType), which a parameter gets when no paratype is read.
        /// </summary>
        comm,	//公共参数
        date	//设置公共参数会被业务参数替代
    }

    public enum EOptionState
    {
        ostClose,
        ostOpen,
        ostModify,
        ostLock
    }

    public enum EModulChangeType
    {
        Add,		
        Delete	    
    }

    public enum EFlowChangeType
    {
        Add,		
        Delete	    
    }

    public enum ERelationChangeFlag
    {
        Add,		//添加关联
        Delete,	    //删除关联
        Move		//移动关联
    }

    public struct stru_App
    {
        public int appid;
        public string svrname;
        public string appname;
        public string appbz;
    }

    public enum EICONFlag
    {
        Default,		//缺省方式
        Define		    //定制方式
    }

    public enum EFlowState
    {
        /// <summary>
        /// CIRParFlowFile writes and parses each member by its exact identifier text, so renaming a
        /// member requires matching changes to both if-chains there, or files with the old text no
        /// longer set the state.
        /// </summary>
        fstInit,			//初始状态
        fstPause,			//暂停
        fstRunning,		    //运行
        fstBeginning,		//开始
        fstEndding,		    //结束
        fstIdle,			//等待
        fstQuit,			//终止
        fstEnd,			    //已终止
        fstQuitting,		//准备终止
        fstLock			    //上锁
    }

    public struct StructPara
    {
        /// <summary>
        /// Value type filled field by field in ParsePara and then passed to the parameter
        /// container's Add.
        /// </summary>
        public string ParaName;
        public string ParaValue;
        public ParaType ParaType;
        public Boolean IsEncryption;
    }

    /// <summary>
    /// 编译类型
    /// </summary>
    enum CompileFlag
    {
        /// <summary>
        /// CompileFlag has no access modifier, so it is internal to the assembly, unlike the other
        /// types here.
        /// </summary>
        String,
        Modul
    }

    public enum EMoniJobStateType
    {
        Lock,
        Norun,
        Running,
        Error,
        Fail,
        Success,
        Other,
        /// <summary>
        /// AllState is the last member, with value 7.
        /// </summary>
        AllState,
    }

    /// <summary>
    /// 类:JOBTYPE信息定义
    /// 属性定义: JOBTYPE信息
    /// </summary>
    public static class CIRJobTypeFieldLen
    {
        /// <summary>
        /// These are const fields, so referencing assemblies take the values in at compile time;
        /// changing one requires rebuilding its users.
        /// </summary>
        public const int M_FLEN_JOBTYPE_TypeName = 10;
        public const int M_FLEN_JOBTYPE_PluginName = 20;
        public const int M_FLEN_JOBTYPE_StopPlugin = 20;
        public const int M_FLEN_JOBTYPE_DefaultPara = 300;
        public const int M_FLEN_JOBTYPE_DefaultExpPara = 300;
        public const int M_FLEN_JOBTYPE_SuccessV = 50;
        public const int M_FLEN_JOBTYPE_ErrorV = 50;
        public const int M_FLEN_JOBTYPE_FailedV = 50;
        public const int M_FLEN_JOBTYPE_IgnoreerV = 50;
        public const int M_FLEN_JOBTYPE_Description = 50;
    }

    /// <summary>
    /// 类:CTLNODE信息定义
    /// 属性定义: CTLNODE信息
    /// </summary>
    public static class CIRCtlNodeFieldLen
    {
        public const int M_FLEN_CTLNODE_Name = 30;			// 名称
        public const int M_FLEN_CTLNODE_Desc = 100;		// 描述
        public const int M_FLEN_CTLNODE_IP = 20;			// 地址
    }

    /// <summary>
    /// 类:PARA信息定义
    /// 属性定义: PARA信息
    /// </summary>
    public static class CIRParaFieldLen
    {
        public const int M_FLEN_PARA_Name = 50;			// 参数名称
        public const int M_FLEN_PARA_Value = 200;			// 参数值
    }

    /// <summary>
    /// 类:JobNode信息定义
    /// 属性定义: JobNode信息
    /// </summary>
    public static class CIRJobNodeFieldLen
    {
        public const int M_FLEN_Node_NodeName = 60;		// 名称
        public const int M_FLEN_Node_JobDesc = 100;		// 作业描述
        public const int M_FLEN_Node_BeginTime = 20;		// 容错起日期时间
        public const int M_FLEN_Node_EndTime = 20;		// 容错止日期时间
        public const int M_FLEN_Node_Ostr = 500;			// 双向依赖
        public const int M_FLEN_Node_Lean = 500;			// 依赖条件
        public const int M_FLEN_Node_Period = 50;			// 运行周期
        public const int M_FLEN_Node_Condition = 200;		// 执行条件
        public const int M_FLEN_Node_RunMsg = 100;		// 运行消息
        public const int M_FLEN_Node_TypeName = 10;		// 要求的作业插件类型
        public const int M_FLEN_Node_ProgName = 100;		// 作业脚本文件名	
        /// <summary>
        /// Para at 1000 is the largest length here, while ExpPara is limited to 300.
        /// </summary>
        public const int M_FLEN_Node_Para = 1000;		    // 作业脚本参数
        public const int M_FLEN_Node_ExpPara = 300;		// 作业脚本参数
        public const int M_FLEN_Node_MoniTitle = 50;		// 作业监控栏标题
    }

    /// <summary>
    /// 类:MODUL信息定义
    /// 属性定义: MODUL信息
    /// </summary>
    public static class CIRModulFieldLen
    {
        public const int M_FLEN_MODUL_Name = 30;		// 名称
        public const int M_FLEN_MODUL_Desc = 100;		// 描述
    }

    /// <summary>
    /// 类:FLOWINFO信息定义
    /// 属性定义: FLOWINFO信息
    /// </summary>
    public static class CIRFlowFieldLen
    {
        /// <summary>
        /// The flow name length of 20 is shorter than the module name length of 30 in
        /// CIRModulFieldLen.
        /// </summary>
        public const int M_FLEN_FLOWINFO_Name = 20;		// 名称
        public const int M_FLEN_FLOWINFO_Desc = 100;		// 描述
    }

    /// <summary>
    /// 类:App信息定义
    /// 属性定义: App信息
    /// </summary>
    public static class CIRAppFieldLen
    {
        /// <summary>
        /// App name and description lengths match the flow limits: 20 and 100.
        /// </summary>
        public const int M_FLEN_App_NodeName = 20;		// 名称
        public const int M_FLEN_App_Desc = 100;		// 描述
    }
}
