namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A recently opened experiment or a template.
    /// </summary>
    public class RecentOpenExperItem
    {
        public string Path { get; set; }

        /// <summary>
        /// The template's category; null for an experiment file.
        /// </summary>
        public string Category { get; set; }

        public string Name { get; set; }

        public int WellCount { get; set; }

        /// <summary>
        /// How often it was opened since the items of its well count were last cleared.
        /// </summary>
        public int OpenCount { get; set; }
    }
}
