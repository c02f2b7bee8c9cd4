using System.Windows;

namespace Monitor
{
    /// <summary>
    /// 主界面  
    /// </summary>
    public class MainCtl
    {
        /// <summary>
        /// Holds no state; the constructor does nothing.
        /// </summary>
        public MainCtl() { } 
    }
}
