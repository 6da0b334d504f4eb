using System;
using System.Collections.Generic;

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

        public Plate Plate { get; set; }

        /// <summary>
        /// Plate snapshot kept by the analysis-setting page; cleared when a change is accepted.
        /// </summary>
        public Plate plateBackupTwo { get; set; }

        public DetectorCollection Detector_Collection { get; set; } = new DetectorCollection();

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

        public Experiment DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(Experiment other)
        {
            throw new NotImplementedException();
        }

        public bool PartEqual(Experiment other)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 1-based numbers of the channels that are read during the run.
        /// </summary>
        public IEnumerable<int> GetSamplingChannels()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 1-based numbers of the channels used by the assays on the plate.
        /// </summary>
        public byte[] GetPlateUsedChannels()
        {
            throw new NotImplementedException();
        }

        public string GetReferenceSampleId()
        {
            throw new NotImplementedException();
        }

        public bool HasQuanResult()
        {
            throw new NotImplementedException();
        }

        public bool IsArchivedExperiment()
        {
            throw new NotImplementedException();
        }

        public bool IsCrosstalkMeasurement()
        {
            throw new NotImplementedException();
        }

        public CtScResult GetCtScResult(CtWcResult wcResult)
        {
            throw new NotImplementedException();
        }
    }
}
