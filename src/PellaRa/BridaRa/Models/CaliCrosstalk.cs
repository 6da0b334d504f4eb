namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Crosstalk calibration between the channels of the instrument.
    /// </summary>
    public class CaliCrosstalk
    {
    }
}
