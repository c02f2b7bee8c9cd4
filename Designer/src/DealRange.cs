namespace Designer
{
    /// <summary>
    /// 处理范围
    /// </summary>
    public enum DealRange
    {
        /// <summary>
        /// 当前所在文档
        /// </summary>
        currdocument, 
        /// <summary>
        /// 所在流程
        /// </summary>
        currflow,
        /// <summary>
        /// 所在应用
        /// </summary>
        currapp,
        /// <summary>
        /// 所有打开得文档
        /// </summary>
        allopendocument,
        /// <summary>
        /// 当前检出文档
        /// </summary>
        currcheckoutdocument,
        /// <summary>
        /// 当前检出流程
        /// </summary>
        currcheckoutflow,
        /// <summary>
        /// 所有检出流程
        /// </summary>
        allcheckoutflow,
        /// <summary>
        /// 所有检出或者打开文档
        /// </summary>
        allcheckoutopendocument
    }
}
