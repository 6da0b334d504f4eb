/*
 * Describes a program stage: its type, cycle count, hold time and steps, where each step points
 * back at its stage.
 */
namespace PellaRa.BridaRa.Models
{
    public class RunStage
    {
        public RunStage()
        {
            Steps = new RunStepCollection(this);
        }

        public RunStageType StageType { get; set; }

        /// <summary>
        /// 循环次数
        /// </summary>
        public int CycleCount { get; set; }

        /// <summary>
        /// 维持时间
        /// </summary>
        public int StepHoldingSeconds { get; set; }

        /// <summary>
        /// 步进温度状态
        /// </summary>
        public bool StepTempStat { get; set; }

        public RunStepCollection Steps { get; private set; }

        public RunStage DeepClone()
        {
            var clone = (RunStage)MemberwiseClone();
            // The clone needs its own collection bound to itself. Otherwise it would share this
            // stage's list, and the copied steps would keep pointing at this stage; adding them
            // here resets Stage to the clone.
            clone.Steps = new RunStepCollection(clone);
            foreach (var step in Steps) clone.Steps.Add(step.DeepClone());
            return clone;
        }
    }
}
