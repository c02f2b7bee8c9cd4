/*
 * Lays out the side panel as a three-row grid: toolbar on top, search box beneath it, and the
 * resource tree filling the remaining height. The tree is built from the CIRData passed in and is
 * then given one context menu for each kind of node. Pressing Enter in the search box starts a
 * text search command. The tree and the search box are exposed through read-only properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WELVEMEX;
using Monitor.Control;

namespace Monitor.UI
{
    /// <summary>
    /// 在线资源视图: the side panel holding the resource tree toolbar, a search box and the
    /// resource tree of the whole project with its context menus.
    /// </summary>
    public class ResourceTreeModule : CIRHeaderedForm
    {
        /// <summary>
        /// Tree of the project; its context menus are assigned in the constructor.
        /// </summary>
        private ResourceTreeContent mResourceTreeContent;
        private TextBox mResourceTreeSearchTextBlock;

        public ResourceTreeContent MResourceTreeContent
        {
            get { return mResourceTreeContent; }
        }

        /// <summary>
        /// 搜索文本框. Enter runs the tree text search on its text.
        /// </summary>
        public TextBox MResourceTreeSearchTextBlock
        {
            get { return mResourceTreeSearchTextBlock; }
        }

        public ResourceTreeModule(CIRData.CIRData cirData)
            : base("在线资源视图")
        {
            Grid grid = new Grid();
            // The first two rows size to their content; the third, star-sized, takes the rest of
            // the height.
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());

            ResourceTreeToolBar toolBar = new ResourceTreeToolBar();
            // No row is set, so the toolbar stays in row 0.
            grid.Children.Add(toolBar);

            mResourceTreeSearchTextBlock = new TextBox() { Margin = new Thickness(2) };
            mResourceTreeSearchTextBlock.KeyUp += new KeyEventHandler(mResourceTreeSearchTextBlock_KeyUp);
            Grid.SetRow(mResourceTreeSearchTextBlock, 1);
            grid.Children.Add(mResourceTreeSearchTextBlock);

            mResourceTreeContent = new ResourceTreeContent(cirData);
            // One menu for each node kind: root, application, flow, module and module root.
            mResourceTreeContent.MCIRContextMenuRoot = new ResourceTreeContextMenuTreeView();
            mResourceTreeContent.MCIRContextMenuApp = new ResourceTreeCIRContextMenuApp();
            mResourceTreeContent.MCIRContextMenuFlow = new ResourceTreeCIRContextMenuFlow();
            mResourceTreeContent.MCIRContextMenuModul = new ResourceTreeCIRContextMenuModul();
            mResourceTreeContent.MCIRContextMenuModulRoot = new ResourceTreeCIRContextMenuModulRoot();
            Grid.SetRow(mResourceTreeContent, 2);
            grid.Children.Add(mResourceTreeContent);

            this.Content = grid;
        }

        void mResourceTreeSearchTextBlock_KeyUp(object sender, KeyEventArgs e)
        {
            // Handled on key release; any other key only edits the text.
            if (e.Key == Key.Enter)
            {
                // A new command is created on each Enter and gets no argument, so the box's text
                // is not passed from here.
                new ResourceTreeTextSearchCommand().Run();
            }
        }
    }
}
