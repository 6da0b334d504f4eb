/*
 * Contract for CSV exchange of sample info: export an experiment's samples to a file path, and
 * read sample view models back using an existing sample collection.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.ViewModels;
using System.Collections.Generic;


namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    public interface ICsvService
    {
        void ExportSampleInfo(Experiment exp,string filePath);
        List<SampleViewModel> ImpotSampleInfo(SampleCollection oldSamples,string filePath);
    }
}
