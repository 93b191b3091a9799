/*
 * Wraps one CsvDb result set, where data is a two-dimensional array indexed by row then column,
 * and metaData gives each column's name, type and maximum size. A cursor starts before the first
 * row and Read advances it. The value getters index data at the cursor, so they need an earlier
 * Read that returned true. The typed getters pass the cell through Convert, and GetSchemaTable
 * builds the column description from metaData. Only one result set is exposed.
 */
namespace CsvDb {
	using System;
	using System.Data;
	
	/// <summary>
	/// Reads a CsvDb result set forward: names and types from metaData, values from data. A null
	/// cell reads as DBNull.Value.
	/// </summary>
	public class CsvDbDataReader : IDataReader {
		private CsvDb.CsvDbResultSet _set;
		/// <summary>
		/// Starts at -1 so the first Read moves to row 0.
		/// </summary>
		private int _row = -1;
		private bool _closed;
		
		internal CsvDbDataReader(CsvDb.CsvDbResultSet set) {
			_set = set;
		}
		
		/// <summary>
		/// GetLength(0) is the number of rows; a null data array counts as zero rows, so the first
		/// Read returns false.
		/// </summary>
		private int rowCount { get { return _set.data == null ? 0 : _set.data.GetLength(0); } }
		
		/// <summary>
		/// Pre-increment: with 3 rows, successive calls set _row to 0, 1 and 2 and return true,
		/// then set it to 3 and return false.
		/// </summary>
		public bool Read() { return ++_row < this.rowCount; }
		
		public bool NextResult() { return false; }
		
		public void Close() { _closed = true; }
		
		public void Dispose() { this.Close(); }
		
		public bool IsClosed { get { return _closed; } }
		
		public int Depth { get { return 0; } }
		
		public int RecordsAffected { get { return _set.recordsAffected; } }
		
		public int FieldCount { get { return _set.metaData == null ? 0 : _set.metaData.Length; } }
		
		public string GetName(int i) { return _set.metaData[i].name; }
		
		public Type GetFieldType(int i) { return _set.metaData[i].type; }
		
		public string GetDataTypeName(int i) { return this.GetFieldType(i).Name; }
		
		public int GetOrdinal(string name) {
			for (int i = 0; i < this.FieldCount; i++)
				if (string.Equals(_set.metaData[i].name, name, StringComparison.OrdinalIgnoreCase)) return i;
			throw new IndexOutOfRangeException(name);
		}
		
		public object GetValue(int i) { return _set.data[_row, i] ?? DBNull.Value; }
		
		public int GetValues(object[] values) {
			// Copies only as many values as both the array and the columns allow. For example, a
			// 2-slot array with 5 columns gets 2 values and returns 2.
			int n = Math.Min(values.Length, this.FieldCount);
			for (int i = 0; i < n; i++) values[i] = this.GetValue(i);
			return n;
		}
		
		public bool IsDBNull(int i) { return _set.data[_row, i] == null; }
		
		public object this[int i] { get { return this.GetValue(i); } }
		
		public object this[string name] { get { return this.GetValue(this.GetOrdinal(name)); } }
		
		/// <summary>
		/// Casts the raw cell without going through GetValue, so a null cell returns null here, and
		/// a non-string cell throws InvalidCastException.
		/// </summary>
		public string GetString(int i) { return (string) _set.data[_row, i]; }
		
		public bool GetBoolean(int i) { return Convert.ToBoolean(this.GetValue(i)); }
		
		public byte GetByte(int i) { return Convert.ToByte(this.GetValue(i)); }
		
		public char GetChar(int i) { return Convert.ToChar(this.GetValue(i)); }
		
		public short GetInt16(int i) { return Convert.ToInt16(this.GetValue(i)); }
		
		public int GetInt32(int i) { return Convert.ToInt32(this.GetValue(i)); }
		
		public long GetInt64(int i) { return Convert.ToInt64(this.GetValue(i)); }
		
		public float GetFloat(int i) { return Convert.ToSingle(this.GetValue(i)); }
		
		public double GetDouble(int i) { return Convert.ToDouble(this.GetValue(i)); }
		
		public decimal GetDecimal(int i) { return Convert.ToDecimal(this.GetValue(i)); }
		
		public DateTime GetDateTime(int i) { return Convert.ToDateTime(this.GetValue(i)); }
		
		/// <summary>
		/// Parses the cell's text form, so the cell must hold a string in a format Guid accepts.
		/// </summary>
		public Guid GetGuid(int i) { return new Guid(this.GetString(i)); }
		
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { throw new NotSupportedException(); }
		
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { throw new NotSupportedException(); }
		
		public IDataReader GetData(int i) { throw new NotSupportedException(); }
		
		/// <summary>
		/// One row per column, with the names and types that DbDataAdapter.Fill reads.
		/// </summary>
		public DataTable GetSchemaTable() {
			DataTable schema = new DataTable("SchemaTable");
			schema.Columns.Add("ColumnName", typeof(string));
			schema.Columns.Add("ColumnOrdinal", typeof(int));
			schema.Columns.Add("ColumnSize", typeof(int));
			schema.Columns.Add("DataType", typeof(Type));
			schema.Columns.Add("AllowDBNull", typeof(bool));
			for (int i = 0; i < this.FieldCount; i++)
				schema.Rows.Add(_set.metaData[i].name, i, _set.metaData[i].maxSize, _set.metaData[i].type, true);
			return schema;
		}
	}
}
