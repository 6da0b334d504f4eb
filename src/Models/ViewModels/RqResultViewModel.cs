/*
 * Collects the setting, result, detectors, samples and ScResults for an Rq result view from one of
 * two sources. From an Experiment it reads the plate's used detectors and the analysis result, and
 * Setting stays null when the analysis has no setting. From a GeneStudyInfo it uses the merged
 * experiment's data when that is present, and empty collections otherwise. It also substitutes new
 * default objects for a missing setting or result.
 */
using System.Collections.Generic;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class RqResultViewModel
    {       
        public RqAnalysisSetting Setting { get; private set; }

        public RqResult Result { get; private set; }

        public IEnumerable<Detector> Detectors { get; private set; }

        public IEnumerable<Sample> Samples { get; private set; }

        public CtScResultCollection ScResults { get; private set; }

        public RqResultViewModel(Experiment exper)
        {
            Samples = exper.Sample_Collection;
            Detectors = exper.Plate.GetUsedDetectors();
            // Only Setting is guarded for null; Result and ScResults are read straight from
            // exper.Analysis.Result.
            if (exper.Analysis.Setting!=null)
                Setting = exper.Analysis.Setting.RqSetting;
            Result = exper.Analysis.Result.RqResult;
            ScResults = exper.Analysis.Result.ScResults;
        }

        public RqResultViewModel(GeneStudyInfo studyInfo)
        {
            if (studyInfo.MergedExperiment != null)
            {
                Samples = studyInfo.MergedExperiment.Samples;
                Detectors = studyInfo.MergedExperiment.Detectors;
                ScResults = studyInfo.MergedExperiment.ScResults;
            }
            else
            {
                Samples = new SampleCollection();
                Detectors = new DetectorCollection();
                ScResults = new CtScResultCollection();
            }

            // The ?? operators ensure that Setting and Result are never null on this path.
            Setting = studyInfo.RqSetting ?? new RqAnalysisSetting();
            Result = studyInfo.RqResult ?? new RqResult();
        }
    }
}
