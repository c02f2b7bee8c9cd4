/*
 * Holds one shared instance of each transaction adapter, each built with a local handler bearing
 * the same number, so callers reach a transaction through a field such as CIRAdapters.MAdapter3209
 * and then call Run. All of them are static field initializers, so every adapter and handler is
 * created together the first time CIRAdapters is touched, in textual order. Because one handler
 * object serves every local call, any request data a handler copies into its own fields stays
 * there between calls. The fields are public and not readonly, so any code can replace an
 * instance.
 */
namespace CIRComm
{
    /// <summary>
    /// 交易适配器通道类
    /// <para>所有交易适配器的实例通过该类访问</para>
    /// </summary>
    public static class CIRAdapters
    {
        /// <summary>
        /// 新增应用交易适配器
        /// </summary>
        public static Adapter1101 MAdapter1101 = new Adapter1101(new LocalDeal1101());
        /// <summary>
        /// 获得工作区内流程列表交易适配器
        /// </summary>
        public static Adapter1103 MAdapter1103 = new Adapter1103(new LocalDeal1103());

        /// <summary>
        /// The number in an adapter's type name matches its handler's; in Adapter3209, Adapter8010,
        /// Adapter8042 and Adapter8043 that same number is the code passed to
        /// SocketComm.SetSendMsg.
        /// </summary>
        public static Adapter1105 MAdapter1105 = new Adapter1105(new LocalDeal1105());

        public static Adapter1122 MAdapter1122 = new Adapter1122(new LocalDeal1122());

        public static Adapter1123 MAdapter1123 = new Adapter1123(new LocalDeal1123());

        public static Adapter1201 MAdapter1201 = new Adapter1201(new LocalDeal1201());

        /// <summary>
        /// In local mode this runs LocalDeal1202, which builds flow and job state text for the
        /// requested svrid; that handler keeps svrid in a field, so the last requested value stays
        /// on this shared instance.
        /// </summary>
        public static Adapter1202 MAdapter1202 = new Adapter1202(new LocalDeal1202());

        /// <summary>
        /// 文件传输交易适配器
        /// </summary>
        public static Adapter1203 MAdapter1203 = new Adapter1203(new LocalDeal1203());
        /// <summary>
        /// 加载流程交易适配器
        /// </summary>
        public static Adapter1204 MAdapter1204 = new Adapter1204(new LocalDeal1204());
        /// <summary>
        /// 卸载流程交易适配器
        /// </summary>
        public static Adapter1205 MAdapter1205 = new Adapter1205(new LocalDeal1205());

        public static Adapter2601 MAdapter2601 = new Adapter2601(new LocalDeal2601());

        public static Adapter2602 MAdapter2602 = new Adapter2602(new LocalDeal2602());
        /// <summary>
        /// 修改 应用属性交易适配器
        /// </summary>
        public static Adapter2701 MAdapter2701 = new Adapter2701(new LocalDeal2701());
        /// <summary>
        /// 新增流程交易适配器
        /// </summary>
        public static Adapter2710 MAdapter2710 = new Adapter2710(new LocalDeal2710());
        /// <summary>
        /// 修改模块属性交易适配器
        /// </summary>
        public static Adapter2711 MAdapter2711 = new Adapter2711(new LocalDeal2711());
        /// <summary>
        /// 修改流程属性交易适配器
        /// </summary>
        public static Adapter2712 MAdapter2712 = new Adapter2712(new LocalDeal2712());
        /// <summary>
        /// 修改任务属性交易适配器
        /// </summary>
        public static Adapter2713 MAdapter2713 = new Adapter2713(new LocalDeal2713());
        /// <summary>
        /// 新增模块交易适配器
        /// </summary>
        public static Adapter2720 MAdapter2720 = new Adapter2720(new LocalDeal2720());
        /// <summary>
        /// 新增任务交易适配器
        /// </summary>
        public static Adapter2721 MAdapter2721 = new Adapter2721(new LocalDeal2721());
        /// <summary>
        /// 新增连接线交易适配器
        /// </summary>
        public static Adapter2722 MAdapter2722 = new Adapter2722(new LocalDeal2722());
        /// <summary>
        /// 删除任务交易适配器
        /// </summary>
        public static Adapter2723 MAdapter2723 = new Adapter2723(new LocalDeal2723());
        /// <summary>
        /// 删除连接线交易适配器
        /// </summary>
        public static Adapter2724 MAdapter2724 = new Adapter2724(new LocalDeal2724());

        /// <summary>
        /// In local mode this runs LocalDeal2730, which replaces a flow's parameter list and saves
        /// the flow configuration; the handler keeps a reference to the last request's paralist.
        /// </summary>
        public static Adapter2730 MAdapter2730 = new Adapter2730(new LocalDeal2730());

        public static Adapter2740 MAdapter2740 = new Adapter2740(new LocalDeal2740());
        /// <summary>
        /// 模块删除交易适配器
        /// </summary>
        public static Adapter2741 MAdapter2741 = new Adapter2741(new LocalDeal2741());

        public static Adapter2750 MAdapter2750 = new Adapter2750(new LocalDeal2750());

        public static Adapter3101 MAdapter3101 = new Adapter3101(new LocalDeal3101());

        public static Adapter3102 MAdapter3102 = new Adapter3102(new LocalDeal3102());
        /// <summary>
        /// 流程暂停交易适配器
        /// </summary>
        public static Adapter3103 MAdapter3103 = new Adapter3103(new LocalDeal3103());
        /// <summary>
        /// 流程重置交易适配器
        /// </summary>
        public static Adapter3104 MAdapter3104 = new Adapter3104(new LocalDeal3104());
        /// <summary>
        /// 任务重做交易适配器
        /// </summary>
        public static Adapter3203 MAdapter3203 = new Adapter3203(new LocalDeal3203());
        /// <summary>
        /// 任务执行成功交易适配器
        /// </summary>
        public static Adapter3204 MAdapter3204 = new Adapter3204(new LocalDeal3204());

        public static Adapter3205 MAdapter3205 = new Adapter3205(new LocalDeal3205());

        public static Adapter3206 MAdapter3206 = new Adapter3206(new LocalDeal3206());

        public static Adapter3208 MAdapter3208 = new Adapter3208(new LocalDeal3208());
        /// <summary>
        /// 用户操作记录保存交易适配器
        /// </summary>
        public static Adapter3209 MAdapter3209 = new Adapter3209(new LocalDeal3209());

        public static Adapter3210 MAdapter3210 = new Adapter3210(new LocalDeal3210());

        public static Adapter8001 MAdapter8001 = new Adapter8001(new LocalDeal8001());

        public static Adapter8002 MAdapter8002 = new Adapter8002(new LocalDeal8002());

        /// <summary>
        /// 流程和程序连接情况校验交易
        /// </summary>
        public static Adapter8003 MAdapter8003 = new Adapter8003(new LocalDeal8003());
        /// <summary>
        /// 获取总控节点视图交易适配器
        /// </summary>
        public static Adapter8010 MAdapter8010 = new Adapter8010(new LocalDeal8010());

        public static Adapter8030 MAdapter8030 = new Adapter8030(new LocalDeal8030());

        public static Adapter8041 MAdapter8041 = new Adapter8041(new LocalDeal8041());
        /// <summary>
        /// 权限校验交易适配器
        /// </summary>
        public static Adapter8042 MAdapter8042 = new Adapter8042(new LocalDeal8042());
        /// <summary>
        /// 延时权限校验交易适配器
        /// </summary>
        public static Adapter8043 MAdapter8043 = new Adapter8043(new LocalDeal8043());
    }
}
