using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
			using (StreamWriter writer = new StreamWriter(path, false, encoding)){
				writer.WriteLine(ToLine(file.Headers));
				foreach (CsvRecord record in file.Records){
					writer.WriteLine(ToLine(record.Fields));
				}
			}
		}
		/// <summary>
		/// Joins fields with commas, quoting a field that holds a comma, a quote or a line break
		/// </summary>
		private static string ToLine(List<string> fields){
			return string.Join(",", fields.Select(f => f == null || f.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? f : "\"" + f.Replace("\"", "\"\"") + "\""));
		}
		/// <summary>
		/// Nothing is held between calls: WriteCsv closes its file
		/// </summary>
		public void Dispose(){
		}
	}
}
