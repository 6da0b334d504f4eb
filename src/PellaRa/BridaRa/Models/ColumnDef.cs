using System;
using System.Collections.Generic;
using System.Globalization;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One sample column: its key and how its values are parsed and shown. Values are stored as
    /// invariant text in the sample's properties.
    /// </summary>
    public class ColumnDef
    {
        public string Name { get; set; }

        /// <summary>
        /// The type a value of this column is parsed into, e.g. int for Age.
        /// </summary>
        public Type ValueType { get; set; } = typeof(string);

        /// <summary>
        /// The column's name per culture name, as set by SetLocalizedName.
        /// </summary>
        public Dictionary<string, string> LocalizedNames { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The stored text as a value of ValueType; null for no text, and the text itself when it
        /// does not parse.
        /// </summary>
        public object Parse(string value)
        {
            if (string.IsNullOrEmpty(value) || ValueType == typeof(string)) return value;
            try
            {
                return Convert.ChangeType(value, ValueType, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return value;
            }
        }

        /// <summary>
        /// The stored text as shown to the user; empty for no text.
        /// </summary>
        public string Format(string value)
        {
            return Convert.ToString(Parse(value), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A value as the text to store.
        /// </summary>
        public string AsString(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 当前语言本地化版本列名
        /// </summary>
        public string GetLocalizedName(string culture = null)
        {
            string name;
            return LocalizedNames.TryGetValue(culture ?? CultureInfo.CurrentUICulture.Name, out name) ? name : Name;
        }

        /// <summary>
        /// Sets the column's name in the current UI language.
        /// </summary>
        public void SetLocalizedName(string name)
        {
            LocalizedNames[CultureInfo.CurrentUICulture.Name] = name;
        }
    }
}
