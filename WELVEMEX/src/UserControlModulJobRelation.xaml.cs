/*
 * Shows a module's job relation diagram in a WPF control. Init builds one Grid holding a
 * DesignerCanvas inside MyScrollViewer, a MyZoomBox, a ZoomButton and several bordered strips.
 * Setting MModul, directly or through the second constructor, prepares the canvas and builds a
 * CDrawFlow that draws the module onto it, so Init must run first. After a module is set, and
 * again on Loaded, the view scrolls the selected job to the middle of the viewport. Dispose
 * disposes the draw flow, scroll viewer, zoom box and zoom button and clears the fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Thumbnail;
using System.Windows.Media.Animation ;
using System.Windows.Threading ;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using Thumbnail.TransformCalculator;
using CIRData;
using CIRPub;
using WELVEMEX;



namespace WELVEMEX
{
    /// <summary>
    /// 模块工作关系图控件
    /// </summary>
    public class UserControlModulJobRelation : UserControl, IDisposable
    {
        /// <summary>
        /// Root panel used as Content; it has no row or column definitions, so every child shares
        /// one cell and later children are drawn over earlier ones.
        /// </summary>
        Grid grid;
        /// <summary>
        /// Null until a module is set; replaced, with the old one disposed, whenever MModul changes
        /// to a different module.
        /// </summary>
        private CDrawFlow mCDrawFlow;
        private DesignerCanvas mDesignerCanvas;
        /// <summary>
        /// Menu for job nodes, handed to each new CDrawFlow.
        /// </summary>
        private ContextMenu contextMenuJobRelation;
        /// <summary>
        /// Canvas menu; both constructors store it before calling Init so Init can attach it to the
        /// canvas.
        /// </summary>
        private ContextMenu mContextMenuCanvas;

        private CData_Modul mModule = null;

     
        /// <summary>
        /// Nested chain built in Init: the scroll viewer wraps the canvas, the zoom box wraps the
        /// scroll viewer, the zoom button wraps the zoom box.
        /// </summary>
        private MyScrollViewer mMyScrollViewer;
        private MyZoomBox mMyZoomBox;
        private ZoomButton mZoomButton;

        /// <summary>
        /// 初始化画布
        /// </summary>
        private void InitCanvas()
        {
            //画布背景色
            this.mDesignerCanvas.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#FEFEF6");
            this.mDesignerCanvas.MinHeight = 801;
            this.mDesignerCanvas.MinWidth = 1201;
            // The canvas accepts drops only when the module's grandparent reports IsCheckOut.
            if (!this.mModule.Parent.Parent.IsCheckOut)
            {
                this.mDesignerCanvas.AllowDrop = false;
            }
            else
            {
                this.mDesignerCanvas.AllowDrop = true;
                // Removing before adding keeps a single subscription, because InitCanvas runs
                // again on every module change.
                this.mDesignerCanvas.Drop -= new DragEventHandler(mDesignerCanvas_Drop);
                this.mDesignerCanvas.Drop +=new DragEventHandler(mDesignerCanvas_Drop);
            }
            // The field gets a new menu holding one separator; the canvas keeps the menu Init
            // attached to it.
            mContextMenuCanvas = new ContextMenu();

            mContextMenuCanvas.Items.Add(new Separator());
        }

        /// <summary>
        /// Ignores the dragged data and only shows a notice that drag editing of this diagram comes
        /// later and the tree on the right should be used instead.
        /// </summary>
        void mDesignerCanvas_Drop(object sender, DragEventArgs e)
        {
            // 拖拽方法弃用///
            CIRMessageBox.ShowInfo("    对不起，关系图拖拽编辑功能由下一版本实现。\r\n 目前您可以通过右边关系树实现拖拽编辑功能！");
        }

        /// <summary>
        /// 绘图流程
        /// </summary>
        public CDrawFlow MDrawFlow
        {
            get { return this.mCDrawFlow; }
        }

        /// <summary>
        /// 获取或设置模块
        /// </summary>
        public CIRData.CData_Modul MModul
        {
            set
            {
                // Assigning the same module skips the rebuild and only scrolls again.
                if (mModule != value)
                {
                    if (mModule != null)
                    {
                        // On the first assignment there is no earlier flow to dispose.
                        this.mCDrawFlow.Dispose();
                    }
                    mModule = value;

                    // InitCanvas reads the module's parents, so it must follow the field
                    // assignment.
                    InitCanvas();

                    CIRDrawFlowStyle style = new CIRDrawFlowStyle();

               
                    mCDrawFlow = new CDrawFlow(mModule, mDesignerCanvas,style, contextMenuJobRelation);
                    // Turned on here; the second constructor and the Loaded handler turn it off
                    // again.
                    mCDrawFlow.IsShowDescriptionToName = true;
                }

                ScrollToSelected();
             


            }
        }

        /// <summary>
        /// 滚动焦点到当前选中的任务
        /// </summary>
        public void ScrollToSelected()
        {
            CIRDrawJobNew job = MDrawFlow.MCurrSelectedDrawJob;
            if (job == null)
            {
                // With no selected job the scroll position is left unchanged.
                return;
            }

            //让当前选中的对象根据情况，有时左右上下有偏移，将其处于正中央。
            this.mMyScrollViewer.ScrollToHorizontalOffset(job.MLeft - this.mMyScrollViewer.ViewportWidth / 2);              
            // Puts the job's MLeft and MTop point at the viewport centre, e.g. MLeft 900 and
            // ViewportWidth 600 give offset 600, so x 900 shows 300 pixels from the left edge, the
            // middle.
            this.mMyScrollViewer.ScrollToVerticalOffset(job.MTop - this.mMyScrollViewer.ViewportHeight / 2);
        } 
       

        /// <summary>
        /// Repeats the scroll once the control is loaded and the viewport has its size.
        /// </summary>
        void UserControlModulJobRelation_Loaded(object sender, RoutedEventArgs e)
        {
            //arg:groupbox统一不会自动将名字换为描述，使得用户无感知         
            if (this.MDrawFlow == null)
            {
                // With the first constructor no draw flow exists until MModul is set.
                return;
            }
            ScrollToSelected();
            this.MDrawFlow.IsShowDescriptionToName = false;
         
            
           
        }

        /// <summary>
        /// Runs once per instance from the constructors; creates the canvas that InitCanvas later
        /// configures.
        /// </summary>
        private void Init()
        {
            grid = new Grid();
            
            this.mDesignerCanvas = new DesignerCanvas();
            // Relies on the constructor having stored the canvas menu before this call.
            this.mDesignerCanvas.ContextMenu = this.mContextMenuCanvas;

            mMyScrollViewer = new MyScrollViewer(mDesignerCanvas);
            mMyZoomBox = new MyZoomBox(mMyScrollViewer);
            mZoomButton = new ZoomButton(mMyZoomBox);

            // Add order is drawing order: the zoom box and button sit above the scroll viewer, and
            // the borders added below sit above all three.
            grid.Children.Add(mMyScrollViewer);
            grid.Children.Add(mMyZoomBox);
            grid.Children.Add(mZoomButton);

            ////横向滚动条
            Border sHBorder = new Border
            {
                Height = 10,
                Margin = new Thickness(0, 6, 19, 0),
                Background = Brushes.LightGray,
                VerticalAlignment = VerticalAlignment.Top,
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush = Brushes.Black
            };
            // A 10 pixel strip along the top, stopping 19 pixels short of the right side; row and
            // column 0 is the grid's only cell.
            Grid.SetRow(sHBorder, 0);
            Grid.SetColumn(sHBorder, 0);
            grid.Children.Add(sHBorder);
            System.Windows.Media.Effects.DropShadowEffect dropShadowEffectMiniMap = new System.Windows.Media.Effects.DropShadowEffect();
            // Direction 270 casts the shadow straight down.
            dropShadowEffectMiniMap.Direction = 270;
            dropShadowEffectMiniMap.BlurRadius = 8;
            dropShadowEffectMiniMap.ShadowDepth = 1;
            dropShadowEffectMiniMap.Color = Colors.DarkGray;
            sHBorder.Effect = dropShadowEffectMiniMap;

            ////竖向滚动条
            Border sVBorder = new Border
            {
                Width = 16,
                Margin = new Thickness(0, 0, 0, 18),

                Background = Brushes.LightGray,
                HorizontalAlignment = HorizontalAlignment.Left,
                BorderThickness = new Thickness(0, 0, 1, 0),
                BorderBrush = Brushes.Black
            };
            grid.Children.Add(sVBorder);
            Grid.SetRow(sVBorder, 0);
            Grid.SetColumn(sVBorder, 0);
            dropShadowEffectMiniMap = new System.Windows.Media.Effects.DropShadowEffect();
            // Direction 320 casts the shadow down and a little to the right.
            dropShadowEffectMiniMap.Direction = 320;
            dropShadowEffectMiniMap.BlurRadius = 5;
            dropShadowEffectMiniMap.ShadowDepth = 1;
            dropShadowEffectMiniMap.Color = Colors.DarkGray;
            sVBorder.Effect = dropShadowEffectMiniMap;

            ////左上角顶部滚动条
            Border TopleftBorderH = new Border()
            {
                Height = 16,
                Margin = new Thickness(0, 0, 17, 0),
                Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#EEEEEE"),
                VerticalAlignment = VerticalAlignment.Top,
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush = Brushes.Black
            };
            Grid.SetRow(TopleftBorderH, 0);
            Grid.SetColumn(TopleftBorderH, 0);
            grid.Children.Add(TopleftBorderH);

            ////左上角左边滚动条
            Border TopleftBorderV = new Border()
            {
                Width = 16,
                Margin = new Thickness(0, 0, 0, 17),
                Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#EEEEEE"),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                BorderThickness = new Thickness(0, 0, 1, 0),
                BorderBrush = Brushes.Black
            };
            grid.Children.Add(TopleftBorderV);
            Grid.SetRow(TopleftBorderV, 0);
            Grid.SetColumn(TopleftBorderV, 0);

            ////左上角
            Border TopleftBorder = new Border()
            {
                Width = 16,
                Height = 16,
                Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#EEEEEE"),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                BorderThickness = new Thickness(0, 0, 1, 1),
                CornerRadius = new System.Windows.CornerRadius(0, 0, 1, 0),
                BorderBrush = Brushes.LightGray
            };
            grid.Children.Add(TopleftBorder);
            Grid.SetRow(TopleftBorderV, 0);
            Grid.SetColumn(TopleftBorderV, 0);
            this.Content = grid;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public UserControlModulJobRelation(ContextMenu jobnodeContextMenu, ContextMenu canvasContextMenu)
        {
            contextMenuJobRelation = jobnodeContextMenu;
            mContextMenuCanvas = canvasContextMenu;

            // Before MModul is set the Loaded handler finds no draw flow and returns.
            this.Loaded += new RoutedEventHandler(UserControlModulJobRelation_Loaded);
            
            Init();
            
        }



        /// <summary>
        /// 构造方法
        /// </summary>
        public UserControlModulJobRelation(CIRData.CData_Modul module, ContextMenu jobnodeContextMenu, ContextMenu canvasContextMenu)
        {
            contextMenuJobRelation = jobnodeContextMenu;
            mContextMenuCanvas = canvasContextMenu;

            // Init must come before MModul because the setter's InitCanvas and CDrawFlow use the
            // canvas Init creates.
            Init();

            this.Loaded += new RoutedEventHandler(UserControlModulJobRelation_Loaded);

            // Builds the draw flow and scrolls to the selected job.
            MModul = module;

            //arg:groupbox统一不会自动将名字换为描述，使得用户无感知
           
            this.MDrawFlow.IsShowDescriptionToName = false;
            

        }

        /// <summary>
        /// 实例销毁方法
        /// </summary>
        public void Dispose()
        {
         
            // Children are detached from the grid before the parts they hold are disposed.
            this.grid.Children.Clear();
            this.grid = null;
            if (this.mCDrawFlow != null)
            {
                this.mCDrawFlow.Dispose() ;
            }
            this.mCDrawFlow = null ;
            this.mDesignerCanvas = null;
            this.contextMenuJobRelation = null;
            this.mContextMenuCanvas = null;
            this.mModule = null;

            // The scroll viewer, zoom box and zoom button are disposed in the reverse order of
            // their nesting in Init.
            this.mMyScrollViewer.Dispose();
            this.mMyScrollViewer = null;

            this.mMyZoomBox.Dispose();
            this.mMyZoomBox = null;

            this.mZoomButton.Dispose();
            this.mZoomButton = null;
        }
    }
}
