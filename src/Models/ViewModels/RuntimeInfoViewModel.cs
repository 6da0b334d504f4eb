/*
 * Exposes the live state of a running experiment as read-only properties for binding: stage, step,
 * cycle, temperatures, cover state, and run and remaining times. Each getter reads
 * Experiment.RuntimeInfo afresh. Replacing the experiment's RuntimeInfo object is therefore picked
 * up on the next read, and a null Experiment or RuntimeInfo throws on any read.
 */
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// No property in this class raises a change notification, so bindings get new values only when
    /// something makes them re-read.
    /// </summary>
    public class RuntimeInfoViewModel:ViewModelBase
    {
        Experiment _Experiment;

        public Experiment Experiment
        {
            get { return _Experiment; }
            // Set only by the constructor.
            private set { _Experiment = value; }
        }


        public RuntimeInfo RuntimeInfo
        {
            get { return Experiment.RuntimeInfo; }
        }

        public RuntimeInfoViewModel(Experiment exp)
        {
            Experiment = exp;
        }


        public int RunStage
        { 
            get
            {
                // RunStage, RunStep and RunCycle are passed through as plain integers; this class
                // adds no bounds or offset.
                return RuntimeInfo.RunStage;
            }
        }

        public int RunStep
        {
            get
            {
                return RuntimeInfo.RunStep;
            }
        }

        public int RunCycle
        {
            get
            {
                return RuntimeInfo.RunCycle;
            }
        }

        /// <summary>
        /// 目标温度
        /// </summary>
        public double TargetTemp
        {
            get
            {
                return RuntimeInfo.TargetTemp;
            }
        }

        /// <summary>
        /// 热盖温度
        /// </summary>
        public double CoverTemp
        {
            get
            {
                return RuntimeInfo.CoverTemp;
            }
        }

        public double RealTemp
        {
            get
            {
                return RuntimeInfo.RealTemp;
            }
        }
        /// <summary>
        /// 热盖状态
        /// </summary>
        public CoverState CoverState
        {
            get
            {
                return RuntimeInfo.CoverState;
            }
        }

        /// <summary>
        /// 阶段剩余时间（秒）
        /// </summary>
        public int LeaveRunSeconds
        {
            get
            {
                return RuntimeInfo.LeaveRunSeconds;
            }
        }
        /// <summary>
        /// 当前运行时间（秒）
        /// </summary>
        public int RunSeconds { 
            get
            {
                return RuntimeInfo.RunSeconds;
            }
        }

        /// <summary>
        /// 步骤剩余时间
        /// </summary>
        public int RunStepLeaveSeconds
        {
            get
            {
                return RuntimeInfo.RunStepLeaveSeconds;
            }
        }
        /// <summary>
        /// 实验剩余时间
        /// </summary>
        public int RemainingTime
        {
            get
            {
                // Maps to RuntimeInfo's lowercase remainingTime member.
                return RuntimeInfo.remainingTime;
            }
        }

        public int CycleCount
        {
            get
            {
                return RuntimeInfo.CycleCount;
            }
        }
    }
}
