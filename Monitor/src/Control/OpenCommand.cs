/*
 * Declares a command whose Run override does nothing when invoked.
 */
using System.Windows;
using WELVEMEX;
using CIRComm;
using CIRPub;
using WPF.MDI;

namespace Monitor.Control
{
    class OpenCommand: MonitorCommand
    {
        public override void Run()
        {
        }
    }
}
