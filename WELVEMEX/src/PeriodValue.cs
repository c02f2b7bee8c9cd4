/*
 * Two small carrier types. PeriodValueTran pairs a job with period text and exposes a PeriodChange
 * event. PeriodChangeArgs is routed-event data holding a string value and the element it belongs
 * to.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CIRData;

namespace WELVEMEX
{
    public class PeriodValueTran
    {
        private string mPeriodInfo;
        public CData_Job Job { get; set; }
        public event EventHandler PeriodChange;
        public string PeriodInfo
        {
            get { return mPeriodInfo; }
            set
            {
                // Null is stored as an empty string, so after any assignment the getter never
                // returns null.
                if (string.IsNullOrEmpty(value))
                {
                    mPeriodInfo = "";
                    return;
                }
                mPeriodInfo = value;
            }
        }
    }

    public class PeriodChangeArgs : RoutedEventArgs
    {
        public string Value { get; set; }
        public UIElement Owner { get; set; }
    }
}
