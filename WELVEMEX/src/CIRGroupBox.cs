/*
 * GroupBox that applies the stylesCIRGroupBox resource style and the 宋体 font when constructed.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace WELVEMEX
{
    public class CIRGroupBox : GroupBox
    {
        public CIRGroupBox()
        {
            Style = FindResource("stylesCIRGroupBox") as Style;
            FontFamily = new FontFamily("宋体");
  
        }
    }
}
