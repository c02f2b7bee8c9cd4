using System.Windows.Controls;
using AvalonDock;

namespace Designer
{
    /// <summary>
    /// Run is overridden with an empty body, so running this command has no effect.
    /// </summary>
    public class DockSplitCommand : DesignerCommand
    {
        public override void Run()
        {
        }
    }
}
