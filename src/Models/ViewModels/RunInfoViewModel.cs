/*
 * Read-only view model over an experiment's RunInfo. Every property after the constructor reads
 * through Experiment.RunInfo on each access instead of caching, so it reflects whatever RunInfo
 * the experiment holds at that moment. No property here raises change notifications, so a view
 * sees updates only when it re-reads.
 */
using PellaRa.BridaRa.Models;
using System;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class RunInfoViewModel : ViewModelBase
    {
        private Experiment _Experiment;

        /// <summary>
        /// 试验对象.
        /// </summary>
        public Experiment Experiment
        {
            get
            {
                return _Experiment;
            }
            private set
            {
                _Experiment = value;
            }
        }

        public RunInfo RunInfo
        {
            get
            {
                // If Experiment or its RunInfo is null, every getter that depends on this one
                // throws.
                return Experiment.RunInfo;
            }
        }

        public RunInfoViewModel(Experiment exp)
        {
            // Experiment has a private setter, so the experiment is fixed once construction
            // finishes.
            Experiment = exp;
        }

        /// <summary>
        /// 序列号.
        /// </summary>
        /// <value>
        /// The serial no.
        /// </value>
        public string SerialNo
        {
            get
            {
                return RunInfo.SerialNo;
            }
        }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            get
            {
                return RunInfo.StartTime;
            }
        }

        /// <summary>
        /// Gets the end time.
        /// </summary>
        /// <value>The end time.</value>
        public DateTime EndTime
        {
            get
            {
                return RunInfo.EndTime;
            }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get
            {
                return RunInfo.Message;
            }
        }

        public RunProgram Program
        {
            get
            {
                return RunInfo.Program;
            }
        }

        public RunTempCollection Temps
        {
            get
            {
                return RunInfo.Temps;
            }
        }
    }
}
