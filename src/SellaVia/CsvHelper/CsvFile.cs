using System.Collections.Generic;
namespace SellaVia.CsvHelper{
	/// <summary>
	/// Represents a CSV file: its header row and its records
	/// </summary>
	[System.Serializable]
	public sealed class CsvFile{
		/// <summary>
		/// The fields of the header row
		/// </summary>
		public readonly List<string> Headers = new List<string>();
		/// <summary>
		/// The records below the header row
		/// </summary>
		public readonly CsvRecords Records = new CsvRecords();
	}
}
