namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Keys of the sample columns that the program knows.
    /// </summary>
    public static class KnownColumns
    {
        public const string SampleId = "SampleId";
        public const string SampleName = "SampleName";
        public const string Color = "Color";
        public const string Age = "Age";
    }
}
