/*
 * Event data that says which caption button was clicked.
 */
using System;

namespace WPF.MDI
{
    public class EventMaximizedButtonArgs : EventArgs
    {
        public ButonStyles MButonStyle = ButonStyles.Maximize;
    }
}
