/*
 * Converts stored Y/N flags to the 是/否 labels shown in a property grid and back, using a table
 * that GetConvertHash fills into the inherited _hash.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// 是/否 下拉选项转换
    /// </summary>
    public class PropertyGridComboBoxItemIgnoreErr : ComboBoxItemTypeConvert
    {
        /// <summary>
        /// 填充转换表
        /// </summary>
        public override void GetConvertHash()
        {
            _hash.Add("Y", "是");
            _hash.Add("N", "否");
        }

        /// <summary>
        /// 标准值
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The array is sized by the value count, which equals the key count; the standard
            // values are the keys Y and N, in the table's enumeration order.
            string[] keys = new string[_hash.Values.Count];
            int index = 0;
            foreach (DictionaryEntry entry in _hash)
            {
                keys[index++] = entry.Key.ToString();
            }
            return new TypeConverter.StandardValuesCollection(keys);
        }

        /// <summary>
        /// 从显示值转换
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object v)
        {
            if (v is string)
            {
                foreach (DictionaryEntry entry in _hash)
                {
                    // Accepts either a label or a key: 是 and Y both give Y.
                    if (entry.Value.Equals(v.ToString()) || entry.Key.Equals(v))
                    {
                        return entry.Key;
                    }
                }
                // An unmatched string returns the integer 0, not a key.
                return 0;
            }
            return base.ConvertFrom(context, culture, v);
        }

        /// <summary>
        /// 转换为显示值
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object v, Type destinationType)
        {
            // The table is rebuilt on every call; clearing first lets GetConvertHash call Add
            // again without adding duplicate keys.
            _hash.Clear();
            GetConvertHash();
            if (destinationType == typeof(string))
            {
                foreach (DictionaryEntry entry in _hash)
                {
                    // Either a key or a label maps to its label; anything else gives an empty
                    // string.
                    if (entry.Key.Equals(v) || entry.Value.Equals(v))
                    {
                        return entry.Value.ToString();
                    }
                }
                return "";
            }
            return base.ConvertTo(context, culture, v, destinationType);
        }
    }
}
