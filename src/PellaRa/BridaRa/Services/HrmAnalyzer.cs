using System;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// HRM curves of HRM experiments: per well and assay on the melt stage, normalised and
    /// compared with the assay's mean curve.
    /// </summary>
    internal static class HrmAnalyzer
    {
        /// <summary>
        /// Share of the readings' temperature span that the automatic pre-melt and post-melt
        /// ranges cover, at its start and its end.
        /// </summary>
        private const double AutoRangeShare = 0.1;

        /// <summary>
        /// Fills the new result's HRMResult. Each curve is scaled so that the mean of the
        /// pre-melt range is 100 and the mean of the post-melt range is 0 (AlignedData); the
        /// difference curve is the aligned curve minus the mean aligned curve of the assay's
        /// wells that are not omitted. All over the melt readings' temperatures (TempData).
        /// </summary>
        public static void Analyze(Experiment experiment, AnalysisSetting analysisSetting, AnalysisResult analysisResult)
        {
            var result = new HRMResult();
            analysisResult.HRMResult = result;
            if (experiment.Experiment_Property.ExperimentType != ExperimentType.HRM)
                return;
            var readings = MeltAnalyzer.GetMeltReadings(experiment, analysisSetting.MeltSetting);
            if (readings.Count < 2)
                return;
            double[] temps = readings.Select(r => r.Temp).ToArray();
            var settings = analysisSetting.MeltSetting.HRMAssaySettings;
            foreach (var pair in MeltAnalyzer.GetPlateAssays(experiment))
            {
                Assay assay = pair.Key;
                var setting = settings.FirstOrDefault(s => MeltAnalyzer.IsSameAssay(s.Assay, assay));
                if (setting == null)
                {
                    setting = new HRMAssayAnalysisSetting { Assay = assay, Used = true };
                    settings.Add(setting);
                }
                double span = temps.Max() - temps.Min();
                double preStart = setting.Used ? temps.Min() : setting.PreMeltStart;
                double preStop = setting.Used ? temps.Min() + span * AutoRangeShare : setting.PreMeltStop;
                double postStart = setting.Used ? temps.Max() - span * AutoRangeShare : setting.PostMeltStart;
                double postStop = setting.Used ? temps.Max() : setting.PostMeltStop;

                var assayResult = new HRMAssayResult { DetectorName = assay.Detector.Name, ChannelIndex = assay.ChannelIndex };
                foreach (var well in pair.Value)
                {
                    double[] f = readings.Select(r => r.Intensities[assay.ChannelIndex][well.WellIndex]).ToArray();
                    double pre = MeanIn(temps, f, preStart, preStop);
                    double post = MeanIn(temps, f, postStart, postStop);
                    assayResult.HRMWcResults.Add(new HRMWcResult
                    {
                        WellIndex = well.WellIndex,
                        TempData = temps,
                        AlignedData = f.Select(v => (v - post) / (pre - post) * 100).ToArray()
                    });
                }
                var used = assayResult.HRMWcResults.Where((r, i) => !pair.Value[i].Omit).ToList();
                if (used.Count == 0)
                    used = assayResult.HRMWcResults;
                double[] mean = Enumerable.Range(0, temps.Length).Select(i => used.Average(r => r.AlignedData[i])).ToArray();
                foreach (var wcResult in assayResult.HRMWcResults)
                    wcResult.DifferenceData = wcResult.AlignedData.Select((v, i) => v - mean[i]).ToArray();
                result.AssayResults.Add(assayResult);
            }
        }

        /// <summary>
        /// Mean of the readings within start..stop, or the reading nearest to the range when
        /// none lies within it.
        /// </summary>
        private static double MeanIn(double[] temps, double[] f, double start, double stop)
        {
            var inRange = Enumerable.Range(0, temps.Length).Where(i => temps[i] >= start && temps[i] <= stop).ToList();
            if (inRange.Count == 0)
                inRange.Add(Enumerable.Range(0, temps.Length).OrderBy(i => Math.Abs(temps[i] - (start + stop) / 2)).First());
            return inRange.Average(i => f[i]);
        }
    }
}
