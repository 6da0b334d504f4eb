namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Genotype call of a SNP well.
    /// </summary>
    public enum Genotype
    {
        Undetermined,
        Allele1,
        Allele2,
        Heterozygous
    }
}
