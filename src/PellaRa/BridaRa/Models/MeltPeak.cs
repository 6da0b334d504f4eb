/*
 * One melt curve peak: its temperature and the derivative value there.
 */
namespace PellaRa.BridaRa.Models
{
    public class MeltPeak
    {
        public double Temp { get; set; }

        public double Derivative { get; set; }
    }
}
