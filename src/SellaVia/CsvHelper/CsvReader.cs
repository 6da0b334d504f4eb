using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace SellaVia.CsvHelper{
	/// <summary>
	/// Reads a CSV file record by record
	/// </summary>
	public sealed class CsvReader : IDisposable{
		private readonly StreamReader _reader;
		public CsvReader(string filePath, Encoding encoding){
			_reader = new StreamReader(filePath, encoding);
		}
		/// <summary>
		/// The fields of the record last read
		/// </summary>
		public List<string> Fields { get; private set; }
		/// <summary>
		/// Reads the next record into Fields; false at the end of the file
		/// </summary>
		/// <remarks>A quoted field may hold commas, line breaks and doubled quotes. Each record gets a new list.</remarks>
		public bool ReadNextRecord(){
			if (_reader.Peek() < 0){
				return false;
			}
			Fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			int c;
			while ((c = _reader.Read()) >= 0){
				if (quoted){
					if (c != '"'){
						field.Append((char)c);
					}
					else if (_reader.Peek() == '"'){
						field.Append((char)_reader.Read());
					}
					else{
						quoted = false;
					}
				}
				else if (c == '"'){
					quoted = true;
				}
				else if (c == ','){
					Fields.Add(field.ToString());
					field.Clear();
				}
				else if (c == '\r' || c == '\n'){
					if (c == '\r' && _reader.Peek() == '\n'){
						_reader.Read();
					}
					break;
				}
				else{
					field.Append((char)c);
				}
			}
			Fields.Add(field.ToString());
			return true;
		}
		public void Dispose(){
			_reader.Dispose();
		}
	}
}
