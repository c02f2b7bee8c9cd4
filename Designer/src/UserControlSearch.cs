/*
 * Builds a search panel entirely in code, with no XAML. It has six grid rows holding a "查找内容"
 * label and text box, a "查找范围" label and combo box, a group box with three check-box options, and
 * two buttons sharing the last row. The controls are held only in local variables and no event
 * handlers are attached, so nothing outside the constructor can reach or react to them.
 */
using WELVEMEX;
using System.Windows;
using System.Windows.Controls;

namespace Designer
{
    class UserControlSearch : UserControl
    {
        public UserControlSearch()
        {
            Grid mainGrid = new Grid();
            // Rows 0 to 3 and row 5 are fixed at 30 pixels. Row 4 has no height set, so it takes
            // the default star height and absorbs the remaining space for the options group box.
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });

            Label label1 = new Label();
            label1.Content = "查找内容:";
            label1.VerticalContentAlignment = VerticalAlignment.Center;
            label1.HorizontalContentAlignment = HorizontalAlignment.Left;

            label1.SetValue(Grid.RowProperty, 0);
            mainGrid.Children.Add(label1);

            //查找内容
            CIRTextBox searchTextBox = new CIRTextBox();
            searchTextBox.SetValue(Grid.RowProperty, 1);
            mainGrid.Children.Add(searchTextBox);

            Label label2 = new Label();
            label2.Content = "查找范围:";
            label2.VerticalContentAlignment = VerticalAlignment.Center;
            label2.HorizontalContentAlignment = HorizontalAlignment.Left;
            label2.SetValue(Grid.RowProperty, 2);
            mainGrid.Children.Add(label2);

            //查找范围
            CIRComboBox findRangCom = new CIRComboBox();
            findRangCom.SetValue(Grid.RowProperty, 3);
            mainGrid.Children.Add(findRangCom);

            GroupBox groupBox = new GroupBox();
            groupBox.SetValue(Grid.RowProperty, 4);
            groupBox.Header = "查找选项";
            StackPanel groupStackPanel = new StackPanel();
            groupStackPanel.Orientation = Orientation.Vertical;

            // One variable is reused for the three check boxes. After each is added, it stays
            // reachable only through groupStackPanel.Children.
            CIRCheckBox cbox = null;

            cbox = new CIRCheckBox();
            cbox.Content = "大小写匹配";
            groupStackPanel.Children.Add(cbox);

            cbox = new CIRCheckBox();
            cbox.Content = "全字匹配";
            groupStackPanel.Children.Add(cbox);

            cbox = new CIRCheckBox();
            cbox.Content = "向上搜索";
            groupStackPanel.Children.Add(cbox);

            groupBox.Content = groupStackPanel;
            mainGrid.Children.Add(groupBox);

            //查找下一个
            CIRButton findNextButton = new CIRButton();
            findNextButton.SetValue(Grid.RowProperty, 5);
            findNextButton.Width = 70;
            findNextButton.Content = "查找下一个";
            findNextButton.HorizontalAlignment = HorizontalAlignment.Right;
            // Both buttons sit in row 5, aligned right. This one's right margin of 100 clears the
            // 90-wide bookmark button and its 5-pixel margin, leaving a 5-pixel gap: 100 - (90 +
            // 5) = 5.
            findNextButton.Margin = new Thickness(0, 0, 100, 0);
            mainGrid.Children.Add(findNextButton);

            //全部创建书签
            CIRButton findAllButton = new CIRButton();
            findAllButton.Width = 90;
            findAllButton.Content = "全部创建书签";
            findAllButton.HorizontalAlignment = HorizontalAlignment.Right;
            findAllButton.Margin = new Thickness(0, 0, 5, 0);
            findAllButton.SetValue(Grid.RowProperty, 5);
            mainGrid.Children.Add(findAllButton);

            this.Content = mainGrid;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            // In WPF layout the explicit Width of 300 takes precedence over the Stretch alignment
            // set just above.
            this.Width = 300;
        }
    }
}
