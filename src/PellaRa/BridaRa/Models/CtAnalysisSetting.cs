using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class CtAnalysisSetting
    {
        public string AlgorithmName { get; set; }

        public int[] UsedStages { get; set; }

        public int UsedStep { get; set; }

        public bool IsSCurveFittingEnabled { get; set; }

        public List<CtAssayAnalysisSetting> AssaySettings { get; set; } = new List<CtAssayAnalysisSetting>();

        public CtAnalysisSetting DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(CtAnalysisSetting other)
        {
            throw new NotImplementedException();
        }
    }
}
