/*
 * Builds a bordered panel that stacks a toolbar, a search strip and a flow tree in a three-row
 * grid, and routes search text to the tree. The toolbar and the panel share one FlowCustomTree
 * instance, and MFlow passes a flow straight to that tree. When the search box raises Searched,
 * its text goes to the tree's SearchItem.
 */
using CIRData;
using CIRPub;
using WELVEMEX;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Monitor.UI
{
	public class FlowCustomTreeUserControl : UserControl
	{
		private FlowCustomTreeToolBar mFlowCustomTreeToolBar;
		private FlowCustomTree mFlowCustomTree = new FlowCustomTree();
		public FlowCustomTree MFlowCustomTree
		{
			get
			{
				return this.mFlowCustomTree;
			}
		}
		public CData_Flow MFlow
		{
			set
			{
				this.mFlowCustomTree.MFlow = value;
			}
		}
		public FlowCustomTreeUserControl()
		{
			this.BorderThickness = new Thickness(0.0, 0.0, 1.0, 1.0);
			this.BorderBrush = Brushes.Gray;
            
			Grid gridMain = new Grid();
			this.Content = gridMain;

			// Row 0 is zero high, so the toolbar placed there takes no visible space; the search
			// strip is fixed at 28 units and the tree takes the rest.
			gridMain.RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(0.0)
			});
			gridMain.RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(28.0)
			});
			gridMain.RowDefinitions.Add(new RowDefinition());//自动填充

			this.mFlowCustomTreeToolBar = new FlowCustomTreeToolBar(this.mFlowCustomTree);
			gridMain.Children.Add(this.mFlowCustomTreeToolBar);
			Grid.SetRow(this.mFlowCustomTreeToolBar, 0);

			Border border = new Border
			{
				Background = new SolidColorBrush(PubBase.base_SystemButtonColor()),
				BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0),
				BorderBrush = Brushes.DarkGray
			};
			gridMain.Children.Add(border);
			Grid.SetRow(border, 1);

			FlowCustomTreeSearcher flowCustomTreeSearcher = new FlowCustomTreeSearcher();
			flowCustomTreeSearcher.Margin = new Thickness(6.0, 4.0, 6.0, 3.0);

			border.Child=flowCustomTreeSearcher;

			gridMain.Children.Add(this.mFlowCustomTree);
			Grid.SetRow(this.mFlowCustomTree, 2);

			flowCustomTreeSearcher.Searched += new EventHandler(this.mFlowCustomTreeSearcher_Searched);
		}
		private void mFlowCustomTreeSearcher_Searched(object sender, EventArgs e)
		{
			FlowCustomTreeSearcher flowCustomTreeSearcher = sender as FlowCustomTreeSearcher;
			// The cast relies on this handler being attached only to the searcher created in the
			// constructor.
			this.mFlowCustomTree.SearchItem(flowCustomTreeSearcher.Text);
		}
	}
}
