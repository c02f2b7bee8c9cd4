using System.Windows;
using System.Windows.Controls;

namespace Monitor.UI
{
    /// <summary>
    /// A Grid created with a given number of rows and columns, which places its children in
    /// the order they were added: AutoHorizontal fills each row left to right before the next
    /// row, AutoVertical fills each column top to bottom before the next column.
    /// </summary>
    public class MonitorGrid : Grid
    {
        public MonitorGrid(int rows)
            : this(rows, 1)
        {
        }

        public MonitorGrid(int rows, int columns)
        {
            for (int i = 0; i < rows; i++)
            {
                RowDefinitions.Add(new RowDefinition());
            }
            for (int i = 0; i < columns; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition());
            }
        }

        public void AutoHorizontal()
        {
            int columns = ColumnDefinitions.Count;
            for (int i = 0; i < Children.Count; i++)
            {
                Children[i].SetValue(Grid.RowProperty, i / columns);
                Children[i].SetValue(Grid.ColumnProperty, i % columns);
            }
        }

        public void AutoVertical()
        {
            int rows = RowDefinitions.Count;
            for (int i = 0; i < Children.Count; i++)
            {
                Children[i].SetValue(Grid.RowProperty, i % rows);
                Children[i].SetValue(Grid.ColumnProperty, i / rows);
            }
        }
    }
}
