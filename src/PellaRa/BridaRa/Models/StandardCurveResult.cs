namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The fitted standard curve of an assay: Ct = Slop * log10(quantity) + Intercept.
    /// </summary>
    public class StandardCurveResult
    {
        public double Slop { get; set; }

        public double Intercept { get; set; }

        public double Error { get; set; }

        public double Correlation { get; set; }

        public double Efficiency { get; set; }

        public short NumberOfValidStandard { get; set; }
    }
}
