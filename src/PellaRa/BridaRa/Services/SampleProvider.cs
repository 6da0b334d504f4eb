using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Services
{
    public static class SampleProvider
    {
        /// <summary>
        /// The column values of a sample, by its ID.
        /// </summary>
        public static Dictionary<string, string> GetSample(string sampleId)
        {
            throw new NotImplementedException();
        }
    }
}
