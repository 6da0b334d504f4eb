/*
 * Wraps one PMT record for editing. The constructor keeps the passed record as a backup and edits
 * a deep copy, so the SerialNo and Sensitivity setters change only the copy and raise a change
 * notification only when the value actually differs. Index is a display number assigned by the
 * owner and is separate from the record.
 */
using System;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// PMTInfoViewModel
    /// </summary>
    public class PMTInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// PMTInfo
        /// </summary>
        public PMTInfo PMTInfo { get; private set; }

        /// <summary>
        /// Holds the uncloned record passed to the constructor; nothing in this class writes to it.
        /// </summary>
        public PMTInfo PMTInfoBackup;

        public PMTInfoViewModel(PMTInfo pmt)
        {
            PMTInfoBackup = pmt;
            // Because of this clone, edits here leave the caller's object untouched until the
            // owning collection's Save copies them back.
            PMTInfo = pmt.DeepClone();

        }

        private int _Index;
        /// <summary>
        /// 通道名序号
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set
            {
                if (Index != value)
                {
                    _Index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        public string SerialNo
        {
            get { return PMTInfo.SerialNo; }
            set
            {
                if (PMTInfo.SerialNo != value)
                {
                    PMTInfo.SerialNo = value;
                    OnPropertyChanged("SerialNo");
                }
            }
        }

        public double Sensitivity
        {
            get { return PMTInfo.Sensitivity; }
            set
            {
                if (PMTInfo.Sensitivity != value)
                {
                    PMTInfo.Sensitivity = value;
                    OnPropertyChanged("Sensitivity");
                }

            }
        }
    }
}
