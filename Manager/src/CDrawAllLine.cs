/*
 * Builds one frozen gray image of connector lines between control nodes. The constructor collects
 * geometry for every node in the list that has a LastCtlNode, then renders the whole group once.
 * The square start mark of a predecessor is added only with its first outgoing line, which is
 * tracked through the nodes' IsDrawTail flags.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;

namespace Manager
{
    /// <summary>
    /// 从CtlNodeList中生成线Image
    /// </summary>
    public class CDrawAllLine:Image
    {
        List<CData_CtlNode> mList;
        int mNodeWidth, mNodeHeight;
        System.Windows.Media.GeometryGroup mGeometryGroup = new System.Windows.Media.GeometryGroup();

        Color mLineMainColor=Colors.Gray;

        public CDrawAllLine(List<CData_CtlNode> list,int width,int height)
        {
            mList = list;
            mNodeWidth =width;
            mNodeHeight = height;

            GenLineGeometryGroup();
            GenLineImage();
        }
        private void GenLineGeometryGroup()
        {
            CData_CtlNode lastCtlNode;
            CData_CtlNode currCtlNode;

            // Clears IsDrawTail on every node first, so a rebuild from the same list adds each
            // start mark again. The flags live on the caller's node objects, so they are changed
            // in place.
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].IsDrawTail = false;
            }
            for (int i = 0; i < mList.Count; i++)
                {
                    currCtlNode = mList[i];

                    lastCtlNode = currCtlNode.LastCtlNode;
                    if (lastCtlNode!=null)
                    {
                        // Each line runs from the predecessor's DrawPos to this node's DrawPos,
                        // and the node height shifts both ends off the node boxes.
                        CtlNodeDrawLineGeometry drawline = new CtlNodeDrawLineGeometry(lastCtlNode.DrawPos, currCtlNode.DrawPos, mNodeWidth, mNodeHeight);
                        mGeometryGroup.Children.Add(drawline.LineBody);
                        mGeometryGroup.Children.Add(drawline.LineTail);
                        // Without this flag, a predecessor with several successors would have its
                        // square head added once per outgoing line, all on the same spot.
                        if (lastCtlNode.IsDrawTail==false)
                        {
                            lastCtlNode.IsDrawTail = true;
                            mGeometryGroup.Children.Add(drawline.LineHead);
                        }
                    }
                }
        }
        private void GenLineImage()
        {
            DrawingGroup dg = new DrawingGroup();
            GeometryDrawing gd = new GeometryDrawing();
            gd.Geometry = mGeometryGroup;
            gd.Brush = Brushes.Gray;
            gd.Pen = new Pen(Brushes.Gray, 1.0);

            dg.Children.Add(gd);
            DrawingImage image = new DrawingImage(dg);
            image.Freeze();
            {
                Source = image;
                // Stretch.None shows the drawing at its geometry coordinates without scaling, so
                // the lines stay aligned with the node positions.
                Stretch = Stretch.None;
            }
        }
    }
}
