/*
 * Error list tool window laid out as a two-row grid. A 26-pixel toolbar row sits above a row that
 * takes the remaining height for the error grid. The toolbar is built with the same ErrDataGrid
 * instance that fills the lower row.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;
using CIRData;
using CIRPub;

namespace Designer
{
    /*错误工具窗口*/
    public class UserControlErrMsg : UserControl
    {
        ErrDataGrid mErrDataGrid = new ErrDataGrid();
        public UserControlErrMsg()
        {
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition()
            {
                Height = new GridLength(26.0),
            });
            grid.RowDefinitions.Add(new RowDefinition());

            this.Content = grid;


            mErrDataGrid.SetValue(Grid.RowProperty, 1);
            ErrInfoFormToolBar errinfoformtoolbar = new ErrInfoFormToolBar(mErrDataGrid);
            errinfoformtoolbar.SetValue(Grid.RowProperty, 0);

            grid.Children.Add(errinfoformtoolbar);
            grid.Children.Add(mErrDataGrid);
        }
    }
}
