namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One step of a stage.
    /// </summary>
    public class RunStep
    {
        public RunStage Stage { get; set; }

        /// <summary>
        /// 目标温度
        /// </summary>
        public double TargetTemp { get; set; }

        /// <summary>
        /// 保持
        /// </summary>
        public int HoldingSeconds { get; set; }

        /// <summary>
        /// 温变速率
        /// </summary>
        public double RampRate { get; set; }

        /// <summary>
        /// 是否读板
        /// </summary>
        public bool IsScan { get; set; }

        /// <summary>
        /// 是否持续读板
        /// </summary>
        public bool IsContinueScan { get; set; }

        /// <summary>
        /// The last reading step of a melt stage.
        /// </summary>
        public bool IsDissociation { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// 步骤温度
        /// </summary>
        public double? StepTemp { get; set; }

        /// <summary>
        /// 扩增变温终止温度
        /// </summary>
        public double? ExtionTargetTemp { get; set; }

        /// <summary>
        /// 扩增循环开始循环数
        /// </summary>
        public int? ExtionBeginCycle { get; set; }

        /// <summary>
        /// 温差 (gradient)
        /// </summary>
        public double? GradTemp { get; set; }

        /// <summary>
        /// 台阶 (ladder)
        /// </summary>
        public double? LadderSet { get; set; }

        /// <summary>
        /// 步骤温度-改变温度
        /// </summary>
        public double? TempChange { get; set; }

        /// <summary>
        /// 步骤温度-改变时间
        /// </summary>
        public double? TimeChange { get; set; }

        public double? TempCtlF { get; set; }

        public double? TempCtlR { get; set; }

        /// <summary>
        /// 温度步骤-步进数量
        /// </summary>
        public byte tempNp { get; set; }

        /// <summary>
        /// 时间窗 步进 数量
        /// </summary>
        public byte timeNp { get; set; }

        /// <summary>
        /// The five ladder temperatures; set through SetLadderTemp.
        /// </summary>
        public double?[] LadderTemps { get; set; } = new double?[5];

        /// <summary>
        /// The copy still points at this step's stage until it is added to another one.
        /// </summary>
        public RunStep DeepClone()
        {
            var clone = (RunStep)MemberwiseClone();
            clone.LadderTemps = (double?[])LadderTemps.Clone();
            return clone;
        }

        /// <summary>
        /// Ladder temperature 0 to 4.
        /// </summary>
        public double? GetLadderTemp(int index)
        {
            return LadderTemps[index];
        }

        /// <summary>
        /// Sets ladder temperature 0 to 4; true when the value is accepted.
        /// </summary>
        public bool SetLadderTemp(int index, double? temp)
        {
            if (index < 0 || index >= LadderTemps.Length || LadderTemps[index] == temp) return false;
            LadderTemps[index] = temp;
            return true;
        }
    }
}
