using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Melt curves: -dF/dT per well and assay on the melt stage, and its peaks.
    /// </summary>
    internal static class MeltAnalyzer
    {
        /// <summary>
        /// Derivative points per gap between two readings: the derivatives are a tenth of the
        /// reading step apart, at least 0.1 degrees, as the Melt Derivative Data export labels
        /// them. Example: step 0.3 gives 3 points, 0.5 gives 5 and 2 gives 10.
        /// </summary>
        internal static int DerivativeSteps(double[] temps)
        {
            double step = (temps.Last() - temps.First()) / (temps.Length - 1);
            return Math.Max(1, (int)Math.Round(step / Math.Max(step / 10, 0.1)));
        }

        /// <summary>
        /// Fills the new result's MeltResult; it stays empty with no melt stage or fewer than two
        /// melt readings.
        /// </summary>
        public static void Analyze(Experiment experiment, AnalysisSetting analysisSetting, AnalysisResult analysisResult)
        {
            var result = new MeltResult();
            analysisResult.MeltResult = result;
            var readings = GetMeltReadings(experiment, analysisSetting.MeltSetting);
            if (readings.Count < 2)
                return;
            double[] temps = readings.Select(r => r.Temp).ToArray();
            double[] grid = FineGrid(temps);
            var settings = analysisSetting.MeltSetting.AssaySettings;
            foreach (var pair in GetPlateAssays(experiment))
            {
                Assay assay = pair.Key;
                var setting = settings.FirstOrDefault(s => IsSameAssay(s.Assay, assay));
                if (setting == null)
                {
                    setting = new MeltAssayAnalysisSetting { Assay = assay, MinTem = temps.First(), MaxTem = temps.Last(), MaxWidth = temps.Last() - temps.First() };
                    settings.Add(setting);
                }
                var assayResult = new MeltAssayResult { DetectorName = assay.Detector.Name, ChannelIndex = assay.ChannelIndex };
                foreach (var well in pair.Value)
                {
                    double[] intensities = readings.Select(r => r.Intensities[assay.ChannelIndex][well.WellIndex]).ToArray();
                    var wcResult = new MeltWcResult
                    {
                        WellIndex = well.WellIndex,
                        ChannelIndex = assay.ChannelIndex,
                        StartTemp = temps[0],
                        Intensities = intensities,
                        Derivatives = NegativeDerivatives(temps, intensities)
                    };
                    FindPeaks(wcResult, grid, setting);
                    assayResult.WcResults.Add(wcResult);
                }
                result.AssayResults.Add(assayResult);
            }
        }

        /// <summary>
        /// The readings of the melt stage the melt setting names; when that stage is not a melt
        /// stage, the first melt stage is used and stored in the setting. Empty with no melt stage.
        /// </summary>
        internal static List<RawFlrData> GetMeltReadings(Experiment experiment, MeltAnalysisSetting setting)
        {
            var stages = experiment.Run_Program.Stages;
            if (setting.UsedStageIndex < 0 || setting.UsedStageIndex >= stages.Count || stages[setting.UsedStageIndex].StageType != RunStageType.Melt)
            {
                int index = stages.FindIndex(s => s.StageType == RunStageType.Melt);
                if (index < 0)
                    return new List<RawFlrData>();
                setting.UsedStageIndex = (short)index;
            }
            return experiment.RawData.Where(r => r.StageIndex == setting.UsedStageIndex).ToList();
        }

        /// <summary>
        /// Each assay on the plate (one per target and channel) with the wells that hold it.
        /// </summary>
        internal static List<KeyValuePair<Assay, List<Well>>> GetPlateAssays(Experiment experiment)
        {
            return experiment.Plate.Wells
                .SelectMany(w => w.Tasks.SelectMany(t => t.AssayTasks).Select(a => new { Well = w, a.Assay }))
                .GroupBy(x => Tuple.Create(x.Assay.Detector.Name, (int)x.Assay.ChannelIndex))
                .Select(g => new KeyValuePair<Assay, List<Well>>(g.First().Assay, g.Select(x => x.Well).Distinct().ToList()))
                .ToList();
        }

        /// <summary>
        /// Same target name and channel.
        /// </summary>
        internal static bool IsSameAssay(Assay a, Assay b)
        {
            return a != null && a.Detector.Name == b.Detector.Name && a.ChannelIndex == b.ChannelIndex;
        }

        /// <summary>
        /// The temperatures of the derivative points: each gap between readings split into
        /// DerivativeSteps, first and last points on the first and last readings.
        /// </summary>
        internal static double[] FineGrid(double[] temps)
        {
            int steps = DerivativeSteps(temps);
            int count = (temps.Length - 1) * steps + 1;
            var grid = new double[count];
            for (int j = 0; j < count; j++)
            {
                int k = Math.Min(j / steps, temps.Length - 2);
                double b = (j - k * steps) / (double)steps;
                grid[j] = temps[k] + b * (temps[k + 1] - temps[k]);
            }
            return grid;
        }

        /// <summary>
        /// -dF/dT of the natural cubic spline through the readings, on the FineGrid points.
        /// </summary>
        internal static double[] NegativeDerivatives(double[] x, double[] y)
        {
            int n = x.Length;
            var m = new double[n];
            // Thomas algorithm for the spline's second derivatives; m[0] and m[n-1] stay zero.
            var c = new double[n];
            var d = new double[n];
            for (int i = 1; i < n - 1; i++)
            {
                double h0 = x[i] - x[i - 1], h1 = x[i + 1] - x[i];
                double rhs = 6 * ((y[i + 1] - y[i]) / h1 - (y[i] - y[i - 1]) / h0);
                double denom = 2 * (h0 + h1) - h0 * c[i - 1];
                c[i] = h1 / denom;
                d[i] = (rhs - h0 * d[i - 1]) / denom;
            }
            for (int i = n - 2; i > 0; i--)
                m[i] = d[i] - c[i] * m[i + 1];

            int steps = DerivativeSteps(x);
            int count = (n - 1) * steps + 1;
            var derivatives = new double[count];
            for (int j = 0; j < count; j++)
            {
                int k = Math.Min(j / steps, n - 2);
                double h = x[k + 1] - x[k];
                double b = (j - k * steps) / (double)steps;
                double a = 1 - b;
                double slope = (y[k + 1] - y[k]) / h - (3 * a * a - 1) / 6 * h * m[k] + (3 * b * b - 1) / 6 * h * m[k + 1];
                derivatives[j] = -slope;
            }
            return derivatives;
        }

        /// <summary>
        /// Peaks are positive local maxima of the derivative that reach a tenth of the well's
        /// highest derivative (lower ones are numerical wiggles), highest first. While the assay
        /// setting is Used, a valid peak lies within MinTem..MaxTem, is at least MinTm high, is
        /// MinWidth..MaxWidth wide at half height, and is no closer than PeakSpace to a higher
        /// valid peak; otherwise every peak is valid. Valid peaks come first in Peaks.
        /// </summary>
        private static void FindPeaks(MeltWcResult wcResult, double[] grid, MeltAssayAnalysisSetting setting)
        {
            double[] der = wcResult.Derivatives;
            double floor = 0.1 * der.Max();
            var candidates = new List<KeyValuePair<MeltPeak, double>>();
            for (int j = 1; j < der.Length - 1; j++)
            {
                if (der[j] <= 0 || der[j] < floor || der[j] <= der[j - 1] || der[j] < der[j + 1])
                    continue;
                // Vertex of the parabola through the three points around the maximum.
                double curvature = der[j - 1] - 2 * der[j] + der[j + 1];
                double offset = curvature == 0 ? 0 : 0.5 * (der[j - 1] - der[j + 1]) / curvature;
                var peak = new MeltPeak
                {
                    Temp = grid[j] + offset * (grid[j + 1] - grid[j - 1]) / 2,
                    Derivative = der[j] - 0.25 * (der[j - 1] - der[j + 1]) * offset
                };
                int left = j, right = j;
                while (left > 0 && der[left] > der[j] / 2)
                    left--;
                while (right < der.Length - 1 && der[right] > der[j] / 2)
                    right++;
                candidates.Add(new KeyValuePair<MeltPeak, double>(peak, grid[right] - grid[left]));
            }

            var valid = new List<MeltPeak>();
            var invalid = new List<MeltPeak>();
            foreach (var candidate in candidates.OrderByDescending(p => p.Key.Derivative))
            {
                var peak = candidate.Key;
                bool isValid = !setting.Used
                    || (peak.Temp >= setting.MinTem && peak.Temp <= setting.MaxTem
                        && peak.Derivative >= setting.MinTm
                        && candidate.Value >= setting.MinWidth && candidate.Value <= setting.MaxWidth
                        && valid.All(v => Math.Abs(v.Temp - peak.Temp) >= setting.PeakSpace));
                (isValid ? valid : invalid).Add(peak);
            }
            wcResult.Peaks = valid.Concat(invalid).ToList();
            wcResult.ValidPeakCount = valid.Count;
        }
    }
}
