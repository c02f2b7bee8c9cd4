/*
 * A text button built on UserControlButtonBase that shows a centred label in the "宋体" font. Source
 * sets the text and keeps a copy in mSource. Enable toggles IsEnabled and writes that copy back
 * into the label.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace WELVEMEX
{
    public class UserControlTextButton : UserControlButtonBase
    {
        /// <summary>
        /// Zero padding so the label's text sits centred without extra space.
        /// </summary>
        Label text= new Label(){Padding= new Thickness(0, 0, 0, 0)};
        string mSource = string.Empty;
        bool mEnable = true;
        #region 私有方法


        /// <summary>
        /// mSource keeps the text so that Enable can restore it into the label.
        /// </summary>
        private void SetTextString(string source)
        {
            mSource = source;
            text.FontFamily = new FontFamily("宋体");
            text.Content = source;
        }

        private void Init()
        {
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            this.Child = text;
            this.CornerRadius = new CornerRadius(0);
            BorderWidth = 1;
        }
        #endregion
        #region 属性
        public string Source
        {
            set
            {
                SetTextString(value);
            }
            get
            {
                // Returns an empty string if no Source was ever set, because Content is then null.
                return text.Content == null ? string.Empty : text.Content.ToString();
            }

        }
        public bool Enable
        {
            set
            {
                mEnable = value;
                // The label is rewritten from mSource on every call; before any Source is set this
                // is an empty string, so Source then reads "".
                text.Content = mSource;
                if (value)
                {
                    this.IsEnabled = true;
                }
                else
                {
                    this.IsEnabled = false;
                }
            }
            get
            {
                return mEnable;
            }
        }
        #endregion
        #region 事件
        #endregion
        #region construct

        public UserControlTextButton()
        {
            Init();
        }
        public UserControlTextButton(string source)
        {
            Init();
            SetTextString(source);
        }
        #endregion


    }
}
