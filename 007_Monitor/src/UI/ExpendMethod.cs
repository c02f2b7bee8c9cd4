using System.Collections.Generic;
using System.Windows;

namespace Monitor.UI
{
    /// <summary>
    /// Window helpers: GoFullscreen hides the window frame and maximizes the window over the whole
    /// screen; ExitFullscreen puts back the frame, resize mode and state it had before.
    /// </summary>
    public static class ExpendMethod
    {
        private class WindowLook
        {
            public WindowStyle Style;
            public ResizeMode Resize;
            public WindowState State;
        }

        private static Dictionary<Window, WindowLook> mSaved = new Dictionary<Window, WindowLook>();

        public static void GoFullscreen(this Window window)
        {
            if (mSaved.ContainsKey(window))
            {
                return;
            }
            mSaved[window] = new WindowLook() { Style = window.WindowStyle, Resize = window.ResizeMode, State = window.WindowState };

            // A maximized window is set back to normal first, so maximizing again without a frame
            // covers the whole screen.
            window.WindowState = WindowState.Normal;
            window.WindowStyle = WindowStyle.None;
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowState = WindowState.Maximized;
        }

        public static void ExitFullscreen(this Window window)
        {
            WindowLook look;
            if (!mSaved.TryGetValue(window, out look))
            {
                return;
            }
            mSaved.Remove(window);

            window.WindowStyle = look.Style;
            window.ResizeMode = look.Resize;
            window.WindowState = look.State;
        }
    }
}
