/*
 * Builds a palette of node buttons in four collapsible sections: all nodes, serial/parallel group
 * nodes, system job types and user-defined job types. The box constructor nests a scroll viewer, a
 * stack panel and one expander per section, each holding a MyWrapPanel. It then fills the panels
 * from fixed group entries and the job type list it was given. Every button put in a category
 * panel also gets a separate copy in the all-nodes panel. Each MyWrapPanel tracks its own
 * selection, so a click in one panel leaves the other panels' selections unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using CIRData;
using WELVEMEX;
using CIRResources;
using System.Windows.Media;
using System.Windows.Input;

namespace Designer
{
    public class MyWrapPanel : WrapPanel
    {
        /// <summary>
        /// Button currently marked as selected in this panel, or null before any click.
        /// </summary>
        UserContrlNodeButton currbut;

        public void AddNode(UserContrlNodeButton button)
        {
            this.Children.Add(button);
            // Subscribing here means every button added through AddNode takes part in the panel's
            // single-selection behaviour.
            button.Click += new EventHandler(btn_Click);
        }

        void btn_Click(object sender, EventArgs e)
        {
            if (sender is UserContrlNodeButton)
            {
                // The previous button is unmarked before the new one is marked, so at most one
                // button per panel is selected.
                if (currbut != null)
                {
                    currbut.MNodeBoxButton.IsSelect = false;
                }
                currbut = sender as UserContrlNodeButton;
                currbut.MNodeBoxButton.IsSelect = true;
            }
        }

        public MyWrapPanel(string name)
        {
            this.Name = name;
            this.Margin = new Thickness(10,10,10,10);
            this.Focusable = false;
        }

        private void MyWrapPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is UserContrlNodeButton)
            {
                if (currbut != null)
                {
                    currbut.MNodeBoxButton.IsSelect = false;
                }
                currbut = e.Source as UserContrlNodeButton;
                currbut.MNodeBoxButton.IsSelect = true;
            }
        }
    }

    public class UserControlNodeBox : UserControl
    {
        private MyWrapPanel WrapPanelAll = new MyWrapPanel("WrapPanelAll");
        private MyWrapPanel WrapPanelGroup = new MyWrapPanel("WrapPanelGroup");
        private MyWrapPanel WrapPanelSys = new MyWrapPanel("WrapPanelSys");
        private MyWrapPanel WrapPanelUser = new MyWrapPanel("WrapPanelUser");

        /// <summary>
        /// Same list instance the caller passed in; JobTypeList hands it back unchanged, and
        /// AddJobNode needs it to be non-null.
        /// </summary>
        private List< CData_JobType> jobType;

        public UserControlNodeBox(List<CData_JobType> mJobType)
        {
            jobType = mJobType;
            ScrollViewer sv = new ScrollViewer();
            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            StackPanel panel = new StackPanel();
            panel.VerticalAlignment = VerticalAlignment.Stretch;
            sv.Content = panel;
            sv.Focusable = false;
            Expander expand = new Expander();
            expand.Header = "CIR所有节点";
            expand.Content = WrapPanelAll;
            expand.Focusable = false;
            panel.Children.Add(expand);

            expand = new Expander();
            expand.Focusable = false;
            expand.Header = "串并组";
            expand.Content = WrapPanelGroup;
            panel.Children.Add(expand);

            expand = new Expander();
            expand.Header = "系统缺省";
            expand.Focusable = false;
            expand.Content = WrapPanelSys;
            panel.Children.Add(expand);

            expand = new Expander();
            expand.Header = "自定义";
            expand.Focusable = false;
            expand.Content = WrapPanelUser;
            panel.Children.Add(expand);

            this.Content = sv;
            // Group nodes are added before job nodes, so serial and parallel come first in the
            // all-nodes panel.
            AddGroupNode();
            AddJobNode();
            this.Background = Brushes.White;
        }

        private void AddOneNode(MyWrapPanel panel, ImageSource source, string name,string tooltip,int flag)
        {
            UserContrlNodeButton nodeButton = new UserContrlNodeButton(source, name);
            nodeButton.MToolTip = tooltip;
            // The job type name becomes the WPF element name, so it must be a valid element name
            // or setting it throws.
            nodeButton.Name = name;//define new element name

            panel.AddNode(nodeButton);

            // Flag 1 marks the copy placed in the all-nodes panel and stops the recursion, while
            // flag 0 from category callers adds that copy. For example, AddOneNode(WrapPanelGroup,
            // ..., "serial", ..., 0) adds a button to the group panel. It then calls itself with
            // WrapPanelAll and flag 1, which adds a second button and returns.
            if (flag == 1||flag == 2)
                return;

            //all
            AddOneNode(WrapPanelAll,source, name,tooltip,1);
        }

        private void AddGroupNode()
        {
            ImageSource source;

            //serial
            source = CIRResources.SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Serial).Source;
            AddOneNode(WrapPanelGroup, source, "serial", "串行组节点", 0);

            //parallel
            source = CIRResources.SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Parallel).Source;
            AddOneNode(WrapPanelGroup, source, "parallel", "并行组节点", 0);
        }

        public List<CData_JobType> JobTypeList
        {
            get
            {
                return jobType;
            }
        }

        private void AddJobNode()
        {
            ImageSource source;
            string text;
            foreach (CData_JobType jt in jobType)
            {
                // The begin and end job types are skipped entirely and get no button in any panel.
                if (jt.TypeName == "end" || jt.TypeName == "begin")
                    continue;

                //system
                if (jt.TypeName == "nulljob" || jt.TypeName == "flow" || jt.TypeName == "include")
                {
                    text = string.Empty;
                    if (jt.TypeName == "nulljob")
                    {
                        text = "空任务节点";
                    }
                    if (jt.TypeName == "flow")
                    {
                        text = "子流程任务节点";
                    }
                    if (jt.TypeName == "include")
                    {
                        text = "模块引用任务节点";
                    }
                    // The three built-in types get a fixed tooltip chosen by name; any other type
                    // goes to the user panel with its Description as tooltip.
                    AddOneNode(WrapPanelSys, jt.RelationICONSource, jt.TypeName, text, 0);
                }
                else
                {
                    AddOneNode(WrapPanelUser, jt.RelationICONSource, jt.TypeName, jt.Description, 0);
                }

            }
        }
    }

}
