/*
 * A combo box whose bind methods put a fixed "全部" entry first and then add one item per list
 * element, reading its display text by reflection and keeping the element in Tag. The two bind
 * methods differ only in reading a named public property or a named public field. CurrentItem
 * reads back the selected text, with the leading entry meaning empty, and writing it selects by
 * matching text, with empty selecting the leading entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using WELVEMEX;

namespace Monitor.UI
{
    public class MonitorComboBox : CIRComboBox
    {
        #region 构造函数
        public MonitorComboBox()
        {
            InitContext(string.Empty);
        }

        public MonitorComboBox(string text)
        {
            InitContext(text);
        }
        #endregion

        #region 私有方法
        private void InitContext(string text)
        {
            this.Height = 22;
            this.Width = 140;
            this.Text = text;
        }
        #endregion

        #region 公共属性
        public string CurrentItem
        {
            get
            {
                // Index 0 is the leading entry added by the bind methods and -1 means no
                // selection; both read as an empty string.
                if (this.SelectedIndex <= 0)
                {
                    return string.Empty;
                }
                else
                {
                    return (this.SelectedItem as CIRComboBoxItem).Content.ToString();
                }
            }
            set
            {
                string setvalue = value;
                // Empty or null selects the leading entry, matching what the getter returns for
                // it.
                if (string.IsNullOrEmpty(setvalue))
                {
                    setvalue = "全部";
                }

                // Each item is updated: it is selected only if its Content is a string equal to
                // the value, so non-string Content, such as a numeric property value, never
                // matches.
                this.Items.Cast<CIRComboBoxItem>().ToList().ForEach(c => c.IsSelected = setvalue.Equals(c.Content));
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 普通数据绑定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tList"></param>
        /// <param name="displayText"></param>
        public void DataBindWithAll<T>(List<T> tList, string displayText)
        {
            // ItemsSource is cleared first because WPF only allows Items to be changed directly
            // while no ItemsSource is set.
            this.ItemsSource = null;
            this.Items.Clear();

            CIRComboBoxItem all = new CIRComboBoxItem();
            all.Content = "全部";
            this.Items.Add(all);
            // An empty or null list still leaves the leading entry selected.
            this.SelectedIndex = 0;

            if (tList == null || tList.Count == 0)
            {
                return;
            }

            CIRComboBoxItem comboBoxItem;
            foreach (T t in tList)
            {
                comboBoxItem = new CIRComboBoxItem();
                // The lookup uses each element's runtime type, so displayText must name a public
                // instance property on it; the raw value, not its string, becomes Content.
                comboBoxItem.Content = t.GetType().GetProperty(displayText).GetValue(t, null);
                comboBoxItem.Tag = t;
                this.Items.Add(comboBoxItem);
            }
        }

        /// <summary>
        /// Struct数据绑定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tList"></param>
        /// <param name="displayText"></param>
        public void DataBindWithAllStruct<T>(List<T> tList, string displayText)
        {
            this.ItemsSource = null;
            this.Items.Clear();

            CIRComboBoxItem all = new CIRComboBoxItem();
            all.Content = "全部";
            this.Items.Add(all);
            this.SelectedIndex = 0;

            if (tList == null || tList.Count == 0)
            {
                return;
            }

            CIRComboBoxItem comboBoxItem;
            foreach (T t in tList)
            {
                comboBoxItem = new CIRComboBoxItem();
                // Reads a public field instead of a property; t is boxed when passed to GetValue.
                comboBoxItem.Content = t.GetType().GetField(displayText).GetValue(t);
                comboBoxItem.Tag = t;
                this.Items.Add(comboBoxItem);
            }
        }
        #endregion
    }
}
