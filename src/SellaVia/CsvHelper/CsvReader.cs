using System;
using System.Collections.Generic;
using System.Text;
namespace SellaVia.CsvHelper{
	/// <summary>
	/// Reads a CSV file record by record
	/// </summary>
	public sealed class CsvReader : IDisposable{
		public CsvReader(string filePath, Encoding encoding){
			throw new NotImplementedException();
		}
		/// <summary>
		/// The fields of the record last read
		/// </summary>
		public List<string> Fields { get; private set; }
		/// <summary>
		/// Reads the next record into Fields; false at the end of the file
		/// </summary>
		public bool ReadNextRecord(){
			throw new NotImplementedException();
		}
		public void Dispose(){
			throw new NotImplementedException();
		}
	}
}
