/*
 * Executes its text against a new CsvDb that the connection builds for each call, and returns the
 * result set either as a forward-only reader or as its first cell. Parameters, timeout,
 * transaction and command type are stored, but the execution path does not read them.
 */
namespace CsvDb {
	using System;
	using System.Data;
	
	/// <summary>
	/// Runs its text through CsvDb.Execute on a new CsvDb made from the connection string.
	/// </summary>
	public class CsvDbCommand : IDbCommand {
		private CsvDbConnection _connection;
		private CsvDbParameterCollection _parameters = new CsvDbParameterCollection();
		
		public CsvDbCommand(string command, CsvDbConnection connection) {
			this.CommandText = command;
			this._connection = connection;
		}
		
		public string CommandText { get; set; }
		
		public int CommandTimeout { get; set; }
		
		public CommandType CommandType { get; set; } = CommandType.Text;
		
		public IDbConnection Connection {
			get { return _connection; }
			set { _connection = (CsvDbConnection) value; }
		}
		
		public IDataParameterCollection Parameters { get { return _parameters; } }
		
		public IDbTransaction Transaction { get; set; }
		
		public UpdateRowSource UpdatedRowSource { get; set; }
		
		private CsvDb.CsvDbResultSet execute() {
			CsvDb.CsvDbResultSet set;
			// A fresh CsvDb per call means no state from an earlier statement carries over; the
			// connection must be set before any Execute call, and the result comes back through
			// the out parameter.
			_connection.CreateDb().Execute(this.CommandText, out set);
			return set;
		}
		
		public IDataReader ExecuteReader() {
			return this.ExecuteReader(CommandBehavior.Default);
		}
		
		public IDataReader ExecuteReader(CommandBehavior behavior) {
			// behavior is not read; the reader wraps a freshly executed result set.
			return new CsvDbDataReader(this.execute());
		}
		
		/// <summary>
		/// The first cell of the result; for SELECT COUNT(*) the number of data rows.
		/// </summary>
		public object ExecuteScalar() {
			CsvDb.CsvDbResultSet set = this.execute();
			// Length of a two-dimensional array is rows times columns, so a 0×3 result also gives
			// null. A null first cell gives DBNull.Value instead.
			if (set.data == null || set.data.Length == 0) return null;
			return set.data[0, 0] ?? DBNull.Value;
		}
		
		public int ExecuteNonQuery() { throw new NotSupportedException(); }
		
		public IDbDataParameter CreateParameter() { return new CsvDbParameter(null, DbType.String); }
		
		public void Cancel() { }
		
		public void Prepare() { }
		
		public void Dispose() { }
	}
}
