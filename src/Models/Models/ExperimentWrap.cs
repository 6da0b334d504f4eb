/*
 * Wraps an Experiment together with an optional ExperimentViewModel, and carries two events that
 * callers raise on demand. FireConverter2Experiment raises Converter2Experiment with newly created
 * arguments. FireNotifyPropertyChanged forwards a property name with the sender it is given. Both
 * do nothing when no handler is attached.
 */
using System;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Events;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　実験の規定
    /// </summary>
    public class ExperimentWrap
    {
        public event Converter2ExperimentEventHandler Converter2Experiment;
        public event EventHandler<EventArgs<string>> NotifyPropertyChanged;

        /// <summary>
        /// 　実験ファイル
        /// </summary>
        public Experiment Experiment { get; private set; }

        /// <summary>
        /// 　実験は視界の模型
        /// </summary>
        public ExperimentViewModel ExperimentViewModel { get; set; }


        public ExperimentWrap(Experiment e)
        {
            Experiment = e;
        }

        /// <summary>
        ///convert to ExperimentViewModel
        /// </summary>
        public void FireConverter2Experiment()
        {
            if (Converter2Experiment != null)
            {
                Converter2Experiment(new Converter2ExpEventArgs());
            }
        }

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        public void FireNotifyPropertyChanged(object sender, string propertyName)
        {
            if (NotifyPropertyChanged != null)
            {
                // The sender passed in is reported as the event source, not this wrap.
                NotifyPropertyChanged(sender, new EventArgs<string>(propertyName));
            }
        }
    }
}
