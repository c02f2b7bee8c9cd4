/*
 * Lets the user pick weekdays with the check boxes in mWeekGrid and converts the choice to and
 * from a comma-separated index string, where "*" means every day. A box's position among the
 * grid's children is its weekday index, so both sides of PeriodWeekInfo go through
 * GetCBWeekByIndex, and SelectAll fills or clears the boxes.
 */
using CIRPub;
using System.Windows;
using System.Windows.Controls;

namespace WELVEMEX
{

    /// <summary>
    /// 周选择含选择全部！！！
    /// 真让客户麻烦啊，还好这种需求是极少出现的
    /// </summary>
    public partial class PeriodWeek : UserControl
    {
        
        private CheckBox GetCBWeekByIndex(int weekno)
        {
            // Only indices 0 to 6 can map to a box; a child that is not a CheckBox also yields
            // null.
            if (weekno < 0 || weekno > 6)
                return null;

            if (mWeekGrid.Children[weekno] is CheckBox)
                return mWeekGrid.Children[weekno] as CheckBox;
            return null;
        } 

        /// <summary>
        /// 是否启用周选择
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return mBorder.IsEnabled;
            }
            set
            {
                mBorder.IsEnabled = value;
                // Disabling unchecks every box, so re-enabling starts with nothing checked.
                if (value == false)
                    SelectAll(false);
            }
        }
        /// <summary>
        /// 选中的周，以逗号分隔，全部为*
        /// </summary>
        public string PeriodWeekInfo
        {
            get
            {
                // A disabled control always reads as all days.
                if (mBorder.IsEnabled == false)
                    return "*";
                //取选中的周
                int select_week = 0;
                string tmpstr = "";
                for (int i = 0; i < 7; i++)
                {
                    var cb = GetCBWeekByIndex(i);
                    if (cb != null)
                    {
                        if (cb.IsChecked == true)
                        {
                            select_week++;
                            tmpstr += i.ToString() + ",";
                        }
                    }
                }
                // Both no box checked and all seven checked collapse to "*"; with boxes 1 and 3
                // checked tmpstr is "1,3,", trimmed below to "1,3".
                if (tmpstr.Length == 0 || select_week == 7)
                    return "*";

                return tmpstr.Substring(0, tmpstr.Length - 1);
            }
            set
            {
                // Writes to a disabled control are ignored.
                if (mBorder.IsEnabled == false)
                    return;

                SelectAll(false);//一律重置为false

                // The appended comma ends the last item; items are read by position starting at 1.
                string tmpstr = value + ",";
                int tmplen = PubBase.base_CountOfStr(tmpstr, ",");
                for (int i = 1; i <= tmplen; i++)//从1开始偷个懒
                {
                    string tmp2 = PubBase.base_GetValue(tmpstr, ',', i);
                    // Nothing unchecks after the reset, so "*" anywhere leaves all boxes checked.
                    if (tmp2.Trim() == "*")
                    {
                        SelectAll(true);//这个周全选！！
                        continue;
                    }
                    else if (tmp2.Length > 0)
                    {
                        // int.Parse throws on a non-numeric item; numbers outside 0 to 6 are
                        // skipped through the null check.
                        int c1 = int.Parse(tmp2);
                        var cb = GetCBWeekByIndex(c1);
                        if (cb != null)
                            cb.IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// 全选所有CheckBox
        /// </summary>
        /// <param name="selectall">true或false</param>
        public void SelectAll(bool selectall)
        {
            foreach (object obj1 in mWeekGrid.Children)
            {
                if (obj1 is CheckBox)
                    (obj1 as CheckBox).IsChecked = selectall;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PeriodWeek()
        {
            InitializeComponent();
        }
    }
}
