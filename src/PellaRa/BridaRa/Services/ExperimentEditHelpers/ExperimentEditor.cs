using System;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services.ExperimentEditHelpers
{
    /// <summary>
    /// Creates experiments and their parts ready to edit.
    /// </summary>
    public static class ExperimentEditor
    {
        public static Experiment CreateExperiment(ExperimentType type, PlateType plateType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A new detector for the experiment, or null when none can be made.
        /// </summary>
        public static Detector CreateDetector(Experiment exp)
        {
            throw new NotImplementedException();
        }

        public static RunStage CreateRunStage(Experiment exp, RunStageType type)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A new step made from the current step.
        /// </summary>
        public static RunStep CreateRunStep(Experiment exp, RunStep currentStep)
        {
            throw new NotImplementedException();
        }
    }
}
