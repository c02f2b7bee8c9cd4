/*
 * Handles local requests for a set of numeric transaction codes. Each LocalDeal class implements
 * ILocalDeal.run: it reads its parameters from the matching CommInfo.mSendInfo object and writes
 * the outcome to the matching CommInfo.mRecvInfo object, with XYM as the result code and retmsg as
 * a text message. The flow, module and job handlers find objects in the in-memory
 * LocalDealGlobal.CIRData tree and change them. The configuration handlers then write the changed
 * flow or module back through LocalIOControl. CommInfo holds one static request/response pair per
 * code, so the request must be filled before run and the response is read after it. Adapter8003
 * instead prepares a remote request and copies the reply from SocketComm into its response.
 */
using System;
using CIRData;
using CIRPub;


namespace CIRComm
{
    /// <summary>
    /// Writes only XYM as success and retmsg as empty, and computes no count here. Any other field
    /// of mRecvInfo8042 keeps whatever value it held before.
    /// </summary>
    public class LocalDeal8042 : ILocalDeal
    {
        public void run()
        {
            //////////////获取用户在线数///////////
            CommInfo.mRecvInfo8042.XYM = ERetCode.success;
            CommInfo.mRecvInfo8042.retmsg = "";
        }
    }

    /// <summary>
    /// Switches the IsPeriodEnb flag of one job. Flag "1" turns it on and "0" turns it off. Asking
    /// for the state the job already has returns failed with a message and leaves the job
    /// unchanged.
    /// </summary>
    public class LocalDeal3209 : ILocalDeal
    {
        public void run()
        {
            // Each lookup result is used directly for the next step (app by appid, flow by flowid,
            // module by name, job by name), so that whole path must exist for the ids and names in
            // the request.
            CData_App objApp = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo3209.appid);
            CData_Flow objFlow = objApp.DataContainer_Flow.GetByID(CommInfo.mSendInfo3209.flowid);
            CData_Job objJob = objFlow.DataContainer_Modul.GetByName(CommInfo.mSendInfo3209.modulname).DataContainer_Job.GetByName(CommInfo.mSendInfo3209.jobname);
            if (CommInfo.mSendInfo3209.flag == "1")
            {
                if (objJob.IsPeriodEnb)
                {
                    CommInfo.mRecvInfo3209.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3209.retmsg = "该任务日期判断已有效,无需设置";
                    return;
                }
                objJob.IsPeriodEnb = true;
            }
            else if (CommInfo.mSendInfo3209.flag == "0")
            {
                if (!objJob.IsPeriodEnb)
                {
                    CommInfo.mRecvInfo3209.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3209.retmsg = "该任务日期判断已失效,无需设置";
                    return;
                }
                objJob.IsPeriodEnb = false;
            }
            // This line is reached after a change, or when flag is neither "1" nor "0"; in the
            // second case nothing is changed and success is still reported. Only XYM is written on
            // this path.
            CommInfo.mRecvInfo3209.XYM = ERetCode.success;
        }
    }

    /// <summary>
    /// Request parameters for code 2740, read by its handler through the single
    /// CommInfo.mSendInfo2740 instance.
    /// </summary>
    public class SendInfo2740
    {
        public int svrid;
        public int appid;
        public int flowid;
        public string uniqueid;

        /// <summary>
        /// Each request class shown keeps its own transaction code in a protected JYM field, and
        /// the value matches the number in the class name.
        /// </summary>
        protected int JYM = 2740;
        public void clear()
        {
        }
    }

    public class RecvInfo2740
    {
        //响应码
        public ERetCode XYM;
        //string 处理信息
        public string retmsg;
        //string 当前流程数据库信息
        public string flowinfo;

        public void clear()
        {
        }
    }

    /// <summary>
    /// Identifies server, app and flow both by name and by numeric id, and adds a data environment
    /// flag and a business date string.
    /// </summary>
    public class SendInfo1123
    {
        public string svrname;
        public int svrid;
        public string appname;
        public int appid;
        public string flowname;
        public int flowid;
        public EDataEnvFlag dataflag;
        public string bizdate;

        protected int JYM = 1123;
        public void clear()
        {
        }
    }

    public class RecvInfo1123
    {
        //响应码
        public ERetCode XYM;
        //string 处理信息
        public string retmsg;
        public string filemsg;

        public void clear()
        {
        }
    }
    //====================交易码信息===========================//

    public static class CommInfo
    {
        //用户登录查询 交易码1101
        public static SendInfo1101 mSendInfo1101 = new SendInfo1101();
        /// <summary>
        /// Every pair here is created once, when CommInfo is first used, and is then reused for
        /// every request with that code. Values left by one request therefore stay until a later
        /// request or handler overwrites them.
        /// </summary>
        public static RecvInfo1101 mRecvInfo1101 = new RecvInfo1101();

        //检查当前用户在线情况 交易码1103
        public static SendInfo1103 mSendInfo1103 = new SendInfo1103();
        public static RecvInfo1103 mRecvInfo1103 = new RecvInfo1103();

        //检查当前用户对指定APP有操作权限 交易码1105
        public static SendInfo1105 mSendInfo1105 = new SendInfo1105();
        public static RecvInfo1105 mRecvInfo1105 = new RecvInfo1105();

        //查询日志 交易码1122
        public static SendInfo1122 mSendInfo1122 = new SendInfo1122();
        public static RecvInfo1122 mRecvInfo1122 = new RecvInfo1122();

        //查询日志文件 交易码1123
        public static SendInfo1123 mSendInfo1123 = new SendInfo1123();
        public static RecvInfo1123 mRecvInfo1123 = new RecvInfo1123();

        //检查用户对当前应用有操作权限 交易码1201
        public static SendInfo1201 mSendInfo1201 = new SendInfo1201();
        public static RecvInfo1201 mRecvInfo1201 = new RecvInfo1201();

        //检查当前登陆用户名和口令是否一致 交易码1202
        public static SendInfo1202 mSendInfo1202 = new SendInfo1202();
        public static RecvInfo1202 mRecvInfo1202 = new RecvInfo1202();

        //修改登陆口令 交易码1203
        public static SendInfo1203 mSendInfo1203 = new SendInfo1203();
        public static RecvInfo1203 mRecvInfo1203 = new RecvInfo1203();

        //添加菜单信息 交易码1204
        public static SendInfo1204 mSendInfo1204 = new SendInfo1204();
        public static RecvInfo1204 mRecvInfo1204 = new RecvInfo1204();

        //删除指定菜单下的相应菜单项 交易码1205
        public static SendInfo1205 mSendInfo1205 = new SendInfo1205();
        public static RecvInfo1205 mRecvInfo1205 = new RecvInfo1205();

        //查询当前应用下全部流程 交易码2601
        public static SendInfo2601 mSendInfo2601 = new SendInfo2601();
        public static RecvInfo2601 mRecvInfo2601 = new RecvInfo2601();

        //查询当前应用下全部流程 交易码2602
        public static SendInfo2602 mSendInfo2602 = new SendInfo2602();
        public static RecvInfo2602 mRecvInfo2602 = new RecvInfo2602();

        //查询当前流程配置 交易码2701
        public static SendInfo2701 mSendInfo2701 = new SendInfo2701();
        public static RecvInfo2701 mRecvInfo2701 = new RecvInfo2701();

        //增加一个流程 交易码2710
        public static SendInfo2710 mSendInfo2710 = new SendInfo2710();
        public static RecvInfo2710 mRecvInfo2710 = new RecvInfo2710();

        //删除指定的流程 交易码2711
        public static SendInfo2711 mSendInfo2711 = new SendInfo2711();
        public static RecvInfo2711 mRecvInfo2711 = new RecvInfo2711();

        //修改指定的流程名称 交易码2712
        public static SendInfo2712 mSendInfo2712 = new SendInfo2712();
        public static RecvInfo2712 mRecvInfo2712 = new RecvInfo2712();

        //修改指定流程基本属性 交易码2713
        public static SendInfo2713 mSendInfo2713 = new SendInfo2713();
        public static RecvInfo2713 mRecvInfo2713 = new RecvInfo2713();

        //查询流程模块列表 交易码2720
        public static SendInfo2720 mSendInfo2720 = new SendInfo2720();
        public static RecvInfo2720 mRecvInfo2720 = new RecvInfo2720();

        //查询指定模块的XML信息 交易码2721
        public static SendInfo2721 mSendInfo2721 = new SendInfo2721();
        public static RecvInfo2721 mRecvInfo2721 = new RecvInfo2721();

        //增加一个指定模块 交易码2722
        public static SendInfo2722 mSendInfo2722 = new SendInfo2722();
        public static RecvInfo2722 mRecvInfo2722 = new RecvInfo2722();

        //修改指定模块属性 交易码2723
        public static SendInfo2723 mSendInfo2723 = new SendInfo2723();
        public static RecvInfo2723 mRecvInfo2723 = new RecvInfo2723();

        //修改整个模块XML信息，相当于更新操作 交易码2724
        public static SendInfo2724 mSendInfo2724 = new SendInfo2724();
        public static RecvInfo2724 mRecvInfo2724 = new RecvInfo2724();

        //删除该流程下的指定模块 交易码2725
        public static SendInfo2725 mSendInfo2725 = new SendInfo2725();
        public static RecvInfo2725 mRecvInfo2725 = new RecvInfo2725();

        //上报指定流程信息到配置表 交易码2730
        public static SendInfo2730 mSendInfo2730 = new SendInfo2730();
        public static RecvInfo2730 mRecvInfo2730 = new RecvInfo2730();

        //查询指定流程流程信息 交易码2740
        public static SendInfo2740 mSendInfo2740 = new SendInfo2740();
        public static RecvInfo2740 mRecvInfo2740 = new RecvInfo2740();

        //增加自定义流程配置信息 交易码2741
        public static SendInfo2741 mSendInfo2741 = new SendInfo2741();
        public static RecvInfo2741 mRecvInfo2741 = new RecvInfo2741();

        //查询自定义流程配置信息 交易码2750
        public static SendInfo2750 mSendInfo2750 = new SendInfo2750();
        public static RecvInfo2750 mRecvInfo2750 = new RecvInfo2750();

        //启动流程 交易码3101
        public static SendInfo3101 mSendInfo3101 = new SendInfo3101();
        public static RecvInfo3101 mRecvInfo3101 = new RecvInfo3101();

        //停止流程 交易码3102
        public static SendInfo3102 mSendInfo3102 = new SendInfo3102();
        public static RecvInfo3102 mRecvInfo3102 = new RecvInfo3102();

        //暂停或恢复流程 交易码3103
        public static SendInfo3103 mSendInfo3103 = new SendInfo3103();
        public static RecvInfo3103 mRecvInfo3103 = new RecvInfo3103();

        //重置流程 交易码3104
        public static SendInfo3104 mSendInfo3104 = new SendInfo3104();
        public static RecvInfo3104 mRecvInfo3104 = new RecvInfo3104();

        //查看当前任务已登记生效执行模块 交易码3203
        public static SendInfo3203 mSendInfo3203 = new SendInfo3203();
        public static RecvInfo3203 mRecvInfo3203 = new RecvInfo3203();

        //增加当前流程模块中的任务 交易码3204
        public static SendInfo3204 mSendInfo3204 = new SendInfo3204();
        public static RecvInfo3204 mRecvInfo3204 = new RecvInfo3204();

        //删除当前流程模块中的任务 交易码3205
        public static SendInfo3205 mSendInfo3205 = new SendInfo3205();
        public static RecvInfo3205 mRecvInfo3205 = new RecvInfo3205();

        //查询当前流程模块下可执行的Job执行列表 交易码3206
        public static SendInfo3206 mSendInfo3206 = new SendInfo3206();
        public static RecvInfo3206 mRecvInfo3206 = new RecvInfo3206();

        //设置指定的流程JOB失效 交易码3208
        public static SendInfo3208 mSendInfo3208 = new SendInfo3208();
        public static RecvInfo3208 mRecvInfo3208 = new RecvInfo3208();

        //设置指定的流程JOB需要判断工作日期 交易码3209
        public static SendInfo3209 mSendInfo3209 = new SendInfo3209();
        public static RecvInfo3209 mRecvInfo3209 = new RecvInfo3209();

        //快速生成XML交易 交易码3210
        public static SendInfo3210 mSendInfo3210 = new SendInfo3210();
        public static RecvInfo3210 mRecvInfo3210 = new RecvInfo3210();

        //取系统环境变量配置文件内容 交易码8001
        public static SendInfo8001 mSendInfo8001 = new SendInfo8001();
        public static RecvInfo8001 mRecvInfo8001 = new RecvInfo8001();

        //取系统环境变量配置文件内容处理 交易码8002
        public static SendInfo8002 mSendInfo8002 = new SendInfo8002();
        public static RecvInfo8002 mRecvInfo8002 = new RecvInfo8002();

        //取交易中心配置文件信息 交易码8003
        public static SendInfo8003 mSendInfo8003 = new SendInfo8003();
        public static RecvInfo8003 mRecvInfo8003 = new RecvInfo8003();

        //从交易中心取单交易控制信息 交易码8030
        public static SendInfo8030 mSendInfo8030 = new SendInfo8030();
        public static RecvInfo8030 mRecvInfo8030 = new RecvInfo8030();

        //查询server应用开关状态 交易码8041
        public static SendInfo8041 mSendInfo8041 = new SendInfo8041();
        public static RecvInfo8041 mRecvInfo8041 = new RecvInfo8041();

        //查询最近登陆客户端数量 交易码8042
        public static SendInfo8042 mSendInfo8042 = new SendInfo8042();
        public static RecvInfo8042 mRecvInfo8042 = new RecvInfo8042();

        //查询server最近登录客户端IP 交易码8043
        public static SendInfo8043 mSendInfo8043 = new SendInfo8043();
        public static RecvInfo8043 mRecvInfo8043 = new RecvInfo8043();

        //查询最近执行客户端数量 交易码8010
        public static SendInfo8010 mSendInfo8010 = new SendInfo8010();
        public static RecvInfo8010 mRecvInfo8010 = new RecvInfo8010();
    }

    //================登陆及用户信息查询= 交易码1101 ===========//

    public class SendInfo1101
    {
        public string svrname;

        protected int JYM = 1101;
        public void clear()
        {
        }
    }

    public class RecvInfo1101
    {
        //响应码
        public ERetCode XYM;

        public void clear()
        {
        }
    }

    //================暂停或恢复流程= 交易码3103 ========//

    public class SendInfo3103
    {
        public int svrid;
        public int appid;
        public int flowid;
        //1 为暂停，0 为恢复
        public int opflag;

        protected int JYM = 3103;
        public void clear()
        {
        }
    }

    public class RecvInfo3103
    {
        //响应码
        public ERetCode XYM;
        //string 处理信息
        public string retmsg;
        //流程状态
        public EFlowState flowstate;

        public void clear()
        {
        }
    }

    /// <summary>
    /// Updates a flow's description, start module, parallelism, date type and sub-flow flag in
    /// memory and then rewrites the flow's configuration file.
    /// </summary>
    public class LocalDeal2713 : ILocalDeal
    {
        private string svrname;
        private string appname;
        private string flowname;
        private string flowdesc;
        private string startmodulname;
        private int maxjob; //实际由流程承载
        private string workdateparaname; //实际上是调度日期获取方式specday|lastday
        private int issubflow; //是否是子流程标志

        //======业务处理类======//
        private CData_App appobject; //app对象

        /// <summary>
        /// Looks up the flow by app name and flow name and overwrites five of its properties from
        /// the copied request values. It then serializes the whole flow with
        /// ParFlowFile.ConvertToXML and saves it under the app name and FlowID.
        /// </summary>
        private void UpdateFlowBaseInfo()
        {
            CData_Flow objFlow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (objFlow == null)
            {
                CommInfo.mRecvInfo2713.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2713.retmsg = "查找流程信息失败";
                return;
            }
            objFlow.Desc = flowdesc;
            // The start module is resolved by name inside this flow's own module container, so
            // startmodulname has to name one of this flow's modules.
            objFlow.StartModul = objFlow.DataContainer_Modul.GetByName(startmodulname);
            objFlow.MaxJob = maxjob;
            objFlow.WorkDateParaName = workdateparaname;
            // Only the value 1 marks a sub-flow; 0 or any other number gives false.
            objFlow.IsSubFlow = issubflow == 1;
            string flowxml = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(objFlow);
            // The in-memory flow already holds the new values at this point, so they stay in place
            // even when the save returns false and the response reports failed.
            if (!LocalIOControl.SaveFlowConf(appname, objFlow.FlowID, flowxml))
            {
                CommInfo.mRecvInfo2713.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2713.retmsg = "保存流程文件失败";
                return;
            }
            CommInfo.mRecvInfo2713.XYM = ERetCode.success;
            CommInfo.mRecvInfo2713.retmsg = "更新流程基本信息成功";
        }
        
        /// <summary>
        /// The request is copied into instance fields first because UpdateFlowBaseInfo reads only
        /// these fields, never the request object.
        /// </summary>
        public void run()
        {
            //////////////处理请求////////////////////
            //从请求信息中获取相关参数
            svrname = CommInfo.mSendInfo2713.svrname;
            appname = CommInfo.mSendInfo2713.appname;
            flowname = CommInfo.mSendInfo2713.flowname;
            flowdesc = CommInfo.mSendInfo2713.flowdesc;
            startmodulname = CommInfo.mSendInfo2713.startmodulname;
            maxjob = CommInfo.mSendInfo2713.maxjob;
            workdateparaname = CommInfo.mSendInfo2713.workdataparaname;
            issubflow = CommInfo.mSendInfo2713.issubflow;
            appobject = LocalDealGlobal.CIRData.GetDataObject_App(appname);
            UpdateFlowBaseInfo();
        }
    }

    /// <summary>
    /// Replaces a module's whole XML text and writes it to that module's own file through
    /// SaveModule. The 2712, 2713 and 2723 handlers instead regenerate and save the flow file.
    /// </summary>
    public class LocalDeal2724 : ILocalDeal
    {
        private string svrname;
        private string appname;
        private string flowname;
        private string modulname;
        private string xmlinfo;

        private void UpdateModulXmlInfo()
        {
            CData_Flow objFlow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (objFlow == null)
            {
                CommInfo.mRecvInfo2724.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2724.retmsg = "查找流程信息失败";
                return;
            }
            // Failure is reported separately for a missing flow and a missing module, and nothing
            // is changed in either case.
            CData_Modul objModul = objFlow.DataContainer_Modul.GetByName(modulname);
            if (objModul == null)
            {
                CommInfo.mRecvInfo2724.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2724.retmsg = "查找待删除模块信息失败";
                return;
            }
            // The new text is stored on the in-memory module before the write, and success is
            // reported whenever both the flow and the module were found.
            objModul.XMLString = xmlinfo;
            LocalIOControl.SaveModule(appname, objFlow.FlowID, modulname, xmlinfo);
            CommInfo.mRecvInfo2724.XYM = ERetCode.success;
            CommInfo.mRecvInfo2724.retmsg = "更新模块文件内容成功";
        }

        public void run()
        {
            //////////////处理请求////////////////////
            //从请求信息中获取相关参数
            svrname = CommInfo.mSendInfo2724.svrname;
            appname = CommInfo.mSendInfo2724.appname;
            flowname = CommInfo.mSendInfo2724.flowname;
            modulname = CommInfo.mSendInfo2724.modulname;
            xmlinfo = CommInfo.mSendInfo2724.xmlinfo;
            UpdateModulXmlInfo();
        }
    }

    /// <summary>
    /// Always reports success with an empty cdkey; no switch state is read here.
    /// </summary>
    public class LocalDeal8041 : ILocalDeal
    {
        public void run()
        {
            //////////////获取是否在线开关状态///////////
            CommInfo.mRecvInfo8041.XYM = ERetCode.success;
            CommInfo.mRecvInfo8041.cdkey = "";
        }
    }

    /// <summary>
    /// Uses the same lookup path and flag handling as LocalDeal3209 but toggles the job's IsEnable
    /// flag. "1" enables, "0" disables, and asking for the current state fails with a message. Any
    /// other flag reports success without a change.
    /// </summary>
    public class LocalDeal3208 : ILocalDeal
    {
        public void run()
        {
            CData_App objApp = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo3208.appid);
            CData_Flow objFlow = objApp.DataContainer_Flow.GetByID(CommInfo.mSendInfo3208.flowid);
            CData_Job objJob = objFlow.DataContainer_Modul.GetByName(CommInfo.mSendInfo3208.modulname).DataContainer_Job.GetByName(CommInfo.mSendInfo3208.jobname);
            if (CommInfo.mSendInfo3208.flag == "1")
            {
                if (objJob.IsEnable)
                {
                    CommInfo.mRecvInfo3208.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3208.retmsg = "该任务已有效,无需设置";
                    return;
                }
                objJob.IsEnable = true;
            }
            else if (CommInfo.mSendInfo3208.flag == "0")
            {
                if (!objJob.IsEnable)
                {
                    CommInfo.mRecvInfo3208.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3208.retmsg = "该任务已失效,无需设置";
                    return;
                }
                objJob.IsEnable = false;
            }
            CommInfo.mRecvInfo3208.XYM = ERetCode.success;
        }
    }

    /// <summary>
    /// Returns the control configuration read by LocalIOControl.ReadCtlConf together with a newly
    /// generated serial id, and always sets success.
    /// </summary>
    public class LocalDeal8030 : ILocalDeal
    {
        //方法描述:生成交易流水号
        //参数  返回类型  说明
        //
        //返回值:日期时间串加10位随机数
        private string GenUniqueID()
        {
            Random ranNum = new Random();
            // The id is the local time as yyyyMMddHHmmss (14 characters) followed by
            // Random.Next(99999), a value from 0 to 99998, left-padded with zeros to 10
            // characters. A draw of 42, for example, gives the tail 0000000042, so every id is 24
            // characters long.
            return System.DateTime.Now.ToString("yyyyMMddHHmmss") + ranNum.Next(99999).ToString().PadLeft(10, '0');
        }

        public void run()
        {
            /////////从请求信息中获取相关参数///////////
            CommInfo.mRecvInfo8030.ctlconf = LocalIOControl.ReadCtlConf();

            CommInfo.mRecvInfo8030.uniqueid = GenUniqueID();
            CommInfo.mRecvInfo8030.XYM = ERetCode.success;
            CommInfo.mRecvInfo8030.retmsg = "交易成功";
        }
    }

    public class SendInfo3102
    {
        public int svrid;
        public int appid;
        public int flowid;

        protected int JYM = 3102;
        public void clear()
        {
        }
    }

    public class RecvInfo3102
    {
        //响应码
        public ERetCode XYM;
        //string 处理信息
        public string retmsg;
        //流程状态
        public EFlowState flowstate;
        //启动结果
        public int result;

        public void clear()
        {
        }
    }

    /// <summary>
    /// Carries the same identifiers as SendInfo1123 and also narrows the query to one job by name
    /// and id.
    /// </summary>
    public class SendInfo1122
    {
        public string svrname;
        public int svrid;
        public string appname;
        public int appid;
        public string flowname;
        public int flowid;
        public string jobname;
        public int jobid;
        public EDataEnvFlag dataflag;
        public string bizdate;

        protected int JYM = 1122;
        public void clear()
        {
        }
    }

    public class RecvInfo1122
    {
        //响应码
        public ERetCode XYM;
        //string 处理信息
        public string retmsg;
        public string filemsg;

        public void clear()
        {
        }
    }

    public class SendInfo2750
    {
        //int 主机序号
        public int svrid;
        //string 流程信息
        public string flowinfo;

        protected int JYM = 2750;
        public void clear()
        {
        }
    }
    public class RecvInfo2750
    {
        public ERetCode XYM;
        public string retmsg;
        public int appid;
        public int flowid;
        public void clear()
        {
        }
    }

    /// <summary>
    /// Fetches the transaction center's configuration file over the remote channel. The request
    /// uses code 8003 with body "0||". A zero return code copies the received body into
    /// mRecvInfo8003.cfgfile.
    /// </summary>
    public class Adapter8003 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            // The base method runs first, so RetCode and RecvBody are read only after it has
            // finished. A non-zero RetCode sets failed and leaves cfgfile as it was.
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo8003.XYM = ERetCode.success;
                CommInfo.mRecvInfo8003.cfgfile = SocketComm.RecvBody;
            }
            else
            {
                CommInfo.mRecvInfo8003.XYM = ERetCode.failed;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            // The send message is prepared before delegating, so it is already in place when the
            // base implementation runs.
            SocketComm.SetSendMsg(8003, "0||");
            base.SetRemotoSendInfo();
        }

        public Adapter8003(ILocalDeal localDeal)
            : base(localDeal)
        { }
    }

    /// <summary>
    /// Renames a flow found by its old name and rewrites the flow configuration. The save is
    /// addressed by app name and FlowID, not by either flow name.
    /// </summary>
    public class LocalDeal2712 : ILocalDeal
    {
        private string svrname;
        private string appname;
        private string newflowname;
        private string oldflowname;

        //======业务处理类======//
        private CData_App appobject; //app对象

        private void UpdateFlowName()
        {
            CData_Flow objFlow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, oldflowname);
            if (objFlow == null)
            {
                CommInfo.mRecvInfo2712.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2712.retmsg = "查找原有流程名称信息失败";
                return;
            }
            // The name is changed before ConvertToXML so that the saved XML carries the new name.
            objFlow.FlowName = newflowname;
            string flowxml = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(objFlow);
            if (!LocalIOControl.SaveFlowConf(appname, objFlow.FlowID, flowxml))
            {
                CommInfo.mRecvInfo2712.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2712.retmsg = "保存流程文件失败";
                return;
            }
            CommInfo.mRecvInfo2712.XYM = ERetCode.success;
            CommInfo.mRecvInfo2712.retmsg = "更新流程名称成功";
        }

        public void run()
        {
            //////////////处理请求////////////////////
            //从请求信息中获取相关参数
            svrname = CommInfo.mSendInfo2712.svrname;
            appname = CommInfo.mSendInfo2712.appname;
            newflowname = CommInfo.mSendInfo2712.newflowname;
            oldflowname = CommInfo.mSendInfo2712.oldflowname;
            appobject = LocalDealGlobal.CIRData.GetDataObject_App(appname);
            UpdateFlowName();
        }
    }

    /// <summary>
    /// Changes only a module's description, then regenerates and saves the whole flow file with
    /// ConvertToXML. The module's own file is not written here.
    /// </summary>
    public class LocalDeal2723 : ILocalDeal
    {
        private string svrname;
        private string appname;
        private string flowname;
        private string modulname;
        private string moduldesc;

        private void UpdateModulBaseInfo()
        {
            CData_Flow objFlow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (objFlow == null)
            {
                CommInfo.mRecvInfo2723.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2723.retmsg = "查找对应流程信息失败";
                return;
            }
            // The module is looked up inside the flow that was just found, so the same module name
            // in another flow is never touched.
            CData_Modul objModul = objFlow.DataContainer_Modul.GetByName(modulname);
            if (objModul == null)
            {
                CommInfo.mRecvInfo2723.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2723.retmsg = "查找模块信息失败";
                return;
            }
            objModul.Desc = moduldesc;
            string flowxml = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(objFlow);
            if (!LocalIOControl.SaveFlowConf(appname, objFlow.FlowID, flowxml))
            {
                CommInfo.mRecvInfo2723.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2723.retmsg = "保存流程文件失败";
                return;
            }
            CommInfo.mRecvInfo2723.XYM = ERetCode.success;
            CommInfo.mRecvInfo2723.retmsg = "修改模块基本属性成功";
        }

        public void run()
        {
            //////////////处理请求////////////////////
            //从请求信息中获取相关参数
            svrname = CommInfo.mSendInfo2723.svrname;	//当前未用
            appname = CommInfo.mSendInfo2723.appname;
            flowname = CommInfo.mSendInfo2723.flowname;
            modulname = CommInfo.mSendInfo2723.modulname;
            moduldesc = CommInfo.mSendInfo2723.moduldesc;
            //更新app流程模块集合中的一条模块XML信息
            UpdateModulBaseInfo();
        }
    }

}
