/*
 * Holds an export's type and time, raising a change notification whenever either property is set.
 */
using System;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class ExportViewModel : ViewModelBase
    {
        #region ExportType

        /// <summary>
        /// Public backing fields; assigning them directly skips the change notification.
        /// </summary>
        public string _ExportType;

        #endregion

        #region ExportTime

        public DateTime _ExportTime;

        #endregion

        #region ExportType

        public string ExportType
        {
            get { return _ExportType; }
            set { _ExportType = value; OnPropertyChanged("ExportType"); }
        }

        #endregion

        #region ExportTime

        public DateTime ExportTime
        {
            get { return _ExportTime; }
            set { _ExportTime = value; OnPropertyChanged("ExportTime"); }
        }

        #endregion

    }
}
