/*
 * Arranges the experiment's plate wells into rows of ColumnCount wells, each a WellViewModel
 * linked to the sample whose id the well records. The experiment view model passed to the
 * constructor supplies both the plate and the sample list; the parameterless constructor leaves
 * the collection empty and Experiment null.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class WizardPlateViewModel : ObservableCollection<RowWellViewModel> //样品分配页面使用孔
    {

        private Experiment _experiment;
        private ExperimentViewModel _experimentViewModel;
        public Experiment Experiment
        {
            get { return _experiment; }
        }

        public ExperimentViewModel ExperimentViewModel
        {
            get { return _experimentViewModel; }
        }

        public WizardPlateViewModel(ExperimentViewModel evm)
        {
            this._experiment = evm.Experiment;
            this._experimentViewModel = evm;
            Init();
        }

        public WizardPlateViewModel() { }

        private void Init2()
        {
            //绑定到孔
            RowWellViewModel rwvm = null;
            foreach (Well w in _experiment.Plate.Wells)
            {
                SampleViewModel svm = null;
                if (!string.IsNullOrEmpty(w.SampleId))
                    svm = _experimentViewModel.SampleInfoViewModel.Samples.FirstOrDefault(s => s.SampleId == w.SampleId);
                if (w.WellIndex % 8 != 0)
                {
                    rwvm.RowWells.Add(new WellViewModel(w, _experimentViewModel, svm));
                    if (w.WellIndex % 8 == 7) //added one row
                        Add(rwvm);
                }
                else
                {
                    rwvm = new RowWellViewModel();
                    rwvm.RowWells.Add(new WellViewModel(w, _experimentViewModel, svm));
                }
            }
        }
        /// <summary>
        /// Assumes rows of ColumnCount wells as Init builds them, e.g. idx 6 gives row 1, column 2;
        /// an index beyond the built rows throws.
        /// </summary>
        public WellViewModel GetWellByIndex(int idx)
        {
            int rowIdx = idx / ColumnCount;
            int colIdx = idx % ColumnCount;
            return this[rowIdx].RowWells[colIdx];
        }
        public int ColumnCount
        {
            get { return 4; }
        }
        public int RowCount
        {
            get { return 4; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {

            //绑定到孔
            RowWellViewModel rwvm = null;
            // Wells must come in ascending index order starting at a multiple of ColumnCount: an
            // index divisible by it opens a row, and the last column closes the row and adds it.
            // Indexes 0–7 give rows 0–3 and 4–7; wells after the last full row are not added.
            foreach (Well w in _experiment.Plate.Wells)
            {
                SampleViewModel svm = null;
                // Left null when the well has no sample id or no sample with that id exists.
                if (!string.IsNullOrEmpty(w.SampleId))
                    svm = _experimentViewModel.SampleInfoViewModel.Samples.FirstOrDefault(s => s.SampleId == w.SampleId);
                if (w.WellIndex % this.ColumnCount != 0)
                {
                    rwvm.RowWells.Add(new WellViewModel(w, _experimentViewModel, svm));
                    if (w.WellIndex % this.ColumnCount == this.ColumnCount - 1) //added one row
                        Add(rwvm);
                }
                else
                {
                    rwvm = new RowWellViewModel();
                    rwvm.RowWells.Add(new WellViewModel(w, _experimentViewModel, svm));
                }
            }
        }
    }
}
