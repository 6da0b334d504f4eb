using System.Collections.Generic;
namespace SellaVia.CsvHelper{
	/// <summary>
	/// Represents a CSV record, i.e. one line's worth of fields
	/// </summary>
	[System.Serializable]
	public sealed class CsvRecord{
		/// <summary>
		/// The number of fields in the record
		/// </summary>
		/// <value>Returns the count of the Fields list</value>
		public int FieldCount => Fields.Count;
		/// <summary>
		/// Holds the fields of the csv file in their unprocessed state
		/// </summary>
		public readonly List<string> Fields = new List<string>();
	}
}
