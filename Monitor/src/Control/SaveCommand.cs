/*
 * Run has an empty body, so executing this command does nothing.
 */
using System.Windows.Forms;
using CIRPub;
using CIRData;
using CIRComm;

namespace Monitor.Control
{
    class SaveCommand : MonitorCommand
    {        
        public override void Run()
        {
            
        }
    }
}
