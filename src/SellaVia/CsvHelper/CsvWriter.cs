using System;
using System.Text;
namespace SellaVia.CsvHelper{
	/// <summary>
	/// Writes a CsvFile to disk
	/// </summary>
	public sealed class CsvWriter : IDisposable{
		/// <summary>
		/// Writes the header row and the records of file to path
		/// </summary>
		public void WriteCsv(CsvFile file, string path, Encoding encoding){
			throw new NotImplementedException();
		}
		public void Dispose(){
			throw new NotImplementedException();
		}
	}
}
