/*
 * Which property chooses graph colours: well, sample, target or genotype.
 */
namespace PellaRa.BridaRa.View.Models.Enums
{
    public enum GraphColorDisplayType
    {
        Well = 0,
        Sample = 1,
        Target = 2,
        Genotype = 3
    }
}
