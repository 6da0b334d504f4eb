/*
 * Chooses which values genotyping uses per allele: Ct or fluorescence.
 */
namespace PellaRa.BridaRa.Models
{
    public enum SnpAnalysisDataKind
    {
        Ct,
        Fluorescence
    }
}
