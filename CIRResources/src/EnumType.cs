namespace CIRResources
{
    /// <summary>
    /// 图片枚举类型
    /// </summary>
    public enum EEnumType
    {
        /// <summary>
        /// Each member here shares its name with one of the picture enums in this namespace.
        /// EImageSize, EJobNodeImageType, EJobImageState and EWelcomePicture are declared in this
        /// file, ECommonICON and ECtlNode in their own files.
        /// </summary>
        EImageSize = 0,
        /// <summary>
        /// The values 0 to 5 are explicit. Reordering these lines leaves every number unchanged.
        /// </summary>
        EJobNodeImageType = 1,
        EJobImageState = 2,
        ECommonICON = 3,
        ECtlNode = 4,
        /// <summary>
        /// Unlike the picture enums, this one has no endvalue member. Its highest value, 5, is its
        /// last real member.
        /// </summary>
        EWelcomePicture = 5
    }

    /// <summary>
    /// <para>Description	:图片大小 </para>
    /// </summary>
    public enum EImageSize
    {
        /// <summary>
        /// 图片size为8*8
        /// </summary>
        size8=0,
        /// <summary>
        /// 图片size为16*16
        /// </summary>
        size16=1,
        /// <summary>
        /// 图片size为32*32
        /// </summary>
        size32=2,
        /// <summary>
        /// endvalue is 3, the count of sizes size8, size16 and size32. The value of a size is its
        /// index, not its pixel width; size32 is 2, not 32.
        /// </summary>
        endvalue=3
    }

    /// <summary>
    /// <para>Description	:作业图片类型 </para>
    /// </summary>
    public enum EJobNodeImageType
    {
        /// <summary>
        /// 串行类型
        /// </summary>
        Serial =0,
        /// <summary>
        /// 并行类型
        /// </summary>
        Parallel=1,
        /// <summary>
        /// 举始类型
        /// </summary>
        Begin=2,
        /// <summary>
        /// 结束类型
        /// </summary>
        End=3,
        /// <summary>
        /// 作业类型
        /// </summary>
        Job=4,
        /// <summary>
        /// 包含模块类型
        /// </summary>
        Include=5,
        /// <summary>
        /// 包含流程类型
        /// </summary>
        Flow=6,
        /// <summary>
        /// 空作业
        /// </summary>
        NullJob =7,
        /// <summary>
        /// 空指针
        /// </summary>
        Pointer=8,
        /// <summary>
        /// endvalue is 9, the count of node types 0 (Serial) through 8 (Pointer).
        /// </summary>
        endvalue=9
    }
    /// <summary>
    /// <para>Description	:作业状态 </para>
    /// </summary>
    public enum EJobImageState
    {
        /// <summary>
        /// 就绪
        /// </summary>
        Init = 0,
        /// <summary>
        /// 运行
        /// </summary>
        Running = 1,
        /// <summary>
        /// 错误
        /// </summary>
        Error = 2,
        /// <summary>
        /// 失败
        /// </summary>
        Failed = 3,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 4,
        /// <summary>
        /// 跳过
        /// </summary>
        Other = 5,
        /// <summary>
        /// 暂停
        /// </summary>
        Pause = 6,
        /// <summary>
        /// 警告
        /// </summary>
        Warnning = 7,
        /// <summary>
        /// 锁定
        /// </summary>
        Lock=8,
        /// <summary>
        /// 忽略
        /// </summary>
        Ignore=9,
        /// <summary>
        /// endvalue is 10, the count of states 0 (Init) through 9 (Ignore). Other is documented as
        /// 跳过 despite its name.
        /// </summary>
        endvalue = 10
    }

    /// <summary>
    /// 欢迎窗口背景色
    /// </summary>
    public enum EWelcomePicture
    {
        /// <summary>
        /// 设计器
        /// </summary>
        Designer = 0,
        /// <summary>
        /// 管理器
        /// </summary>
        Manager=1,
        /// <summary>
        /// 监控机
        /// </summary>
        Monitor=2,
        /// <summary>
        /// endvalue is 3, the count of Designer, Manager and Monitor.
        /// </summary>
        endvalue=3
    }


}
