/*
 * Binds one cell of the sample table to one property of a sample. The id and name columns map to
 * SampleViewModel members, and every other column maps to a string in the sample's Properties,
 * converted by the column's ColumnDef.
 */
using PellaRa.BridaRa.Models;


namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 2010-07-23 19:37 用于样本编辑
    /// </summary>
    public class EditableSampleCellWrap : ViewModelBase
    {
        /// <summary>
        /// Raised on every assignment to Value with the unconverted input, before it is stored; the
        /// sample table uses it to grow the column's pick list.
        /// </summary>
        public event AutoCompeleteColItems AutoCompeleteColItemsSourceCreator;

        readonly SampleViewModel Item;

        readonly ColumnDef FieldDef;
        public readonly string Name;

        public EditableSampleCellWrap(SampleViewModel item, string name, ColumnDef fieldDef)
        {
            this.Item = item;
            this.FieldDef = fieldDef;
            this.Name = name;
        }

        public object Value
        {
            get
            {

                // Id and name come from the view model; every other column is parsed from its
                // stored string by FieldDef.Parse.
                if (Name == KnownColumns.SampleId)
                {
                    return Item.SampleId;
                }
                if (Name == KnownColumns.SampleName)
                {
                    return this.Item.SampleName;
                }
                else
                    return FieldDef.Parse(Item.Sample.Properties.Get(Name));
            }

            set
            {
                object storedValue = value;
                // For the id column nothing is assigned to the view model, but the value still
                // goes to the event and into Properties below.
                if (Name == KnownColumns.SampleId)
                {
                }
                else if (Name == KnownColumns.SampleName)
                {
                    this.Item.SampleName = string.Format("{0}", storedValue);
                }
                else if (Name == KnownColumns.Age)
                {
                    // Age text that parses as an integer is clamped into AgeMin..AgeMax, so a
                    // value below AgeMin is stored as AgeMin. Text that does not parse is stored
                    // unchanged.
                    int intValue;
                    if (value != null && int.TryParse(value.ToString(), out intValue))
                    {
                        if (intValue < MaxMinValueConsts.AgeMin)
                        {
                            intValue = MaxMinValueConsts.AgeMin;
                        }
                        else if (intValue > MaxMinValueConsts.AgeMax)
                        {
                            intValue = MaxMinValueConsts.AgeMax;
                        }
                        storedValue = intValue;
                    }
                }

                if (AutoCompeleteColItemsSourceCreator != null)
                {
                    AutoCompeleteColItemsSourceCreator(this, value);
                }
                // Stores the possibly clamped value as text produced by FieldDef.AsString, then
                // notifies using the column name as the property name.
                Item.Sample.Properties.Set(Name, FieldDef.AsString(storedValue));

                OnPropertyChanged(Name);
            }
        }

        /// <summary>
        /// Same lookup as Value, but FieldDef.Format renders the stored string for display instead
        /// of parsing it.
        /// </summary>
        public string ValueAsString
        {
            get
            {
                if (Name == KnownColumns.SampleId)
                {
                    return Item.SampleId;
                }
                if (Name == KnownColumns.SampleName)
                {
                    return this.Item.SampleName;
                }
                else
                    return FieldDef.Format(Item.Sample.Properties.Get(Name));
            }
        }
    }
}
