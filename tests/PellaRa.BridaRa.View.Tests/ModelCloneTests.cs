/*
 * Checks DeepClone, AreEqual and PartEqual on the experiment model and its parts. Clones must
 * compare equal to their source, and their internal links must point at the clone's own objects.
 * Edits to a clone must leave the source unchanged and make the two unequal. PartEqual must ignore
 * run state, raw data and analysis settings. Standalone clones of a single part keep the parent
 * references they do not own. The dye column editor works on copies and changes the real dyes only
 * when its changes are accepted.
 */
using System;
using System.Drawing;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.ViewModels;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    public class ModelCloneTests
    {
        /// <summary>
        /// A 2x3 plate with one two-dye target, a standard in A1, a sample, a 40-cycle stage and a
        /// Ct setting.
        /// </summary>
        private static Experiment NewExperiment()
        {
            // PlateType(2, 3) gives six positions, which matches the six wells added below.
            var e = new Experiment { Plate = new Plate { PlateType = new PlateType(2, 3) } };
            e.Dye_Collection.AddRange(new[] { new Dye("FAM", 1, false), new Dye("VIC", 2, false) });
            var detector = new Detector { Name = "GAPDH" };
            detector.Assays.Add(new Assay { Name = "GAPDH-FAM", Dye = e.Dye_Collection[0], TubeName = "T1" });
            detector.Assays.Add(new Assay { Name = "GAPDH-VIC", Dye = e.Dye_Collection[1], TubeName = "T1" });
            detector.Assays[0].Properties.Set("Unit", "copies");
            e.Detector_Collection.Add(detector);
            for (short i = 0; i < 6; i++) e.Plate.Wells.Add(new Well(i) { Plate = e.Plate });
            var task = new DetectorTask { DetectorName = "GAPDH" };
            // Only well 0 (A1) has a task: a standard on the second assay, whose dye is VIC, with
            // known concentration 100.
            task.AssayTasks.Add(new AssayTask { Assay = detector.Assays[1], TaskType = AssayTaskType.Standard, KnownConcentration = 100 });
            e.Plate.Wells[0].Tasks.Add(task);
            e.Sample_Collection.Add(new Sample { SampleId = "S1", SampleName = "liver" });
            var stage = new RunStage { StageType = RunStageType.Cycle, CycleCount = 40 };
            stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 15 });
            e.Run_Program.Stages.Add(stage);
            e.Analysis.Setting = new AnalysisSetting();
            e.Analysis.Setting.CtSetting.UsedStages = new[] { 1 };
            e.Analysis.Setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting { DetectorName = "GAPDH", Threshold = 0.1 });
            return e;
        }

        [Fact]
        public void ExperimentCloneIsEqualPointsIntoItselfAndLeavesSourceAlone()
        {
            var source = NewExperiment();
            var clone = source.DeepClone();

            Assert.True(clone.AreEqual(source));
            var detector = clone.Detector_Collection[0];
            // Each link in the clone must lead back into the clone: the assay to its detector, the
            // dye, the task's assay, the well's plate and the step's stage.
            Assert.Same(detector, detector.Assays[1].Detector);
            Assert.Same(clone.Dye_Collection[1], detector.Assays[1].Dye);
            Assert.Same(detector.Assays[1], clone.Plate.Wells[0].Tasks[0].AssayTasks[0].Assay);
            Assert.Same(clone.Plate, clone.Plate.Wells[5].Plate);
            Assert.Same(clone.Run_Program.Stages[0], clone.Run_Program.Stages[0].Steps[0].Stage);

            detector.Assays[1].Name = "ACTB-VIC";
            detector.Assays[0].Properties.Set("Unit", "ng");
            clone.Dye_Collection[1].Channel = 3;
            clone.Plate.Wells[0].Tasks[0].AssayTasks[0].KnownConcentration = 5;
            clone.Sample_Collection[0].Properties.Set("Tissue", "liver");
            clone.Run_Program.Stages[0].Steps[0].TargetTemp = 60;
            clone.Analysis.Setting.CtSetting.UsedStages[0] = 2;
            clone.Analysis.Setting.CtSetting.AssaySettings[0].Threshold = 0.5;

            var fresh = NewExperiment();
            // The source is compared with a freshly built experiment instead of with itself, so
            // any edit that leaked from the clone would show. CtSetting is checked separately
            // because PartEqual does not cover analysis settings.
            Assert.True(source.PartEqual(fresh));
            Assert.True(source.Analysis.Setting.CtSetting.AreEqual(fresh.Analysis.Setting.CtSetting));
            Assert.Same(source.Detector_Collection[0].Assays[1], source.Plate.Wells[0].Tasks[0].AssayTasks[0].Assay);
            Assert.Same(source.Dye_Collection[1], source.Detector_Collection[0].Assays[1].Dye);
        }

        [Fact]
        public void AnyEditMakesExperimentsUnequalAndPartEqualSkipsRunAndAnalysis()
        {
            // Each of these edits is to setup data, so it must make PartEqual false as well as
            // AreEqual.
            var setupEdits = new Action<Experiment>[]
            {
                e => e.Experiment_Property.Comment = "x",
                e => e.Calibration.PassiveReferenceDyeName = "ROX",
                e => e.Detector_Collection[0].IsEndogenousControl = true,
                e => e.Detector_Collection[0].Assays[0].RenderSetting.BackColor = Color.Red,
                e => e.Detector_Collection[0].Assays[0].Properties.Remove("Unit"),
                e => e.Dye_Collection.Add(new Dye("ROX", 4, true)),
                e => e.Plate.Wells[0].Tasks[0].AssayTasks[0].TaskType = AssayTaskType.Pos,
                e => e.Plate.Wells[2].Omit = true,
                e => e.Sample_Collection[0].SampleName = "heart",
                e => e.Run_Program.Stages[0].Steps[0].LadderSet = 1,
                e => e.Run_Program.Stages[0].Steps.Add(new RunStep()),
            };
            // Each of these edits is to run or analysis data, which PartEqual skips, so PartEqual
            // must stay true while AreEqual turns false.
            var runEdits = new Action<Experiment>[]
            {
                e => e.RunState = RunStatus.Analysed,
                e => e.RunInfo.Temps.Add(95),
                e => e.RawData.Add(new RawFlrData()),
                e => e.Analysis.Setting.CtSetting.IsSCurveFittingEnabled = true,
                e => e.Analysis.Setting.RqSetting.EndogenousControlDetectors = new[] { "GAPDH" },
                e => e.Analysis.Setting.SnpSetting.DetectorSettings.Add(new SnpDetectorAnalysisSetting()),
            };
            // Source and clone are rebuilt for every edit so that edits never add up. Contains
            // matches the same delegate instances that are held in runEdits.
            foreach (var edit in setupEdits.Concat(runEdits))
            {
                var source = NewExperiment();
                var clone = source.DeepClone();
                edit(clone);
                Assert.False(source.AreEqual(clone));
                Assert.Equal(runEdits.Contains(edit), source.PartEqual(clone));
            }
        }

        [Fact]
        public void StandaloneClonesKeepReferencesTheyDoNotOwn()
        {
            var e = NewExperiment();
            var plate = e.Plate.DeepClone();
            var assay = e.Detector_Collection[0].Assays[0];
            var assayCopy = assay.DeepClone();
            var step = e.Run_Program.Stages[0].Steps[0];

            // The standalone assay, plate and step clones still point at the original detector,
            // assay and stage.
            Assert.Same(assay.Detector, assayCopy.Detector);
            Assert.Same(e.Plate.Wells[0].Tasks[0].AssayTasks[0].Assay, plate.Wells[0].Tasks[0].AssayTasks[0].Assay);
            Assert.Same(step.Stage, step.DeepClone().Stage);
            assayCopy.Dye.Name = "HEX";
            // The assay clone has its own dye, so renaming it to HEX leaves the source dye as FAM.
            Assert.Equal("FAM", assay.DyeName);
            Assert.False(assay.AreEqual(assayCopy));
            plate.Wells[0].SampleId = "S1";
            Assert.False(plate.AreEqual(e.Plate));
            Assert.Null(e.Plate.Wells[0].SampleId);
        }

        [Fact]
        public void SettingClonesAreIndependentAndCompareEveryMember()
        {
            var ct = new CtAssayAnalysisSetting { DetectorName = "GAPDH", BaselineEnd = 15 };
            var ctCopy = ct.DeepClone();
            ctCopy.BaselineEnd = 12;
            Assert.Equal(15, ct.BaselineEnd);
            Assert.False(ct.AreEqual(ctCopy));

            var std = new StandardCurveSetting();
            std.ImportedSetting.UsedAssays.Add(new ImportedStdCurveUsedAssay { AssayName = "GAPDH-FAM" });
            var stdCopy = std.DeepClone();
            Assert.True(std.AreEqual(stdCopy));
            stdCopy.ImportedSetting.UsedAssays[0].ImportedAssayId = 2;
            Assert.False(std.AreEqual(stdCopy));

            var melt = new MeltAssayAnalysisSetting { Assay = new Assay(), MinTm = 70 };
            var meltCopy = melt.DeepClone();
            meltCopy.PeakSpace = 2;
            Assert.False(melt.AreEqual(meltCopy));
            // Two default HRM settings compare equal. Each other pair here differs in exactly one
            // member.
            Assert.True(new HRMAssayAnalysisSetting().AreEqual(new HRMAssayAnalysisSetting()));
            Assert.False(new WellBaselineSetting().AreEqual(new WellBaselineSetting { UseDetectorSetting = true }));
            Assert.False(new SnpDetectorAnalysisSetting().AreEqual(new SnpDetectorAnalysisSetting { CycleIndex = 30 }));

            var study = new GeneStudyInfo { StudyName = "s", RqSetting = new RqAnalysisSetting { EndogenousControlDetectors = new[] { "GAPDH" } } };
            var studyCopy = study.DeepClone();
            studyCopy.RqSetting.EndogenousControlDetectors[0] = "ACTB";
            // The detector name array is copied, not shared, so writing into the copy leaves the
            // source as GAPDH.
            Assert.Equal("GAPDH", study.RqSetting.EndogenousControlDetectors[0]);
            Assert.False(study.AreEqual(studyCopy));
        }

        [Fact]
        public void InstrumentCollectionsCloneTheirItems()
        {
            var pmts = new PMTInfoCollection { new PMTInfo { SerialNo = "P1", Sensitivity = 1 } };
            var pmtCopy = pmts.DeepClone();
            pmtCopy[0].Sensitivity = 2;
            Assert.Equal(1, pmts[0].Sensitivity);
            Assert.False(pmts.AreEqual(pmtCopy));

            var sets = new ProportionCollection { new ProportionSet { P1 = 1 } };
            var setCopy = sets.DeepClone();
            setCopy[0].P4 = 1;
            Assert.False(sets.AreEqual(setCopy));

            var currents = new CurrentCollection { new CurrentInfo { Channel = 0 }, new CurrentInfo { Channel = 1 } };
            var currentCopy = currents.DeepClone();
            Assert.True(currents.AreEqual(currentCopy));
            currentCopy.Reverse();
            // The two collections hold equal items, but in reversed order they compare unequal, so
            // the comparison goes item by item in order.
            Assert.False(currents.AreEqual(currentCopy));

            var stations = new InnerStationCollection { new InnerStationInfo { CurrentValue = 7 } };
            var stationCopy = stations.DeepClone();
            stationCopy[0].CurrentValue = 8;
            Assert.False(stations.AreEqual(stationCopy));
        }

        [Fact]
        public void DyeEditorWorksOnClonesUntilAccepted()
        {
            var dyes = new DyeCollection { new Dye("FAM", 1, false) };
            var editor = new CustomizeDyeColumnViewModel(dyes);

            // The editor's columns wrap copies, so the edit changes neither dyes[0] until changes
            // are accepted.
            editor.Columns[0].Channel = 2;
            Assert.Equal(1, dyes[0].Channel);
            Assert.True(editor.IsChanged());

            editor.AcceptChanges();
            Assert.Equal(2, dyes[0].Channel);
            // After acceptance the column still wraps its own copy, not the dye in the collection,
            // and the editor reports no pending change.
            Assert.NotSame(editor.Columns[0].Model, dyes[0]);
            Assert.False(editor.IsChanged());
        }
    }
}
