/*
 * Check box that, on construction, applies the "stylesCIRCheckBox" style resource found through
 * FindResource lookup.
 */
using System.Windows;
using System.Windows.Controls;
namespace WELVEMEX
{
    /// <summary>
    /// CIR的CheckBox类
    /// </summary>
    public class CIRCheckBox : System.Windows.Controls.CheckBox
    {
        public CIRCheckBox()
            : base()
        {
            this.Style = this.FindResource("stylesCIRCheckBox") as Style;
        }
    }
}
