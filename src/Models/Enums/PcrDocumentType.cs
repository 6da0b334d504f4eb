/*
 * Document kinds, implicitly numbered from Unknown 0 through GeneStudy 6.
 */
namespace PellaRa.BridaRa.View.Models.Enums
{
    public enum PcrDocumentType
    {
        Unknown,
        Relative,
        Absolute,
        HRM,
        SNP,
        Home,
        GeneStudy
    }
}
