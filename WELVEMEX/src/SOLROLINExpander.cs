/*
 * Declares an Expander subclass that adds nothing to the base control.
 */
using System.Windows.Controls;

namespace WELVEMEX
{
    public class CIRExpander : Expander
    {
        public CIRExpander()
        {            
        }
    }
}
