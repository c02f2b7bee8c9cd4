/*
 * Editable combo box that keeps a history of search keys with the newest first, and raises Search
 * when Enter is released. AddKey moves a repeated key to the front and rebinds the list. Setting
 * Width through this type also keeps the popup's minimum width 3 pixels wider.
 */
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CIRData;

namespace WELVEMEX
{
    /// <summary>
    /// 搜索Combo
    /// </summary>
    public class CIRSearchComboBox : ComboBox
    {
        /// <summary>
        /// Backing list for ItemsSource. It is created in the constructor, so AddKey must not be
        /// called earlier.
        /// </summary>
        private List<CSearchKey> keyList = null;
        public event EventHandler Search = null;
        class CSearchKey
        {
            private string name;

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
        }

        /// <summary>
        /// 获得选择的Key
        /// </summary>
        public string SelectedSearchKey
        {
            get
            {
                // Text typed but not picked from the list leaves SelectedItem null, so the result
                // is an empty string.
                CSearchKey key = SelectedItem as CSearchKey;
                if (key == null)
                {
                    return string.Empty;
                }
                else
                {
                    return key.Name;
                }
            }
        }

        #region 依赖属性

        public static readonly DependencyProperty PopupMinWidthProperty = DependencyProperty.Register("PopupMinWidth", typeof(double), typeof(CIRSearchComboBox));

        public double PopupMinWidth
        {
            get { return (double)GetValue(CIRSearchComboBox.PopupMinWidthProperty); }
            set { SetValue(CIRSearchComboBox.PopupMinWidthProperty, value); }
        }

        #endregion

        /// <summary>
        /// Width
        /// </summary>
        public new double Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
                PopupMinWidth = value + 3;           
            }
        }

        /// <summary>
        /// 添加Key
        /// </summary>
        /// <param name="key"></param>
        public void AddKey(string key)
        {
            // Removing an existing equal key before the insert keeps each key only once. Example:
            // [b, a] plus "a" becomes [a, b].
            CSearchKey searchKey = keyList.Find(c => c.Name == key);
            if (searchKey != null)
            {
                keyList.Remove(searchKey);
            }

            keyList.Insert(0, new CSearchKey() { Name = key });

            // A List raises no change notifications, so the source is cleared and reassigned to
            // make the items refresh.
            ItemsSource = null;
            Items.Clear();
            ItemsSource = keyList;
            DisplayMemberPath = "Name";
            SelectedIndex = 0;
        }
        public CIRSearchComboBox()
        {
            Style = FindResource("stylesCIRSearchComboBox") as Style;

            IsEditable = true;
            // This goes through the hiding Width property, so PopupMinWidth is also set.
            Width = 200;
            MaxWidth = 200;
            Height = 20;
            IsReadOnly = false;

            keyList = new List<CSearchKey>();

            KeyUp += new KeyEventHandler(CIRSearchComboBox_KeyUp);
        }

        void CIRSearchComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && Search != null)
            {
                Search(this, EventArgs.Empty);
            }
        }

    }
}
