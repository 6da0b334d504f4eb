using System;

namespace PellaRa.BridaRa.Models
{
    public static class ConcentrationHelper
    {
        public static string Format(double value)
        {
            throw new NotImplementedException();
        }

        public static double NormalizeConcentration(double value)
        {
            throw new NotImplementedException();
        }
    }
}
