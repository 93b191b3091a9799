/*
 * Holds the name, type, value and source mapping of one command parameter as plain settable
 * properties. It also declares the delegate types for row-updating and row-updated events. No
 * property is checked or converted.
 */
namespace CsvDb {
	using System.Data;
	
	public delegate void CsvDbRowUpdatingEventHandler(object sender, CsvDbRowUpdatingEventArgs e);
	
	public delegate void CsvDbRowUpdatedEventHandler(object sender, CsvDbRowUpdatedEventArgs e);
	
	public class CsvDbParameter : IDbDataParameter {
		public CsvDbParameter(string parameterName, DbType type) {
			this.ParameterName = parameterName;
			this.DbType = type;
		}
		
		/// <summary>
		/// This constructor leaves DbType at its default, while the DbType constructors leave Value
		/// null.
		/// </summary>
		public CsvDbParameter(string parameterName, object value) {
			this.ParameterName = parameterName;
			this.Value = value;
		}
		
		public CsvDbParameter(string parameterName, DbType dbType, string sourceColumn) : this(parameterName, dbType) {
			this.SourceColumn = sourceColumn;
		}
		
		public string ParameterName { get; set; }
		
		public DbType DbType { get; set; }
		
		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		
		/// <summary>
		/// Reports every parameter as nullable.
		/// </summary>
		public bool IsNullable { get { return true; } }
		
		public string SourceColumn { get; set; }
		
		public DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		
		public object Value { get; set; }
		
		public byte Precision { get; set; }
		
		public byte Scale { get; set; }
		
		public int Size { get; set; }
	}
}
