using System.Windows;
using System.Windows.Controls;
using CIRData;
using CIRResources;
using WELVEMEX;

namespace Manager
{
    /// <summary>
    /// 控制节点按钮: one control node on the relation canvas, drawn with its type picture and
    /// name; a node that is not running is drawn faded.
    /// </summary>
    public class AppCtlNodeButton : UserControlButtonBase
    {
        CData_CtlNode mCtlNode;
        Image mImage = new Image();

        /// <summary>
        /// 按钮对应的控制节点
        /// </summary>
        public CData_CtlNode CtlNode
        {
            get { return mCtlNode; }
        }

        public AppCtlNodeButton(CData_CtlNode ctlNode)
        {
            mCtlNode = ctlNode;
            // Selection must be allowed, or IsSelect set by the relation view is ignored.
            HasSelect = true;

            ECtlNode picture = ECtlNode.EM;
            switch (ctlNode.CtlNodeType)
            {
                case ECtlNodeType.cntServer:
                    picture = ECtlNode.Server;
                    break;
                case ECtlNodeType.cntMAgent:
                    picture = ECtlNode.MAgent;
                    break;
                case ECtlNodeType.cntSAgent:
                    picture = ECtlNode.SAgent;
                    break;
            }
            mImage.Source = SImageManager.ImageManager.CtlNodePicture(picture).Source;
            mImage.Stretch = System.Windows.Media.Stretch.Uniform;

            TextBlock text = new TextBlock();
            text.Text = ctlNode.Name;
            text.HorizontalAlignment = HorizontalAlignment.Center;

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(text, Dock.Bottom);
            panel.Children.Add(text);
            panel.Children.Add(mImage);
            Child = panel;

            SetCltNodeState();
        }

        /// <summary>
        /// 按节点状态设置显示: full picture while running, faded otherwise.
        /// </summary>
        public void SetCltNodeState()
        {
            mImage.Opacity = mCtlNode.State == ECtlNodeState.cnsRun ? 1.0 : 0.4;
            ToolTip = mCtlNode.Name + (mCtlNode.State == ECtlNodeState.cnsRun ? " (运行)" : " (停止)");
        }
    }
}
