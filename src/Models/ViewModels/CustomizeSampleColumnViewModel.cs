/*
 * Wraps each sample column definition in an editable SampleColumnViewModel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class CustomizeSampleColumnViewModel : ViewModelBase
    {
        private readonly IEnumerable<ColumnDef> _initialColumns;
        public readonly ObservableCollection<SampleColumnViewModel> Columns;

        /// <summary>
        /// Unlike the dye dialog, the columns are not cloned, so edits made through the wrappers
        /// change the passed ColumnDef objects directly. The sequence is enumerated once here.
        /// </summary>
        public CustomizeSampleColumnViewModel(IEnumerable<ColumnDef> columns)
        {
            _initialColumns = columns;
            Columns = new ObservableCollection<SampleColumnViewModel>();
            foreach (var column in columns)
            {
                Columns.Add(new SampleColumnViewModel(column));
            }
        }
    }
}
