/*
 * Dockable pane that holds the resource tree, with a toolbar and a search box above it. The
 * constructor lays out a three-row grid and gives the tree a separate context menu for each kind
 * of node. It also hooks tree selection so that each selection change is passed to the property
 * pane. The search button hands the typed text to the tree's search.
 */
using System;
using WELVEMEX;
using CIRData;
using CIRPub;
using CIRResources;
using static CIRResources.SImageManager;
using AvalonDock;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer
{
    public class DockableContentResourceTree : DockableContent
    {
        private UserControlResourceTree tree;

        public UserControlResourceTree MUserControlResourceTree
        {
            get
            {
                return tree;
            }
        }

        /// <summary>
        /// Returns the tree's selected item as a plain object. Callers test its type, such as
        /// CData_Flow or CData_Modul, to decide what to do.
        /// </summary>
        public object SelectData
        {
            get
            {
                return tree.SelectedItem;
            }
        }

        ResourceTreeSearchTextBlock mResourceTreeSearchTextBlock = new ResourceTreeSearchTextBlock();
        public DockableContentResourceTree(CIRData.CIRData mCirData)
        {
            base.Title = "资源管理器";
            base.Icon = ImageManager.CommonICON(ECommonICON.BMResourceTree).Source;
            Grid gn = new Grid();

            // Two fixed 28-pixel rows hold the toolbar and the search box, and the third row takes
            // the remaining height for the tree.
            gn.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(28) });
            gn.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(28) });
            gn.RowDefinitions.Add(new RowDefinition());

            UserControlResourceTreeToolBar b = new UserControlResourceTreeToolBar();
            b.SetValue(Grid.RowProperty, 0);
            gn.Children.Add(b);
            b.ResourceSearchButton.Click += new EventHandler(ResourceSearchButton_Click);

            Border cs = new Border();
            cs.Background = new SolidColorBrush(PubBase.base_SystemButtonColor());
            cs.BorderThickness = new Thickness(0, 0, 0, 0);
            cs.BorderBrush = Brushes.DarkGray;
            cs.SetValue(Grid.RowProperty, 1);


            mResourceTreeSearchTextBlock.Margin = new Thickness(6, 4, 6, 3);
            cs.Child = mResourceTreeSearchTextBlock;
            gn.Children.Add(cs);

            tree = new UserControlResourceTree(mCirData);
            tree.SetValue(Grid.RowProperty, 2);
            gn.Children.Add(tree);
            this.Content = gn;

            // Separate menus are assigned for app, flow, module, module root and variable nodes,
            // plus one for the tree as a whole.
            tree.MContextMenuApp = new ContextMenuApp();
            tree.MContextMenuFlow = new ContextMenuFlow();
            tree.MContextMenuModul = new ContextMenuModul();
            tree.MContextMenuModulRoot = new ContextMenuModulRoot();
            tree.MComTextMenuVariable = new ContextMenuVariable();
            tree.ContextMenu = new ContextMenuTreeView();

            tree.MTreeView.SelectedItemChanged += MTreeView_SelectedItemChanged;
        }

        private void MTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject = SelectData;
        }

        private void ResourceSearchButton_Click(object sender, EventArgs e)
        {
            string selectText = mResourceTreeSearchTextBlock.Text;
            // Empty text, or text equal to the prompt string, counts as no query: focus goes back
            // to the search box and no search runs.
            if(string.IsNullOrEmpty(selectText) || selectText=="请输入查询文本")
            {
                mResourceTreeSearchTextBlock.SetFocus();
                return;
            }

            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.SearchItem(selectText);
        }
    }
}
