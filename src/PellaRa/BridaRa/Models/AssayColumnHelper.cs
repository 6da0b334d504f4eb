namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The extra assay columns Ext1 to Ext6, stored in Assay.Properties under their names.
    /// </summary>
    public static class AssayColumnHelper
    {
        public static string[] ColumnNames { get; } = { "Ext1", "Ext2", "Ext3", "Ext4", "Ext5", "Ext6" };

        /// <summary>
        /// The header shown for an extra column: its name.
        /// </summary>
        public static string GetHeader(string columnName)
        {
            return columnName;
        }
    }
}
