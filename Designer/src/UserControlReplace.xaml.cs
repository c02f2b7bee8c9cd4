/*
 * Builds a find-and-replace form entirely in code. It is an eight-row grid holding three labels,
 * two text boxes for the find and replace text, a combo box for the search scope, a group of three
 * option check boxes and a row of three buttons, and the control's width is fixed at 500.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WELVEMEX;

namespace Designer
{
    internal class UserControlReplace : UserControl
    {
        public UserControlReplace()
        {
            
            Grid grid = new Grid();
            // Rows 0 to 5 are 30 units high for the three label and input pairs, row 6 has the
            // default star height and takes the leftover height for the options group, and row 7
            // is 30 units for the buttons.
            grid.RowDefinitions.Add(new RowDefinition() { Height=new GridLength(30)});
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition() { });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });


            // Each label sits in the row above its input: rows 0 and 1 hold the find text, 2 and 3
            // the replace text, and 4 and 5 the scope.
            Label label = new Label();
            label.Content = "查找内容:";            
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            // Elements without a column setting fall in column 0, the grid's only column, so they
            // span its full width.
            label.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(label);


            CIRTextBox text1 = new CIRTextBox();
            text1.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(text1);


            // The label variable is reused; each Label is added to the grid before the variable is
            // replaced, so all three stay in the grid.
            label = new Label();
            label.Content = "替换内容:";
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            label.SetValue(Grid.RowProperty, 2);
            grid.Children.Add(label);

            CIRTextBox text2 = new CIRTextBox();
            text2.SetValue(Grid.RowProperty, 3);
            grid.Children.Add(text2);


            label = new Label();
            label.Content = "查找范围:";
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            label.SetValue(Grid.RowProperty, 4);
            grid.Children.Add(label);

            CIRComboBox cbo = new CIRComboBox();
            cbo.SetValue(Grid.RowProperty, 5);
            grid.Children.Add(cbo);

            // Row 6 holds the option group; its StackPanel stacks the three check boxes
            // vertically.
            GroupBox gbox = new GroupBox();
            gbox.SetValue(Grid.RowProperty, 6);
            gbox.Header = "查找选项";

            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Vertical;
            CIRCheckBox chk = new CIRCheckBox();
            chk.Content = "大小写匹配";
            panel.Children.Add(chk);

            // The chk variable is reused the same way as label; each check box is added before the
            // next is created.
            chk = new CIRCheckBox();
            chk.Content = "全字匹配";
            panel.Children.Add(chk);

            chk = new CIRCheckBox();
            chk.Content = "向上搜索";
            panel.Children.Add(chk);

            gbox.Content = panel;

            grid.Children.Add(gbox);


            // Column 0 is star-sized and takes the spare width, pushing the 70, 60 and 60 unit
            // buttons to the right edge; at the control's width of 500 it gets about 310.
            Grid buttonGrid = new Grid();
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width=new GridLength(70)});
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60) });

            buttonGrid.SetValue(Grid.RowProperty, 7);

            CIRButton button = new CIRButton();
            // The first button goes in column 1, so column 0 stays empty as a spacer; each button
            // gets a 2-unit margin on every side.
            button.SetValue(Grid.ColumnProperty, 1);
            button.Margin = new Thickness(2);
            button.Content = "查找下一个";
            buttonGrid.Children.Add(button);

            button = new CIRButton();
            button.Content = "替换";
            button.SetValue(Grid.ColumnProperty, 2);
            button.Margin = new Thickness(2);
            buttonGrid.Children.Add(button);
            button = new CIRButton();
            button.Content = "替换全部";
            button.SetValue(Grid.ColumnProperty, 3);
            button.Margin = new Thickness(2);
            buttonGrid.Children.Add(button);


            grid.Children.Add(buttonGrid);

            // In WPF layout an explicit Width takes precedence over Stretch, so the control stays
            // 500 units wide.
            this.Width = 500;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.Content = grid;



    
        }
        
    }
}
