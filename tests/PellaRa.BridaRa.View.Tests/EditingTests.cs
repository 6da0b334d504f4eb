/*
 * Checks experiment editing through the view models that the screens use. Each test starts from a
 * new experiment made by UIServiceDataProvider, changes it through rows and editors, then asserts
 * on the model. Some view models write straight to the model, as base info rows and run stages do.
 * Others edit copies that reach the original only on Save or AcceptChange(s), and report
 * HasChanged or IsChanged until then. WithDetector adds a detector the way the screens do, and
 * must run before baseInfo.Detectors is used.
 */
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.CommonUtil.Extension;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.Services.ExperimentEditHelpers;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using PellaRa.BridaRa.View.Models;
using PellaRa.BridaRa.View.Models.Models;
using PellaRa.BridaRa.View.Models.ViewModels;
using PellaRa.BridaRa.View.Models.ViewModels.Analysis;
using PellaRa.BridaRa.View.ViewModels;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    /// <summary>
    /// The editing tests, each on an experiment from ExperimentEditor, edited through the view
    /// models and then checked on the model.
    /// </summary>
    public class EditingTests
    {
        private static Experiment NewExperiment()
        {
            // An 8x12 plate gives 96 wells, which the 96-long raw arrays in the plate query test
            // match.
            return UIServiceDataProvider.GetNewExperiment(ExperimentType.Standard, new PlateType(8, 12));
        }

        /// <summary>
        /// An experiment holding one new detector, added as the views add it: a row of the base
        /// info, written back on Converter2Experiment.
        /// </summary>
        private static Experiment WithDetector(out BaseInfoViewModel baseInfo)
        {
            var exp = NewExperiment();
            var wrap = new ExperimentWrap(exp);
            baseInfo = new BaseInfoViewModel(wrap);
            // GetNewDetector returns a model whose Detector holds one assay, and the row is built
            // around that assay and the experiment's dye list.
            var detector = UIServiceDataProvider.GetNewDetector(exp);
            baseInfo.Detectors.Add(new DetectorDisplayViewModels(exp.Dye_Collection.ToList(), detector, detector.Detector.Assays[0]));
            // Writes the rows back into exp.Detector_Collection, where the callers then find
            // Target1.
            wrap.FireConverter2Experiment();
            return exp;
        }

        [Fact]
        public void NewExperimentHasPlateDyesColumnsProgramAndSettings()
        {
            var exp = UIServiceDataProvider.GetNewExperiment(ExperimentType.HRM, new PlateType(4, 6));

            Assert.Equal(ExperimentType.HRM, exp.Experiment_Property.ExperimentType);
            // A 4x6 plate's 24 wells are indexed 0 to 23 row by row, so the last one is D6.
            Assert.Equal(Enumerable.Range(0, 24), exp.Plate.Wells.Select(w => (int)w.WellIndex));
            Assert.Equal("D6", exp.Plate.Wells[23].Name);
            // FAM is on 1-based channel 1, and a dye name that is not known gives -1.
            Assert.Equal(1, exp.Dye_Collection.GetChannelByDye("FAM"));
            Assert.Equal(-1, exp.Dye_Collection.GetChannelByDye("None"));
            Assert.Equal(new[] { KnownColumns.SampleId, KnownColumns.SampleName, KnownColumns.Color, KnownColumns.Age },
                exp.ColumnSetting.GetSampleColumns().Select(c => c.Name));
            Assert.Equal(new[] { RunStageType.Hold, RunStageType.Cycle, RunStageType.Melt }, exp.Run_Program.Stages.Select(s => s.StageType).ToArray());
            // Ct analysis reads stage 1 (the cycle stage) at step 1, and melt analysis reads stage
            // 2.
            Assert.Equal(new[] { 1 }, exp.Analysis.Setting.CtSetting.UsedStages);
            Assert.Equal(1, exp.Analysis.Setting.CtSetting.UsedStep);
            Assert.Equal(2, exp.Analysis.Setting.MeltSetting.UsedStageIndex);
            Assert.False(exp.IsArchivedExperiment() || exp.IsCrosstalkMeasurement() || exp.HasQuanResult());
            Assert.Null(exp.GetReferenceSampleId());

            // What the experiment view model reads from a new experiment, short of the WPF parts.
            var wrap = new ExperimentWrap(exp);
            Assert.Empty(new BaseInfoViewModel(wrap).Detectors);
            Assert.Equal(3, new RunMethodViewModel(wrap).RunStages.Count);
            Assert.Equal(0, new RunMonitorViewModel(new RuntimeInfoViewModel(exp), new RunInfoViewModel(exp)).RuntimeInfoViewModel.RunCycle);
            // A deep clone compares equal, which is the check the ladder test uses to see that an
            // edit reached the model.
            Assert.True(exp.AreEqual(exp.DeepClone()));
        }

        [Fact]
        public void NewDetectorIsEditedThroughItsRowAndWrittenBack()
        {
            BaseInfoViewModel baseInfo;
            var exp = WithDetector(out baseInfo);
            var row = baseInfo.Detectors[0];
            // Detector names start at Target1.
            Assert.Equal("Target1", exp.Detector_Collection.Single().Name);
            // CreateDetector names the next target Target2 from the names already present.
            Assert.Equal("Target2", ExperimentEditor.CreateDetector(exp).Name);

            // Row edits reach the model at once, with no write-back before the asserts.
            baseInfo.ExperimentName = "Run 1";
            row.TargetName = "GAPDH";
            // Choosing VIC moves the assay to channel index 1, which is shown as 1-based channel
            // 2.
            row.DyeName = "VIC";
            row.Remark = "control";
            // Ext2 is stored under that key in assay.Properties.
            row.Ext2 = "lot 7";
            row.IsEndogenousControl = true;

            Assert.Equal("Run 1", exp.Experiment_Property.Name);
            var assay = exp.Detector_Collection.Single(d => d.Name == "GAPDH").Assays.Single();
            Assert.Equal(1, assay.ChannelIndex);
            Assert.Equal("control", assay.Remark);
            Assert.Equal("lot 7", assay.Properties.Get("Ext2"));
            Assert.True(assay.Detector.IsEndogenousControl);
            // Row names join target and dye with " - ", while target select items use "-".
            Assert.Equal("GAPDH - VIC", row.Name);
            Assert.Equal(2, new AssaySelectViewModel(row).Channel);
            Assert.Equal("GAPDH-VIC", new TargetSelectItem(assay).Text);
            Assert.True(UIValidation.CheckTargetNameValid(baseInfo.Detectors));

            var second = UIServiceDataProvider.GetNewDetector(exp);
            baseInfo.Detectors.Add(new DetectorDisplayViewModels(exp.Dye_Collection.ToList(), second, second.Detector.Assays[0]));
            baseInfo.Detectors[1].TargetName = "GAPDH";
            // Two rows of different targets with the same name fail validation.
            Assert.False(UIValidation.CheckTargetNameValid(baseInfo.Detectors));

            // A bare Experiment gives null instead of a detector model.
            Assert.Null(UIServiceDataProvider.GetNewDetector(new Experiment()));
        }

        [Fact]
        public void TargetWithTwoAssaysIsNoDuplicateNameAndIsWrittenBackOnce()
        {
            var exp = NewExperiment();
            var detector = ExperimentEditor.CreateDetector(exp);
            // The detector now has two assays, so the first two rows share one Detector object.
            detector.Assays.Add(new Assay { Dye = exp.Dye_Collection[1], TubeName = "Tube1" });
            exp.Detector_Collection.Add(detector);
            exp.Detector_Collection.Add(ExperimentEditor.CreateDetector(exp));
            var baseInfo = new BaseInfoViewModel(new ExperimentWrap(exp));
            var rows = baseInfo.Detectors;

            Assert.Same(rows[0].Detector, rows[1].Detector);
            // Rows of the same target share its name without counting as duplicates.
            Assert.True(UIValidation.CheckTargetNameValid(rows));

            // Rows of one target parted by another target's row are written back as one target.
            rows.Move(1, 2);
            baseInfo.ExperimentWrap.FireConverter2Experiment();
            Assert.Equal(2, exp.Detector_Collection.Count);
            // The two assays stay on one detector instead of splitting into two targets with the
            // same name.
            Assert.Equal(2, detector.Assays.Count);
        }

        [Fact]
        public void TubeRenameIsReportedWithTheOldAssay()
        {
            BaseInfoViewModel baseInfo;
            WithDetector(out baseInfo);
            var row = baseInfo.Detectors[0];
            Assay before = null, after = null;
            // UpdateAssayInfo receives the assay as it was before the tube rename and as it is
            // after.
            row.UpdateAssayInfo = (o, n) => { before = o; after = n; };

            row.TubeName = "Tube A";

            Assert.Equal("Tube1", before.TubeName);
            // The old assay's detector still lists Tube1, so the old assay is a snapshot apart
            // from the live one.
            Assert.Equal("Tube1", before.Detector.Assays[0].TubeName);
            Assert.Equal("Tube A", after.TubeName);
            // The new assay is the row's own object.
            Assert.Same(row.Assay, after);
        }

        [Fact]
        public void TargetLibraryRenamesTubeGroupsAndSavesEachDetectorOnce()
        {
            var exp = NewExperiment();
            var detector = ExperimentEditor.CreateDetector(exp);
            // The detector now has three assays: the one CreateDetector made, in Tube1, this one
            // also in Tube1, and one in Tube2.
            detector.Assays.Add(new Assay { Dye = exp.Dye_Collection[1], TubeName = "Tube1" });
            detector.Assays.Add(new Assay { Dye = exp.Dye_Collection[3], TubeName = "Tube2" });
            exp.Detector_Collection.Add(detector);
            var library = new TargetLibraryViewModelList(exp.Dye_Collection.ToList(), exp.Detector_Collection);

            // Renaming Tube1 to Tube2, a name another tube group already holds, leaves the assay's
            // tube unchanged.
            library[0].TubeName = "Tube2";
            Assert.Equal("Tube1", detector.Assays[0].TubeName);
            // A rename applies to the whole tube group, so both Tube1 assays become Mix.
            library[0].TubeName = "Mix";
            library[2].DyeName = "Cy5";
            library[1].TargetName = "ACTB";

            Assert.Equal(new[] { "Mix", "Mix", "Tube2" }, detector.Assays.Select(a => a.TubeName));
            // tubeIndex is an assay's place within its tube: 0 and 1 in Mix, and 0 in Tube2.
            Assert.Equal(new[] { 0, 1, 0 }, library.Select(t => t.tubeIndex));
            // Cy5 is on 1-based channel 4.
            Assert.Equal(4, detector.Assays[2].Dye.Channel);
            // Save renames the detector once, even though three rows point at it.
            library.Save();
            Assert.Equal("ACTB", exp.Detector_Collection.Single().Name);
        }

        [Fact]
        public void RunStagesAndStepsAddedThroughTheViewModelsReachTheProgram()
        {
            var exp = NewExperiment();
            var runMethod = new RunMethodViewModel(new ExperimentWrap(exp));
            // Stage 1 of the default program is the cycle stage.
            var cycle = runMethod.RunStages[1];

            runMethod.RunStages.Add(UIServiceDataProvider.CreateDefalutRunStage(exp, RunStageType.Melt));
            // CreataDefaultRunStep makes the new step from cycle step 1.
            var copy = UIServiceDataProvider.CreataDefaultRunStep(exp, cycle.RunStage.Steps[1]);
            copy.TargetTemp = 72.04;
            cycle.Steps.Add(copy);
            // ExtionBeginCycle is set to 5 before CycleCount drops to 3, and the program then
            // holds 2.
            cycle.Steps[1].ExtionBeginCycle = 5;
            cycle.CycleCount = 3;
            // Removing the hold stage leaves Cycle and then Melt.
            runMethod.RunStages.RemoveAt(0);

            var program = exp.Run_Program.Stages;
            Assert.Equal(new[] { RunStageType.Cycle, RunStageType.Melt }, program.Select(s => s.StageType).ToArray());
            // The 72.04 set on the copy comes back as 72.
            Assert.Equal(new[] { 95.0, 60, 72 }, program[0].Steps.Select(s => s.TargetTemp));
            Assert.Same(program[0], program[0].Steps[2].Stage);
            Assert.True(program[0].Steps[2].IsScan);
            // StepIndex is 1-based, so the third step gets 3.
            Assert.Equal(3, copy.StepIndex);
            Assert.Equal(3, program[0].CycleCount);
            Assert.Equal(2, program[0].Steps[1].ExtionBeginCycle);
            Assert.True(program[1].Steps.Last().IsDissociation);
            // A new infinite stage holds one step at 4 degrees.
            Assert.Equal(4, ExperimentEditor.CreateRunStage(exp, RunStageType.Infinite).Steps.Single().TargetTemp);
        }

        [Fact]
        public void LadderTemperatureIsStoredAndRaisesItsOwnProperties()
        {
            var exp = NewExperiment();
            var step = new RunMethodViewModel(new ExperimentWrap(exp)).RunStages[1].Steps[1];
            // A deep clone taken before the edit shows that the edit changed only the live
            // experiment.
            var before = exp.DeepClone();
            var raised = new List<string>();
            step.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            step.LadderTemp2 = 70;
            // Setting the same value again raises no further events.
            step.LadderTemp2 = 70;

            // A single change raises both the ladder property and the combined LadderTempAll.
            Assert.Equal(new[] { "LadderTemp2", "LadderTempAll" }, raised);
            // LadderTemp2 is held at index 1.
            Assert.Equal(70, step.RunStep.GetLadderTemp(1));
            Assert.Equal("70", step.LadderTempAll);
            Assert.Null(before.Run_Program.Stages[1].Steps[1].GetLadderTemp(1));
            Assert.False(exp.AreEqual(before));
            // Index 5 is refused, and the call returns false.
            Assert.False(step.RunStep.SetLadderTemp(5, 80));
        }

        [Fact]
        public void SampleColumnsAreRenamedAndCellsParsedThroughTheirDefinitions()
        {
            var exp = NewExperiment();
            var editor = new CustomizeSampleColumnViewModel(exp.ColumnSetting.GetSampleColumns());
            // Column 3 is Age, the fourth of SampleId, SampleName, Color, Age.
            editor.Columns[3].Text = "Patient age";
            var age = exp.ColumnSetting.GetSampleColumns().Single(c => c.Name == KnownColumns.Age);
            Assert.Equal("Patient age", age.GetLocalizedName());
            // Under another culture, the column falls back to its name.
            Assert.Equal(KnownColumns.Age, age.GetLocalizedName("xx-XX"));

            var sample = new Sample { SampleId = "S1", SampleName = "Liver" };
            var cell = new EditableSampleCellWrap(new SampleViewModel(sample), KnownColumns.Age, age);
            // The Age definition stores 200 as "150", and the cell reads it back as the number
            // 150.
            cell.Value = "200";
            Assert.Equal("150", sample.Get(KnownColumns.Age));
            Assert.Equal(150, cell.Value);
            Assert.Equal("150", new SampleDataTableWrapModel(sample, age).Value);
            // Text that is not a number is kept as typed.
            cell.Value = "old";
            Assert.Equal("old", cell.Value);
            Assert.Equal("Liver", sample.Get(KnownColumns.SampleName));
            Assert.Equal("", age.Format(null));
        }

        [Fact]
        public void AddedDyeReachesTheExperimentOnlyWhenAccepted()
        {
            var exp = NewExperiment();
            var editor = new CustomizeDyeColumnViewModel(exp.Dye_Collection);

            // AddNew names the dye NewDye1 and reports a change, yet the experiment keeps its five
            // dyes until AcceptChanges.
            var added = editor.AddNew();
            Assert.Equal("NewDye1", added.Name);
            Assert.Equal(5, exp.Dye_Collection.Count);
            Assert.True(editor.IsChanged());

            editor.AcceptChanges();
            // The accepted dye lands at index 5, after the five dyes a new experiment has, and is
            // marked custom.
            Assert.Equal("NewDye1", exp.Dye_Collection[5].Name);
            Assert.True(exp.Dye_Collection[5].IsCustom);
        }

        [Fact]
        public void StudyInfoEditsShowAsChangesUntilAccepted()
        {
            var study = new GeneStudyInfoViewModel(new GeneStudyInfo { StudyName = "s" });
            study.StudyComment = "first pass";
            Assert.True(study.IsChanged());
            study.AcceptChange();
            Assert.False(study.IsChanged());
            // StudyComment is stored under its name in StudyInfo.Properties.
            Assert.Equal("first pass", study.StudyInfo.Properties.Get("StudyComment"));
        }

        [Fact]
        public void ClonedStandardAndPositiveControlKeepTheirNormalizedQuantity()
        {
            BaseInfoViewModel baseInfo;
            WithDetector(out baseInfo);
            var target = new TargetSelectViewModel(baseInfo.Detectors[0]) { TaskType = AssayTaskType.Pos, Quantity = 12345.67 };
            var standard = new TargetSelectViewModel(baseInfo.Detectors[0]) { TaskType = AssayTaskType.Standard, Quantity = 98765.4 };
            var unknown = new TargetSelectViewModel(baseInfo.Detectors[0]) { TaskType = AssayTaskType.NoneUnknown, Quantity = 5 };

            // Both Clone results match rounding to four significant figures: 12345.67 becomes
            // 12350 and 98765.4 becomes 98770.
            Assert.Equal(12350, target.Clone(null).Quantity);
            Assert.Equal(98770, standard.Clone(null).Quantity);
            // An unknown keeps no quantity, so the 5 set on it reads back as 0.
            Assert.Equal(0, unknown.Quantity);
            Assert.Equal("Positive Control", target.TaskName);
            Assert.Equal(0, ConcentrationHelper.NormalizeConcentration(double.NaN));
            // NaN and negative values both normalize to 0.
            Assert.Equal(0, ConcentrationHelper.NormalizeConcentration(-1));
        }

        [Fact]
        public void CtSettingChangesAloneAreSeenAndSaved()
        {
            var setting = NewExperiment().Analysis.Setting.CtSetting;
            // The setting comes from one experiment and the editor from another, and edits reach
            // setting only on Save.
            var editor = new CtAnalysisSettingViewModel(NewExperiment(), setting);

            // Stage 1 is already the default, so this assignment counts as no change.
            editor.UsedStages = new[] { 1 };
            Assert.False(editor.HasChanged());
            editor.IsSCurveFittingEnabled = true;
            Assert.True(editor.HasChanged());
            editor.IsSCurveFittingEnabled = false;
            // With fitting switched back off, the new algorithm name alone is checked as a change.
            editor.AlgorithmName = "Threshold";
            Assert.True(editor.HasChanged());

            editor.Save();
            Assert.Equal("Threshold", setting.AlgorithmName);
            Assert.False(editor.HasChanged());
        }

        [Fact]
        public void AssayThresholdAndWellBaselineAreEditedAndSaved()
        {
            BaseInfoViewModel baseInfo;
            var exp = WithDetector(out baseInfo);
            // Threshold 0.12345 is the value the editor starts from, so it reports no change at
            // first.
            var assaySetting = new CtAssayAnalysisSetting { DetectorName = "Target1", ChannelIndex = 0, Threshold = 0.12345, AutomaticBaseline = true };
            exp.Analysis.Setting.CtSetting.AssaySettings.Add(assaySetting);
            var editor = new CtAnalysisSettingViewModel(exp, exp.Analysis.Setting.CtSetting);
            var assay = editor.DetectorCtSettings.Single();
            var wellSetting = new WellBaselineSetting { WellIndex = 0, UseDetectorSetting = true, AutomaticBaseline = true };
            // The well row follows the assay row because UseDetectorSetting is set.
            var well = new WellBaselineSettingViewModel(wellSetting, assay);

            Assert.Equal("Target1-FAM", assay.DisplayName);
            Assert.False(editor.HasChanged());
            assay.Threshold = 0.5;
            assay.BaselineStart = 3;
            assay.BaselineEnd = 12;
            assay.AutomaticBaseline = false;
            Assert.True(editor.HasChanged());
            // Save writes the assay row back into assaySetting.
            editor.Save();

            Assert.Equal(0.5, assaySetting.Threshold);
            Assert.False(assaySetting.AutomaticBaseline);
            // The assay row's edits show on the linked well row, and the well row's Save copies
            // the range of 3 to 12 and the manual baseline.
            Assert.True(well.HasChanged());
            well.Save();
            Assert.Equal(new[] { 3, 12 }, new[] { wellSetting.BaselineStart, wellSetting.BaselineEnd });
            Assert.False(wellSetting.AutomaticBaseline);
        }

        [Fact]
        public void ImportedStandardCurveUseIsEditedAndSaved()
        {
            BaseInfoViewModel baseInfo;
            var exp = WithDetector(out baseInfo);
            var setting = new StandardCurveSetting();
            // This sets up one imported curve with assay id 4, and one assay that uses imported
            // curves.
            setting.ImportedSetting.ImportedAssays.Add(new ImportedStdCurveAssay { AssayId = 4, DetectorName = "HBV", DyeName = "FAM" });
            setting.ImportedSetting.UsedAssays.Add(new ImportedStdCurveUsedAssay { DetectorName = "Target1", ChannelIndex = 0 });
            var editor = new StdAnalysisSettingViewModel(exp, setting);

            editor.IsUsedImportedSetting = true;
            // The used assay picks imported curve 4.
            editor.ImportedStdCurveUsedItemList[0].ImportedAssayId = 4;
            Assert.True(editor.HasChanged());
            editor.Save();

            Assert.True(setting.IsUsedImportedSetting);
            Assert.Equal(4, setting.ImportedSetting.UsedAssays.Single().ImportedAssayId);
            // Picking another id after Save shows as a change again.
            editor.ImportedStdCurveUsedItemList[0].ImportedAssayId = 5;
            Assert.True(editor.HasChanged());
            Assert.Equal("Target1-FAM", editor.ImportedStdCurveUsedItemList[0].DisplayName);
            Assert.Equal("HBV-FAM", editor.ComboxItemSourceList[0].DisplayName);
        }

        [Fact]
        public void SnpMeltAndHrmAssaySettingsAreEditedOnCopiesAndSaved()
        {
            BaseInfoViewModel baseInfo;
            var assay = WithDetector(out baseInfo).Detector_Collection[0].Assays[0];
            var snp = new SnpDetectorAnalysisSetting { DetectorName = "Target1", tubeName = "Tube1" };
            // Each editor edits a copy, so snp stays unchanged until Save.
            var snpEditor = new SnpDetectorAnalysisSettingViewModel(snp) { IsKeepManualCalls = true, DataKind = SnpAnalysisDataKind.Fluorescence };
            var melt = new MeltAssayAnalysisSetting { Assay = assay, MinTem = 60, MaxTem = 90 };
            // MinTem 95 is set before MaxTem 50, and the pair saved is 90 and 90.
            var meltEditor = new MeltAssayAnalysisSettingViewModel(melt) { MinTem = 95, MaxTem = 50 };
            var hrm = new HRMAssayAnalysisSetting { Assay = assay, PreMeltStart = 70 };
            // "72.5" parses as a number, but "warm" does not, so PreMeltStart stays at 70.
            var hrmEditor = new HRMAssayAnalysisSettingViewModel(hrm) { PreMeltStop = "72.5", PreMeltStart = "warm" };

            Assert.True(snpEditor.HasChanged() && meltEditor.IsChanged() && hrmEditor.IsChanged());
            Assert.False(snp.IsKeepManualCalls);
            snpEditor.Save();
            meltEditor.AcceptChange();
            hrmEditor.AcceptChange();

            Assert.Equal(SnpAnalysisDataKind.Fluorescence, snp.DataKind);
            Assert.Equal(new[] { 90.0, 90.0 }, new[] { melt.MinTem, melt.MaxTem });
            Assert.Equal(new[] { 70, 72.5 }, new[] { hrm.PreMeltStart, hrm.PreMeltStop });
            Assert.Equal("Target1 - FAM", meltEditor.DisplayName);
            // After saving, none of the three editors reports a change.
            Assert.False(snpEditor.HasChanged() || meltEditor.IsChanged() || hrmEditor.IsChanged());
        }

        [Fact]
        public void QcRuleTakesOnlyANewNumber()
        {
            var rule = new QcRule { Description = "Ct SD", DisplayValue = "0.5" };
            var vm = new QcRuleViewModel(rule);
            var raised = 0;
            vm.PropertyChanged += (s, e) => raised++;

            // Only the first value changes the rule: "0.30" is the same number and "high" is not a
            // number, so exactly one event is raised.
            vm.Value = "0.3";
            vm.Value = "0.30";
            vm.Value = "high";

            Assert.Equal("0.3", rule.DisplayValue);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void RunMonitorAndReadingsShowTheExperimentsRun()
        {
            var exp = NewExperiment();
            exp.RuntimeInfo.RunCycle = 12;
            exp.RunInfo.SerialNo = "QX-1";
            exp.RawData.Add(new RawFlrData { StageIndex = 1, CycleIndex = 0 });
            var monitor = new RunMonitorViewModel(new RuntimeInfoViewModel(exp), new RunInfoViewModel(exp));
            var readings = new RawFlrDataCollectionViewModel(exp.RawData);
            // The readings view keeps its one reading after RawData is cleared.
            exp.RawData.Clear();

            Assert.Equal(12, monitor.RuntimeInfoViewModel.RunCycle);
            Assert.Equal("QX-1", monitor.RunInfoViewModel.SerialNo);
            Assert.Single(readings);
        }

        [Fact]
        public void InstrumentEditorsChangeTheOriginalOnlyOnSave()
        {
            var pmts = new PMTInfoCollection { new PMTInfo { SerialNo = "P1", Sensitivity = 1 } };
            var proportions = new ProportionCollection { new ProportionSet { P1 = 1 } };
            var currents = new CurrentCollection { new CurrentInfo { Channel = 2, CurrentValue = 10 } };
            var stations = new InnerStationCollection { new InnerStationInfo { Channel = 0, CurrentValue = 7 } };
            var pmtEditor = new PMTInfosViewModel(pmts);
            var proportionEditor = new ProportionInfoViewModel(proportions);
            var currentEditor = new CurrentInfoViewModels(currents);
            var stationEditor = new InnerStationViewModels(stations);

            pmtEditor[0].Sensitivity = 2;
            proportionEditor[0].P4 = 0.5;
            currentEditor[0].CurrentValue = 12;
            stationEditor[0].CurrentValue = 8;
            Assert.True(pmtEditor.HasChanged() && proportionEditor.HasChanged() && currentEditor.HasChanged() && stationEditor.HasChanged());
            // Edits stay on the editors' copies until Save.
            Assert.Equal(10, currents[0].CurrentValue);
            pmtEditor.Save();
            proportionEditor.Save();
            currentEditor.Save();
            stationEditor.Save();

            Assert.Equal(new[] { 2, 0.5, 12, 8 }, new[] { pmts[0].Sensitivity, proportions[0].P4, currents[0].CurrentValue, stations[0].CurrentValue });
            // Edits after a save reach the original only on the next save.
            pmtEditor[0].Sensitivity = 3;
            proportionEditor[0].P4 = 0.7;
            currentEditor[0].CurrentValue = 13;
            stationEditor[0].CurrentValue = 9;
            Assert.True(pmtEditor.HasChanged() && proportionEditor.HasChanged() && currentEditor.HasChanged() && stationEditor.HasChanged());
            // A current on channel 2 shows as F3.
            Assert.Equal("F3", currentEditor[0].DisplayIndex);
            Assert.Equal("F1", proportionEditor[0].Pname);
        }

        [Fact]
        public void UserRowReadsAndSetsTheUsersTypeAndDisabledState()
        {
            var user = new AppUser { UserName = "ann", UserType = (int)UserType.Operator };
            var row = new AppUserModel(user);
            var permission = new AppUserPermissionModel(row, PermissionItems.ExportData) { IsSelected = true };

            // Setting the localized text of IsDisable marks the user disabled, and setting Disable
            // (0) clears that.
            row.DisabledName = I18nHelper.GetEnumText(UserDisabled.IsDisable);
            Assert.True(user.IsDisabled);
            row.UserDisabledInt = (int)UserDisabled.Disable;
            Assert.False(user.IsDisabled);
            Assert.True(row.CanEnabled);
            Assert.Equal(I18nHelper.GetEnumText(UserType.Operator), row.UserTypeNm);
            Assert.Same(row, permission.Parent);
        }

        [Fact]
        public void PlateQueriesFollowTheWellTasks()
        {
            BaseInfoViewModel baseInfo;
            var exp = WithDetector(out baseInfo);
            var fam = exp.Detector_Collection[0].Assays[0];
            var cy5 = new Assay { Dye = exp.Dye_Collection[4], TubeName = "Tube1" };
            // Cy5 becomes a second assay on Target1, so both well tasks share one detector task.
            exp.Detector_Collection[0].Assays.Add(cy5);
            exp.Plate.Wells[0].SampleId = "S1";
            exp.Plate.Wells[0].Tasks.AddAssayTask(fam, AssayTaskType.Standard, 100);
            exp.Plate.Wells[0].Tasks.AddAssayTask(cy5, AssayTaskType.NoneUnknown, 0);
            // Raw arrays sit at channel indices 0 and 2, and index 1 is null.
            exp.RawData.Add(new RawFlrData { Intensities = new[] { new double[96], null, new double[96] } });
            var sc = new CtScResult { SampleId = "S1", Assay = cy5, TaskType = AssayTaskType.NoneUnknown };
            exp.Analysis.Result.ScResults.Add(sc);
            exp.Analysis.Setting.RqSetting.EndogenousControlDetectors = new[] { "Target1" };

            Assert.Equal("Target1", exp.Plate.Wells[0].Tasks.Single().DetectorName);
            // Used channels are 1-based: FAM is 1 and Cy5 is 4.
            Assert.Equal(new byte[] { 1, 4 }, exp.GetPlateUsedChannels());
            // Sampling channels also include channels 1 and 3 from the raw data.
            Assert.Equal(new[] { 1, 3, 4 }, exp.GetSamplingChannels());
            exp.Experiment_Property.PassiveReferenceDyeName = "VIC";
            // A passive reference dye, VIC, adds its channel 2.
            Assert.Equal(new[] { 1, 2, 3, 4 }, exp.GetSamplingChannels());
            Assert.Same(exp.Detector_Collection[0], exp.Plate.GetUsedDetectors().Single());
            // Well 0 with channel index 3, Cy5's, maps to the S1 Cy5 unknown replicate group.
            Assert.Same(sc, exp.GetCtScResult(new CtWcResult { WellIndex = 0, ChannelIndex = 3 }));
            // Well 1 has no sample, so no replicate group is found for it.
            Assert.Null(exp.GetCtScResult(new CtWcResult { WellIndex = 1, ChannelIndex = 3 }));
            Assert.Null(exp.GetCtScResult(null));
            Assert.True(exp.Analysis.Setting.RqSetting.IsEndogenousControl("Target1"));
            Assert.False(exp.Analysis.Setting.RqSetting.IsEndogenousControl("ACTB"));
            // Unlike a new experiment, this one now counts as archived.
            Assert.True(exp.IsArchivedExperiment());
        }
    }
}
