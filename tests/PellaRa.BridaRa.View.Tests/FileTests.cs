/*
 * Tests saving and opening experiments as .pcr files and in the Android JSON form, plus templates
 * and the sample look-up. xUnit builds a new instance per test, so each test gets a fresh random
 * folder set as BRIDARA_SETTINGS_DIR in the constructor, and Dispose clears the variable and
 * deletes the folder with everything written under it. NewExperiment builds a small relative
 * experiment by hand on a plate of any size; AnalyseSaveAndOpen adds readings to it, analyses it
 * and round-trips it through a file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    /// <summary>
    /// Experiment files, the Android form, templates and the sample look-up, with the settings
    /// folder pointed at a temporary folder.
    /// </summary>
    public class FileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public FileTests()
        {
            Directory.CreateDirectory(_dir);
            // Templates and samples.json are then read and written under this folder, as the
            // template and sample tests check.
            Environment.SetEnvironmentVariable("BRIDARA_SETTINGS_DIR", _dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BRIDARA_SETTINGS_DIR", null);
            // The recursive delete removes every file the test wrote.
            Directory.Delete(_dir, true);
        }

        private static Experiment NewExperiment(string name, int rows, int columns)
        {
            // The plate starts with no wells; the loop below adds them.
            var e = new Experiment { Plate = new Plate { PlateType = new PlateType(rows, columns) } };
            e.Experiment_Property.Name = name;
            e.Experiment_Property.ExperimentType = ExperimentType.Relative;
            e.Dye_Collection.Add(new Dye("FAM", 1, false));
            e.Dye_Collection.Add(new Dye("VIC", 2, true));
            var detector = new Detector { Name = "GAPDH", IsEndogenousControl = true };
            detector.Assays.Add(new Assay { Name = "GAPDH-1", Dye = e.Dye_Collection[0], RenderSetting = { BackColor = Color.Red } });
            detector.Assays.Add(new Assay { Name = "GAPDH-2", Dye = e.Dye_Collection[1] });
            e.Detector_Collection.Add(detector);
            e.Sample_Collection.Add(new Sample { SampleId = "S1", SampleName = "Liver", Properties = { { "Age", "3" } } });
            // One well per position, each with one GAPDH task: even wells use GAPDH-1 on FAM, odd
            // wells GAPDH-2 on VIC, and well i's known concentration is i, so well 0's is 0.
            for (short i = 0; i < rows * columns; i++)
            {
                // Each well points back at the plate, a link the round-trip test expects to be
                // restored.
                var well = new Well(i) { Plate = e.Plate, SampleId = "S1" };
                var task = new DetectorTask { DetectorName = "GAPDH" };
                task.AssayTasks.Add(new AssayTask { Assay = detector.Assays[i % 2], TaskType = AssayTaskType.Standard, KnownConcentration = i });
                well.Tasks.Add(task);
                e.Plate.Wells.Add(well);
            }
            var stage = new RunStage { StageType = RunStageType.Cycle, CycleCount = 40 };
            stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 15 });
            stage.Steps.Add(new RunStep { TargetTemp = 60, HoldingSeconds = 30, IsScan = true, ExtionBeginCycle = 5 });
            e.Run_Program.Stages.Add(stage);
            e.RunInfo.Program = e.Run_Program;
            e.RunInfo.StartTime = new DateTime(2024, 5, 1, 9, 30, 0);
            // One reading of one channel with two values, enough for raw data to round-trip.
            e.RawData.Add(new RawFlrData { StageIndex = 0, CycleIndex = 1, Intensities = new[] { new[] { 1.5, 2.5 } } });
            e.Analysis.Setting = new AnalysisSetting();
            e.Analysis.Setting.CtSetting.UsedStages = new[] { 0 };
            e.Analysis.Setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting { DetectorName = "GAPDH", Threshold = 0.2 });
            return e;
        }

        [Fact]
        public void ExperimentSavedAndOpenedComesBackWhole()
        {
            var e = NewExperiment("Run 1", 2, 3);
            string path = Path.Combine(_dir, "run1.pcr");

            UIServiceDataProvider.SaveExperiment(e, path);
            var opened = UIServiceDataProvider.OpenExperiment(path);

            // AreEqual compares content; the Assert.Same checks below need the cross-references
            // rebuilt as shared objects, not separate copies.
            Assert.True(e.AreEqual(opened));
            var detector = opened.Detector_Collection[0];
            Assert.Same(detector, detector.Assays[1].Detector);
            // Well 5 is odd, so its task uses GAPDH-2, which must be the same instance as the
            // detector's second assay.
            Assert.Same(detector.Assays[1], opened.Plate.Wells[5].Tasks[0].AssayTasks[0].Assay);
            Assert.Same(opened.Dye_Collection[1], detector.Assays[1].Dye);
            Assert.Same(opened.Plate, opened.Plate.Wells[4].Plate);
            Assert.Same(opened.Run_Program.Stages[0], opened.Run_Program.Stages[0].Steps[1].Stage);
            Assert.Same(opened.Run_Program, opened.RunInfo.Program);
        }

        /// <summary>
        /// Gives the experiment 40 cycles read on both channels, well w rising by 50 a cycle from
        /// cycle 25 - w, analyses it, saves it and opens it again.
        /// </summary>
        private Experiment AnalyseSaveAndOpen(Experiment e)
        {
            // Cycles run from 1 to 40 here, with CycleIndex equal to the cycle number; well w
            // reads 100 + 50 × (c - 25 + w) once that is positive.
            e.RawData = Enumerable.Range(1, 40).Select(c => new RawFlrData
            {
                CycleIndex = c,
                Intensities = Enumerable.Repeat(Enumerable.Range(0, 6).Select(w => 100 + Math.Max(0, 50.0 * (c - 25 + w))).ToArray(), 2).ToArray()
            }).ToList();
            e.Analysis.Setting.CtSetting.AssaySettings[0].AutomaticBaseline = true;
            UIServiceDataProvider.Analyze(e);
            string path = Path.Combine(_dir, "analysed.pcr");
            // Saving after analysis lets the tests check that analysis results survive the file.
            UIServiceDataProvider.SaveExperiment(e, path);
            return UIServiceDataProvider.OpenExperiment(path);
        }

        [Fact]
        public void AnalysedExperimentKeepsTheStandardCurveOfEachAssay()
        {
            var e = NewExperiment("Run 1", 2, 3);
            var opened = AnalyseSaveAndOpen(e);

            var curves = opened.Analysis.Result.StdCurveResults;
            var assays = opened.Detector_Collection[0].Assays;
            // GAPDH-1's standards 2 and 4 cross its threshold of 0.2 at cycles 23.004 and 21.004.
            Assert.Equal(-2 / Math.Log10(2), curves[assays[0]].Slop, 9);
            // At log10(1) = 0 the line gives 23.004 + 2 = 25.004.
            Assert.Equal(25.004, curves[assays[0]].Intercept, 9);
            // GAPDH-2's intercept after reopening must equal the one computed before saving.
            Assert.Equal(e.Analysis.Result.StdCurveResults[e.Detector_Collection[0].Assays[1]].Intercept, curves[assays[1]].Intercept);
            // One curve per assay of the detector.
            Assert.Equal(2, curves.Count);
        }

        [Fact]
        public void AnalysedExperimentKeepsItsAmplificationCurves()
        {
            var opened = AnalyseSaveAndOpen(NewExperiment("Run 1", 2, 3));

            // Well 5, of GAPDH-2 on the second channel, is flat at 100 up to cycle 20 and reads 600 at cycle 30.
            var curve = opened.Analysis.CtData.GetIntensities(1, 5);
            // Index 19 holds cycle 20 and index 29 cycle 30, since readings start at cycle 1; 100
            // + 50 × (30 - 20) = 600.
            Assert.Equal(40, curve.Length);
            Assert.Equal(100, curve[19]);
            Assert.Equal(600, curve[29]);
            Assert.Equal(6, opened.Analysis.CtData.Intensities.Count);
        }

        [Fact]
        public void AndroidFormHoldsTheSetup()
        {
            string path = Path.Combine(_dir, "run1.json");

            UIServiceDataProvider.SaveAndroidExperiment(NewExperiment("Run 1", 2, 3), path);
            var opened = UIServiceDataProvider.OpenAndroidExperiment(path);

            Assert.Equal("Run 1", opened.Experiment_Property.Name);
            Assert.Equal(6, opened.Plate.Wells.Count);
            // Well 3 is odd, so its task is expected to reference GAPDH-2 itself after the JSON is
            // read.
            Assert.Same(opened.Detector_Collection[0].Assays[1], opened.Plate.Wells[3].Tasks[0].AssayTasks[0].Assay);
            Assert.Equal("VIC", opened.Detector_Collection[0].Assays[1].DyeName);
            Assert.Equal("Liver", opened.Sample_Collection[0].SampleName);
            Assert.Equal(60, opened.Run_Program.Stages[0].Steps[1].TargetTemp);
            // The Android form carries the setup only, so no raw readings appear in the file text.
            Assert.DoesNotContain("RawData", File.ReadAllText(path));
        }

        [Fact]
        public void TemplatesAreListedOpenedAndCountedPerWellCount()
        {
            // Small is a 2x3 plate saved with detectors and run program; Large is 8x12, 96 wells,
            // saved with the plate only.
            UIServiceDataProvider.SaveTemplate("Gene", "Small", NewExperiment("A", 2, 3), ExperTemplateContents.Detectors | ExperTemplateContents.RunProgram, true);
            UIServiceDataProvider.SaveTemplate("Virus", "Large", NewExperiment("B", 8, 12), ExperTemplateContents.Plate, false);

            // Category order is not fixed, so the result is sorted before comparing.
            Assert.Equal(new[] { "Gene", "Virus" }, UIServiceDataProvider.GetTemplateCategries().OrderBy(c => c));
            // ServiceMockImpl sees the same two templates as category and name pairs.
            var all = new ServiceMockImpl().GetAllTemplates();
            Assert.Equal(2, all.Count);
            Assert.Contains(new KeyValuePair<string, string>("Virus", "Large"), all);
            // Listing by well count, 96 here, returns only the Large template.
            Assert.Equal(new[] { "Large" }, UIServiceDataProvider.GetAllTemplates(96).Select(t => t.Name));

            var small = UIServiceDataProvider.OpenTemplate("Gene", "Small");
            Assert.Equal("GAPDH", small.Detector_Collection[0].Name);
            Assert.Equal(40, small.Run_Program.Stages[0].CycleCount);
            Assert.Equal(6, small.Plate.Wells.Count);
            // The template keeps the plate size but none of the wells' tasks, the samples or the
            // raw data.
            Assert.All(small.Plate.Wells, w => Assert.Empty(w.Tasks));
            Assert.Empty(small.Sample_Collection);
            Assert.Empty(small.RawData);
            Assert.True(File.Exists(Path.Combine(_dir, "Templates", "Gene", "Small.json")));
            // Opening Small once above has counted one use.
            Assert.Equal(1, UIServiceDataProvider.GetAllTemplates(6).Single().OpenCount);

            // Resetting the counts for 6-well templates sets Small's back to 0.
            UIServiceDataProvider.ClearUsedFrequency(6);
            Assert.Equal(0, UIServiceDataProvider.GetAllTemplates(6).Single().OpenCount);
        }

        [Fact]
        public void SampleIsLookedUpByIdAndAnUnknownIdGivesNoValues()
        {
            // samples.json in the settings folder maps a sample id to its field values.
            File.WriteAllText(Path.Combine(_dir, "samples.json"), "{ \"S7\": { \"SampleName\": \"Blood\", \"Age\": \"42\" } }");

            var values = UIServiceDataProvider.GetSample("S7");

            Assert.Equal("Blood", values["SampleName"]);
            Assert.Equal("42", values["Age"]);
            // An unknown id gives an empty result rather than an error.
            Assert.Empty(UIServiceDataProvider.GetSample("S404"));
        }

        [Fact]
        public void OpeningWhatIsNotAnExperimentOrAnUnknownTemplateFails()
        {
            string text = Path.Combine(_dir, "notes.pcr");
            File.WriteAllText(text, "not json");
            string android = Path.Combine(_dir, "run1.json");
            UIServiceDataProvider.SaveAndroidExperiment(NewExperiment("Run 1", 2, 3), android);

            // Neither plain text nor an Android JSON file opens as an experiment; both raise
            // InvalidDataException.
            Assert.Throws<InvalidDataException>(() => UIServiceDataProvider.OpenExperiment(text));
            Assert.Throws<InvalidDataException>(() => UIServiceDataProvider.OpenExperiment(android));
            // ThrowsAny also accepts subtypes, so whichever IOException a missing template raises
            // passes.
            Assert.ThrowsAny<IOException>(() => UIServiceDataProvider.OpenTemplate("Gene", "Missing"));
        }
    }
}
