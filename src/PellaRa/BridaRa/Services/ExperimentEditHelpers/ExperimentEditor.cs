using System;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services.ExperimentEditHelpers
{
    /// <summary>
    /// Creates experiments and their parts ready to edit.
    /// </summary>
    public static class ExperimentEditor
    {
        /// <summary>
        /// An experiment named after the time it was made, with an empty well for each place of the
        /// plate, the default dyes and sample columns, a hold and a 40-cycle stage (and a melt stage
        /// for HRM), and analysis settings that use the cycle stage.
        /// </summary>
        public static Experiment CreateExperiment(ExperimentType type, PlateType plateType)
        {
            var exp = new Experiment { Plate = new Plate { PlateType = plateType } };
            exp.Experiment_Property.Name = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            exp.Experiment_Property.ExperimentType = type;
            for (short i = 0; i < plateType.WellCount; i++)
            {
                exp.Plate.Wells.Add(new Well(i) { Plate = exp.Plate });
            }
            exp.Dye_Collection.AddRange(new[] { new Dye("FAM", 1, false), new Dye("VIC", 2, false), new Dye("HEX", 2, false), new Dye("ROX", 3, false), new Dye("Cy5", 4, false) });
            exp.ColumnSetting.Columns.AddRange(new[]
            {
                new ColumnDef { Name = KnownColumns.SampleId }, new ColumnDef { Name = KnownColumns.SampleName },
                new ColumnDef { Name = KnownColumns.Color }, new ColumnDef { Name = KnownColumns.Age, ValueType = typeof(int) }
            });

            var program = exp.Run_Program;
            program.CoverTemp = 105;
            program.TubeVolume = 20;
            program.Stages.Add(CreateRunStage(exp, RunStageType.Hold));
            program.Stages.Add(CreateRunStage(exp, RunStageType.Cycle));
            var setting = new AnalysisSetting();
            setting.CtSetting.UsedStages = new[] { 1 };
            setting.CtSetting.UsedStep = program.Stages[1].Steps.ToList().FindIndex(s => s.IsScan);
            if (type == ExperimentType.HRM)
            {
                program.Stages.Add(CreateRunStage(exp, RunStageType.Melt));
                setting.MeltSetting.UsedStageIndex = 2;
            }
            exp.Analysis.Setting = setting;
            return exp;
        }

        /// <summary>
        /// A new detector for the experiment, or null when none can be made.
        /// </summary>
        public static Detector CreateDetector(Experiment exp)
        {
            if (exp.Dye_Collection.Count == 0) return null;
            int n = 1;
            while (exp.Detector_Collection.Any(d => d.Name == "Target" + n)) n++;
            var detector = new Detector { Name = "Target" + n };
            var assay = new Assay { Dye = exp.Dye_Collection[0], TubeName = "Tube1" };
            assay.RenderSetting.BackColor = ColorTables.GetWellColor(exp.Detector_Collection.Count);
            detector.Assays.Add(assay);
            return detector;
        }

        /// <summary>
        /// A stage of the type with its usual steps: a cycle stage runs 40 times 95 °C for 15 s
        /// and 60 °C for 60 s with a reading; a melt stage ends with a slow rise to 95 °C, read every
        /// 0.3 °C (a dissociation stage reads it continuously); an infinite stage holds 4 °C; any
        /// other stage holds 95 °C for 180 s.
        /// </summary>
        public static RunStage CreateRunStage(Experiment exp, RunStageType type)
        {
            var stage = new RunStage { StageType = type, CycleCount = 1 };
            switch (type)
            {
                case RunStageType.Cycle:
                    stage.CycleCount = 40;
                    stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 15, RampRate = 4 });
                    stage.Steps.Add(new RunStep { TargetTemp = 60, HoldingSeconds = 60, RampRate = 4, IsScan = true });
                    break;
                case RunStageType.Melt:
                case RunStageType.Dissociation:
                    stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 15, RampRate = 4 });
                    stage.Steps.Add(new RunStep { TargetTemp = 60, HoldingSeconds = 60, RampRate = 4 });
                    stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 15, RampRate = 0.05, IsScan = true, IsContinueScan = type == RunStageType.Dissociation, IsDissociation = true });
                    if (type == RunStageType.Melt)
                    {
                        // A melt stage reads at every StepTemp degrees, as the stage editor's step mode sets it.
                        stage.StepTempStat = true;
                        stage.StepHoldingSeconds = 20;
                        stage.Steps.Last().StepTemp = 0.3;
                    }
                    break;
                case RunStageType.Infinite:
                    stage.Steps.Add(new RunStep { TargetTemp = 4, RampRate = 4 });
                    break;
                default:
                    stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 180, RampRate = 4 });
                    break;
            }
            return stage;
        }

        /// <summary>
        /// A new step made from the current step: a copy of it, not selected, that still points
        /// at the current step's stage; with no current step, 60 °C for 30 s.
        /// </summary>
        public static RunStep CreateRunStep(Experiment exp, RunStep currentStep)
        {
            if (currentStep == null) return new RunStep { TargetTemp = 60, HoldingSeconds = 30, RampRate = 4 };
            var step = currentStep.DeepClone();
            step.IsSelected = false;
            return step;
        }
    }
}
