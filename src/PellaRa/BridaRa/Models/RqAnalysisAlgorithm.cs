/*
 * Names the relative-quantification method; ΔΔCt is the only value.
 */
namespace PellaRa.BridaRa.Models
{
    public enum RqAnalysisAlgorithm
    {
        DeltaDeltaCt
    }
}
