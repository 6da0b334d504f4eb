using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The sample columns of an experiment.
    /// </summary>
    public class ColumnSetting
    {
        public List<ColumnDef> Columns { get; set; } = new List<ColumnDef>();

        /// <summary>
        /// The column definitions themselves, so edits to them change the setting.
        /// </summary>
        public IEnumerable<ColumnDef> GetSampleColumns()
        {
            return Columns;
        }
    }
}
