/*
 * Edits a job's period string made of six space-separated fields: window-open minutes, minute,
 * hour, a week/day pair split around the month field. The constructor stores the PeriodValueTran,
 * applies the editable state (which starts a one-second timer) and loads the fields from the
 * stored PeriodInfo. Each tick rebuilds the string from the controls into the preview text. The
 * confirm handler writes that string back to the PeriodValueTran before closing. Read-only mode
 * hides the confirm button and disables the month and week/day pickers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WELVEMEX
{
    public partial class FormPeriodEdit
    {

        /// <summary>
        /// Shared with the caller; it supplies PeriodInfo and Job when the form opens and receives
        /// the edited string on confirm.
        /// </summary>
        private WELVEMEX.PeriodValueTran mPeriodValueTran;
        /// <summary>
        /// WinForms timer created in the constructor with a 1000 ms interval; it is started only
        /// when the form is set editable.
        /// </summary>
        System.Windows.Forms.Timer mTimer;
        private string PeriodInfo
        {
            // Fields are joined with two spaces in the order window-open minutes, minute, hour,
            // first week/day field, month, second week/day field, e.g. "10  1  1  *  *  *". The
            // result is empty only when all three pickers hold "*" and all three text boxes are
            // empty.
            get
            {
                string s = mWeekAndDay.PeriodWeekAndDay;
                string s1 = CIRPub.PubBase.base_GetFieldForSpace(s, 1);
                string s2 = CIRPub.PubBase.base_GetFieldForSpace(s, 2);
                string periodLine;
                if (s1 == "*" && s2 == "*" && mPeriodMonth.PeriodMonthInfo == "*" && string.IsNullOrEmpty(textBoxWindowOpenMinutes.Text) && string.IsNullOrEmpty(textBoxMinute.Text) && string.IsNullOrEmpty(textBoxHour.Text))
                {
                    periodLine = "";
                }
                else
                {
                    periodLine = textBoxWindowOpenMinutes.Text + "  " + textBoxMinute.Text + "  " + textBoxHour.Text + "  " + s1
 + "  " + mPeriodMonth.PeriodMonthInfo + "  " + s2;
                }
                return periodLine;
            }
            set
            {
                // Empty input resets to defaults: wildcard pickers, window 10, hour 1, minute 1.
                if (string.IsNullOrEmpty(value))
                {
                    mWeekAndDay.PeriodWeekAndDay = "* *";
                    mPeriodMonth.PeriodMonthInfo = "*";
                    textBoxWindowOpenMinutes.Text = "10";
                    textBoxHour.Text = "1";
                    textBoxMinute.Text = "1";
                    mPeriodText.Text = "* * *";
                }
                else
                {
                    // A non-empty value parses the PeriodValueTran's PeriodInfo, split on single
                    // spaces with empty pieces dropped, so the two-space separators produce no
                    // extra fields. Exactly six fields are required, with indexes 3 and 5 forming
                    // the week/day pair and 4 the month; any other count falls back to the
                    // defaults.
                    string[] ts = mPeriodValueTran.PeriodInfo.Split(' ');
                    var info = ts.Where(t => { return !string.IsNullOrEmpty(t); }).ToList();
                    if (info.Count == 6)
                    {
                        mPeriodMonth.PeriodMonthInfo = info[4];
                        mWeekAndDay.PeriodWeekAndDay = info[3] + " " + info[5];
                        textBoxWindowOpenMinutes.Text = info[0];
                        textBoxHour.Text = info[2];
                        textBoxMinute.Text = info[1];
                        mPeriodText.Text = mPeriodValueTran.PeriodInfo;
                    }
                    else
                    {
                        mWeekAndDay.PeriodWeekAndDay = "* *";
                        mPeriodMonth.PeriodMonthInfo = "*";
                        textBoxWindowOpenMinutes.Text = "10";
                        textBoxHour.Text = "1";
                        textBoxMinute.Text = "1";
                        mPeriodText.Text = "* * *";
                    }
                }
            }
        }

        bool mReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return this.mReadOnly;
            }
            set
            {
                this.mReadOnly = value;
                if (mReadOnly)
                {
                    Title = "执行计划【只读】";
                    btnOK.Visibility = Visibility.Hidden;
                    btnCancel.Content = "退出"; 
                }
                else
                {
                     Title = "执行计划编辑器";
                    btnOK.Visibility = Visibility.Visible; 
                    btnCancel.Content = "取消"; 
                    mTimer.Start();
                    mTimer.Enabled = true;;
                }
                this.mReadOnly = value;
                this.mPeriodMonth.IsEnabled = !this.mReadOnly;
                this.mWeekAndDay.IsEnabled = !this.mReadOnly;
                // With no Job the text boxes keep their current read-only state; otherwise they
                // are editable only when the job's DateType value is "sysdate" and the form is not
                // read-only.
                if (this.mPeriodValueTran.Job != null)
                {
                    if (this.mPeriodValueTran.Job.DateType.value == "sysdate" && !this.mReadOnly)
                    {
                        this.textBoxHour.IsReadOnly = false;
                        this.textBoxMinute.IsReadOnly = false;
                        this.textBoxWindowOpenMinutes.IsReadOnly = false;
                    }
                    else
                    {
                        this.textBoxHour.IsReadOnly = true;
                        this.textBoxMinute.IsReadOnly = true;
                        this.textBoxWindowOpenMinutes.IsReadOnly = true;
                    }
                }
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Copies the composed period into the PeriodValueTran before closing; the other click
        /// handler closes without writing back.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            mPeriodValueTran.PeriodInfo = PeriodInfo;
            this.Close();
        }
        private void mTimer_Tick(object sender, EventArgs e)
        {
            mPeriodText.Text = PeriodInfo;
        }

        public FormPeriodEdit(PeriodValueTran valuetran)
        {
            this.InitializeComponent(); 
            // mTimer and mPeriodValueTran must be set before IsReadOnly is assigned, because that
            // setter starts the timer and reads Job.
            mTimer= new System.Windows.Forms.Timer();
            mTimer.Interval = 1000;
            mTimer.Tick += new EventHandler(mTimer_Tick); 
            mPeriodValueTran = valuetran;
            IsReadOnly = false;
            PeriodInfo = mPeriodValueTran.PeriodInfo;
        }
    }
}
