using System;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Opens experiments and templates and remembers the recently opened ones per well count.
    /// </summary>
    public static class RecentOpenExperHelper
    {
        public static Experiment Open(string path)
        {
            throw new NotImplementedException();
        }

        public static Experiment Open(string category, string name)
        {
            throw new NotImplementedException();
        }

        public static Models.JsonModel.Experiment OpenAndroid(string path)
        {
            throw new NotImplementedException();
        }

        public static void ClearRecentOpenExperItems(int wellCount)
        {
            throw new NotImplementedException();
        }
    }
}
