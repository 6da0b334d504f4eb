using System;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Reads and writes experiment files.
    /// </summary>
    public static class ExperimentFileHelper
    {
        public static void Save(string path, Experiment e)
        {
            throw new NotImplementedException();
        }

        public static Experiment Load(string filePath)
        {
            throw new NotImplementedException();
        }

        public static void SaveAndroidExperiment(string path, Experiment e)
        {
            throw new NotImplementedException();
        }
    }
}
