/*
 * Holds everything about one experiment and provides deep copying, equality checks, and queries
 * over the plate, readings and analysis. DeepClone rebuilds the setup, then relinks the copy's
 * assays to its own dyes and its wells' tasks to its own assays by matching positions in the
 * original lists. AreEqual builds on PartEqual, which covers only the setup. The private Same*
 * helpers compare the same fields that CloneProgram and CloneSetting copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One experiment: its properties, plate, targets, dyes, samples, run program, raw readings
    /// and analysis.
    /// </summary>
    public class Experiment
    {
        public ExperimentProperty Experiment_Property { get; set; } = new ExperimentProperty();

        public Calibration Calibration { get; set; } = new Calibration();

        public ColumnSetting ColumnSetting { get; set; } = new ColumnSetting();

        /// <summary>
        /// May be null; DeepClone, the channel queries and GetCtScResult all check for that.
        /// </summary>
        public Plate Plate { get; set; }

        /// <summary>
        /// Plate snapshot kept by the analysis-setting page; cleared when a change is accepted.
        /// </summary>
        public Plate plateBackupTwo { get; set; }

        /// <summary>
        /// Order matters: DeepClone relinks assays by their position across all detectors, taken in
        /// this order.
        /// </summary>
        public DetectorCollection Detector_Collection { get; set; } = new DetectorCollection();

        /// <summary>
        /// DeepClone relinks assays to the copy's dyes by their index in this list, finding the
        /// original dye by reference.
        /// </summary>
        public DyeCollection Dye_Collection { get; set; } = new DyeCollection();

        public SampleCollection Sample_Collection { get; set; } = new SampleCollection();

        public RunProgram Run_Program { get; set; } = new RunProgram();

        public RunInfo RunInfo { get; set; } = new RunInfo();

        public RunStatus RunState { get; set; }

        public RuntimeInfo RuntimeInfo { get; set; } = new RuntimeInfo();

        /// <summary>
        /// Fluorescence readings of the run, one per stage, cycle and reading.
        /// </summary>
        public List<RawFlrData> RawData { get; set; } = new List<RawFlrData>();

        public AnalysisInfo Analysis { get; set; } = new AnalysisInfo();

        /// <summary>
        /// A copy that can be edited without touching this experiment: its assays use its own dyes
        /// and its wells its own assays. The column setting, run-time state, readings and analysis
        /// results are shared.
        /// </summary>
        public Experiment DeepClone()
        {
            // Besides the parts the summary names, plateBackupTwo and CrosstalkMeasurement keep
            // this experiment's values, because nothing below replaces them.
            var clone = (Experiment)MemberwiseClone();
            var property = Experiment_Property;
            clone.Experiment_Property = new ExperimentProperty
            {
                Name = property.Name, ExperimentType = property.ExperimentType, Comment = property.Comment,
                UserName = property.UserName, PassiveReferenceDyeName = property.PassiveReferenceDyeName
            };
            clone.Calibration = new Calibration { PassiveReferenceDyeName = Calibration.PassiveReferenceDyeName };
            clone.Plate = Plate == null ? null : Plate.DeepClone();
            // The cloned assays get private copies of their dyes here; below, those copies are
            // swapped for entries of the copy's dye collection.
            clone.Detector_Collection = Detector_Collection.DeepClone();
            clone.Dye_Collection = Dye_Collection.DeepClone();
            clone.Sample_Collection = new SampleCollection();
            foreach (var s in Sample_Collection)
            {
                var sample = new Sample { SampleId = s.SampleId, SampleName = s.SampleName };
                foreach (var p in s.Properties) sample.Properties.Add(p.Key, p.Value);
                sample.RenderSetting.BackColor = s.RenderSetting.BackColor;
                clone.Sample_Collection.Add(sample);
            }
            clone.Run_Program = CloneProgram(Run_Program);
            clone.RunInfo = new RunInfo
            {
                SerialNo = RunInfo.SerialNo, StartTime = RunInfo.StartTime, EndTime = RunInfo.EndTime,
                Message = RunInfo.Message, Program = CloneProgram(RunInfo.Program)
            };
            // The new run info's temperature list is filled with the same values instead of being
            // shared.
            clone.RunInfo.Temps.AddRange(RunInfo.Temps);
            // A new list of the same reading objects: adding or removing readings in the copy
            // leaves this list alone, but an edit to a reading shows in both.
            clone.RawData = new List<RawFlrData>(RawData);
            clone.Analysis = new AnalysisInfo
            {
                Setting = CloneSetting(Analysis.Setting), Result = Analysis.Result, CtData = Analysis.CtData,
                IsNeedAnalyzeAgain = Analysis.IsNeedAnalyzeAgain
            };

            // Both flattenings walk detectors and assays in the same order, and Detector.DeepClone
            // keeps that order, so index i names the same assay in both lists.
            var assays = Detector_Collection.SelectMany(d => d.Assays).ToList();
            var cloneAssays = clone.Detector_Collection.SelectMany(d => d.Assays).ToList();
            for (int i = 0; i < assays.Count; i++)
            {
                // IndexOf matches by reference, so an assay whose dye is not in Dye_Collection
                // keeps the private dye copy made by Assay.DeepClone.
                int dyeIndex = Dye_Collection.IndexOf(assays[i].Dye);
                if (dyeIndex >= 0) cloneAssays[i].Dye = clone.Dye_Collection[dyeIndex];
            }
            if (clone.Plate != null)
            {
                // Every task of every well is visited; a task whose assay is not one of this
                // experiment's assays is left as it is.
                foreach (var task in clone.Plate.Wells.SelectMany(w => w.FindAssayTasks(t => true)))
                {
                    int i = assays.IndexOf(task.Assay);
                    if (i >= 0) task.Assay = cloneAssays[i];
                }
            }
            return clone;
        }

        /// <summary>
        /// PartEqual, and the same run state, run info, readings and analysis setting (results and curves
        /// follow from these).
        /// </summary>
        public bool AreEqual(Experiment other)
        {
            // PartEqual returns false for a null other before any of other's members are read
            // here. Readings are compared on stage, cycle, temperature and both intensity tables;
            // from the analysis, only the re-analyse flag and the setting count.
            return PartEqual(other) && RunState == other.RunState && ModelCompare.Same(RunInfo, other.RunInfo, SameRunInfo)
                && ModelCompare.Items(RawData, other.RawData, (a, b) => a.StageIndex == b.StageIndex && a.CycleIndex == b.CycleIndex
                    && a.Temp == b.Temp && SameValues(a.Intensities, b.Intensities) && SameValues(a.RawIntensities, b.RawIntensities))
                && Analysis.IsNeedAnalyzeAgain == other.Analysis.IsNeedAnalyzeAgain
                && ModelCompare.Same(Analysis.Setting, other.Analysis.Setting, SameSetting);
        }

        private static bool SameValues(double[][] a, double[][] b)
        {
            // Compares two jagged tables row by row, then each row value by value with exact
            // equality.
            return ModelCompare.Items(a, b, (x, y) => ModelCompare.Items(x, y, (u, v) => u == v));
        }

        /// <summary>
        /// True when the setup is equal: properties, passive dye, plate, targets, dyes, samples and
        /// run program.
        /// </summary>
        public bool PartEqual(Experiment other)
        {
            if (other == null) return false;
            var p = Experiment_Property;
            var q = other.Experiment_Property;
            // Compares the same five property fields that DeepClone copies, plus the calibration's
            // passive dye name.
            return p.Name == q.Name && p.ExperimentType == q.ExperimentType && p.Comment == q.Comment
                && p.UserName == q.UserName && p.PassiveReferenceDyeName == q.PassiveReferenceDyeName
                && Calibration.PassiveReferenceDyeName == other.Calibration.PassiveReferenceDyeName
                && ModelCompare.Same(Plate, other.Plate, (a, b) => a.AreEqual(b))
                && ModelCompare.Items(Detector_Collection, other.Detector_Collection, (a, b) => a.AreEqual(b))
                && Dye_Collection.AreEqual(other.Dye_Collection)
                && ModelCompare.Items(Sample_Collection, other.Sample_Collection, (a, b) => a.SampleId == b.SampleId
                    && a.SampleName == b.SampleName && a.Properties.AreEqual(b.Properties)
                    && a.RenderSetting.BackColor == b.RenderSetting.BackColor)
                && SameProgram(Run_Program, other.Run_Program);
        }

        private static RunProgram CloneProgram(RunProgram program)
        {
            // A null program gives null, whether it is Run_Program or RunInfo.Program.
            if (program == null) return null;
            // The copy takes the cover temperature, the tube volume, the run mode and a DeepClone
            // of each stage.
            var clone = new RunProgram { CoverTemp = program.CoverTemp, TubeVolume = program.TubeVolume, RunMode = program.RunMode };
            clone.Stages.AddRange(program.Stages.Select(s => s.DeepClone()));
            return clone;
        }

        private static AnalysisSetting CloneSetting(AnalysisSetting setting)
        {
            // A null setting gives null; otherwise each of the four parts is rebuilt.
            if (setting == null) return null;
            // The melt and SNP parts are rebuilt from the listed members only: UsedStageIndex and
            // both melt assay lists, and the SNP detector settings.
            return new AnalysisSetting
            {
                CtSetting = setting.CtSetting.DeepClone(),
                MeltSetting = new MeltAnalysisSetting
                {
                    UsedStageIndex = setting.MeltSetting.UsedStageIndex,
                    AssaySettings = setting.MeltSetting.AssaySettings.Select(s => s.DeepClone()).ToList(),
                    HRMAssaySettings = setting.MeltSetting.HRMAssaySettings.Select(s => s.DeepClone()).ToList()
                },
                RqSetting = setting.RqSetting.DeepClone(),
                SnpSetting = new SnpAnalysisSetting { DetectorSettings = setting.SnpSetting.DetectorSettings.Select(s => s.DeepClone()).ToList() }
            };
        }

        private static bool SameSetting(AnalysisSetting a, AnalysisSetting b)
        {
            // Follows CloneSetting field for field: Ct and Rq through their own AreEqual, then the
            // melt stage, both melt lists and the SNP detector settings.
            return a.CtSetting.AreEqual(b.CtSetting) && a.MeltSetting.UsedStageIndex == b.MeltSetting.UsedStageIndex
                && ModelCompare.Items(a.MeltSetting.AssaySettings, b.MeltSetting.AssaySettings, (x, y) => x.AreEqual(y))
                && ModelCompare.Items(a.MeltSetting.HRMAssaySettings, b.MeltSetting.HRMAssaySettings, (x, y) => x.AreEqual(y))
                && a.RqSetting.AreEqual(b.RqSetting)
                && ModelCompare.Items(a.SnpSetting.DetectorSettings, b.SnpSetting.DetectorSettings, (x, y) => x.AreEqual(y));
        }

        private static bool SameRunInfo(RunInfo a, RunInfo b)
        {
            // Besides the scalar fields, the run's own program and its temperature list must match
            // value by value.
            return a.SerialNo == b.SerialNo && a.StartTime == b.StartTime && a.EndTime == b.EndTime && a.Message == b.Message
                && SameProgram(a.Program, b.Program) && ModelCompare.Items(a.Temps, b.Temps, (x, y) => x == y);
        }

        private static bool SameProgram(RunProgram a, RunProgram b)
        {
            // Two programs match when cover temperature, tube volume, run mode and every stage
            // match; a stage matches on type, cycle count, step hold time, StepTempStat and each
            // step.
            return ModelCompare.Same(a, b, (x, y) => x.CoverTemp == y.CoverTemp && x.TubeVolume == y.TubeVolume
                && x.RunMode == y.RunMode && ModelCompare.Items(x.Stages, y.Stages, (s, t) => s.StageType == t.StageType
                    && s.CycleCount == t.CycleCount && s.StepHoldingSeconds == t.StepHoldingSeconds
                    && s.StepTempStat == t.StepTempStat && ModelCompare.Items(s.Steps, t.Steps, SameStep)));
        }

        private static bool SameStep(RunStep a, RunStep b)
        {
            // Every step field here is compared, including the ladder temperature list; a field
            // added to RunStep is ignored until it is listed here.
            return a.TargetTemp == b.TargetTemp && a.HoldingSeconds == b.HoldingSeconds && a.RampRate == b.RampRate
                && a.IsScan == b.IsScan && a.IsContinueScan == b.IsContinueScan && a.IsDissociation == b.IsDissociation
                && a.IsSelected == b.IsSelected && a.StepTemp == b.StepTemp && a.ExtionTargetTemp == b.ExtionTargetTemp
                && a.ExtionBeginCycle == b.ExtionBeginCycle && a.GradTemp == b.GradTemp && a.LadderSet == b.LadderSet
                && a.TempChange == b.TempChange && a.TimeChange == b.TimeChange && a.TempCtlF == b.TempCtlF
                && a.TempCtlR == b.TempCtlR && a.tempNp == b.tempNp && a.timeNp == b.timeNp
                && ModelCompare.Items(a.LadderTemps, b.LadderTemps, (x, y) => x == y);
        }

        /// <summary>
        /// True for a run that measures the crosstalk between the channels rather than samples.
        /// </summary>
        public bool CrosstalkMeasurement { get; set; }

        /// <summary>
        /// 1-based numbers of the channels that are read during the run: those of the plate's
        /// assays and of the passive reference dye, and those the readings hold, in order.
        /// </summary>
        public IEnumerable<int> GetSamplingChannels()
        {
            // Position c - 1 of a reading's Intensities is taken as 1-based channel c, and only
            // positions that are not null count.
            var read = RawData.Where(r => r.Intensities != null)
                .SelectMany(r => Enumerable.Range(1, r.Intensities.Length).Where(c => r.Intensities[c - 1] != null));
            // The passive reference dye comes from the experiment property, not from Calibration,
            // and its channel counts even when no well uses it.
            var passive = Dye_Collection.Where(d => d.Name == Experiment_Property.PassiveReferenceDyeName).Select(d => (int)d.Channel);
            // Union drops duplicates. For example, plate dyes on channels 1 and 3, a passive dye
            // on 4 and readings holding channels 1 and 2 give 1, 2, 3, 4.
            return GetPlateUsedChannels().Select(c => (int)c).Union(passive).Union(read).OrderBy(c => c).ToList();
        }

        /// <summary>
        /// 1-based numbers of the channels used by the assays on the plate, in order.
        /// </summary>
        public byte[] GetPlateUsedChannels()
        {
            if (Plate == null) return new byte[0];
            // Tasks without an assay or a dye are skipped; Distinct and then OrderBy give each
            // used channel once, in ascending order.
            return Plate.Wells.SelectMany(w => w.FindAssayTasks(t => t.Assay != null && t.Assay.Dye != null))
                .Select(t => t.Assay.Dye.Channel).Distinct().OrderBy(c => c).ToArray();
        }

        /// <summary>
        /// The sample that relative quantification compares against; null without an analysis
        /// setting.
        /// </summary>
        public string GetReferenceSampleId()
        {
            return Analysis.Setting == null ? null : Analysis.Setting.RqSetting.ReferenceSampleId;
        }

        /// <summary>
        /// True when the analysis holds Ct results of wells.
        /// </summary>
        public bool HasQuanResult()
        {
            // A null result counts as no result, the same as an empty list.
            return Analysis.Result != null && Analysis.Result.WcResults.Count > 0;
        }

        /// <summary>
        /// True once the experiment has been run: it holds the run's readings.
        /// </summary>
        public bool IsArchivedExperiment()
        {
            return RawData.Count > 0;
        }

        public bool IsCrosstalkMeasurement()
        {
            return CrosstalkMeasurement;
        }

        /// <summary>
        /// The replicate result of the sample, assay and task behind a well's Ct result (the well's own
        /// for a well without a sample), or null.
        /// </summary>
        public CtScResult GetCtScResult(CtWcResult wcResult)
        {
            // A null Ct result, plate or analysis result gives null.
            if (wcResult == null || Plate == null || Analysis.Result == null) return null;
            var well = Plate.Wells.FirstOrDefault(w => w.WellIndex == wcResult.WellIndex);
            if (well == null) return null;
            // Matched on the assay's zero-based channel index, Dye.Channel - 1: for example, a Ct
            // result with channel index 1 pairs with a task whose dye is on channel 2. The first
            // such task wins.
            var task = well.FindAssayTasks(t => t.Assay != null && t.ChannelIndex == wcResult.ChannelIndex).FirstOrDefault();
            if (task == null) return null;
            // A well without a sample has a result of its own, matched by well index, assay and
            // task type; a well with a sample shares its replicates' result.
            if (string.IsNullOrEmpty(well.SampleId))
                return Analysis.Result.ScResults.FirstOrDefault(r => r.WellIndex == well.WellIndex && r.Assay == task.Assay && r.TaskType == task.TaskType);
            return Analysis.Result.ScResults.Find(well.SampleId, task.Assay, task.TaskType);
        }
    }
}
