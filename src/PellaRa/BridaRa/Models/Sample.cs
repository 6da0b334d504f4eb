namespace PellaRa.BridaRa.Models
{
    public class Sample
    {
        public string SampleId { get; set; }

        public string SampleName { get; set; }

        public StringProperties Properties { get; set; } = new StringProperties();

        public RenderSetting RenderSetting { get; set; } = new RenderSetting();

        /// <summary>
        /// The value of a sample column: the id, the name, or the property under the column key.
        /// </summary>
        public string Get(string columnKey)
        {
            if (columnKey == KnownColumns.SampleId) return SampleId;
            if (columnKey == KnownColumns.SampleName) return SampleName;
            return Properties.Get(columnKey);
        }
    }
}
