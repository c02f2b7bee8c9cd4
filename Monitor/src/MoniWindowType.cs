namespace Monitor
{
    /// <summary>
    /// Numeric values are explicit and start at 0 with Total.
    /// </summary>
    public enum MoniWindowType
    {
        /// <summary>
        /// 显示所有监控对象
        /// </summary>
        Total = 0,

        /// <summary>
        /// 关合显示监控对象
        /// </summary>
        JobRelation = 1,

        /// <summary>
        /// 分类显示监控对象
        /// </summary>
        Label = 2,

        /// <summary>
        /// 状态显示监控对象
        /// </summary>
        Status = 3,
    }
}
