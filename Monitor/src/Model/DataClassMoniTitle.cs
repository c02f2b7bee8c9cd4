/*
 * Holds a monitoring title together with the flow name, flow state and application name it belongs
 * to, as four settable strings with no checks; the title doubles as its display text.
 */
namespace Monitor.Model
{
   public class DataClassMoniTitle
    {
        public DataClassMoniTitle()
        { }
       #region Model
       private string _moniTitle;
       private string _flowName;
       private string _moniflowstate;
       private string _appName;
       public string MoniTitle
       {
           set { _moniTitle = value; }
           get { return _moniTitle; }
       }
       public string FlowName
       {
           set { _flowName = value; }
           get { return _flowName; }
       }
       public string Moniflowstate
       {
           set { _moniflowstate = value; }
           get { return _moniflowstate; }
       }
       public string AppName
        {
            set { _appName = value; }
            get { return _appName; }
        }
       #endregion Model

        /// <summary>The name a grid shows for the title.</summary>
        public override string ToString()
        {
            // Returns null until MoniTitle has been set.
            return MoniTitle;
        }
    }
}
