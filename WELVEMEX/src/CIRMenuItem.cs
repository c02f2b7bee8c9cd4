/*
 * A styled menu item that runs an attached command and builds its header text and icon from simple
 * inputs. A command set through MCommand gets this item as its Owner and runs on Click, with
 * CIRApplication.SetWait calls around each run. Adding a CommandBinding afterwards moves execution
 * to the routed command and drops the Click path. The constructors and the Add, Insert and
 * Separator helpers combine these setters in a fixed order: header, icon, command, then binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CIRResources;
using CIRPub;

namespace WELVEMEX
{
    public class CIRMenuItem : MenuItem
    {
        /// <summary>
        /// Set by MCommand and read by both run paths and by the CanExecute handler that
        /// MCommandBinding attaches.
        /// </summary>
        private ICommand mCommand;
        #region 字段

        /// <summary>
        /// 有效状态
        /// </summary>
        public static readonly DependencyProperty IconEnabledProperty = DependencyProperty.Register(
    "IconEnabled", typeof(ImageSource), typeof(CIRMenuItem));

        

        /// <summary>
        /// 无效状态
        /// </summary>
        public static readonly DependencyProperty IconDisabledProperty = DependencyProperty.Register(
            "IconDisabled", typeof(ImageSource), typeof(CIRMenuItem));

        #endregion
        #region 属性

        /// <summary>
        /// 有效时图像
        /// </summary>
        public ImageSource IconEnabled
        {
            // Registered without metadata, so both image properties default to null until
            // MECommonICON sets them.
            get { return (ImageSource)GetValue(IconEnabledProperty); }
            set { this.SetValue(IconEnabledProperty, value); }
        }

        /// <summary>
        /// 失效时图像
        /// </summary>
        public ImageSource IconDisabled
        {
            get { return (ImageSource)GetValue(IconDisabledProperty); }
            set { SetValue(IconDisabledProperty, value); }
        }
        /// <summary>
        /// 设置COMMON图标
        /// </summary>
        public ECommonICON MECommonICON
        {
            set
            {
                // NULLICON is skipped before any image lookup, so such items keep whatever Icon
                // they had, usually none.
                if (value == ECommonICON.NULLICON)
                    return;
                // Sets the icon and both state images together; ECommonICON.NULLICON leaves the
                // current icon untouched.
                ImageSource source = SImageManager.ImageManager.CommonICON(value).Source;
                ImageSource disSource = SImageManager.ImageManager.DisabledCommonICON(value).Source;


                // The shown Icon is a fixed 16×16 image of the enabled source; the disabled source
                // is stored only in IconDisabled.
                Image image = new Image();
                image.Height = 16;
                image.Width = 16;
                image.Source = source;

                Icon = image;
                IconDisabled = disSource;
                IconEnabled = source;
            }
        }
        /// <summary>
        /// 设置命令
        /// </summary>
        public ICommand MCommand
        {
            set
            {
                // A null command is ignored and keeps any earlier one. Every non-null assignment
                // attaches item_click again, so assigning twice runs the command twice per click.
                if (value != null)
                {
                    mCommand = value;
                    // The command learns which item owns it; AbstractCommand raises OwnerChanged
                    // on this assignment.
                    mCommand.Owner = this;
                    this.Click += new RoutedEventHandler(item_click);
                }
            }
        }
        /// <summary>
        /// Has effect only when MCommand was set first, which is why the constructors assign
        /// MCommand before this.
        /// </summary>
        public  CommandBinding MCommandBinding
        {
            set
            {
                if (value != null && mCommand != null)
                {
                    // Dropping the Click path keeps the command from running twice, once by Click
                    // and once by the routed Executed event.
                    Click -= new RoutedEventHandler(item_click);
                    this.Command = value.Command;
                    // Enabling follows the command's own CanExecute property each time WPF
                    // requeries. This and Executed take effect only where the binding is
                    // registered in a CommandBindings collection on the route.
                    value.CanExecute += (sender, e) =>
                        {
                            e.CanExecute = mCommand.CanExecute;
                        };

                    value.Executed += new ExecutedRoutedEventHandler(commandBinding_Executed);
                }
            }
        }

        /// <summary>
        /// 菜单项头数据
        /// </summary>
        public string ItemHeader
        {
            set
            {
                // Replaces Header with a new TextBlock each time, using the "宋体" font and no
                // padding.
                TextBlock textBlock = new TextBlock { FontFamily = new FontFamily("宋体"), Padding = new Thickness(0, 0, 0, 0) };

                textBlock.Text = value;
                this.Header = textBlock;
            }
        }

        #endregion
        #region 方法

        /// <summary>
        /// 添加菜单项
        /// </summary>
        /// <param name="name"></param>
        /// <param name="command"></param>
        public CIRMenuItem AddCIRMenuItem(string name, ICommand command,ECommonICON icon)
        {
            // The icon is applied after construction, so NULLICON gives an item with no icon.
            CIRMenuItem item = new CIRMenuItem(name, command);
            item.MECommonICON = icon;
            this.Items.Add(item);
            return item;
        }

        /// <summary>
        /// 添加菜单项
        /// </summary>
        /// <param name="name"></param>
        /// <param name="command"></param>
        public CIRMenuItem AddCIRMenuItem(string name, ICommand command, ECommonICON icon, CommandBinding commandBinding)
        {
            CIRMenuItem item = new CIRMenuItem(name, command, commandBinding);
            item.MECommonICON = icon;
            this.Items.Add(item);
            return item;
        }

        /// <summary>
        /// 插入菜单项
        /// </summary>
        /// <param name="insertIndex">位置</param>
        /// <param name="name">菜单项名</param>
        /// <param name="command">命令</param>
        /// <param name="icon">icon类型</param>
        /// <returns></returns>
        public CIRMenuItem InsertCIRMenuItem(int insertIndex, string name, ICommand command, ECommonICON icon)
        {
            // insertIndex follows ItemCollection.Insert, so it must be between 0 and the current
            // item count.
            CIRMenuItem item = new CIRMenuItem(name, command);
            item.MECommonICON = icon;
            this.Items.Insert(insertIndex, item);
            return item;
        }


        /// <summary>
        /// 添加分割线
        /// </summary>
        public void AddSeparator()
        {
            // An empty item that is disabled and ignores the mouse serves as a divider line.
            CIRMenuItem item = new CIRMenuItem();
            item.IsHitTestVisible = false;
            item.IsEnabled = false;
            this.Items.Add(item);
        }

        #endregion
        #region 事件
        /// <summary>
        /// 菜单的Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_click(object sender, RoutedEventArgs e)
        {
            // SetWait(true) and SetWait(false) bracket Run; sender is the item whose Click handler
            // runs.
            if (mCommand != null)
            {
                CIRApplication.SetWait(true, sender);
                mCommand.Run();
                CIRApplication.SetWait(false, sender);
            }
        }
        void commandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (mCommand != null)
            {
                // Passes this rather than sender, because for Executed the sender is the element
                // where the binding is registered.
                CIRApplication.SetWait(true, this);
                mCommand.Run();
                CIRApplication.SetWait(false, this);
            }
        }
        #endregion
        Color color = Colors.Black;
        public CIRMenuItem()
        {
            // Every constructor applies the "MyMenuItemStyle" resource first, before any header,
            // icon or command is set.
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
        }
        public CIRMenuItem(string name)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            this.ItemHeader = name;
        }
        public CIRMenuItem(ICommand cmd)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            this.MCommand = cmd;
        }
        public CIRMenuItem(string name, ICommand cmd)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            this.ItemHeader = name;
            this.MCommand = cmd;
        }
        public CIRMenuItem(string name, ICommand cmd, ECommonICON icon)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            this.ItemHeader = name;
            this.MECommonICON = icon;
            this.MCommand = cmd;
        }
        public CIRMenuItem(string name, ICommand cmd, CommandBinding commandBinding)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            this.ItemHeader = name;
            this.MCommand = cmd;
            this.MCommandBinding = commandBinding;
        }
        public CIRMenuItem(string name, ICommand cmd, ECommonICON icon, CommandBinding commandBinding)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            this.ItemHeader = name;
            this.MECommonICON = icon;
            this.MCommand = cmd;
            this.MCommandBinding = commandBinding;
        }
    }
    
    public sealed class CIRMenuSplider : CIRMenuItem
    {
        /// <summary>
        /// Unlike AddSeparator's item, this one stays enabled and only stops responding to the
        /// mouse.
        /// </summary>
        public CIRMenuSplider()
        {
            this.IsHitTestVisible = false;
        }
    }

}
