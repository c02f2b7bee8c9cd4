/*
 * Reads the text typed in the navigation form's resource tree search box and, unless it is null,
 * empty or whitespace, asks the main resource tree view to search for it.
 */
using System.Windows;
using System.Windows.Controls;

using CIRPub;

namespace Monitor.Control
{
    public class ResourceTreeTextSearchCommand : MonitorCommand
    {
        public override void Run()
        {
            string searchText = Global.MainForm.MNavigationForm.MResourceTreeModule.MResourceTreeSearchTextBlock.Text;
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return;
            }

            Global.MainForm.MResourceTree.MTreeView.SearchItem(searchText);
        }
    }
}
