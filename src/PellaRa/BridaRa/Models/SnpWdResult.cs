namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The genotype of one well; Data holds the allele 1 and allele 2 values (Ct or
    /// fluorescence).
    /// </summary>
    public class SnpWdResult
    {
        public int WellIndex { get; set; }

        public double[] Data { get; set; }

        public Genotype Genotype { get; set; }

        public bool IsManual { get; set; }
    }
}
