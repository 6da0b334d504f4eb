/*
 * Holds the row data for one well of an imported standard curve: the used-assay setting, one
 * dilution item and the well's Assay. Target name, dye name and formatted concentration are read
 * from those objects. Index, Ct, CtMean, CtSD, CalQuantity and the concentration mean and SD are
 * stored values set by the caller.
 */
using System;
using System.Collections.Generic;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class StdWellInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// 该孔已导入的标准曲线
        /// </summary>
        public ImportedStdCurveUsedAssay ImportedStdCurveUsedItem { get; private set; }
        /// <summary>
        /// 该孔已导入的标准曲线的稀释系列项列表
        /// </summary>
        public List<ImportedStdCurveItem> ImportedStdCurveItemList { get; private set; }
        /// <summary>
        /// 该孔已导入的标准曲线的某一稀释系列项
        /// </summary>
        ImportedStdCurveItem ImportedStdCurveItem { get; set; }
        /// <summary>
        /// 该孔的检测项目
        /// </summary>
        public Assay Assay { get; private set; }

        public StdWellInfoViewModel(ImportedStdCurveItem item, ImportedStdCurveUsedAssay setting, Assay a)
        {
            ImportedStdCurveUsedItem = setting;
            ImportedStdCurveItem = item;
            Assay = a;
        }

        string _Index;
        public int WellIndex { get; set; }
        public string Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
                OnPropertyChanged("Index");
            }
        }
        public string TargetName
        {
            get
            {
                // The target name comes from the used-assay setting and the dye from the Assay, so
                // both constructor arguments must be non-null before these properties are read.
                return ImportedStdCurveUsedItem.DetectorName;
            }
        }
        public string DyeName
        {
            get
            {
                return Assay.DyeName;
            }
        }

        /// <summary>
        /// Of the stored values only Index raises a change notification. Ct, CtMean, CtSD and
        /// CalQuantity are plain fields, so values set after binding appear only when the binding
        /// re-reads them.
        /// </summary>
        string _Ct;
        public string Ct
        {
            get
            {
                return _Ct;
            }
            set
            {
                _Ct = value;
            }
        }

        string _CtMean;
        public string CtMean
        {
            get
            {
                return _CtMean;
            }
            set
            {
                _CtMean = value;
            }
        }
        string _CtSD;
        public string CtSD
        {
            get
            {
                return _CtSD;
            }
            set
            {
                _CtSD = value;
            }
        }
        public string ConcentrationQuantity
        {
            get
            {
                // Formats the dilution item's concentration through ConcentrationHelper, so the
                // item passed to the constructor must be non-null.
                return ConcentrationHelper.Format(ImportedStdCurveItem.Concentration);
            }
        }
        string _CalQuantity;
        public string CalQuantity
        {
            get
            {
                return _CalQuantity;
            }
            set
            {
                _CalQuantity = value;
            }
        }
        public string ConcentrationSD { get; set; }

        public string ConcentrationMean { get; set; }
    }
}
