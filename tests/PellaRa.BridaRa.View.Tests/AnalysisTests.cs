/*
 * Checks the quantitative analysis from raw readings to results. Each test builds a 2x6 plate
 * whose 40 cycles read 100 on two channels, then adds targets and wells whose curves rise 50 a
 * cycle from a chosen cycle. It then runs UIServiceDataProvider.Analyze or AutoAnalyze and
 * compares the Ct, standard curve, replicate and relative-quantity results with values worked by
 * hand. The helpers must run in order: NewExperiment first, so the readings exist before SetWell
 * adds ramps to them, then AddDetector, whose assay SetWell needs.
 */
using System;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using PellaRa.BridaRa.View.Models.Models;
using PellaRa.BridaRa.View.Models.ViewModels;
using PellaRa.BridaRa.View.Models.ViewModels.Analysis;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Cycles sets how many readings each well has. Every raw array and ramp loop runs up to
        /// it, and the first test checks that the stored curve keeps all 40 points.
        /// </summary>
        private const int Cycles = 40;

        [Fact]
        public void AnalyzeGivesCtStandardCurveAndReplicateStatistics()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            // Standards at 1e4, 1e3 and 1e2, rising from cycles 20, 23 and 26, cross the threshold
            // at Ct 20.5, 23.5 and 26.5, three cycles apart for each tenfold step.
            SetWell(exp, 0, null, t, AssayTaskType.Standard, 1e4, 20);
            SetWell(exp, 1, null, t, AssayTaskType.Standard, 1e3, 23);
            SetWell(exp, 2, null, t, AssayTaskType.Standard, 1e2, 26);
            SetWell(exp, 3, "u", t, AssayTaskType.NoneUnknown, 0, 22);
            SetWell(exp, 4, "u", t, AssayTaskType.NoneUnknown, 0, 23);
            SetWell(exp, 5, "u", t, AssayTaskType.NoneUnknown, 0, 20);
            // Counting well 5 (Ct 20.5) would pull the replicate mean to about 22.17, so omitting
            // it leaves only wells 3 and 4, at Ct 22.5 and 23.5.
            exp.Plate.Wells[5].Omit = true;
            // Analyze is expected to clear this flag once it has run, as the last asserts check.
            exp.Analysis.IsNeedAnalyzeAgain = true;

            UIServiceDataProvider.Analyze(exp);

            var result = exp.Analysis.Result;
            // Threshold 25 above the baseline of 100, crossed half way from cycle 20 (100) to 21 (150).
            Assert.Equal(20.5, result.GetWcResult(0, 0).Ct, 9);
            var curve = new StandardCurveResultModel(result.StdCurveResults[t], t);
            // The slope comes from log10 quantities 4 and 2 against Ct 20.5 and 26.5: (20.5 -
            // 26.5) / 2 = -3. The intercept is then 20.5 + 3 * 4 = 32.5.
            Assert.Equal(-3, curve.Slop, 9);
            Assert.Equal(32.5, curve.Intercept, 9);
            Assert.Equal(1, curve.Correlation, 9);
            // Efficiency is 10^(-1/slope) - 1, so a slope of -3 gives 10^(1/3) - 1, about 1.154.
            Assert.Equal(Math.Pow(10, 1.0 / 3) - 1, curve.Efficiency, 9);
            Assert.Equal(3, curve.NumberOfValidStandard);
            // Well 3's Ct of 22.5 is read back on the curve as log10 quantity (32.5 - 22.5) / 3 =
            // 10/3.
            Assert.Equal(Math.Pow(10, 10.0 / 3), result.GetWcResult(3, 0).Concentration, 6);
            // The omitted well keeps a result without a Ct and is left out of the replicates.
            Assert.Equal(0, result.GetWcResult(5, 0).Ct);
            var replicates = result.ScResults.Find("u", t, AssayTaskType.NoneUnknown);
            Assert.Equal(23, replicates.CtMean, 9);
            // The sample standard deviation of 22.5 and 23.5 is sqrt((0.25 + 0.25) / 1) =
            // sqrt(0.5).
            Assert.Equal(Math.Sqrt(0.5), replicates.CtSD, 9);
            Assert.Equal(Cycles, exp.Analysis.CtData.GetIntensities(0, 0).Length);
            Assert.False(exp.Analysis.IsNeedAnalyzeAgain);
            Assert.Single(UIServiceDataProvider.GetAlgorithmInfos(exp));
        }

        [Fact]
        public void RelativeQuantityComparesWithTheControlAndTheReferenceSample()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            var g = AddDetector(exp, "G", 2, 25);
            // G's Ct is the one subtracted from T's in each sample, and ref is the sample every
            // other sample is compared with.
            exp.Analysis.Setting.RqSetting.EndogenousControlDetectors = new[] { "G" };
            exp.Analysis.Setting.RqSetting.ReferenceSampleId = "ref";
            SetWell(exp, 0, "ref", t, AssayTaskType.NoneUnknown, 0, 24);
            // A second SetWell on the same well adds another task and ramps the channel-2 array,
            // which leaves T's readings on channel 1 unchanged.
            SetWell(exp, 0, "ref", g, AssayTaskType.NoneUnknown, 0, 20);
            SetWell(exp, 1, "s", t, AssayTaskType.NoneUnknown, 0, 22);
            SetWell(exp, 1, "s", g, AssayTaskType.NoneUnknown, 0, 20);
            SetWell(exp, 2, "s", t, AssayTaskType.NoneUnknown, 0, 23);
            SetWell(exp, 2, "s", g, AssayTaskType.NoneUnknown, 0, 20);

            UIServiceDataProvider.Analyze(exp);

            // ΔCt: 4 for the reference, 23 - 20.5 = 2.5 for s; ΔΔCt -1.5.
            var view = new RqResultViewModel(exp);
            var rq = view.Result.SdResults.Single(r => r.SampleId == "s" && r.DetectorName == "T");
            Assert.Equal(2.5, rq.DeltaCtMean, 9);
            Assert.Equal(-1.5, rq.DeltaDeltaCt, 9);
            // RQ is 2^-ΔΔCt, so a ΔΔCt of -1.5 gives 2^1.5, about 2.83.
            Assert.Equal(Math.Pow(2, 1.5), rq.Avg, 9);
            // sqrt(0.5) is the SD of s's T Cts, 22.5 and 23.5. Both of s's G Cts are 20.5.
            Assert.Equal(Math.Pow(2, 1.5 + Math.Sqrt(0.5)), rq.Max, 9);
            Assert.DoesNotContain(view.Result.SdResults, r => r.DetectorName == "G");
        }

        [Fact]
        public void AutoAnalyzeIgnoresTheManualThreshold()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            SetWell(exp, 0, "u", t, AssayTaskType.NoneUnknown, 0, 20);

            // The assay's manual threshold of 25 is set, yet the expected Ct is 20 rather than the
            // 20.5 that Analyze gives.
            UIServiceDataProvider.AutoAnalyze(exp);

            // A noiseless baseline gives a threshold of 0, left between cycles 20 and 21.
            Assert.Equal(20, exp.Analysis.Result.GetWcResult(0, 0).Ct, 9);
        }

        [Fact]
        public void AWellsOwnBaselineReplacesTheAssays()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            SetWell(exp, 0, "u", t, AssayTaskType.NoneUnknown, 0, 20);
            SetWell(exp, 1, "u", t, AssayTaskType.NoneUnknown, 0, 20);
            // Well 0's own range of 1 to 22 takes in cycles 21 and 22, which read 150 and 200, so
            // its baseline sits above the flat 100.
            exp.Analysis.Setting.CtSetting.WellBaselineSettings.Add(new WellBaselineSetting { WellIndex = 0, BaselineStart = 1, BaselineEnd = 22 });
            // Well 1 gives the same range but sets UseDetectorSetting, so the assay's automatic
            // baseline applies and its Ct stays at 20.5.
            exp.Analysis.Setting.CtSetting.WellBaselineSettings.Add(new WellBaselineSetting { WellIndex = 1, UseDetectorSetting = true, BaselineStart = 1, BaselineEnd = 22 });

            UIServiceDataProvider.Analyze(exp);

            // Cycles 1 to 22 average 2350 / 22, so the threshold lies 31.8 above cycle 20's 100.
            Assert.Equal(20 + (2350.0 / 22 + 25 - 100) / 50, exp.Analysis.Result.GetWcResult(0, 0).Ct, 9);
            Assert.Equal(20.5, exp.Analysis.Result.GetWcResult(1, 0).Ct, 9);
        }

        [Fact]
        public void NoCrossingTooFewStandardsAndNoControlGiveNoValues()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            SetWell(exp, 0, null, t, AssayTaskType.Standard, 1e4, 20);
            SetWell(exp, 1, "u", t, AssayTaskType.NoneUnknown, 0, 22);
            // A null rampStart leaves the well flat at 100, so its curve never reaches the
            // threshold.
            SetWell(exp, 2, "n", t, AssayTaskType.NoneUnknown, 0, null);

            UIServiceDataProvider.Analyze(exp);

            var result = exp.Analysis.Result;
            Assert.Equal(0, result.GetWcResult(2, 0).Ct);
            // A single standard is too few for a curve, so none is stored and well 1's
            // concentration stays 0.
            Assert.Empty(result.StdCurveResults);
            Assert.Equal(0, result.GetWcResult(1, 0).Concentration);
            // No endogenous control is set, so no relative quantities are produced.
            Assert.Empty(result.RqResult.SdResults);
        }

        [Fact]
        public void ANewTargetGetsAnAutomaticSettingWhoseThresholdTheNextAnalysisUses()
        {
            var exp = NewExperiment();
            // A null threshold adds no assay setting. The first Analyze is expected to create an
            // automatic one for the editor to show.
            var t = AddDetector(exp, "T", 1, null);
            SetWell(exp, 0, "u", t, AssayTaskType.NoneUnknown, 0, 20);

            UIServiceDataProvider.Analyze(exp);
            var editor = new CtAnalysisSettingViewModel(exp, exp.Analysis.Setting.CtSetting);
            var row = editor.DetectorCtSettings.Single();
            Assert.True(row.AutomaticThreshold && row.AutomaticBaseline);
            Assert.Equal(20, exp.Analysis.Result.GetWcResult(0, 0).Ct, 9);
            // Switching the row to manual and saving writes threshold 25 into the Ct setting that
            // the next Analyze reads.
            row.AutomaticThreshold = false;
            row.Threshold = 25;
            editor.Save();
            UIServiceDataProvider.Analyze(exp);

            Assert.Equal(20.5, exp.Analysis.Result.GetWcResult(0, 0).Ct, 9);
        }

        [Fact]
        public void AUsedStageThatIsNoLongerACycleStageIsPassedOver()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            SetWell(exp, 0, "u", t, AssayTaskType.NoneUnknown, 0, 20);
            // The run method view model edits exp.Run_Program directly, so stages Hold, Cycle,
            // Melt become Cycle, Melt, Melt.
            var runMethod = new RunMethodViewModel(new ExperimentWrap(exp));
            runMethod.RunStages.Add(UIServiceDataProvider.CreateDefalutRunStage(exp, RunStageType.Melt));
            runMethod.RunStages.RemoveAt(0);
            // The readings move to stage 0, where the cycle stage now sits, and the Ct is still
            // expected to come from them.
            exp.RawData.ForEach(r => r.StageIndex = 0);

            UIServiceDataProvider.Analyze(exp);

            // The setting still names stage 1, now the melt stage.
            Assert.Equal(new[] { 1 }, exp.Analysis.Setting.CtSetting.UsedStages);
            Assert.Equal(20.5, exp.Analysis.Result.GetWcResult(0, 0).Ct, 9);
        }

        [Fact]
        public void AWellWithoutASampleIsAReplicateOfItsOwnOutsideTheRelativeQuantity()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            var g = AddDetector(exp, "G", 2, 25);
            exp.Analysis.Setting.RqSetting.EndogenousControlDetectors = new[] { "G" };
            exp.Analysis.Setting.RqSetting.ReferenceSampleId = "ref";
            SetWell(exp, 0, "ref", t, AssayTaskType.NoneUnknown, 0, 24);
            SetWell(exp, 0, "ref", g, AssayTaskType.NoneUnknown, 0, 20);
            // Wells 1 and 2 carry no sample. If they were pooled, their T mean would be 22 instead
            // of 20.5 and 23.5.
            SetWell(exp, 1, null, t, AssayTaskType.NoneUnknown, 0, 20);
            SetWell(exp, 1, null, g, AssayTaskType.NoneUnknown, 0, 20);
            SetWell(exp, 2, "", t, AssayTaskType.NoneUnknown, 0, 23);

            UIServiceDataProvider.Analyze(exp);

            var result = exp.Analysis.Result;
            Assert.Equal(20.5, exp.GetCtScResult(result.GetWcResult(1, 0)).CtMean, 9);
            Assert.Equal(23.5, exp.GetCtScResult(result.GetWcResult(2, 0)).CtMean, 9);
            // Only ref gets an RQ row: well 1 has both T and G but no sample, and it is left out.
            Assert.Equal("ref", result.RqResult.SdResults.Single().SampleId);
        }

        [Fact]
        public void SCurveFittingReadsTheCtFromTheFittedSigmoid()
        {
            var exp = NewExperiment();
            var t = AddDetector(exp, "T", 1, 25);
            SetWell(exp, 0, "u", t, AssayTaskType.NoneUnknown, 0, null);
            // A logistic curve with height 1000, midpoint at cycle 25 and a scale of 2 cycles is
            // added on top of the flat 100 of well 0, channel index 0.
            Func<int, double> sigmoid = x => 1000 / (1 + Math.Exp(-(x - 25) / 2.0));
            for (int c = 0; c < Cycles; c++)
                exp.RawData[c].Intensities[0][0] += sigmoid(c + 1);
            // The flag reaches the Ct setting only through Save.
            var editor = new CtAnalysisSettingViewModel(exp, exp.Analysis.Setting.CtSetting) { IsSCurveFittingEnabled = true };
            editor.Save();

            UIServiceDataProvider.Analyze(exp);

            // The sigmoid less its mean over cycles 3 to 15 crosses 25 where it is 25 above that mean;
            // the straight line between cycles 17 and 18 would cross 0.05 cycles earlier.
            double baseline = Enumerable.Range(3, 13).Average(sigmoid);
            Assert.Equal(25 - 2 * Math.Log(1000 / (baseline + 25) - 1), exp.Analysis.Result.GetWcResult(0, 0).Ct, 6);
        }

        /// <summary>
        /// A 2x6 plate as the editor makes it, its cycle stage read on two channels, every reading at 100.
        /// </summary>
        private static Experiment NewExperiment()
        {
            // A 2x6 plate has 12 wells, which matches the length of each Flat array.
            var exp = UIServiceDataProvider.GetNewExperiment(ExperimentType.Standard, new PlateType(2, 6));
            for (int c = 0; c < Cycles; c++)
                exp.RawData.Add(new RawFlrData { StageIndex = 1, CycleIndex = c, Intensities = new[] { Flat(), Flat() } });
            return exp;
        }

        private static double[] Flat()
        {
            return Enumerable.Repeat(100.0, 12).ToArray();
        }

        /// <summary>
        /// A target with one assay on a 1-based channel, its threshold set by hand (none: no setting).
        /// </summary>
        private static Assay AddDetector(Experiment exp, string name, byte channel, double? threshold)
        {
            var detector = new Detector { Name = name };
            detector.Assays.Add(new Assay { Name = name, Dye = new Dye("Dye" + channel, channel, false) });
            exp.Detector_Collection.Add(detector);
            // ChannelIndex is 0-based, one below the dye's channel, and is the same index SetWell
            // writes raw readings under.
            if (threshold != null) exp.Analysis.Setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting
            {
                DetectorName = name, ChannelIndex = (byte)(channel - 1), Threshold = threshold.Value, AutomaticBaseline = true
            });
            return detector.Assays[0];
        }

        /// <summary>
        /// Gives a well its sample and task, and a curve that rises by 50 a cycle after rampStart
        /// (none: stays flat).
        /// </summary>
        private static void SetWell(Experiment exp, int index, string sample, Assay assay, AssayTaskType task, double known, double? rampStart)
        {
            var well = exp.Plate.Wells[index];
            well.SampleId = sample;
            // Each call adds a new DetectorTask, so one well can carry tasks for two targets.
            well.Tasks.Add(new DetectorTask { DetectorName = assay.Detector.Name, AssayTasks = { new AssayTask { Assay = assay, TaskType = task, KnownConcentration = known } } });
            for (int c = 0; c < Cycles && rampStart != null; c++)
                exp.RawData[c].Intensities[assay.ChannelIndex][index] += Math.Max(0, 50 * (c + 1 - rampStart.Value));
        }
    }
}
