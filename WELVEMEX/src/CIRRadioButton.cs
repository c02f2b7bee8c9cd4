/*
 * Radio button that, on construction, applies the "stylesCIRRadioButton" style resource found
 * through FindResource lookup.
 */
using System.Windows;
using System.Windows.Controls;
namespace WELVEMEX
{
    /// <summary>
    /// 是项目定制化的RadioButton
    /// </summary>
    public class CIRRadioButton : RadioButton
    {
        public CIRRadioButton()
            : base()
        {
            this.Style = this.FindResource("stylesCIRRadioButton") as Style;
        }
    }
}
