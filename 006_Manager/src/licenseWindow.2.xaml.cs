using System.Windows;
using System.Windows.Controls;
using Manager;

namespace Manager 
{
    public class LicenseWindowControl
    {
        /// <summary>
        /// Holds one shared license window instance for the whole application.
        /// </summary>
        public static licenseWindow LicenseWindow { get; set; }
    }
}
