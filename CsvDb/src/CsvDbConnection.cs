namespace CsvDb {
	using System;
	using System.IO;
	using System.Data;
	using System.Text.RegularExpressions;
	
	/// <summary>
	/// A connection to a folder of CSV files. It reads the string that
	/// DataFactory.GetConnectionString writes:
	/// Data Source="folder\";Extended Properties="text;HDR=Yes;FMT={;}";ENC={"};
	/// </summary>
	public class CsvDbConnection : IDbConnection {
		private string _connectionstring = "";
		private ConnectionState _state = ConnectionState.Closed;
		
		public CsvDbConnection() {
		}
		
		public CsvDbConnection(string connectionstring) {
			this.ConnectionString = connectionstring;
		}
		
		public string ConnectionString {
			get { return _connectionstring; }
			set { _connectionstring = value ?? ""; }
		}
		
		public string DataSource { get { return this.find("Data Source=\"([^\"]*)\"") ?? ""; } }
		
		public bool FirstLineIsHeader { get { return !"No".Equals(this.find("HDR=(\\w+)"), StringComparison.OrdinalIgnoreCase); } }
		
		// An empty FMT={} keeps CsvDb's own default separator.
		public char Seperator { get { string fmt = this.find("FMT=\\{(.*?)\\}"); return string.IsNullOrEmpty(fmt) ? ';' : fmt[0]; } }
		
		// No ENC, or an empty one, means the fields are not enclosed.
		public string Enclosure { get { return this.find("ENC=\\{(.*?)\\}"); } }
		
		private string find(string pattern) {
			Match m = Regex.Match(_connectionstring, pattern);
			return m.Success ? m.Groups[1].Value : null;
		}
		
		/// <summary>
		/// A new CsvDb for one statement; CsvDb keeps the state of a single read.
		/// </summary>
		internal CsvDb CreateDb() {
			string enc = this.Enclosure;
			if (string.IsNullOrEmpty(enc))
				return new CsvDb(this.DataSource, this.Seperator, this.FirstLineIsHeader, 0);
			return new CsvDb(this.DataSource, this.Seperator, enc[0], this.FirstLineIsHeader, 0);
		}
		
		public void Open() {
			if (!Directory.Exists(this.DataSource))
				throw new DirectoryNotFoundException("The folder \"" + this.DataSource + "\" does not exist.");
			_state = ConnectionState.Open;
		}
		
		public void Close() { _state = ConnectionState.Closed; }
		
		public ConnectionState State { get { return _state; } }
		
		public int ConnectionTimeout { get { return 0; } }
		
		public string Database { get { return this.DataSource; } }
		
		public IDbCommand CreateCommand() { return new CsvDbCommand("", this); }
		
		public IDbTransaction BeginTransaction() { throw new NotSupportedException(); }
		
		public IDbTransaction BeginTransaction(IsolationLevel il) { throw new NotSupportedException(); }
		
		public void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
		
		public void Dispose() { this.Close(); }
	}
}
