/*
 * Holds a passive reference dye name, which Experiment copies and compares.
 */
namespace PellaRa.BridaRa.Models
{
    public class Calibration
    {
        public string PassiveReferenceDyeName { get; set; }
    }
}
