using System;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One sample column: its key and how its values are parsed and shown.
    /// </summary>
    public class ColumnDef
    {
        public string Name { get; set; }

        public object Parse(string value)
        {
            throw new NotImplementedException();
        }

        public string Format(string value)
        {
            throw new NotImplementedException();
        }

        public string AsString(object value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 当前语言本地化版本列名
        /// </summary>
        public string GetLocalizedName(string culture = null)
        {
            throw new NotImplementedException();
        }

        public void SetLocalizedName(string name)
        {
            throw new NotImplementedException();
        }
    }
}
