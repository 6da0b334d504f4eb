/*
 * Builds small synthetic experiments in memory, runs UIServiceDataProvider.Analyze on them and
 * checks the melt, HRM and SNP results it writes into exp.Analysis.Result. Each test assembles an
 * experiment in a fixed order: NewExperiment, then AddTarget, then one or more AddStage calls. The
 * Melt and Range helpers supply curves whose peak temperature and peak slope are known in closed
 * form, so the expected values can be worked out by hand. Some tests edit a setting through its
 * view model, save or accept it, and analyse again to check that the next analysis uses the
 * change.
 */
using System;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using PellaRa.BridaRa.View.Models.ViewModels;
using PellaRa.BridaRa.View.Models.ViewModels.Analysis;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    public class MeltAnalysisTests
    {
        /// <summary>
        /// A melt curve falling by height around tm; its -dF/dT peaks at tm with height/3.2.
        /// </summary>
        private static double Melt(double temp, double tm, double height)
        {
            // The derivative of this logistic is height/0.8 * e/(1+e)^2 with e =
            // exp((temp-tm)/0.8), which equals height/(3.2*cosh^2((temp-tm)/1.6)); at temp = tm, e
            // is 1, so the peak is height/(0.8*4).
            return height / (1 + Math.Exp((temp - tm) / 0.8));
        }

        private static double[] Range(double start, double step, int count)
        {
            // Yields count values spaced by step, ending at start + (count-1)*step; for example
            // Range(60, 0.5, 71) runs from 60 to 95.
            return Enumerable.Range(0, count).Select(i => start + i * step).ToArray();
        }

        private static Experiment NewExperiment(ExperimentType type, int wellCount)
        {
            // The plate is 1 by wellCount, and a fresh AnalysisSetting means every analysis
            // setting starts at its defaults.
            var exp = new Experiment { Plate = new Plate { PlateType = new PlateType(1, wellCount) } };
            exp.Experiment_Property.ExperimentType = type;
            exp.Analysis.Setting = new AnalysisSetting();
            for (int i = 0; i < wellCount; i++)
                exp.Plate.Wells.Add(new Well((short)i) { Plate = exp.Plate });
            return exp;
        }

        /// <summary>
        /// A target with one assay per given 1-based channel, placed in every well.
        /// </summary>
        private static Detector AddTarget(Experiment exp, string name, params byte[] channels)
        {
            var detector = new Detector { Name = name };
            foreach (var channel in channels)
                detector.Assays.Add(new Assay { Dye = new Dye("Dye" + channel, channel, false) });
            exp.Detector_Collection.Add(detector);
            foreach (var well in exp.Plate.Wells)
                well.Tasks.Add(new DetectorTask { DetectorName = name, AssayTasks = detector.Assays.Select(a => new AssayTask { Assay = a }).ToList() });
            return detector;
        }

        /// <summary>
        /// A stage with one reading per x (temperature, or cycle); flr(channelIndex, wellIndex, x).
        /// </summary>
        private static void AddStage(Experiment exp, RunStageType type, double[] xs, Func<int, int, double, double> flr)
        {
            // The new stage's index is the stage count before the Add, so the first AddStage makes
            // stage 0 and the second makes stage 1.
            byte stage = (byte)exp.Run_Program.Stages.Count;
            exp.Run_Program.Stages.Add(new RunStage { StageType = type });
            for (int k = 0; k < xs.Length; k++)
            {
                double x = xs[k];
                exp.RawData.Add(new RawFlrData
                {
                    StageIndex = stage,
                    CycleIndex = k,
                    Temp = x,
                    Intensities = Enumerable.Range(0, 2).Select(c => Enumerable.Range(0, exp.Plate.Wells.Count).Select(w => flr(c, w, x)).ToArray()).ToArray()
                });
            }
        }

        /// <summary>
        /// With a cycle stage as stage 0 and a melt stage as stage 1, the analysis has to choose
        /// stage 1. The 71 readings at 0.5 degree steps are resampled to 351 derivatives, because
        /// (71-1)*5+1 = 351.
        /// </summary>
        [Fact]
        public void MeltAnalysisFindsTheMeltingTemperatureOfASigmoidOnTheFinerGrid()
        {
            var exp = NewExperiment(ExperimentType.Standard, 1);
            AddTarget(exp, "T", 1);
            AddStage(exp, RunStageType.Cycle, Range(0, 1, 5), (c, w, x) => 100);
            AddStage(exp, RunStageType.Melt, Range(60, 0.5, 71), (c, w, t) => 100 + Melt(t, 82.3, 1000));

            UIServiceDataProvider.Analyze(exp);

            Assert.Equal(1, exp.Analysis.Setting.MeltSetting.UsedStageIndex);
            var assayResult = exp.Analysis.Result.MeltResult.AssayResults.Find("T", 0);
            var wc = assayResult.WcResults.Single();
            Assert.Equal(60, wc.StartTemp);
            Assert.Equal(71, wc.Intensities.Length);
            // Derivatives 0.1 degrees apart: reading 45 (82.5 degrees) lines up with derivative 225.
            Assert.Equal(351, wc.Derivatives.Length);
            // At 82.5 degrees the offset from tm is 0.2, so the expected derivative is
            // 312.5/cosh^2(0.125), which is about 307.7.
            Assert.Equal(1000 / 3.2 / Math.Pow(Math.Cosh(0.2 / 1.6), 2), wc.Derivatives[225], 1.0);
            Assert.Equal(1, wc.ValidPeakCount);
            Assert.Equal(82.3, wc.Peaks[0].Temp, 1);
            // 1000/3.2 = 312.5 is the exact peak slope at 82.3 degrees.
            Assert.Equal(312.5, wc.Peaks[0].Derivative, 1.0);
        }

        [Fact]
        public void ACleanSingleMeltCurveHasOneValidPeak()
        {
            var exp = NewExperiment(ExperimentType.Standard, 1);
            AddTarget(exp, "T", 1);
            // A sharp fall at 84 degrees, flat tails on the editor's 0.3 degree step; -dF/dT peaks at 1000/(4*0.5).
            AddStage(exp, RunStageType.Melt, Range(60, 0.3, 118), (c, w, t) => 100 + 1000 / (1 + Math.Exp((t - 84) / 0.5)));

            UIServiceDataProvider.Analyze(exp);

            var wc = exp.Analysis.Result.MeltResult.AssayResults.Find("T", 0).WcResults.Single();
            Assert.Equal(1, wc.ValidPeakCount);
            var peak = Assert.Single(wc.Peaks);
            // 118 readings from 60 at 0.3 degree steps end at 95.1, so the fall at 84 sits well
            // inside the range with flat tails on both sides.
            Assert.Equal(84, peak.Temp, 1);
            Assert.Equal(500, peak.Derivative, 0);
        }

        [Fact]
        public void MeltPeaksAreHighestFirstAndTheAssaySettingLimitsThemInTheNextAnalysis()
        {
            var exp = NewExperiment(ExperimentType.Standard, 1);
            AddTarget(exp, "T", 2);
            // The target uses channel 2, so its data are at c = 1 and its results are found with
            // index 1. The expected peaks are 600/3.2 = 187.5 at 78 and 312.5 at 86.
            AddStage(exp, RunStageType.Melt, Range(65, 0.5, 61), (c, w, t) => 100 + Melt(t, 78, 600) + Melt(t, 86, 1000));

            UIServiceDataProvider.Analyze(exp);
            var wc = exp.Analysis.Result.MeltResult.AssayResults.Find("T", 1).WcResults.Single();
            Assert.Equal(2, wc.ValidPeakCount);
            Assert.Equal(86, wc.Peaks[0].Temp, 1);
            Assert.Equal(78, wc.Peaks[1].Temp, 1);

            var setting = new MeltAssayAnalysisSettingViewModel(exp.Analysis.Setting.MeltSetting.AssaySettings.Single());
            setting.Used = true;
            setting.MaxTem = 82;
            // A maximum temperature of 82 excludes the 86 degree peak. After the next analysis
            // only the 78 degree peak is counted, and it sorts first, while the 86 degree peak is
            // still listed after it.
            setting.AcceptChange();
            UIServiceDataProvider.Analyze(exp);

            wc = exp.Analysis.Result.MeltResult.AssayResults.Find("T", 1).WcResults.Single();
            Assert.Equal(1, wc.ValidPeakCount);
            Assert.Equal(78, wc.Peaks[0].Temp, 1);
            Assert.Equal(86, wc.Peaks[1].Temp, 1);
        }

        /// <summary>
        /// Neither experiment has two melt readings: one has no melt stage at all and the other has
        /// only a single reading at 60 degrees. In both cases the melt and HRM assay results must
        /// stay empty.
        /// </summary>
        [Fact]
        public void MeltAndHrmResultsStayEmptyWithoutTwoMeltReadings()
        {
            var noMeltStage = NewExperiment(ExperimentType.HRM, 1);
            AddTarget(noMeltStage, "T", 1);
            AddStage(noMeltStage, RunStageType.Cycle, Range(0, 1, 5), (c, w, x) => 100);
            var oneReading = NewExperiment(ExperimentType.HRM, 1);
            AddTarget(oneReading, "T", 1);
            AddStage(oneReading, RunStageType.Melt, new[] { 60.0 }, (c, w, t) => 100);

            foreach (var exp in new[] { noMeltStage, oneReading })
            {
                UIServiceDataProvider.Analyze(exp);
                Assert.Empty(exp.Analysis.Result.MeltResult.AssayResults);
                Assert.Empty(exp.Analysis.Result.HRMResult.AssayResults);
            }
        }

        [Fact]
        public void SnpCallsGenotypesByTheSetDataKindAndKeepsManualCalls()
        {
            var exp = NewExperiment(ExperimentType.SNPs, 4);
            AddTarget(exp, "SNP1", 1, 2);
            // Allele 1 and allele 2 amplitudes per well: homozygous 1, homozygous 2, both, none.
            double[][] amplitudes = { new[] { 1000.0, 0 }, new[] { 0, 1000.0 }, new[] { 600.0, 600 }, new[] { 0.0, 0 } };
            // amplitudes[w][c] picks the amplitude for well w and channel c, and every curve rises
            // around cycle 25. At cycle 39 the logistic factor is 1/(1+exp(-14/1.5)), about
            // 0.9999, so a 1000 amplitude reads about 1100 and a 0 amplitude reads 100.
            AddStage(exp, RunStageType.Cycle, Range(0, 1, 40), (c, w, x) => 100 + amplitudes[w][c] / (1 + Math.Exp(-(x - 25) / 1.5)));
            var expected = new[] { Genotype.Allele1, Genotype.Allele2, Genotype.Heterozygous, Genotype.Undetermined };

            // The first analysis adds the target's setting: Ct kind, fluorescence at the last cycle.
            UIServiceDataProvider.Analyze(exp);
            var results = exp.Analysis.Result.SnpResult.WdResults.OrderBy(r => r.WellIndex).ToList();
            Assert.Equal(expected, results.Select(r => r.Genotype).ToArray());
            // In Ct mode the allele 1 value for well 0 is that well's channel 0 Ct, and the allele
            // 2 value is 0 because channel 1 stays flat.
            Assert.Equal(exp.Analysis.Result.GetWcResult(0, 0).Ct, results[0].Data[0]);
            Assert.True(results[0].Data[0] > 0);
            Assert.Equal(0, results[0].Data[1]);

            var setting = new SnpDetectorAnalysisSettingViewModel(exp.Analysis.Setting.SnpSetting.DetectorSettings.Single());
            Assert.Equal(SnpAnalysisDataKind.Ct, setting.DataKind);
            // Cycle index 39 is the last reading of the 40-cycle stage, counting from 0.
            Assert.Equal(39, setting.CycleIndex);
            setting.DataKind = SnpAnalysisDataKind.Fluorescence;
            setting.Save();
            UIServiceDataProvider.Analyze(exp);

            results = exp.Analysis.Result.SnpResult.WdResults.OrderBy(r => r.WellIndex).ToList();
            Assert.Equal(expected, results.Select(r => r.Genotype).ToArray());
            // The values are 100 + 1000*0.9999 rounded to 1100 and 100 for the flat channel, and
            // they still give the same four genotypes as Ct mode.
            Assert.Equal(1100, results[0].Data[0], 0);
            Assert.Equal(100, results[0].Data[1], 0);

            results[3].Genotype = Genotype.Allele2;
            results[3].IsManual = true;
            // Well 3 is edited to a call the data would not give, so the call can only survive the
            // next analysis if manual calls are kept.
            setting.IsKeepManualCalls = true;
            setting.Save();
            UIServiceDataProvider.Analyze(exp);

            var kept = exp.Analysis.Result.SnpResult.WdResults.Single(r => r.WellIndex == 3);
            Assert.True(kept.IsManual);
            Assert.Equal(Genotype.Allele2, kept.Genotype);
        }

        [Fact]
        public void SnpSkipsATargetWithOneAlleleAssay()
        {
            var exp = NewExperiment(ExperimentType.SNPs, 1);
            AddTarget(exp, "Single", 1);
            // A target with only one assay cannot be called as two alleles. The analysis adds
            // neither results nor a detector setting for it.
            AddStage(exp, RunStageType.Cycle, Range(0, 1, 40), (c, w, x) => 100 + x);

            UIServiceDataProvider.Analyze(exp);

            Assert.Empty(exp.Analysis.Result.SnpResult.WdResults);
            Assert.Empty(exp.Analysis.Setting.SnpSetting.DetectorSettings);
        }

        [Fact]
        public void HrmNormalisesBetweenAutomaticOrSetRangesAndDiffersFromTheMeanCurve()
        {
            var exp = NewExperiment(ExperimentType.HRM, 2);
            AddTarget(exp, "T", 1);
            // Well 0 melts at 80 and well 1 at 82. The 41 readings run from 70 to 90, so index 20
            // is 80 degrees and index 24 is 82 degrees.
            AddStage(exp, RunStageType.Melt, Range(70, 0.5, 41), (c, w, t) => 100 + Melt(t, w == 0 ? 80 : 82, 1000));

            UIServiceDataProvider.Analyze(exp);

            var wcs = exp.Analysis.Result.HRMResult.AssayResults.Find("T", 0).HRMWcResults;
            var a = wcs[0];
            Assert.Equal(41, a.TempData.Length);
            Assert.Equal(80, a.TempData[20]);
            Assert.Equal(100, a.AlignedData[0], 0);
            // Automatic normalisation maps the start of the range to 100 and the end to 0. Well 0
            // is halfway through its fall at 80 degrees, so it reads 50 there.
            Assert.Equal(50, a.AlignedData[20], 0);
            Assert.Equal(0, a.AlignedData[40], 0);
            // With two wells the mean curve is (a+b)/2, so a minus the mean is (a-b)/2.
            Assert.Equal((a.AlignedData[24] - wcs[1].AlignedData[24]) / 2, a.DifferenceData[24], 6);

            // Manual ranges: the pre-melt range 79..81 averages to the middle of well A's fall.
            var setting = new HRMAssayAnalysisSettingViewModel(exp.Analysis.Setting.MeltSetting.HRMAssaySettings.Single());
            setting.Used = false;
            setting.PreMeltStart = "79";
            setting.PreMeltStop = "81";
            setting.PostMeltStart = "88";
            setting.PostMeltStop = "90";
            setting.AcceptChange();
            UIServiceDataProvider.Analyze(exp);

            a = exp.Analysis.Result.HRMResult.AssayResults.Find("T", 0).HRMWcResults[0];
            // The raw value at 80 is 100 + 1000/2 = 600. Because the sigmoid is symmetric about
            // 80, the 79..81 average is about 600 as well, while the 88..90 range is near 100, so
            // 600 normalises to 100.
            Assert.Equal(100, a.AlignedData[20], 0);
        }
    }
}
