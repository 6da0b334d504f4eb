using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The pick list of a sample column.
    /// </summary>
    public class SelectableColumn
    {
        public string ColumnName { get; set; }

        public IList<string> SelectItems { get; set; } = new List<string>();
    }
}
