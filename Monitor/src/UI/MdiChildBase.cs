/*
 * Wraps a WPF.MDI MdiChild created with the given title and a fixed size of 1000 by 600, exposed
 * read-only.
 */
using WPF.MDI;
using System.Windows;
using CIRPub;
using WELVEMEX;


namespace Monitor.UI
{
    public class MdiChildBase
    {
        private MdiChild mMdiChild;
        public MdiChild MMdiChild
        {
            get { return mMdiChild; }
        }

        public MdiChildBase(string title)
        {
            mMdiChild = new MdiChild
            {
                Title = title,
                Width = 1000,
                Height = 600
            };

        }

    }
}
