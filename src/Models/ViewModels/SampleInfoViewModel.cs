/*
 * Keeps three views of an experiment's samples in step: the observable Samples list, the rows of
 * SampleTable used for grid display, and Experiment.Sample_Collection. Samples is the driver. Its
 * CollectionChanged handler adds or removes the matching table row, hooks or unhooks cell and
 * sample handlers, and mirrors the change into the experiment. Table cells hold wrapper objects
 * rather than plain values, and color edits travel both ways between a row's Color wrapper and its
 * SampleViewModel. ComboxItemDic holds per-column pick lists loaded through
 * SelectableColumnHelper, and values typed into a cell are added to their column's list and saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Models.Models;
using System.Windows.Media;


namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 样本设置额外设置数据模型
    /// 2010-07-22 15:54
    /// </summary>
    public class SampleInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept after loading so that saveToSelectableColumn can save the full list of columns, not
        /// only the one that was edited.
        /// </summary>
        private IList<SelectableColumn> SelectableColumnList;
        // 样本数据集合属性
        public ObservableCollection<SampleViewModel> Samples
        {
            get { return samples; }
        }

        #region PropertyChanged

        private ExperimentWrap _experimentWrap;
        #endregion PropertyChanged

        #region PrivateProperty
        private Experiment Experiment
        {
            get { return ExperimentWrap.Experiment; }
        }

        public ExperimentWrap ExperimentWrap
        {
            get { return _experimentWrap; }
            private set
            {
                _experimentWrap = value;
            }
        }

        #endregion PrivateProperty

        /// <summary>
        /// Each column holds EditableSampleCellWrap objects, except the Color column, which holds
        /// DataTableFiledWrapWiewModel. The columns come from the experiment's sample column
        /// settings.
        /// </summary>
        public DataTable SampleTable = new DataTable();

        private ObservableCollection<SampleViewModel> samples = new ObservableCollection<SampleViewModel>();
        /// <summary>
        /// Keyed by column name; a column gets a growing pick list only if it has an entry here.
        /// </summary>
        public Dictionary<string, ObservableCollection<string>> ComboxItemDic = new Dictionary<string, ObservableCollection<string>>();

        /// <summary>
        /// 首次加载标识 Deprecated
        /// </summary>
        private bool isSampleAdding = false;

        public SampleInfoViewModel(ExperimentWrap e)
        {
            this.ExperimentWrap = e;
            // Attached before the initial load, so each loaded sample gets its table row and
            // handlers through the Add branch.
            Samples.CollectionChanged += new NotifyCollectionChangedEventHandler(Samples_CollectionChanged);
            initCmbItemDic();
            initSampleInfoViewModel();
        }

        private void initCmbItemDic()
        {
            SelectableColumnList = SelectableColumnHelper.Load();

            foreach (SelectableColumn col in SelectableColumnList)
            {
                ObservableCollection<string> ocol = new ObservableCollection<string>();
                foreach (string s in col.SelectItems)
                {
                    ocol.Add(s);
                }
                // Dictionary.Add throws on a repeated key, so column names in the loaded list must
                // be distinct.
                ComboxItemDic.Add(col.ColumnName, ocol);
            }
        }

        public void ForceRefreshCmbItemsSource()
        {
            SelectableColumnList = SelectableColumnHelper.Load();

            foreach (SelectableColumn col in SelectableColumnList)
            {
                var ocol = new ObservableCollection<string>();

                // An existing column keeps its ObservableCollection instance and only has its
                // items replaced, so anything bound to it sees the refresh. Keys missing from the
                // reloaded list keep their old items.
                if (!ComboxItemDic.ContainsKey(col.ColumnName))
                {
                    ComboxItemDic.Add(col.ColumnName, ocol);
                }
                else
                {
                    ocol = ComboxItemDic[col.ColumnName];
                    ocol.Clear();
                }

                foreach (var s in col.SelectItems)
                {
                    ocol.Add(s);
                }
            }
        }

        private void initSampleInfoViewModel()
        {
            // Columns must exist before the Adds below, which fill each row by column name.
            initDataTable();
            // A snapshot is taken because Samples.Clear() raises Reset, which clears
            // Experiment.Sample_Collection. Each Add below then puts its sample back, leaving the
            // experiment collection in its original order.
            List<Sample> Samplelist = Experiment.Sample_Collection.ToList();

            Samples.Clear();
            foreach (Sample sp in Samplelist)
            {
                SampleViewModel svm = new SampleViewModel(sp);
                // Samples_CollectionChanged subscribes svm_PropertyChanged on Add.
                Samples.Add(svm);
            }
        }

        #region Composite

        public event EventHandler OnSetupOptionsImported;
        public void UpdateView()
        {
            // A new table is required because initDataTable adds the sample columns again, and
            // DataTable rejects a second column with the same name.
            SampleTable = new DataTable();
            initSampleInfoViewModel();
            if (OnSetupOptionsImported != null)
            {
                OnSetupOptionsImported(this, EventArgs.Empty);
            }
        }
        #endregion Composite

        private IEnumerable<ColumnDef> SampleColumns
        {
            get
            {
                return Experiment.ColumnSetting.GetSampleColumns();
            }
        }

        void comboBoxSourceCreator(EditableSampleCellWrap cell, object value)
        {
            // Null or empty values, and columns without a pick list, are ignored.
            if (!ComboxItemDic.ContainsKey(cell.Name)
                || value == null
                || string.IsNullOrEmpty(value.ToString()))
            {
                return;
            }

            ObservableCollection<string> ocol = ComboxItemDic[cell.Name];
            if (!ocol.Contains(value.ToString()))
            {
                ocol.Add(value.ToString());
            }

            // The list is saved on every qualifying edit, even when the value was already present.
            // Example: items A and B with value C give A, B, C both in memory and in the saved
            // list.
            saveToSelectableColumn(cell.Name, ocol.ToList());
        }

        private void saveToSelectableColumn(string name, List<string> items)
        {
            // If no loaded column has this name, nothing is saved.
            SelectableColumn sc = SelectableColumnList.FirstOrDefault(c => c.ColumnName == name);
            if (sc != null)
            {
                sc.SelectItems.Clear();

                foreach (string item in items)
                {
                    sc.SelectItems.Add(item);
                }
                // Saves the whole loaded list, not only the edited column.
                SelectableColumnHelper.Save(SelectableColumnList);
            }
        }

        void svm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SampleViewModel svm = sender as SampleViewModel;

            // Only color changes are copied into the table; the cell wrappers read the other
            // sample properties whenever the grid asks for them.
            if (e.PropertyName == "Color")
            {
                // The row is located by sample id, which relies on ids being unique across rows.
                DataRow row = GetRowWithId(svm.SampleId);

                // Fire event
                DataTableFiledWrapWiewModel cellWrap = row[KnownColumns.Color] as DataTableFiledWrapWiewModel;
                cellWrap.Value = svm.Color;

                //PropertyChanged event is not fired, should assign it to rtw again
                row[KnownColumns.Color] = cellWrap;
            }

        }

        #region Event Handlers
        void Samples_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Subscribe samples property changed event
                foreach (SampleViewModel svm in e.NewItems)
                {
                    svm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(svm_PropertyChanged);

                    // Add new sample view controller p
                    addNewRow(svm);
                    // Add sample to Experiment sample collection
                    addRowToSampleCollection(svm);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Unsubscribe samples property changed event
                foreach (SampleViewModel svm in e.OldItems)
                {
                    // The row is found before the table changes. Its cell handlers are then
                    // removed using the same column list that created them.
                    DataRow row = GetRowWithId(svm.SampleId);

                    // okay, not the best looking code, but it's the simplest way to unsubscribe
                    svm.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(svm_PropertyChanged);

                    // Remove change listener
                    if (row != null)
                        foreach (ColumnDef cd in SampleColumns)
                        {
                            if (cd.Name == KnownColumns.Color)
                            {
                                DataTableFiledWrapWiewModel cellWrap = row[KnownColumns.Color] as DataTableFiledWrapWiewModel;
                                if (cellWrap != null)
                                {
                                    cellWrap.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(mdSampleColor_PropertyChanged);
                                }
                            }
                            else
                            {
                                EditableSampleCellWrap cell = row[cd.Name] as EditableSampleCellWrap;

                                if (cell != null)
                                {
                                    cell.AutoCompeleteColItemsSourceCreator -= new AutoCompeleteColItems(comboBoxSourceCreator);
                                }
                            }
                        }

                    // Remove sample view controller
                    SampleTable.Rows.Remove(row);
                    // Remove sample from Experiment sample collection
                    removeSampleFromSampleCollection(svm);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset carries no old items, so only the table rows and the experiment
                // collection are cleared here.
                SampleTable.Rows.Clear();
                Experiment.Sample_Collection.Clear();
            }

            // Commits the additions and removals so each remaining row has RowState Unchanged.
            SampleTable.AcceptChanges();
        }

         
        void mdSampleColor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DataTableFiledWrapWiewModel md = sender as DataTableFiledWrapWiewModel;
            // The sample is matched by the id shown in the SampleId cell of the same row, reached
            // through MainRow.
            SampleViewModel sample = Samples.FirstOrDefault(
                s => s.SampleId == (md.MainRow[KnownColumns.SampleId] as EditableSampleCellWrap).Value.ToString());

            if (sample != null)
            {
                // The wrapper's value is unboxed as a System.Windows.Media.Color.
                sample.Color = (Color)md.Value;
            }
        }

        #endregion Event Handlers


        #region Section: Table View Methods


        /// <summary>
        /// 实现参见: http://msdn.microsoft.com/zh-cn/library/system.data.datatable.aspx
        /// </summary>
        private void initDataTable()
        {
            foreach (ColumnDef cd in SampleColumns)
            {
                if (cd.Name == KnownColumns.Color)
                {
                    SampleTable.Columns.Add(cd.Name, typeof(DataTableFiledWrapWiewModel));
                }
                else
                {
                    SampleTable.Columns.Add(cd.Name, typeof(EditableSampleCellWrap));
                }

            }
        }

        /// <summary>
        /// Add New Row
        /// </summary>
        private void addNewRow(SampleViewModel sp)
        {
            DataRow row = SampleTable.NewRow();
            int idx = 0;

            // Content ref
            foreach (ColumnDef cd in SampleColumns)
            {
                // Example: with five table columns and six column definitions, idx reaches 6 on
                // the sixth definition. That exceeds the five row items, so the loop stops.
                idx++;

                // compatible filter
                if (idx > row.ItemArray.Count())
                {
                    break;
                }

                // 特殊情况处理, 颜色的实现
                if (cd.Name == KnownColumns.Color)
                {
                    DataTableFiledWrapWiewModel cell = new DataTableFiledWrapWiewModel
                    {
                        Key = KnownColumns.Color,
                        Value = sp.Color,
                        MainRow = row
                    };

                    row[KnownColumns.Color] = cell;
                    // Subscribed after Value is set in the initializer, so creating the cell does
                    // not write the color back to the sample.
                    cell.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(mdSampleColor_PropertyChanged);

                }
                else
                {// Standard cell
                    EditableSampleCellWrap cellItem = new EditableSampleCellWrap(sp, cd.Name, cd);
                    // Lets a value typed into this cell be added to its column's pick list through
                    // comboBoxSourceCreator.
                    cellItem.AutoCompeleteColItemsSourceCreator += new AutoCompeleteColItems(comboBoxSourceCreator);
                    row[cd.Name] = cellItem;
                }

            }

            SampleTable.Rows.Add(row);
        }

        /// <summary>
        /// 添加到数据源
        /// </summary>
        /// <param name="item"></param>
        private void addRowToSampleCollection(SampleViewModel item)
        {
            // While isSampleAdding is set, table changes leave Experiment.Sample_Collection
            // untouched.
            if (isSampleAdding)
            {
                return;
            }
            else
            {
                Experiment.Sample_Collection.Add(item.Sample);
            }
        }

        /// <summary>
        /// 数据源中移除
        /// </summary>
        /// <param name="item"></param>
        private void removeSampleFromSampleCollection(SampleViewModel item)
        {
            if (isSampleAdding)
            {
                return;
            }
            else
            {
                Experiment.Sample_Collection.Remove(item.Sample);
            }
        }

        /// <summary>
        /// Find the data row with a sample id
        /// </summary>
        /// <param name="sampleId"></param>
        /// <returns></returns>
        public DataRow GetRowWithId(string sampleId)
        {
            foreach (DataRow row in SampleTable.Rows)
            {
                // Scans the rows one by one and reads each row's SampleId cell, so every row must
                // hold an EditableSampleCellWrap in that column. Returns null when no row matches.
                if ((row[KnownColumns.SampleId] as EditableSampleCellWrap).Value.ToString() == sampleId)
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// 2010-07-16 16:23 
        /// </summary>
        public void SaveViewDataToExperiment()
        {
            // Rebuilds the experiment collection from Samples so its order and membership match
            // the list. The CollectionChanged handler does not act on Move, so this also carries
            // over a reordering.
            Experiment.Sample_Collection.Clear();
            foreach (SampleViewModel svm in Samples)
            {
                Experiment.Sample_Collection.Add(svm.Sample);
            }
        }

        #endregion Section: Table View Methods


    }
}
