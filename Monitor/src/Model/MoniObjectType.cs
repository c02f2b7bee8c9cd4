namespace Monitor.Model
{
    public enum MoniObjectType
    {
        App = 1, //工程
        Flow = 2, //流程
        Modul = 3, //模块
        Job = 4, //任务
    }

    /// <summary>
    /// Shares its values with MoniObjectType, so casting between them yields the Chinese display
    /// name.
    /// </summary>
    public enum MoniObjectTypeDecode
    {
        工程 = MoniObjectType.App,//工程
        流程 = MoniObjectType.Flow,//流程
        模块 = MoniObjectType.Modul,//模块
        任务 = MoniObjectType.Job,//任务
    }
}
