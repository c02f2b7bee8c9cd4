namespace Monitor.Model
{
    /// <summary>
    /// One row of the resource query page: a project, flow, module or job found by the search,
    /// with its name, kind, path and the data object itself in Tag.
    /// </summary>
    public class DataClassResourceQuery
    {
        private string _name;
        private MoniObjectType _moniObjectType;
        private string _path;
        private object _tag;

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public MoniObjectType MoniObjectType
        {
            set { _moniObjectType = value; }
            get { return _moniObjectType; }
        }
        public string Path
        {
            set { _path = value; }
            get { return _path; }
        }
        public object Tag
        {
            set { _tag = value; }
            get { return _tag; }
        }
    }
}
