/*
 * Turns a subclass's key/display pairs into a closed drop-down for a property grid. Each
 * conversion clears _hash and calls GetConvertHash again, so the table is rebuilt on every call.
 * GetStandardValues offers the keys as sorted ints. ConvertTo maps a key to its display text, and
 * ConvertFrom maps the chosen text back to its key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Designer
{
    /// <summary>
    /// Base of the property-grid drop-downs: a subclass fills _hash with key/display pairs in
    /// GetConvertHash. The grid stores the key on the property and shows the display text.
    /// </summary>
    public abstract class ComboBoxItemTypeConvert : TypeConverter
    {
        protected Hashtable _hash = new Hashtable();

        public abstract void GetConvertHash();

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Cleared first so that each call sees only the pairs GetConvertHash adds this time.
            _hash.Clear();
            GetConvertHash();
            int[] keys = new int[_hash.Values.Count];
            int index = 0;
            foreach (DictionaryEntry entry in _hash)
            {
                // Every key must convert to Int32, or this throws. Hashtable order is undefined,
                // so the keys are sorted afterwards: keys 3, 1, 2 are offered as 1, 2, 3.
                keys[index++] = Convert.ToInt32(entry.Key);
            }
            Array.Sort(keys);
            return new StandardValuesCollection(keys);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object v)
        {
            if (v is string)
            {
                _hash.Clear();
                GetConvertHash();
                foreach (DictionaryEntry entry in _hash)
                {
                    if (entry.Value.Equals(v))
                    {
                        return entry.Key;
                    }
                }
                // Text that matches no display value yields the key 0 rather than an error.
                return 0;
            }
            return base.ConvertFrom(context, culture, v);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object v, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                _hash.Clear();
                GetConvertHash();
                foreach (DictionaryEntry entry in _hash)
                {
                    // Int32.Equals also compares types, so an int key matches only an int value.
                    // Without a match the text is empty.
                    if (entry.Key.Equals(v))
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
