namespace Manager
{
    /// <summary>
    /// 数据处理状态: the mode of an edit page (add, edit, browse, delete).
    /// </summary>
    public enum EDealType
    {
        /// <summary>
        /// 新增
        /// </summary>
        add,
        /// <summary>
        /// 修改
        /// </summary>
        edit,
        /// <summary>
        /// 浏览
        /// </summary>
        other,
        /// <summary>
        /// 删除
        /// </summary>
        delete
    }
}
