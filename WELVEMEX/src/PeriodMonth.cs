/*
 * Edits period settings as text. A grid of numbered check boxes turns its checked boxes into a
 * comma list and reads such a list back, with "*" standing for every box. The month picker uses
 * one grid for 1 to 12. The day-and-week picker pairs a 1 to 31 grid with a PeriodWeek control and
 * joins their two texts with a space.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WELVEMEX
{
    /// <summary>
    /// A grid of numbered check boxes whose selection is written like PeriodWeekInfo: the checked
    /// numbers separated by commas, and "*" when none or all are checked.
    /// </summary>
    internal class PeriodCheckGrid : UniformGrid
    {
        private List<CheckBox> mBoxes = new List<CheckBox>();
        /// <summary>
        /// Number of the first box; the box at index i stands for mFirst + i.
        /// </summary>
        private int mFirst;

        public string Info
        {
            get
            {
                List<string> selected = new List<string>();
                for (int i = 0; i < mBoxes.Count; i++)
                {
                    if (mBoxes[i].IsChecked == true)
                    {
                        selected.Add((mFirst + i).ToString());
                    }
                }
                // None checked is also written as "*", so clearing every box reads back the same
                // as checking every box. Example: with boxes 1 to 12 and only 3 and 5 checked, the
                // result is "3,5".
                if (selected.Count == 0 || selected.Count == mBoxes.Count)
                {
                    return "*";
                }
                return string.Join(",", selected.ToArray());
            }
            set
            {
                // All boxes are cleared first, so any number not listed ends unchecked. A "*"
                // piece checks every box, while unparsable pieces and numbers outside first..last
                // are skipped. Example: "1, 15" on the month grid checks only 1.
                foreach (CheckBox box in mBoxes)
                {
                    box.IsChecked = false;
                }
                if (value == null)
                {
                    return;
                }
                foreach (string item in value.Split(','))
                {
                    string tmp = item.Trim();
                    int no;
                    if (tmp == "*")
                    {
                        foreach (CheckBox box in mBoxes)
                        {
                            box.IsChecked = true;
                        }
                    }
                    else if (int.TryParse(tmp, out no) && no >= mFirst && no < mFirst + mBoxes.Count)
                    {
                        mBoxes[no - mFirst].IsChecked = true;
                    }
                }
            }
        }

        public PeriodCheckGrid(int first, int last, int columns, string suffix)
        {
            mFirst = first;
            Columns = columns;
            // Numbers run from first to last inclusive, laid out in the given number of columns.
            // Example: 12 months in 6 columns make 2 rows, and 31 days in 8 columns make 4 rows.
            for (int i = first; i <= last; i++)
            {
                CheckBox box = new CheckBox() { Content = i.ToString() + suffix, Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
                mBoxes.Add(box);
                Children.Add(box);
            }
        }
    }

    /// <summary>
    /// 月份选择：选中的月份以逗号分隔，全部为*
    /// </summary>
    public class PeriodMonth : UserControl
    {
        private PeriodCheckGrid mMonthGrid = new PeriodCheckGrid(1, 12, 6, "月");

        public string PeriodMonthInfo
        {
            get { return mMonthGrid.Info; }
            set { mMonthGrid.Info = value; }
        }

        public PeriodMonth()
        {
            Content = new GroupBox() { Header = "月份", Content = mMonthGrid };
        }
    }

    /// <summary>
    /// 日期与星期选择：PeriodWeekAndDay为“日 星期”两个以空格分隔的字段，各自以逗号分隔，全部为*
    /// </summary>
    public class WeekAndDay : UserControl
    {
        private PeriodCheckGrid mDayGrid = new PeriodCheckGrid(1, 31, 8, "");
        private PeriodWeek mPeriodWeek = new PeriodWeek();

        public string PeriodWeekAndDay
        {
            // Example: days 1 and 15 checked with a week text of "*" give "1,15 *".
            get { return mDayGrid.Info + " " + mPeriodWeek.PeriodWeekInfo; }
            set
            {
                // The value is split at every space, so neither field may contain spaces. A
                // missing field falls back to "*", and a null value falls back to "*" for both
                // fields.
                string[] fields = (value ?? string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                mDayGrid.Info = fields.Length > 0 ? fields[0] : "*";
                mPeriodWeek.PeriodWeekInfo = fields.Length > 1 ? fields[1] : "*";
            }
        }

        public WeekAndDay()
        {
            StackPanel panel = new StackPanel();
            panel.Children.Add(new GroupBox() { Header = "日期", Content = mDayGrid });
            panel.Children.Add(new GroupBox() { Header = "星期", Content = mPeriodWeek });
            Content = panel;
        }
    }
}
