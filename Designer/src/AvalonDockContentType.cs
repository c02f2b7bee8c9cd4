namespace Designer
{
    /// <summary>
    /// 功能块内容类型
    /// </summary>
    public enum AvalonDockContentType
    {
        /// <summary>
        /// 资源树窗口
        /// </summary>
        DockableContentResourceTree,
        /// <summary>
        /// 错误信息窗口
        /// </summary>
        DockableContentErrMsg,
        /// <summary>
        /// 功能块节点框图窗口
        /// </summary>
        DockableContentNodeBox,
        /// <summary>
        /// 引脚信息窗口
        /// </summary>
        DockableContentProperty,
        /// <summary>
        /// 变量编辑窗口
        /// </summary>
        DocumentContentEditVariable,
        /// <summary>
        /// 模块设计器窗口
        /// </summary>
        DocumentContentModulDesigner,
        /// <summary>
        /// 页面查找结果类型
        /// </summary>
        DockableContentSearchResult,
        /// <summary>
        /// 编译信息界面
        /// </summary>
        DockableContentFlowCompileInfo
    }


}
