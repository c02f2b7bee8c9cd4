/*
 * Provides a translucent drop overlay for a node, with top, center and bottom zones and four edge
 * borders. Entering the overlay during a drag subscribes a DragLeave handler on the edges once;
 * leaving by any edge hides the overlay and unsubscribes. Dropping on a zone records the dragged
 * text as SourceObject, maps the zone to an EJobInsertWay in DragWay and raises NodePlateDragEnd
 * so a listener can read both. Zones are highlighted while a drag is over them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CIRPub;
using CIRData;
using static CIRResources.SImageManager;
using CIRResources;
namespace WELVEMEX
{
    public partial class UserControlNodePlate : UserControl
    {

        public event EventHandler NodePlateDragEnd; 
        private DragEventHandler dragLeave;
        /// <summary>
        /// True while the edge DragLeave handlers are attached; it keeps repeated DragEnter events
        /// from subscribing them more than once.
        /// </summary>
        private bool IsOpenEnter;
  
        private void panel_DragEnter(object sender, DragEventArgs e)
        { 
            if (!IsOpenEnter)
            {
                OpenDragLeave();
                IsOpenEnter = true;
            }
        }
        public object TarGetObject { get; set; }
        public object SourceObject { get; set; }

        public EJobInsertWay DragWay { get; set; }
        void OpenDragLeave()
        {
            this.dragLeave = new DragEventHandler(edge_DragLeave);
            this.leftBorder.DragLeave += this.dragLeave;
            this.topBorder.DragLeave += this.dragLeave;
            this.rightBorder.DragLeave += this.dragLeave;
            this.bottomBorder.DragLeave += this.dragLeave;
        }
        void edge_DragLeave(object sender, DragEventArgs e)
        {
            this.Visibility = Visibility.Hidden; 
            // The handler is removed from all four edges, not only the sender, so the next
            // DragEnter can attach it again without duplicates.
            this.leftBorder.RemoveHandler(e.RoutedEvent, this.dragLeave);
            this.topBorder.RemoveHandler(e.RoutedEvent, this.dragLeave);
            this.rightBorder.RemoveHandler(e.RoutedEvent, this.dragLeave);
            this.bottomBorder.RemoveHandler(e.RoutedEvent, this.dragLeave);
            IsOpenEnter = false;
        }
        
        private void mouse_Drop(object sender, DragEventArgs e)
        {
            var current = sender as System.Windows.Controls.Border;
            SourceObject = (string)e.Data.GetData(DataFormats.Text); 
            // Names other than "top" and "center" all map to Insert_Down, so the bottom zone needs
            // no explicit check.
            if (current.Name == "top")
            {
                DragWay = EJobInsertWay.Insert_Up;
            }
            else if (current.Name == "center")
            {
                DragWay = EJobInsertWay.Insert_Childs;
            }
            else
            {
                DragWay = EJobInsertWay.Insert_Down;
            }
            if (NodePlateDragEnd != null) {
                NodePlateDragEnd(this, EventArgs.Empty);
            }
        }

        private void point_DragEnter(object sender, DragEventArgs e)
        {
            var current = sender as System.Windows.Controls.Border;
            // Only the top, center and bottom borders are recoloured; any other sender is ignored.
            var objects=new List<Border> {top,center,bottom };
            foreach (var obj in objects)
            {
                if (current == obj)
                {
                    obj.Background = System.Windows.Media.Brushes.BlueViolet;
                }
            }
        }

        private void point_DragLeave(object sender, DragEventArgs e)
        {
            // Leaving any zone restores all three default colours, not just the one left.
            center.Background = System.Windows.Media.Brushes.LightSalmon;
            top.Background = System.Windows.Media.Brushes.LightCyan;
            bottom.Background = System.Windows.Media.Brushes.LightCyan;
        }

        private void panel_Drop(object sender, DragEventArgs e)
        {
            this.OnDrop(e);
            this.Visibility = Visibility.Hidden;
        }
        public UserControlNodePlate()
        {
            this.InitializeComponent(); 
            // Collapsed until a caller shows it; hiding later uses Hidden, which keeps its layout
            // space.
            this.Visibility = Visibility.Collapsed; 
            this.AllowDrop = true;
            this.Opacity = 0.85;
            this.Drop += new DragEventHandler(panel_Drop); 
            this.DragEnter += new DragEventHandler(panel_DragEnter);
            this.DragBottom.Source = ImageManager.CommonICON( ECommonICON.DragBottom).Source;
            this.DragTop.Source = ImageManager.CommonICON(ECommonICON.DragTop).Source;
        }
    }
}
