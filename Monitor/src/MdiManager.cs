/*
 * Owns the MDI container and opens, closes and arranges its child windows. Each new child is
 * hooked to a state-change handler and a Closed handler, and MdiChildAdded is then raised. These
 * handlers keep the main form's maximized-button grid in step: it is shown when a child maximizes
 * and hidden only when no child is maximized. The constructor needs Global.MainForm to be set
 * already, because it subscribes to that grid's Click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPF.MDI;
using Monitor.UI;
using CIRData;

namespace Monitor
{
    public class MdiManager
    {
        private MdiContainer mMdiContainer;

        public event EventHandler MdiChildAdded;

        /// <summary>
        /// Subscribers to MdiChildAdded receive the new child as the sender, after both handlers
        /// are attached.
        /// </summary>
        private void OnMdiChildAdded(object NewMdiChild, EventArgs e)
        {
            MdiChild newMidChild = NewMdiChild as MdiChild;
            if (newMidChild != null)
            {
                newMidChild.WindowStateChange += new EventHandler(mMidChild_WindowStateChange);
            }

            (NewMdiChild as MdiChild).Closed += new RoutedEventHandler(mMidChild_Closed);

            if (MdiChildAdded != null)
            {
                MdiChildAdded(NewMdiChild, e);
            }
        }

        private void mMidChild_Closed(object sender, RoutedEventArgs e)
        {
            TryToHideMaximizedButtonGrid();
        }

        /// <summary>
        /// This only shows the grid. Hiding is left to TryToHideMaximizedButtonGrid, which runs on
        /// close and after grid clicks.
        /// </summary>
        private void mMidChild_WindowStateChange(object sender, EventArgs e)
        {
            MdiChild tMidChild = sender as MdiChild;
            if (tMidChild.WindowState == System.Windows.WindowState.Maximized)
            {
                Global.MainForm.MMaximizedButtonGrid.IsShow = true;
            }
        }

        public MdiContainer MMdiContainer
        {
            get { return mMdiContainer; }
        }

        /// <summary>
        /// The child is placed in the container and hooked up before NewPage puts the monitor
        /// window into it.
        /// </summary>
        public void AddMoniWind(MoniWindowBase moniwin)
        {

            CIRMdiChild newMdiChild = new CIRMdiChild();
            // add to container
            mMdiContainer.Children.Add(newMdiChild);

            if (newMdiChild != null)
            {
                OnMdiChildAdded(newMdiChild, EventArgs.Empty);
            }
            newMdiChild.NewPage(moniwin);  
        }

        /// <summary>
        /// A query form gets a plain MdiChild with a fixed title, 440 high and 508 wide.
        /// </summary>
        public void AddQueryForm(Monitor.UI.UserControlResourceQuery form)
        {

            MdiChild newMdiChild = new MdiChild();
            // add to container
            mMdiContainer.Children.Add(newMdiChild);
            newMdiChild.Content = form;
            newMdiChild.Title = "【对象查询窗口】";
            newMdiChild.Height = 440;
            newMdiChild.Width = 508;

            if (newMdiChild != null)
            {
                OnMdiChildAdded(newMdiChild, EventArgs.Empty);
            }
        }

        public MdiChild CurrMidChild
        {
            get { return mMdiContainer.GetTopChild(); }
        }

        public void CloseCurrent()
        {
            MdiChild mid = mMdiContainer.GetTopChild();
            if (mid != null)
            {
                mid.Close();
                // ClosedEvent is raised explicitly so that the Closed handler attached in
                // OnMdiChildAdded re-checks whether the maximized-button grid should stay visible.
                mid.RaiseEvent(new RoutedEventArgs(MdiChild.ClosedEvent));  //关闭子窗口时触发
            }
        }

        /// <summary>
        /// The child count is taken once before the loop, and each pass closes the current top
        /// child. For example, 3 children give three CloseCurrent calls.
        /// </summary>
        public void AllClose()
        {
            int count = mMdiContainer.Children.Count;
            for (int i = 0; i < count; i++)
            {
                CloseCurrent();
            }
        }

        public void CloseOtherAll()
        {
            MdiChild mid = CurrMidChild;

            // The scan restarts after every close because closing changes Children. The loop moves
            // forward only if each Close removes that child, until only the child that was on top
            // at the start is left.
            while (mMdiContainer.Children.Count > 1)
            {
                for (int i = 0; i < mMdiContainer.Children.Count; i++)
                {
                    MdiChild tChild = mMdiContainer.Children[i];
                    if (tChild != null && tChild != mid)
                    {
                        tChild.Close();
                        tChild.RaiseEvent(new RoutedEventArgs(MdiChild.ClosedEvent));  //关闭子窗口时触发
                        break;
                    }
                }    
            }  
        }

        public void Horizontal()
        {
            mMdiContainer.MdiLayout = MdiLayout.Horizontal;
        }

        public void Vertical()
        {
            mMdiContainer.MdiLayout = MdiLayout.Vertical;
        }

        public void Cascade()
        {
            mMdiContainer.MdiLayout = MdiLayout.Cascade;
        }

        private void MMaximizedButtonGrid_Click(object sender, EventArgs e)
        {
            var args = e as EventMaximizedButtonArgs;

            if (args == null)
            {
                return;
            }

            // Close shuts the top child and Restore sets it to Normal. Any other button style
            // minimizes it, and the grid is re-checked afterwards.
            if (args.MButonStyle == ButonStyles.Close)
            {
                if (CurrMidChild != null)
                {
                    CloseCurrent();
                }

            }
            else if (args.MButonStyle == ButonStyles.Restore)
            {
                if (CurrMidChild != null)
                {
                    CurrMidChild.WindowState = System.Windows.WindowState.Normal;
                }
            }
            else
            {
                if (CurrMidChild != null)
                {
                    CurrMidChild.WindowState = System.Windows.WindowState.Minimized;
                }
            }
            TryToHideMaximizedButtonGrid();
        }

        private void TryToHideMaximizedButtonGrid()
        {
            // The grid is hidden only when no child is maximized. For example, with two children
            // of which one is maximized, the grid stays shown.
            bool isFind = false;
            for (int i = 0; i < mMdiContainer.Children.Count; i++)
            {
                MdiChild tChild = mMdiContainer.Children[i];
                if (tChild != null && tChild.WindowState == System.Windows.WindowState.Maximized)
                {
                    isFind = true;
                    break;
                }
            }

            if (!isFind)
            {
                Global.MainForm.MMaximizedButtonGrid.IsShow = false;
            }
        }

        /// <summary>
        /// Global.MainForm must be non-null here, because the grid's Click is wired before any
        /// child exists.
        /// </summary>
        public MdiManager()
        {
            mMdiContainer = new MdiContainer();
            mMdiContainer.Theme = ThemeType.Expression;     

            Global.MainForm.MMaximizedButtonGrid.Click += new EventHandler(MMaximizedButtonGrid_Click);
        }
    }
}
