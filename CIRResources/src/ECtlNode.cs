namespace CIRResources
{
    /// <summary>
    /// <para>Description	:图片id </para>
    /// </summary>
    public enum ECtlNode
    {
        /// <summary>
        /// EM节点
        /// </summary>
        EM=0,
        /// <summary>
        /// Server节点
        /// </summary>
        Server=1,
        /// <summary>
        /// MAgent节点
        /// </summary>
        MAgent=2,
        /// <summary>
        /// SAgent节点
        /// </summary>
        SAgent=3,
        /// <summary>
        /// EM节点
        /// </summary>
        MinEM=4,
        /// <summary>
        /// Server节点
        /// </summary>
        MinServer=5,
        /// <summary>
        /// MAgent节点
        /// </summary>
        MinMAgent=6,
        /// <summary>
        /// SAgent节点
        /// </summary>
        MinSAgent=7,
        /// <summary>
        /// endvalue is 8, the count of the node values 0 to 7. Members 4 to 7 repeat members 0 to 3
        /// in the same order with a Min prefix, so each Min entry is its full-size entry plus 4;
        /// for example MinServer is 5 and Server is 1.
        /// </summary>
        endvalue=8
    }
}
