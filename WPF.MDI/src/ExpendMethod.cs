using System.Collections.Generic;
using System.Windows;

namespace WPF.MDI
{
    /// <summary>
    /// Full screen for a window: no frame, maximized over the task bar. ExitFullscreen gives the
    /// window back the frame, sizing and state it had before.
    /// </summary>
    public static class ExpendMethod
    {
        private class SavedWindow
        {
            public WindowStyle Style;
            public ResizeMode ResizeMode;
            public WindowState State;
        }

        private static Dictionary<Window, SavedWindow> mSaved = new Dictionary<Window, SavedWindow>();

        public static void GoFullscreen(this Window window)
        {
            if (mSaved.ContainsKey(window))
            {
                return;
            }
            mSaved[window] = new SavedWindow() { Style = window.WindowStyle, ResizeMode = window.ResizeMode, State = window.WindowState };
            window.WindowStyle = WindowStyle.None;
            window.ResizeMode = ResizeMode.NoResize;
            // A window maximized with a frame keeps the task bar visible; maximizing again without
            // the frame covers it.
            window.WindowState = WindowState.Normal;
            window.WindowState = WindowState.Maximized;
        }

        public static void ExitFullscreen(this Window window)
        {
            SavedWindow saved;
            if (!mSaved.TryGetValue(window, out saved))
            {
                return;
            }
            mSaved.Remove(window);
            window.WindowState = WindowState.Normal;
            window.WindowStyle = saved.Style;
            window.ResizeMode = saved.ResizeMode;
            window.WindowState = saved.State;
        }
    }
}
