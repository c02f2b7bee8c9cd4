/*
 * Empty internal class that declares no members and has no behaviour.
 */
using System.Windows.Controls;
using WELVEMEX;
using CIRData;
using System.Windows;

namespace Monitor.UI.DialogWindow.FlowVariable
{
    class UserControlDefaultVariable
    {
    }
}
