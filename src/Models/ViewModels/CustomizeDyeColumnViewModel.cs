/*
 * Lets the user edit a DyeCollection through view models over a DeepClone of it, then detect and
 * commit the changes. IsChanged rebuilds a collection from the current models and compares it with
 * the original. AcceptChanges replaces the original's contents in place with clones of the edited
 * models.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class CustomizeDyeColumnViewModel : ViewModelBase
    {
        private readonly DyeCollection _initialColumns;
        public readonly ObservableCollection<DyeColumnViewModel> Columns;

        public CustomizeDyeColumnViewModel(DyeCollection columns)
        {
            _initialColumns = columns;
            var columnsClone = columns.DeepClone();
            Columns = new ObservableCollection<DyeColumnViewModel>();
            foreach (var column in columnsClone)
            {
                Columns.Add(new DyeColumnViewModel(column));
            }
        }

        /// <summary>
        /// Picks the first unused name of the form NewDyeN, starting at 1. With NewDye1 and NewDye2
        /// present, the loop tests 1, 2 and 3 and uses NewDye3.
        /// </summary>
        public DyeColumnViewModel AddNew()
        {
            string newName;
            int suffix = 1;
            do
            {
                newName = "NewDye" + (suffix++);
            }
            while (Columns.Any(c => c.Name == newName));

            var newColumn = new Dye(newName, 1, true);
            var viewModel = new DyeColumnViewModel(newColumn);
            Columns.Add(viewModel);
            return viewModel;
        }

        public bool IsChanged()
        {
            var columns = new DyeCollection();
            foreach (var column in Columns) columns.Add(column.Model);
            return !columns.AreEqual(_initialColumns);
        }

        public void AcceptChanges()
        {
            // Unfreeze is called before the caller's collection is cleared and refilled. The
            // stored clones keep later edits in this dialog from reaching it.
            _initialColumns.Unfreeze();
            _initialColumns.Clear();
            foreach (var column in Columns) _initialColumns.Add(column.Model.DeepClone());
        }
    }
}
