/*
 * Builds one frozen WPF image that draws every flow connection between jobs, to be placed on a
 * Canvas. The constructor keeps the job list and style, then GenLineGeometryGroup gathers geometry
 * into two groups, and only then does GenLineImage paint them. For each edge it asks
 * CIRFlowLineGeometry for a body line, a start bar and an arrowhead, each split into a top half
 * and a bottom half. Top halves are painted in a lighter colour and bottom halves and bodies in a
 * darker one, which gives a raised look. The drawhead and drawtail flags on the shared job objects
 * limit each job to one start bar and one arrowhead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using CIRPub;

namespace WELVEMEX
{
    public class CDrawAllLine : Image,IDisposable
    {
        /// <summary>
        /// Jobs to connect. GenLineGeometryGroup searches this same list for each predecessor's
        /// node ID.
        /// </summary>
        private List<CIRDrawJobNew> mDrawJobList = null;
        private CIRDrawFlowStyle mFlowStyle = null;

        /// <summary>
        /// Base colour. The two painting brushes are derived from it in GenLineImage.
        /// </summary>
        private Color mLineMainColor = Colors.Gray; 

        /// <summary>
        /// Painted with the darker brush. It holds the line bodies and the lower halves of the bars
        /// and arrowheads.
        /// </summary>
        private GeometryGroup mGeometryGroupBottom = new GeometryGroup();
        /// <summary>
        /// Painted with the lighter brush. It holds the upper halves of the bars and arrowheads.
        /// </summary>
        private GeometryGroup mGeometryGroupTop = new GeometryGroup();

        #region 构造

        public CDrawAllLine(List<CIRDrawJobNew> alljob,CIRDrawFlowStyle flowstyle)
        {
            mDrawJobList = alljob;
            mFlowStyle = flowstyle;
            // Geometry must be collected first, because GenLineImage wraps these two groups into
            // the image and then freezes it.
            GenLineGeometryGroup();
            GenLineImage();
        }
        #endregion

        #region 画线
        private void GenLineGeometryGroup()
        {
            foreach (CIRDrawJobNew currjob in mDrawJobList)
            {
                // GXLean holds comma-separated node IDs of this job's predecessors. Each ID gives
                // one line that ends at this job.
                int count = PubBase.base_CountOfStr(currjob.Job.GXLean, ",");
                for (int i = 1; i <= count; i++)
                {
                    // int.Parse throws on any field that is not a number, and that stops the whole
                    // constructor.
                    int id = int.Parse(PubBase.base_GetValue(currjob.Job.GXLean, ',', i));
                    for (int x = 0; x < mDrawJobList.Count; x++)
                    {
                        // Only the first job with a matching NodeID is used, because of the break
                        // below. An ID with no match draws nothing.
                        if (mDrawJobList[x].Job.NodeID == id)
                        {
                            CIRDrawJobNew fromjob = mDrawJobList[x];
                            CIRFlowLineGeometry flowline = new CIRFlowLineGeometry(fromjob.JobPos, currjob.JobPos,mFlowStyle);
                            // A job feeding several successors gets only one start bar, since
                            // every such line leaves from the same point. The flag stays set on
                            // the job object.
                            if (!fromjob.drawhead)
                            {
                                fromjob.drawhead = true;
                                mGeometryGroupTop.Children.Add(flowline.LineHeadTop);
                                mGeometryGroupBottom.Children.Add(flowline.LineHeadBottom);
                            }                        
                            // In the same way, a job with several predecessors gets only one
                            // arrowhead at its input point.
                            if(!currjob.drawtail)
                            {
                                currjob.drawtail = true;
                                mGeometryGroupTop.Children.Add(flowline.LineTailTop);
                                mGeometryGroupBottom.Children.Add(flowline.LineTailBottom);
                            }
                            // Each edge adds its own body, even when the bar or arrowhead was
                            // skipped.
                            mGeometryGroupBottom.Children.Add(flowline.LineBody);
                            break;
                        }
                    }
                }
            }
        }
        private void GenLineImage()
        {
            // Example: a factor of -0.6 gives a darker shade of gray for shadows and 0.5 gives a
            // lighter one, as computed by base_ChangeColor.
            Color shadowcolor = PubBase.base_ChangeColor(mLineMainColor, -0.6);
            Color Highcolor = PubBase.base_ChangeColor(mLineMainColor, 0.5);
            SolidColorBrush shadowBrush = new SolidColorBrush(shadowcolor);
            SolidColorBrush highlightBrush = new SolidColorBrush(Highcolor);
            
            DrawingGroup dg = new DrawingGroup();
            GeometryDrawing geomDrawing = new GeometryDrawing();
            geomDrawing.Geometry = mGeometryGroupTop;
            geomDrawing.Brush = highlightBrush;
            geomDrawing.Pen = new Pen(highlightBrush, 1);
            dg.Children.Add(geomDrawing);
            geomDrawing = new GeometryDrawing();
            geomDrawing.Geometry = mGeometryGroupBottom;
            geomDrawing.Brush = shadowBrush;
            geomDrawing.Pen = new Pen(shadowBrush, 1);
            dg.Children.Add(geomDrawing);

            DrawingImage dgsource = new DrawingImage(dg);
            // Freezing makes the drawing unmodifiable. Geometry added to the groups after this
            // point would not appear.
            dgsource.Freeze();
            Source = dgsource;
            Stretch = Stretch.None;
            this.SetValue(Canvas.TopProperty, mFlowStyle.LayOut.Top + 3);
            // Example: with LayOut.Left 10 and job width 80, the image's left edge is 10 + 40 + 2
            // = 52.
            this.SetValue(Canvas.LeftProperty, mFlowStyle.LayOut.Left + mFlowStyle.JobStyle.JobSize.Width / 2 + 2);
        }
        #endregion

        /// <summary>
        /// Only drops references. The already assigned Source image stays on the control.
        /// </summary>
        public void Dispose()
        {
            mDrawJobList = null;
            mFlowStyle = null;
            mGeometryGroupBottom = null;
            mGeometryGroupTop = null;

        }
    }
}
