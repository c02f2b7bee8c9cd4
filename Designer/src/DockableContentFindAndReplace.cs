/*
 * Provides a dockable find-and-replace pane that hosts one UserControlFindAndReplace, starts it in
 * search mode and sets its minimum size. SearchGroup translates the control's string range
 * selection into a DealRange value.
 */
using System;

using AvalonDock;
using System.Windows.Controls;
using System.Windows;

namespace Designer
{
    public class DockableContentFindAndReplace : DockableContent
    {
        UserControlFindAndReplace ucFR = new UserControlFindAndReplace();
        public DockableContentFindAndReplace()
        {
            ucFR.IsSearch = true;
            this.MinHeight = 350;
            this.MinWidth = 300;
            this.Content = ucFR;
            this.Title = "替换与查找";
        }
        public UserControlFindAndReplace FindAndReplace
        {
            get
            {
                return this.ucFR;
            }
        }
        
        /// <summary>
        /// Every switch branch overwrites the initial value. For example, "currflow" maps to
        /// DealRange.currflow, and any unlisted string, including null, falls to
        /// allcheckoutopendocument.
        /// </summary>
        public DealRange SearchGroup
        {
            get
            {
                DealRange r = DealRange.allcheckoutflow;
                switch (this.FindAndReplace.SearchGroup)
                {
                    case "currdocument": r = DealRange.currdocument; break;
                    case "currflow": r = DealRange.currflow; break;
                    case "currapp": r = DealRange.currapp; break;
                    case "allopendocument": r = DealRange.allopendocument; break;
                    case "currcheckoutdocument": r = DealRange.currcheckoutdocument; break;
                    case "currcheckoutflow": r = DealRange.currcheckoutflow; break;
                    case "allcheckoutflow": r = DealRange.allcheckoutflow; break;
                    default: r = DealRange.allcheckoutopendocument; break;
                }
                return r;
            }
        }

        /// <summary>
        /// This starts false even though the constructor sets ucFR.IsSearch to true directly, so
        /// the getter reports false until the setter is used.
        /// </summary>
        private Boolean mIsSearch = false;
        public Boolean IsSearch
        {
            set
            {
                // The setter passes the flag to the hosted control and records it for the getter.
                if (value)
                {
                    ucFR.IsSearch = true;
                }
                else
                {
                    ucFR.IsSearch = false;
                }
                mIsSearch = value;
            }
            get
            {
                return mIsSearch;
            }
        }


    }
}
