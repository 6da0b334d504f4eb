namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The layout of a plate: rows by columns.
    /// </summary>
    public class PlateType
    {
        public PlateType(int rowCount, int columnCount)
        {
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int RowCount { get; private set; }

        public int ColumnCount { get; private set; }

        public int WellCount
        {
            get { return RowCount * ColumnCount; }
        }
    }
}
