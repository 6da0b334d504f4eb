namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The state of a run in progress.
    /// </summary>
    public class RuntimeInfo
    {
        public int RunStage { get; set; }

        public int RunStep { get; set; }

        public int RunCycle { get; set; }

        public int CycleCount { get; set; }

        /// <summary>
        /// 目标温度
        /// </summary>
        public double TargetTemp { get; set; }

        public double RealTemp { get; set; }

        /// <summary>
        /// 热盖温度
        /// </summary>
        public double CoverTemp { get; set; }

        /// <summary>
        /// 热盖状态
        /// </summary>
        public CoverState CoverState { get; set; }

        /// <summary>
        /// 阶段剩余时间（秒）
        /// </summary>
        public int LeaveRunSeconds { get; set; }

        /// <summary>
        /// 当前运行时间（秒）
        /// </summary>
        public int RunSeconds { get; set; }

        /// <summary>
        /// 步骤剩余时间（秒）
        /// </summary>
        public int RunStepLeaveSeconds { get; set; }

        /// <summary>
        /// 实验剩余时间（秒）
        /// </summary>
        public int remainingTime { get; set; }
    }
}
