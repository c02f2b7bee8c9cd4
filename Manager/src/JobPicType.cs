namespace Manager
{
    /// <summary>
    /// 作业图标类型: which set of job-node icons CJobPictureManger reads.
    /// </summary>
    public enum JobPicType
    {
        /// <summary>
        /// 关系图结点图标 (Image\Image\JobNode\Relation\usersrc)
        /// </summary>
        RelationPic,
        /// <summary>
        /// 树结点图标 (Image\Image\JobNode\Tree\usersrc)
        /// </summary>
        TreePicture
    }
}
