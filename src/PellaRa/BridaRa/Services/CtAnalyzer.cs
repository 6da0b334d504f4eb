using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The amplification part of the analysis: Ct per well and assay, replicate statistics, standard
    /// curves and relative quantification (ΔΔCt).
    /// </summary>
    internal static class CtAnalyzer
    {
        /// <summary>
        /// 1-based cycles of the baseline window when the baseline is automatic (clipped to the curve).
        /// </summary>
        private const int AutoBaselineStart = 3;
        private const int AutoBaselineEnd = 15;

        /// <summary>
        /// An automatic threshold is this many standard deviations of the baseline noise.
        /// </summary>
        private const double NoiseFactor = 10;

        /// <summary>
        /// Fills result and ctData. With automatic set, every assay takes an automatic threshold and
        /// baseline, whatever its setting says.
        /// </summary>
        public static void Analyze(Experiment exp, AnalysisSetting setting, AnalysisResult result, CtData ctData, bool automatic)
        {
            var readings = GetReadings(exp, setting.CtSetting);
            var wellTasks = exp.Plate.Wells.SelectMany(w => w.FindAssayTasks(t => true).Select(t => Tuple.Create(w, t))).ToList();
            foreach (var assayTasks in wellTasks.GroupBy(x => x.Item2.Assay))
            {
                AnalyzeAssay(assayTasks.Key, assayTasks.ToList(), readings, setting.CtSetting, result, ctData, automatic);
            }

            // Replicates: the analysed wells of one sample, assay and task; a well without a sample is
            // a replicate group of its own.
            var replicates = wellTasks.Where(x => !x.Item1.Omit)
                .GroupBy(x => Tuple.Create(x.Item1.SampleId, x.Item2.Assay, x.Item2.TaskType,
                    string.IsNullOrEmpty(x.Item1.SampleId) ? x.Item1.WellIndex : (int?)null));
            foreach (var group in replicates)
            {
                var wcs = group.Select(x => FindWcResult(result, x.Item1, x.Item2.Assay)).ToList();
                var cts = wcs.Where(r => r.Ct > 0).Select(r => r.Ct).ToList();
                var concentrations = wcs.Where(r => r.Concentration > 0).Select(r => r.Concentration).ToList();
                result.ScResults.Add(new CtScResult
                {
                    SampleId = group.Key.Item1,
                    Assay = group.Key.Item2,
                    TaskType = group.Key.Item3,
                    WellIndex = group.Key.Item4,
                    DetectorName = group.Key.Item2.Detector.Name,
                    CtMean = Mean(cts),
                    CtSD = StdDev(cts),
                    ConcentrationMean = Mean(concentrations),
                    ConcentrationSD = StdDev(concentrations)
                });
            }

            Quantify(exp, setting.RqSetting, result);
        }

        /// <summary>
        /// The readings of the cycle stages the Ct setting uses, in stage and cycle order; when it uses
        /// none (no stage set, or only stages that are no longer cycle stages), those of the run
        /// program's cycle stages.
        /// </summary>
        private static List<RawFlrData> GetReadings(Experiment exp, CtAnalysisSetting setting)
        {
            var cycleStages = Enumerable.Range(0, exp.Run_Program.Stages.Count).Where(i => exp.Run_Program.Stages[i].StageType == RunStageType.Cycle).ToArray();
            var stages = (setting.UsedStages ?? new int[0]).Where(cycleStages.Contains).ToArray();
            if (stages.Length == 0) stages = cycleStages;
            return exp.RawData.Where(r => stages.Contains(r.StageIndex))
                .OrderBy(r => Array.IndexOf(stages, (int)r.StageIndex)).ThenBy(r => r.CycleIndex).ToList();
        }

        /// <summary>
        /// Ct of each well of one assay, its standard curve and the concentrations it gives. Omitted wells
        /// and wells without readings get a result with no Ct. An assay without a setting gets one with
        /// an automatic threshold and baseline.
        /// </summary>
        private static void AnalyzeAssay(Assay assay, List<Tuple<Well, AssayTask>> wellTasks, List<RawFlrData> readings,
            CtAnalysisSetting ctSetting, AnalysisResult result, CtData ctData, bool automatic)
        {
            int channel = assay.ChannelIndex;
            var assaySetting = ctSetting.AssaySettings.FirstOrDefault(s => s.DetectorName == assay.Detector.Name && s.ChannelIndex == channel);
            if (assaySetting == null)
            {
                assaySetting = new CtAssayAnalysisSetting
                {
                    DetectorName = assay.Detector.Name, ChannelIndex = (byte)channel, AutomaticThreshold = true,
                    AutomaticBaseline = true, BaselineStart = AutoBaselineStart, BaselineEnd = AutoBaselineEnd
                };
                ctSetting.AssaySettings.Add(assaySetting);
            }
            bool autoBaseline = automatic || assaySetting.AutomaticBaseline;
            int baselineStart = autoBaseline ? AutoBaselineStart : assaySetting.BaselineStart;
            int baselineEnd = autoBaseline ? AutoBaselineEnd : assaySetting.BaselineEnd;

            var curves = new List<Tuple<CtWcResult, double[]>>();
            var noise = new List<double>();
            foreach (var x in wellTasks)
            {
                var wc = new CtWcResult { WellIndex = x.Item1.WellIndex, ChannelIndex = channel };
                result.WcResults.Add(wc);
                if (x.Item1.Omit || readings.Count == 0 || readings.Any(r => r.Intensities.Length <= channel || r.Intensities[channel] == null)) continue;

                var curve = readings.Select(r => r.Intensities[channel][x.Item1.WellIndex]).ToArray();
                ctData.SetIntensities(channel, x.Item1.WellIndex, curve);

                var own = ctSetting.WellBaselineSettings.FirstOrDefault(s => s.WellIndex == x.Item1.WellIndex && !s.UseDetectorSetting);
                bool ownAuto = own != null && (automatic || own.AutomaticBaseline);
                int from = Math.Max(1, own == null ? baselineStart : ownAuto ? AutoBaselineStart : own.BaselineStart);
                int to = Math.Min(curve.Length, own == null ? baselineEnd : ownAuto ? AutoBaselineEnd : own.BaselineEnd);
                if (to < from)
                {
                    from = 1;
                    to = curve.Length;
                }
                var window = curve.Skip(from - 1).Take(to - from + 1).ToList();
                double baseline = window.Average();
                noise.Add(StdDev(window));
                curves.Add(Tuple.Create(wc, curve.Select(v => v - baseline).ToArray()));
            }

            bool autoThreshold = automatic || assaySetting.AutomaticThreshold;
            double threshold = autoThreshold ? NoiseFactor * Mean(noise) : assaySetting.Threshold;
            foreach (var c in curves)
            {
                // With S-curve fitting the Ct is read from the sigmoid fitted to the curve; a curve whose
                // fit does not converge is read as it is.
                var sigmoid = ctSetting.IsSCurveFittingEnabled ? FitSigmoid(c.Item2) : null;
                c.Item1.Ct = sigmoid != null ? SigmoidCrossing(sigmoid, c.Item2.Length, threshold) : FirstCrossing(c.Item2, threshold);
            }

            // Standard curve: least squares of Ct on log10 of the known concentration. Standards keep
            // their known concentration; the other wells with a Ct get theirs from the curve.
            var standards = wellTasks.Where(x => x.Item2.TaskType == AssayTaskType.Standard && x.Item2.KnownConcentration > 0)
                .Select(x => Tuple.Create(x.Item2.KnownConcentration, FindWcResult(result, x.Item1, assay)))
                .Where(s => s.Item2.Ct > 0).ToList();
            foreach (var s in standards)
            {
                s.Item2.Concentration = s.Item1;
            }
            var std = FitStandardCurve(standards.Select(s => Math.Log10(s.Item1)).ToList(), standards.Select(s => s.Item2.Ct).ToList());
            if (std == null) return;
            result.StdCurveResults[assay] = std;
            foreach (var c in curves.Where(c => c.Item1.Ct > 0 && c.Item1.Concentration == 0))
            {
                c.Item1.Concentration = Math.Pow(10, (c.Item1.Ct - std.Intercept) / std.Slop);
            }
        }

        /// <summary>
        /// The fractional 1-based cycle where the curve first rises through the threshold, by linear
        /// interpolation between the two readings around it; 0 when it never does.
        /// </summary>
        private static double FirstCrossing(double[] curve, double threshold)
        {
            for (int i = 1; i < curve.Length; i++)
            {
                if (curve[i - 1] <= threshold && curve[i] > threshold)
                    return i + (threshold - curve[i - 1]) / (curve[i] - curve[i - 1]);
            }
            return 0;
        }

        /// <summary>
        /// The four-parameter sigmoid a + b / (1 + e^(-(x - c) / d)) of the 1-based cycle x, fitted to the
        /// curve by least squares (Levenberg-Marquardt), as { a, b, c, d }; null when the fit does not
        /// converge.
        /// </summary>
        private static double[] FitSigmoid(double[] curve)
        {
            double min = curve.Min(), max = curve.Max();
            var p = new[] { min, max - min, Array.FindIndex(curve, v => v >= (min + max) / 2) + 1.0, 1 };
            double lambda = 1e-3, error = SigmoidError(curve, p);
            for (int iteration = 0; iteration < 200; iteration++)
            {
                // Normal equations of the Gauss-Newton step, their diagonal raised by lambda.
                var a = new double[4, 5];
                for (int i = 0; i < curve.Length; i++)
                {
                    double x = i + 1, s = 1 / (1 + Math.Exp(-(x - p[2]) / p[3]));
                    var g = new[] { 1, s, -p[1] * s * (1 - s) / p[3], -p[1] * s * (1 - s) * (x - p[2]) / (p[3] * p[3]) };
                    for (int j = 0; j < 4; j++)
                    {
                        for (int k = 0; k < 4; k++) a[j, k] += g[j] * g[k];
                        a[j, 4] += g[j] * (curve[i] - p[0] - p[1] * s);
                    }
                }
                for (int j = 0; j < 4; j++) a[j, j] *= 1 + lambda;
                var step = Solve(a);
                if (step == null) return null;
                if (step.Select((v, j) => Math.Abs(v) <= 1e-9 * (1 + Math.Abs(p[j]))).All(small => small)) return p;
                var next = p.Select((v, j) => v + step[j]).ToArray();
                double nextError = SigmoidError(curve, next);
                if (nextError < error)
                {
                    p = next;
                    error = nextError;
                    lambda /= 10;
                }
                else lambda *= 10;
            }
            return null;
        }

        private static double SigmoidError(double[] curve, double[] p)
        {
            return curve.Select((v, i) => Math.Pow(v - p[0] - p[1] / (1 + Math.Exp(-(i + 1 - p[2]) / p[3])), 2)).Sum();
        }

        /// <summary>
        /// The solution of the n x n system whose right-hand side is the last column of a (Gaussian
        /// elimination, a is changed); null when it is singular.
        /// </summary>
        private static double[] Solve(double[,] a)
        {
            int n = a.GetLength(0);
            for (int j = 0; j < n; j++)
            {
                int pivot = Enumerable.Range(j, n - j).OrderByDescending(r => Math.Abs(a[r, j])).First();
                if (a[pivot, j] == 0) return null;
                for (int k = 0; k <= n; k++)
                {
                    double t = a[j, k];
                    a[j, k] = a[pivot, k];
                    a[pivot, k] = t;
                }
                for (int r = j + 1; r < n; r++)
                {
                    double f = a[r, j] / a[j, j];
                    for (int k = j; k <= n; k++) a[r, k] -= f * a[j, k];
                }
            }
            var x = new double[n];
            for (int j = n - 1; j >= 0; j--)
                x[j] = (a[j, n] - Enumerable.Range(j + 1, n - j - 1).Sum(k => a[j, k] * x[k])) / a[j, j];
            return x;
        }

        /// <summary>
        /// The 1-based cycle where the sigmoid { a, b, c, d } takes the threshold; 0 when that lies outside
        /// the curve's cycles or nowhere.
        /// </summary>
        private static double SigmoidCrossing(double[] p, int cycles, double threshold)
        {
            double ct = p[2] - p[3] * Math.Log(p[1] / (threshold - p[0]) - 1);
            return ct >= 1 && ct <= cycles ? ct : 0;
        }

        /// <summary>
        /// Ct = Slop * x + Intercept over the standards; null with fewer than two standards or a single
        /// concentration.
        /// </summary>
        private static StandardCurveResult FitStandardCurve(List<double> x, List<double> y)
        {
            int n = x.Count;
            if (n < 2) return null;
            double mx = x.Average(), my = y.Average();
            double sxx = x.Sum(v => (v - mx) * (v - mx));
            double syy = y.Sum(v => (v - my) * (v - my));
            double sxy = x.Zip(y, (a, b) => (a - mx) * (b - my)).Sum();
            if (sxx == 0) return null;
            double slope = sxy / sxx, intercept = my - slope * mx;
            double residual = x.Zip(y, (a, b) => Math.Pow(b - (slope * a + intercept), 2)).Sum();
            return new StandardCurveResult
            {
                Slop = slope,
                Intercept = intercept,
                Correlation = syy == 0 ? 1 : sxy * sxy / (sxx * syy),
                Error = n > 2 ? Math.Sqrt(residual / (n - 2)) : 0,
                Efficiency = Math.Pow(10, -1 / slope) - 1,
                NumberOfValidStandard = (short)n
            };
        }

        /// <summary>
        /// ΔΔCt: ΔCt of each sample and target against the mean of the endogenous controls in that sample,
        /// then against the reference sample's ΔCt of the target; RQ = 2^-ΔΔCt, Max and Min one ΔCt SD
        /// either side. Nothing without an endogenous control or a reference sample; wells without a
        /// sample take no part.
        /// </summary>
        private static void Quantify(Experiment exp, RqAnalysisSetting setting, AnalysisResult result)
        {
            var controls = setting.EndogenousControlDetectors ?? new string[0];
            if (controls.Length == 0) return;
            string reference = exp.GetReferenceSampleId();
            if (string.IsNullOrEmpty(reference)) return;

            var valid = result.ScResults.Where(s => s.CtMean > 0 && s.WellIndex == null).ToList();
            var deltas = new List<RqSdResult>();
            foreach (var group in valid.Where(s => !controls.Contains(s.DetectorName)).GroupBy(s => Tuple.Create(s.SampleId, s.DetectorName)))
            {
                var target = group.First();
                var control = valid.Where(s => s.SampleId == target.SampleId && controls.Contains(s.DetectorName)).ToList();
                if (control.Count == 0) continue;
                deltas.Add(new RqSdResult
                {
                    SampleId = target.SampleId,
                    DetectorName = target.DetectorName,
                    DeltaCtMean = target.CtMean - control.Average(c => c.CtMean),
                    DeltaCtSD = Math.Sqrt(target.CtSD * target.CtSD + control.Sum(c => c.CtSD * c.CtSD) / (control.Count * control.Count))
                });
            }
            foreach (var d in deltas)
            {
                var referenceDelta = deltas.FirstOrDefault(r => r.SampleId == reference && r.DetectorName == d.DetectorName);
                if (referenceDelta == null) continue;
                d.DeltaDeltaCt = d.DeltaCtMean - referenceDelta.DeltaCtMean;
                d.Avg = Math.Pow(2, -d.DeltaDeltaCt);
                d.Max = Math.Pow(2, -(d.DeltaDeltaCt - d.DeltaCtSD));
                d.Min = Math.Pow(2, -(d.DeltaDeltaCt + d.DeltaCtSD));
                d.NormalizedQuantityStdDev = d.Avg * Math.Log(2) * d.DeltaCtSD;
                result.RqResult.SdResults.Add(d);
            }
        }

        private static CtWcResult FindWcResult(AnalysisResult result, Well well, Assay assay)
        {
            return result.WcResults.First(r => r.WellIndex == well.WellIndex && r.ChannelIndex == assay.ChannelIndex);
        }

        private static double Mean(List<double> values)
        {
            return values.Count == 0 ? 0 : values.Average();
        }

        /// <summary>
        /// Sample standard deviation; 0 for fewer than two values.
        /// </summary>
        private static double StdDev(List<double> values)
        {
            if (values.Count < 2) return 0;
            double mean = values.Average();
            return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Count - 1));
        }
    }
}
