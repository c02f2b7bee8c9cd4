/*
 * A context menu that takes the "CIRContextMenuStyle" resource as its style when it is created.
 */
using System.Windows.Controls;
using System.Windows;
using CIRPub;
namespace WELVEMEX
{
   public class CIRContextMenu:ContextMenu
    {
       public CIRContextMenu()
        {
        this.Style = this.FindResource("CIRContextMenuStyle") as Style;
        }
    }
}
