/*
 * Hosts the property window: a two-row grid with a header box on top and, below it, the editor
 * that matches the selected object. Assigning SelectedObject picks the editor by the object's
 * type, hands it the object, sets the header text and swaps the editor into the grid. Refresh
 * reassigns the current object to run that path again. The grid always holds two children, the
 * header at index 0 and the editor at index 1, and the setter relies on that order.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using AvalonDock;
using WELVEMEX;
using CIRData;
using CIRPub;
using System.Windows.Controls.Primitives;
using CIRComm;
using System.Windows.Ink;
using Designer.Properties;
using Microsoft.Win32;
using System.Xml.XPath;
using CIRResources;
namespace Designer
{  /// <summary>
    /// 工程属性对象,通过该类可以控制界面上显的属性,
    /// </summary>
    public class DockableContentProperty : DockableContent
    {

        #region 成员变量
        // 工程属性
        private UserControlAppProperty appProperty = new UserControlAppProperty();
        private UserControlFlowProperty flowProperty = new UserControlFlowProperty();
        private UserControlModulProperty modulProperty = new UserControlModulProperty();
        private UserControlJobProperty jobProperty = new UserControlJobProperty();
        private UserControlIncludeProperty IncludeProperty = new UserControlIncludeProperty();
        private UserControlNullProperty nullProperty = new UserControlNullProperty();
        /// <summary>
        /// The editor currently in the grid's second slot; it starts as the empty-state editor.
        /// </summary>
        private System.Windows.Controls.UserControl control;
        // 属性类型显示框
        private PropertyTextBox box = new PropertyTextBox();
        #endregion
        /// <summary>
        /// 存储选择的对象
        /// </summary>
        private object mSelectedObject;
        public object SelectedObject
        {
            get { return mSelectedObject; }
            set
            {

                mSelectedObject = value;
                // Types are tested in the order application, flow, job, module. Anything else,
                // including null, clears the selection and shows the empty editor.
                if (mSelectedObject is CData_App)
                {
                    this.appProperty.SelectedObject = mSelectedObject as CData_App;
                    // The header joins a kind prefix with the object's name, so an application
                    // named A shows 应用工程属性-A.
                    this.box.Text = "应用工程属性-" + (mSelectedObject as CData_App).AppName;
                    if (!(control is UserControlAppProperty))
                    {
                        control = appProperty;
                    }

                }
                else if (mSelectedObject is CData_Flow)
                {
                    this.flowProperty.SelectedObject = mSelectedObject as CData_Flow;
                    this.box.Text = "流程属性-" + (mSelectedObject as CData_Flow).FlowName;
                    control = flowProperty;
                }

                else if (mSelectedObject is CData_Job)
                {
                    CData_Job job = mSelectedObject as CData_Job;
                    if (job == null)
                        return;
                    // Jobs whose TypeName is "include" get their own editor; every other job uses
                    // the job editor.
                    if (job.TypeName == "include")
                    {
                        this.IncludeProperty.SelectedObject = job;
                        this.box.Text = "Include节点属性-" + job.Name;
                        if (!(control is UserControlIncludeProperty))
                        {///临时解决的 初始没有选择时出强制转换类型时出错问题
                            control = IncludeProperty;
                        }
                    }
                    else
                    {
                        this.jobProperty.SelectedObject = job;
                        this.box.Text = "任务(组)节点属性-" + job.Name;
                        if (!(control is UserControlJobProperty))
                        {///临时解决的 初始没有选择时出强制转换类型时出错问题
                            control = jobProperty;
                        }
                    }
                }
                else if (mSelectedObject is CData_Modul)
                {
                    this.modulProperty.SelectedObject = mSelectedObject as CData_Modul;
                    this.box.Text = "流程模块属性-" + (mSelectedObject as CData_Modul).ModulName;
                    if (!(control is UserControlModulProperty))
                    {///临时解决的 初始没有选择时出强制转换类型时出错问题
                        control = modulProperty;
                    }
                }
                else
                {
                    mSelectedObject = null;
                    this.box.Text = "此状态无对象属性可显";
                    control = nullProperty;
                }
                // Removes the previous editor at index 1 and appends the new one. The new editor
                // lands back at index 1 because the header stays at index 0.
                grid.Children.RemoveAt(1);
                grid.Children.Add(control);



            }
        }
        /// <summary>
        /// 刷新属性窗口。
        /// </summary>
        public void Refresh()
        {
            // Setting the same object runs the setter again, so the editor receives the object
            // anew and the header text is rebuilt.
            this.SelectedObject = this.SelectedObject;
        }

        // 当前属性窗口显的类型
        public System.Windows.Controls.UserControl CurrPropertyFormt
        {
            get { return control; }
        }
        Grid grid = new Grid();
        public DockableContentProperty()
        {

            // Every editor is marked for row 1 up front, so whichever one is swapped in lands
            // below the header.
            appProperty.SetValue(Grid.RowProperty, 1);
            flowProperty.SetValue(Grid.RowProperty, 1);
            modulProperty.SetValue(Grid.RowProperty, 1);
            jobProperty.SetValue(Grid.RowProperty, 1);
            IncludeProperty.SetValue(Grid.RowProperty, 1);
            nullProperty.SetValue(Grid.RowProperty, 1);
           

            // Row 0 is a fixed 33-pixel header row; row 1 takes the remaining height.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(33) });
            grid.RowDefinitions.Add(new RowDefinition());
            box.Margin = new Thickness(2, 4, 3, 2);
            box.SetValue(Grid.RowProperty, 0);
            box.Text = "此状态无对象属性可显";
            control = nullProperty;
            // The header must be added before the editor to give the index order the setter
            // depends on.
            grid.Children.Add(box);
            grid.Children.Add(control);
            
            this.Content = grid;
            this.Background = Brushes.LightGray;
            this.Title = "属性窗口";
            this.Icon = SImageManager.ImageManager.CommonICON(ECommonICON.BMAllProperty).Source;
        }

    }
}
