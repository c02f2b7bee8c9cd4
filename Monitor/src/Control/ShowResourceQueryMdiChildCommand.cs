/*
 * Shows the resource query view as an MDI child. If one is already open, it focuses that one
 * instead of opening another.
 */
using System.Linq;

namespace Monitor.Control
{
    public class ShowResourceQueryMdiChildCommand : MonitorCommand
    {
        public override void Run()
        {
            // The existing child is found by the type of its Content, so a new view is created
            // only when no child holds a UserControlResourceQuery.
            WPF.MDI.MdiChild mdiChild = Global.MainForm.MMdiManager.MMdiContainer.Children.FirstOrDefault(
                c => c.Content is UI.UserControlResourceQuery );

            if (mdiChild == null)
            {
                UI.UserControlResourceQuery form = new UI.UserControlResourceQuery();
                // A newly added child gets no Focus call here; only an existing one is focused.
                Global.MainForm.MMdiManager.AddQueryForm(form);
            }

            if (mdiChild != null)
            {
                mdiChild.Focus();
            }
        }
    }
}
