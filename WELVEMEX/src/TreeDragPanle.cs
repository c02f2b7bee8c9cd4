/*
 * Shows three side-by-side drop zones. When something is dropped on one, it records the dragged
 * object and the insert way that zone stands for, hides itself and raises NodePlateDragEnd. Each
 * zone turns BlueViolet while a drag is over it and goes back to LightCyan on leave or drop.
 * TarGetObject is only stored for callers, and nothing here reads it. Leaving the whole board
 * during a drag hides it without raising the event, so SourceObject and DragWay keep the values of
 * the last drop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;

namespace WELVEMEX
{
    /// <summary>
    /// 树拖拽提示板：显示在目标节点上，分为“插入上方”“插入下级”“插入下方”三个放置区。
    /// 放下后SourceObject为被拖的对象（节点按钮或树节点），DragWay为所选插入方式。
    /// </summary>
    public class TreeDragPanle : UserControl
    {
        /// <summary>
        /// Raised after a drop, once SourceObject and DragWay are set and the board is hidden; the
        /// sender is the board.
        /// </summary>
        public event EventHandler NodePlateDragEnd;

        private Border mUp;
        private Border mChilds;
        private Border mDown;

        public object TarGetObject { get; set; }

        public object SourceObject { get; private set; }

        public EJobInsertWay DragWay { get; private set; }

        private Border CreateZone(string text, int column)
        {
            Border zone = new Border()
            {
                Background = Brushes.LightCyan,
                BorderBrush = Brushes.SteelBlue,
                BorderThickness = new Thickness(1),
                Margin = new Thickness(1, 0, 1, 0),
                AllowDrop = true,
                Child = new TextBlock() { Text = text, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center }
            };
            Grid.SetColumn(zone, column);
            // Each zone gets the same three handlers; zone_Drop tells the zones apart by comparing
            // the sender with mUp, mChilds and mDown.
            zone.DragEnter += new DragEventHandler(zone_DragEnter);
            zone.DragLeave += new DragEventHandler(zone_DragLeave);
            zone.Drop += new DragEventHandler(zone_Drop);
            return zone;
        }

        private void zone_DragEnter(object sender, DragEventArgs e)
        {
            (sender as Border).Background = Brushes.BlueViolet;
        }

        private void zone_DragLeave(object sender, DragEventArgs e)
        {
            (sender as Border).Background = Brushes.LightCyan;
        }

        private void zone_Drop(object sender, DragEventArgs e)
        {
            Border zone = sender as Border;
            zone.Background = Brushes.LightCyan;
            // Marks the drop handled, so handlers for Drop on the board's ancestors are not
            // invoked for it by default.
            e.Handled = true;

            // The data is asked for as a UserContrlNodeButton first and as a CIRTreeViewItem
            // second; when it holds neither, SourceObject becomes null and the event is still
            // raised.
            object source = e.Data.GetData(typeof(UserContrlNodeButton));
            if (source == null)
            {
                source = e.Data.GetData(typeof(CIRTreeViewItem));
            }
            SourceObject = source;
            if (zone == mUp)
            {
                DragWay = EJobInsertWay.Insert_Up;
            }
            else if (zone == mChilds)
            {
                DragWay = EJobInsertWay.Insert_Childs;
            }
            else
            {
                // Any zone other than mUp and mChilds, that is mDown, means insert below.
                DragWay = EJobInsertWay.Insert_Down;
            }
            Visibility = Visibility.Hidden;
            if (NodePlateDragEnd != null)
            {
                NodePlateDragEnd(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Leaving the board without dropping hides it; moving between its zones does not.
        /// </summary>
        private void TreeDragPanle_DragLeave(object sender, DragEventArgs e)
        {
            Point p = e.GetPosition(this);
            if (p.X < 0 || p.Y < 0 || p.X >= ActualWidth || p.Y >= ActualHeight)
            {
                Visibility = Visibility.Hidden;
            }
        }

        public TreeDragPanle()
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            mUp = CreateZone("插入上方", 0);
            mChilds = CreateZone("插入下级", 1);
            mDown = CreateZone("插入下方", 2);
            grid.Children.Add(mUp);
            grid.Children.Add(mChilds);
            grid.Children.Add(mDown);
            Content = grid;

            // Starts collapsed and takes no layout space; after a drop or a leave it is Hidden
            // instead, which keeps its space.
            Visibility = Visibility.Collapsed;
            AllowDrop = true;
            Opacity = 0.85;
            DragLeave += new DragEventHandler(TreeDragPanle_DragLeave);
        }
    }
}
