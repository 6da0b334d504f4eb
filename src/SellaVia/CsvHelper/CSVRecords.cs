namespace SellaVia.CsvHelper{
	/// <summary>
	/// A class that holds CsvRecord objects
	/// </summary>
	[System.Serializable]
	public sealed class CsvRecords : System.Collections.Generic.List<CsvRecord>{}
}
