using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Genotype calls of SNP experiments: per well, for each target with two allele assays.
    /// </summary>
    internal static class SnpAnalyzer
    {
        /// <summary>
        /// Ct gap from which the earlier allele alone is called.
        /// </summary>
        private const double CtGap = 3;

        /// <summary>
        /// Fills the new result's SnpResult (SNP experiments only). Ct values come from the Ct
        /// results already in the new result's WcResults; fluorescence is read at the setting's
        /// cycle of the last amplification stage. Manual calls of the experiment's previous
        /// result stay when the target's setting keeps them.
        /// </summary>
        public static void Analyze(Experiment experiment, AnalysisSetting analysisSetting, AnalysisResult analysisResult)
        {
            var previous = experiment.Analysis.Result.SnpResult;
            var result = new SnpResult();
            analysisResult.SnpResult = result;
            if (experiment.Experiment_Property.ExperimentType != ExperimentType.SNPs)
                return;
            var settings = analysisSetting.SnpSetting.DetectorSettings;
            var amplification = GetAmplificationReadings(experiment);
            var targets = experiment.Plate.Wells
                .SelectMany(w => w.Tasks.Where(t => t.AssayTasks.Count == 2).Select(t => new { Well = w, Task = t }))
                .GroupBy(x => x.Task.DetectorName);
            foreach (var target in targets)
            {
                var setting = settings.FirstOrDefault(s => s.DetectorName == target.Key);
                if (setting == null)
                {
                    setting = new SnpDetectorAnalysisSetting
                    {
                        DetectorName = target.Key,
                        tubeName = target.First().Task.AssayTasks[0].Assay.TubeName,
                        CycleIndex = amplification.Count == 0 ? 0 : amplification.Last().CycleIndex
                    };
                    settings.Add(setting);
                }
                var reading = amplification.FirstOrDefault(r => r.CycleIndex == setting.CycleIndex) ?? amplification.LastOrDefault();
                var wdResults = new List<SnpWdResult>();
                var rises = new List<double[]>();
                foreach (var x in target)
                {
                    var data = new double[2];
                    var rise = new double[2];
                    for (int i = 0; i < 2; i++)
                    {
                        int channel = x.Task.AssayTasks[i].ChannelIndex;
                        if (setting.DataKind == SnpAnalysisDataKind.Ct)
                        {
                            var ct = analysisResult.GetWcResult(x.Well.WellIndex, channel);
                            data[i] = ct == null ? 0 : ct.Ct;
                        }
                        else if (reading != null)
                        {
                            data[i] = reading.Intensities[channel][x.Well.WellIndex];
                            rise[i] = Math.Max(0, data[i] - amplification[0].Intensities[channel][x.Well.WellIndex]);
                        }
                    }
                    wdResults.Add(new SnpWdResult { WellIndex = x.Well.WellIndex, Data = data });
                    rises.Add(rise);
                }
                double floor = 0.1 * rises.Max(r => r[0] + r[1]);
                for (int i = 0; i < wdResults.Count; i++)
                {
                    var wdResult = wdResults[i];
                    var old = previous.WdResults.FirstOrDefault(r => r.WellIndex == wdResult.WellIndex && r.IsManual);
                    if (setting.IsKeepManualCalls && old != null)
                    {
                        wdResult.Genotype = old.Genotype;
                        wdResult.IsManual = true;
                    }
                    else if (setting.DataKind == SnpAnalysisDataKind.Ct)
                        wdResult.Genotype = CallByCt(wdResult.Data[0], wdResult.Data[1]);
                    else
                        wdResult.Genotype = CallByFluorescence(rises[i][0], rises[i][1], floor);
                }
                result.WdResults.AddRange(wdResults);
            }
        }

        /// <summary>
        /// The readings of the last cycling stage that has readings.
        /// </summary>
        private static List<RawFlrData> GetAmplificationReadings(Experiment experiment)
        {
            var stages = experiment.Run_Program.Stages;
            var readings = experiment.RawData.Where(r => r.StageIndex < stages.Count && stages[r.StageIndex].StageType == RunStageType.Cycle).ToList();
            if (readings.Count == 0)
                return readings;
            int stage = readings.Max(r => r.StageIndex);
            return readings.Where(r => r.StageIndex == stage).ToList();
        }

        /// <summary>
        /// A Ct of zero or less means no amplification. With both Cts, an allele at least CtGap
        /// cycles earlier is called alone; otherwise both.
        /// </summary>
        private static Genotype CallByCt(double ct1, double ct2)
        {
            if (ct1 > 0 && ct2 > 0)
            {
                if (ct2 - ct1 >= CtGap)
                    return Genotype.Allele1;
                if (ct1 - ct2 >= CtGap)
                    return Genotype.Allele2;
                return Genotype.Heterozygous;
            }
            if (ct1 > 0)
                return Genotype.Allele1;
            if (ct2 > 0)
                return Genotype.Allele2;
            return Genotype.Undetermined;
        }

        /// <summary>
        /// On the rise of each allele's fluorescence over the first cycle: undetermined when the
        /// two together are at most the floor (a tenth of the target's largest); an allele with
        /// at least two thirds of the sum is called alone; otherwise both.
        /// </summary>
        private static Genotype CallByFluorescence(double rise1, double rise2, double floor)
        {
            double total = rise1 + rise2;
            if (total <= floor)
                return Genotype.Undetermined;
            if (rise1 >= total * 2 / 3)
                return Genotype.Allele1;
            if (rise2 >= total * 2 / 3)
                return Genotype.Allele2;
            return Genotype.Heterozygous;
        }
    }
}
