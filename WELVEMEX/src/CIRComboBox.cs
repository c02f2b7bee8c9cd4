/*
 * After any DataBind call, this styled combo box holds a title entry (such as "全部") first, then
 * one entry per source object. Each of those entries keeps its object in Tag and shows text read
 * from it by reflection. The DataBind methods rebuild Items from a list and select the title.
 * SelectedCIRItem and SelectedCIRText then read or choose an entry by Tag or by shown text, and
 * both treat the title entry as no choice. mTitle remembers the title so that an empty text
 * selects it again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WELVEMEX
{
    public class CIRComboBox : ComboBox
    {
        private string mTitle = string.Empty;

        public CIRComboBox()
        {
            // FindResource throws if the key is not found; "as Style" leaves Style null if the
            // resource is some other type.
            this.Style = this.FindResource("stylesCIRComboBox") as Style;
            this.Height = 20;
            this.Width = 120;
        }
        /// <summary>
        /// 获取选择的带ComboBox载体数据
        /// </summary>
        public object SelectedCIRItem
        {
            get
            {
                // The title entry never gets a Tag, so choosing it makes this getter return null
                // rather than an object.
                return (this.SelectedItem as CIRComboBoxItem).Tag;
            }
            set
            {
                // Tag and value are both typed object, so == compares references. A value matching
                // no entry leaves the current selection unchanged.
                var v = this.Items.Cast<CIRComboBoxItem>().FirstOrDefault(c => c.Tag == value);
                if (v != null)
                {
                    v.IsSelected = true;
                }

            }
        }
        public string SelectedCIRText
        {
            set
            {
                string setvalue = value;
                // A null or empty text falls back to the title, so SelectedCIRText = "" reselects
                // the title entry.
                if (string.IsNullOrEmpty(setvalue))
                    setvalue = mTitle;
                this.Items.Cast<CIRComboBoxItem>().ToList().ForEach(c =>
                   {
                       // Every entry is visited and only one whose Content text equals setvalue
                       // ends up selected.
                       c.IsSelected = c.Content != null && c.Content.ToString() == setvalue;
                   });
            }
            get
            {
                // -1 (nothing selected) and 0 (the title entry) both read as an empty string.
                if (this.SelectedIndex <= 0)
                {
                    return string.Empty;
                }
                else
                {
                    return System.Convert.ToString((this.SelectedItem as CIRComboBoxItem).Content);
                }
            }
        }


        /// <summary>
        /// 数据绑定 带"全部"
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tList"></param>
        /// <param name="displayText"></param>
        public void DataBindWithAll<T>(List<T> tList, string displayText)
        {
            DataBindWithTitle<T>(tList, displayText, "全部");
        }

        public void DataBindWithTitle<T>(List<T> tList, string displayText, string title)
        {

            // WPF refuses changes to Items while ItemsSource is set, so it is cleared before
            // Items.Clear and Add.
            this.ItemsSource = null;
            this.Items.Clear();
            this.mTitle = title;

            CIRComboBoxItem item = new CIRComboBoxItem();
            item.Content = title;
            this.Items.Add(item);
            // The title is selected before the list check, so an empty or null list still leaves a
            // selected title entry.
            this.SelectedIndex = 0;

            if (tList == null || tList.Count == 0)
            {
                return;
            }

            foreach (var objItem in tList)
            {
                item = new CIRComboBoxItem();
                // Reads the public instance property named displayText from each object's runtime
                // type; for displayText "Name", an object whose Name is "A" shows "A".
                item.Content = objItem.GetType().GetProperty(displayText).GetValue(objItem, null);
                item.Tag = objItem;
                this.Items.Add(item);
            }
        }

        /// <summary>
        /// 数据绑定 带"全部" 值结构体类型 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tList"></param>
        /// <param name="displayText"></param>
        public void DataBindWithAllStruct<T>(List<T> tList, string displayText)
        {

            // Same as DataBindWithTitle with the title "全部", but it reads a public field rather
            // than a property.
            this.ItemsSource = null;
            this.Items.Clear();
            this.mTitle = "全部";

            CIRComboBoxItem item = new CIRComboBoxItem();
            item.Content = "全部";
            this.Items.Add(item);
            this.SelectedIndex = 0;

            if (tList == null || tList.Count == 0)
            {
                return;
            }

            foreach (var objItem in tList)
            {
                item = new CIRComboBoxItem();
                // GetField reads a public field instead of a property. Value-type items are boxed
                // into Tag, so Tag holds a copy of each struct.
                item.Content = objItem.GetType().GetField(displayText).GetValue(objItem);
                item.Tag = objItem;
                this.Items.Add(item);
            }
        }
    }

    public class CIRComboBoxItem : ComboBoxItem
    {
        public CIRComboBoxItem()
        {
            // Items take their look from the "stylesCIRComboBoxItem" resource, looked up when each
            // item is created.
            this.Style = this.FindResource("stylesCIRComboBoxItem") as Style;
        }
    }

}
