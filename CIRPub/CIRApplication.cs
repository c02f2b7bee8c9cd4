using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace CIRPub
{
    /// <summary>
    /// Program-wide state: the single-instance check and the wait state.
    /// </summary>
    public static class CIRApplication
    {
        private static Mutex mMutex;
        private static bool mIsRunning;
        private static bool mIsWait;

        /// <summary>
        /// True when another instance of this program already runs. The first call takes a named
        /// mutex for this program and keeps it until the process ends.
        /// </summary>
        public static bool IsRunning
        {
            get
            {
                if (mMutex == null)
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    string name = "CIR_" + (entry != null ? entry.GetName().Name : AppDomain.CurrentDomain.FriendlyName);
                    bool createdNew;
                    mMutex = new Mutex(true, name, out createdNew);
                    mIsRunning = !createdNew;
                }
                return mIsRunning;
            }
        }

        /// <summary>
        /// True between SetWait(true) and SetWait(false).
        /// </summary>
        public static bool IsWait
        {
            get { return mIsWait; }
        }

        /// <summary>
        /// Shows the wait cursor over the whole program, or restores the normal one.
        /// </summary>
        public static void SetWait(bool wait)
        {
            mIsWait = wait;
            Mouse.OverrideCursor = wait ? Cursors.Wait : null;
        }

        /// <summary>
        /// As SetWait(bool); a sender that is a UIElement is disabled while waiting and enabled
        /// again afterwards.
        /// </summary>
        public static void SetWait(bool wait, object sender)
        {
            SetWait(wait);
            UIElement element = sender as UIElement;
            if (element != null)
            {
                element.IsEnabled = !wait;
            }
        }

        /// <summary>
        /// Lets the dispatcher process the pending work (rendering, input) before returning.
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
