/*
 * Reads delimited text files through a small query string of the form SELECT columns FROM file,
 * and adds ADO.NET-style adapter, parameter-collection and row-update event classes. Execute
 * resolves the file inside the configured directory, takes column names from the header, picks the
 * selected columns and an optional TOP count, then runs a pipeline. FileReader.ReadFile queues
 * 1024-byte chunks on one thread, ReadRows splits them into rows on a second thread and queues
 * those, and Execute copies the rows into a two-dimensional object array. When row or column
 * counts are unknown, countRowsAndColumns makes a full pass over the file first.
 */
namespace CsvDb {
	using System;
	using System.IO;
	using System.Data;
	using System.Linq;
	using System.Threading;
	using System.Collections;
	using System.Collections.Generic;
	
	public class CsvDb {
		/// <summary>
		/// The enclose character is only honoured when _isenclosed is set, which only the first
		/// constructor does.
		/// </summary>
		private char _seperator = ';', _enclose = '"';
		private bool _firstlineisheader, _isenclosed;
		private FileReader _fr;
		private CsvDbQuery _query;
		internal string _csvdirpath;
		/// <summary>
		/// _totalcolumns is the width of the file and _columns the number of selected columns,
		/// which is the length of every row array. _totalrows is the number of data rows to read,
		/// with the header excluded.
		/// </summary>
		private int _totalcolumns, _columns, _totalrows, _cur_pos;
		/// <summary>
		/// Parser state lives in fields so a field or row can continue across chunk boundaries.
		/// _readrowfinished and _rowsavailable are polled between the ReadRows thread and
		/// GetNextRow.
		/// </summary>
		private bool _readrowfinished, _rowsavailable, _reading,
			_enclosedfield, _escapeenclose, _ignorefield, _failure, _eof;
		private byte[] _buf;
		/// <summary>
		/// _charidx is the length of the field held in _charbuf, _field the source column index,
		/// and _fieldidx the slot in the row array, which counts selected columns only.
		/// </summary>
		private int _charidx, _fieldidx, _field;
		/// <summary>
		/// Holds the previous byte, so that a pair of break bytes such as CR LF ends only one row.
		/// </summary>
		private byte _prev;
		
		/// <summary>
		/// Rows made by ReadRows and waiting for GetNextRow; every access is under lock(this).
		/// </summary>
		private Queue<string[]> _rowbuf = new Queue<string[]>();
		
		/// <summary>
		/// One field's characters; a field longer than 1024 bytes overflows it, and ReadNextRow
		/// catches that as a failure.
		/// </summary>
		private char[] _charbuf = new char[1024];
		
		/// <summary>
		/// filepath is a directory prefix that is joined directly to the file name from the query.
		/// numcols of 0 makes SetQuery count the columns from the file.
		/// </summary>
		public CsvDb(string filepath, char seperator, char enclose, bool firstlineisheader, int numcols) {
			_csvdirpath = filepath;
			_firstlineisheader = firstlineisheader;
			_seperator = seperator;
			_enclose = enclose;
			_totalcolumns = numcols;
			
			_isenclosed = true;
		}
		
		/// <summary>
		/// Without an enclose character, quote bytes are ordinary data and separators always split
		/// fields.
		/// </summary>
		public CsvDb(string filepath, char seperator, bool firstlineisheader, int numcols) {
			_csvdirpath = filepath;
			_firstlineisheader = firstlineisheader;
			_seperator = seperator;
			_totalcolumns = numcols;
		}
		
		/// <summary>
		/// The order matters: the header chunk is read before column counting, and metadata is
		/// built before parseQuery because column selection matches against the header names. After
		/// that, metadata and _columns are narrowed to the selection.
		/// </summary>
		public void SetQuery(string query, CsvDbResultSet set) {
			string filepath = this.resolvePath(this.parseFileName(query));
			
			_fr = new FileReader(filepath);
			// GetFirst1024 closes the stream, and ReadFile reopens it later when CanRead is false.
			byte[] buf = _fr.GetFirst1024();
			
			// Must run before deduceMetaData, which sizes its array by _totalcolumns.
			if (_totalcolumns == 0) countRowsAndColumns(filepath);
			
			set.metaData = this.deduceMetaData(buf);
			_query = this.parseQuery(query, set.metaData);
			
			
			if (_query.allfields) _columns = _totalcolumns;
			else {
				CsvDbResultSet.MetaData[] metadata = new CsvDbResultSet.MetaData[_query.columns.Length];
				// Metadata follows the query's column order; for example, columns [2,0] yields the
				// entry for column 2 first.
				for(int i = 0; i < _query.columns.Length; i++) metadata[i] = set.metaData[_query.columns[i]];
				set.metaData = metadata;
				_columns = _query.columns.Length;
			}
				
			// For TOP n, rows always holds n indexes whether or not there is a header, so
			// _totalrows becomes n.
			if (_query.allrows) {
				if (_totalrows == 0) countRowsAndColumns(filepath); // lazy get all rows
			} else _totalrows = _query.rows.Length;
		}
		
		public int Rows { 
			get {
				return _totalrows;
			}
		}
		
		/// <summary>
		/// Only SELECT and SELECT COUNT(*) forms are read. Rows come from the ReadRows thread
		/// through GetNextRow and are copied in order until the queue ends or the TOP count is
		/// reached.
		/// </summary>
		public void Execute(string text, out CsvDbResultSet resultSet) {
			int realrow = 0, row = 0;
			bool skiprow = false;
			
			// The COUNT(*) path makes a full counting pass, with the header excluded, and sets no
			// metaData.
			if (text.Contains("SELECT COUNT(*)")) {
				CsvDbResultSet set = new CsvDbResultSet();
				set.data = new object[1,1];
				countRowsAndColumns(this.resolvePath(this.parseFileName(text)));
				set.data[0,0] = _totalrows;
				resultSet = set;
				return;
			}
			
			CsvDbResultSet results = new CsvDbResultSet();
			
			this.SetQuery(text, results);
			
			results.data = new object[_totalrows,_columns];
			
			// realrow counts rows after ReadRows has dropped the header. For TOP 3 with a header,
			// rows is [1,2,3]: realrow 0 is kept by the header clause, and realrows 1 and 2 bring
			// row to 3, which stops the loop, giving the first three data rows.
			skiprow = (!_query.allrows) && !_query.rows.Contains(realrow);
			bool parseerror = false;
			
			// ReadRows runs on its own thread, and its first ReadNextRow call starts
			// FileReader.ReadFile on another.
			new Thread(this.ReadRows).Start();
			while(this.GetNextRow(out var curRow)) {
				if (skiprow == false || (_firstlineisheader && realrow == 0)) {
					parseRow(curRow, row, results);
					row++;
					if (!_query.allrows) {
						if (row == _query.rows.Length) break;
					}
				}
				realrow++;
				skiprow = (!_query.allrows) && !_query.rows.Contains(realrow);
			}
			
			if (parseerror) {
				results.data = new object[0,0];
				resultSet = results;
				return;
			}
			
			CsvDbResultSet set2 = new CsvDbResultSet();
			// SetQuery has already narrowed metaData to the selected columns.
			set2.metaData = results.metaData;
			
			// When TOP asks for more rows than exist, only the filled prefix is kept. Array.Copy
			// treats rectangular arrays in row-major order, so TOP 10 over 4 rows of 3 columns
			// copies the first 12 elements into a 4×3 array.
			if (_query.allrows == false && results.data.Length != row * _columns) {
				set2.data = new object[row,_columns];
				System.Array.Copy(results.data, 0, set2.data, 0, row * _columns);
			} else {
				set2.data = results.data;
			}
			
			// The larger array is released before the forced collection so that it can be
			// reclaimed.
			results.data = null;
			results = null;
			System.GC.Collect();
			resultSet = set2;
		}
		
		/// <summary>
		/// Producer for GetNextRow. It drops the header, reads up to _totalrows rows, enqueues each
		/// under the shared lock, and finally stops the FileReader and sets _readrowfinished, which
		/// ends the consumer's wait.
		/// </summary>
		internal void ReadRows() {
			int count = 0;
			this._readrowfinished = false;
			this._rowsavailable = false;
			this._failure = false;
			
			string[] _row;
			if (this._firstlineisheader)
				ReadNextRow(out _row); // so it can reset values
			
			// Stops early once ReadNextRow has recorded an overflow in _failure.
			while (count < _totalrows && !_failure) {
				// At end of file with nothing read, fewer rows exist than were asked for.
				if (!ReadNextRow(out _row) && _field == 0 && _charidx == 0) break;
				// At end of file with no trailing line break, the last field is still in _charbuf
				// and is flushed into its cell here.
				if (_buf == null && !_eof) {
					// _eof ensures the final field is flushed only once.
					_eof = true;
					// The closing enclose is still stored, as at the in-line field end.
					if (_escapeenclose && _charidx != 0) _charidx--;
					if (!_ignorefield && _charidx != 0) _row[_fieldidx] = new string(_charbuf, 0, this._charidx);
				}
				count++;
				
				lock(this) {
					_rowbuf.Enqueue(_row);
					_rowsavailable = true;
				}
			}
			this._fr.Stop();
			this._readrowfinished = true;
		}
		
		/// <summary>
		/// Polls every 50 ms until a row is queued or the producer is done, and returns false only
		/// when it is done and the queue is empty. Draining the queue clears _rowsavailable, so the
		/// next call waits again.
		/// </summary>
		internal bool GetNextRow(out string[] row) {
			while (!this._readrowfinished && !this._rowsavailable) {
				Thread.Sleep(50);
			}
			lock(this) {
				if (_rowbuf.Count == 0) {
					row = null;
					return false;
				} else {
					row = _rowbuf.Dequeue();
					if (_rowbuf.Count == 0) _rowsavailable = false;
					return true;
				}
			}
		}
		
		private bool isLineBreaker(byte c) {
			// Three byte values count as line ends, among them LF and CR.
			return (c == 0x0A || c == 0x0F || c == 0x0D);
		}
		
		/// <summary>
		/// Byte-level state machine that returns true when a line break ends a row, and false at
		/// end of data or on overflow. Each byte becomes one char with no multi-byte decoding, and
		/// only selected columns are stored, in consecutive slots.
		/// </summary>
		private bool ReadNextRow(out string[] row) {
			// Only the first call starts the chunk reader, since _reading is never cleared, so
			// each instance reads one file.
			if (!this._reading) {
				Thread t = new Thread(this._fr.ReadFile);
				t.Start();
				_reading = true;
			}
			if (_failure) throw new Exception("Invalid seperator or enclosure character.");
			byte c = 0;
			this._enclosedfield = this._escapeenclose = false;
			this._ignorefield = (!_query.allfields) && !_query.columns.Contains(0);
			this._charidx = _field = _fieldidx = 0;
			
			row = new string[_columns];
			
			if (_buf == null || _cur_pos == _buf.Length) {
				this._buf = _fr.GetData();
				if (_buf == null) {
					this._fr.Stop();
					return false;
				}
				_cur_pos = 0;
			}
			try {
				for (; _cur_pos < _buf.Length; _cur_pos++) {
					// c starts at 0 on each call, so the first byte compares against the _prev
					// left by the previous call.
					if (c != 0) _prev = c;
					c = this._buf[_cur_pos];
					// Enclose bytes toggle the quoted state. Opening enclosers are dropped, while
					// a second one inside a quoted field is stored as a possible escape and
					// removed at field end if it turns out to be the closing one. Trace "a""b": a
					// is stored, then one " is stored and the next dropped, then b, then the final
					// " is stored, and it is removed at the separator, giving a"b.
					if (_isenclosed && c == _enclose) {
						_escapeenclose = (!_escapeenclose) && _enclosedfield;
						_enclosedfield = !_enclosedfield;
						if (!_escapeenclose) {
							// The check is needed here because continue skips the one at the
							// bottom of the loop; running out of data ends the row as false.
							if (CheckBuffer()) continue; else return false;
						}
					}
					
					if (c == _seperator && _enclosedfield == false) {
						_field++;
						if (!_ignorefield) {
							if (_escapeenclose == true) {
								// Removes the stored closing encloser.
								if (_charidx != 0) _charidx--;
								_escapeenclose = false;
							}
							// An empty field is stored as null, not as an empty string.
							if (_charidx != 0)
								row[_fieldidx] = new string(_charbuf, 0, _charidx);
							else
								row[_fieldidx] = null;
							_fieldidx++;
							_charidx = 0;
						}
						_ignorefield = (!_query.allfields) && !_query.columns.Contains(_field);
					} else if (isLineBreaker(c) && !isLineBreaker(_prev)) {
						if (!_ignorefield) {
							if (_escapeenclose == true) {
								_charidx--;
								_escapeenclose = _enclosedfield = false;
							}
							if (_charidx != 0)
								row[_fieldidx] = new string(_charbuf, 0, _charidx);
							else
								row[_fieldidx] = null;
						}
						// Moves past the break so the next call starts on the following byte, and
						// records it so a paired LF is skipped.
						_cur_pos++;
						_prev = c;
						return true;
					} else if (!_ignorefield) {
						if (!isLineBreaker(c)) {
							_charbuf[_charidx] = (char) c;
							_charidx++;
						}
					}
					// Loads the next chunk when this one is finished; the rest of the row
					// continues in it.
					if (!CheckBuffer()) { _prev = 0; return false; }
				}
			} catch (IndexOutOfRangeException) {
				// Reached when a field exceeds 1024 bytes or a row has more selected fields than
				// _columns; the next call then throws.
				_failure = true;
			}
			_prev = 0;
			return false;
		}
		
		private bool CheckBuffer() {
			// Called with _cur_pos on the byte just handled, so the chunk counts as exhausted when
			// that byte is its last.
			if (_buf == null || _cur_pos+1 == _buf.Length) {
				_buf = _fr.GetData();
				if (_buf == null) {
					_fr.Stop();
					return false;
				}
				// Set to -1 because the caller's for loop increments it before the next read.
				_cur_pos = -1;
			}
			return true;
		}
		
		private struct CsvDbQuery {
			public bool allfields;
			public int[] columns;
			public bool allrows;
			public int[] rows;
		}
		
		/// <summary>
		/// A star before FROM selects every column. Otherwise the text between "SELECT" and "FROM"
		/// is split on commas, and each piece matches every column whose name it contains, so the
		/// piece " ab" selects both "a" and "ab".
		/// </summary>
		private CsvDbQuery parseQuery(string query, CsvDbResultSet.MetaData[] metadata) {
			CsvDbQuery dbquery = new CsvDbQuery();
			// A query without FROM makes IndexOf receive a negative count, which throws
			// ArgumentOutOfRangeException.
			if (query.IndexOf('*', 0, query.IndexOf("FROM")) != -1) {
				dbquery.allfields = true;
			} else {
				List<int> columns = new List<int>();
				string[] selected = query.Substring(6, query.IndexOf("FROM") - 6).Split(',');
				foreach (string s in selected) {
					for (int x = 0; x < _totalcolumns; x++) {
						if (s.Contains(metadata[x].name)) {
							columns.Add(x);
						}
					}
				}
				dbquery.columns = columns.ToArray();
			}
			if (!query.Contains("TOP ") && !query.Contains("WHERE ") && !query.Contains("LIMIT")) {
				dbquery.allrows = true;
			} else {
				if (query.Contains("TOP")) {
					List<int> rows = new List<int>();
					int start = query.IndexOf("TOP ") + 4;
					// The count is the text between "TOP " and the next space, so "SELECT TOP 5 *
					// FROM f" gives 5; text that is not a number makes int.Parse throw.
					int end = int.Parse(query.Substring(start, query.IndexOf(' ', start)- start));
					int i = 0;
					// With a header, TOP 3 builds [1,2,3]; without one it builds [0,1,2].
					if (_firstlineisheader) {i++; end += 1;}
					while (i < end) {
						rows.Add(i++);
					}
					dbquery.rows = rows.ToArray();
				} else dbquery.allrows = true; // WHERE and LIMIT are not read, so all rows are taken.
			}
			return dbquery;
		}
		
		/// <summary>
		/// Everything after the first "FROM " is the file name, including any trailing text.
		/// </summary>
		private string parseFileName(string query) {
			return query.Substring(query.IndexOf("FROM ")+5);
		}
		
		/// <summary>
		/// Joins the prefix and the name, then requires the normalised result to lie under the
		/// directory part of the prefix. Path.GetDirectoryName drops the last segment, so
		/// "C:\data\" gives C:\data itself, while "C:\data" gives C:\. The path is returned as
		/// joined, not normalised.
		/// </summary>
		private string resolvePath(string filename) {
			string path = _csvdirpath + filename;
			// With no prefix, the name is used as given and no check is made.
			if (string.IsNullOrEmpty(_csvdirpath)) return path;
			string basefull = Path.GetFullPath(_csvdirpath);
			string basedir = Path.GetDirectoryName(basefull) ?? basefull;
			if (!basedir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basedir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				basedir += Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(path);
			if (!full.StartsWith(basedir, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("File name must refer to a file inside the data directory.");
			return path;
		}
		
		/// <summary>
		/// Every column defaults to "ColumnN", String and a size of 1024. With a header, names come
		/// from the first chunk only, enclose bytes are left out, and a name equal to an earlier
		/// one gets "1" appended, so "a;b;a" gives a, b, a1.
		/// </summary>
		private CsvDbResultSet.MetaData[] deduceMetaData(byte[] buf) {
			int i, count;
			
			CsvDbResultSet.MetaData[] metadata = new CsvDbResultSet.MetaData[_totalcolumns];
			for (i = 0; i < _totalcolumns; i++) {
				metadata[i].name = "Column"+i;
				metadata[i].type = typeof(String);
				metadata[i].maxSize = 1024;
			}
			
			bool enclosedfield = false, escapeenclose = false;
			if (_firstlineisheader) {
				string name = "";
				count = 0;
				for (int x = 0; x < buf.Length; x++) {
					if (_isenclosed && buf[x] == _enclose) {
						escapeenclose = (escapeenclose) ? false : enclosedfield;
						enclosedfield = !enclosedfield;
					} else if (buf[x] == _seperator && enclosedfield == false) {
						escapeenclose = false;
						if (name.Equals("")) metadata[count].name = "Column"+count;
						else {
							metadata[count].name = name;
							for (i=0;i<count;i++) {
								if (name.Equals(metadata[i].name))
									metadata[count].name += "1";
							}
						}
						name = "";
						count++;
						// Stops at _totalcolumns so extra header fields cannot index past the
						// array.
						if (count == _totalcolumns) break;
					} else if (isLineBreaker(buf[x])) {
						if (_escapeenclose == true) {
							_escapeenclose = _enclosedfield = false;
						}
						if (name.Equals("")) {
							metadata[count].name = "Column"+count;
							break;
						} else {
						metadata[count].name = name;
						for (i=0;i<count;i++) {
							if (name.Equals(metadata[i].name))
								metadata[count].name += "1";
						}
						}break;
					} else
						name += (char) buf[x];
				}
			}
			
			return metadata;
		}
		
		/// <summary>
		/// Copies one row; its length is _columns, which matches the width of results.data.
		/// </summary>
		private void parseRow(string [] row, int rowindex, CsvDbResultSet results) {
			for (int x = 0; x < row.Length; x++) 
				results.data[rowindex,x] = row[x];
		}
		
		/// <summary>
		/// Full pass on its own reader that counts lines, treating consecutive break bytes as one,
		/// and the widest line. "a;b\r\nc;d;e\r\n" gives 2 rows and 3 columns, or 1 row if there is
		/// a header.
		/// </summary>
		private void countRowsAndColumns(string filepath) {
			FileReader fr = new FileReader(filepath);
			Thread t = new Thread(fr.ReadFile);
			t.Start();
			
			byte[] buf;
			bool isenclosed = false;
			int totalrows = 0;
			int maxcolumns = 0;
			int currentcolumn = 0;
			int x;
			
			
			byte prev = 0x00, cur = 0x00;
			while((buf = fr.GetData()) != null) {
				for (x = 0; x < buf.Length; x++) {
					cur = buf[x];
					// Separators inside enclosed text are not counted.
					if (this._isenclosed && cur == this._enclose) {
						isenclosed = !isenclosed;
					} else if (cur == _seperator && isenclosed == false) {
						currentcolumn++;
					} else if (isLineBreaker(cur) && !isLineBreaker(prev)) {
						currentcolumn++;
						totalrows++;
						if (currentcolumn > maxcolumns) maxcolumns = currentcolumn;
						currentcolumn = 0;
					}
					prev = cur;
				}
			}
			// A last line without a line break still counts as a line.
			if (prev != 0x00 && !isLineBreaker(prev)) {
				totalrows++;
				if (currentcolumn + 1 > maxcolumns) maxcolumns = currentcolumn + 1;
			}
			if (_firstlineisheader) totalrows--;
			fr.Stop();
			_totalrows = totalrows;
			// An empty file counts as one column.
			if (maxcolumns == 0) {
				this._totalcolumns = 1;
			} else {
				this._totalcolumns = maxcolumns;
			}
		}
		
		/// <summary>
		/// data is rows by selected columns, and metaData runs parallel to its columns.
		/// </summary>
		public class CsvDbResultSet {
			public int recordsAffected;
			public MetaData[] metaData;
			public object[,] data;
		
			public struct MetaData {
				public string name;
				public Type type;
				public int maxSize;
			}
		}
		
		/// <summary>
		/// ReadFile fills the queue with 1024-byte chunks on its own thread, and GetData polls
		/// every 10 ms for them. Stop ends ReadFile's loop, but chunks already queued are still
		/// returned before GetData yields null.
		/// </summary>
		private class FileReader
		{
			private bool available;
			private bool finished;
			private FileStream _csvfile;
			private string _filepath;
			private Queue<byte[]> buffer = new Queue<byte[]>();
			
			public FileReader(string filepath) {
				_csvfile = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
				this._filepath = filepath;
			}
			
			public void ReadFile() {
				// Reopens the stream that GetFirst1024 closed.
				if (!_csvfile.CanRead) _csvfile = new FileStream(this._filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
				int n = 0;
				byte[] buf = new byte[1024];
				this.finished = false;
				while (!finished && _csvfile.CanRead && (n = _csvfile.Read(buf,0,1024)) != 0) {
					lock(this) {
						// The last short read is trimmed so that consumers can rely on Length.
						if (n != 1024) {byte[] tmp = new byte[n]; System.Array.Copy(buf, 0, tmp, 0, n); buf = tmp;}
						buffer.Enqueue(buf); available = true;
					}
					buf = new byte[1024];
				}
				_csvfile.Close();
				this.finished = true;
			}
			
			/// <summary>
			/// Reads at most one chunk and closes the stream; small files give a shorter array.
			/// </summary>
			public byte [] GetFirst1024() {
				int n = 0;
				byte[] buf = new byte[1024];
				if (_csvfile.CanRead) {
					n = _csvfile.Read(buf,0,1024);
					_csvfile.Close();
					if (n != 1024) {byte[] tmp = new byte[n]; System.Array.Copy(buf, 0, tmp, 0, n); buf = tmp;}
					return buf;
				}
				return null;
			}
			
			public byte [] GetData() {
				while (!this.available && !this.finished) {
					Thread.Sleep(10);
				}
				byte [] tmp;
				if (this.available) {
					lock(this)
					{
						// available is cleared before the last chunk is taken, under the same lock
						// that ReadFile uses to enqueue.
						if (buffer.Count == 1) available = false;
						tmp = buffer.Dequeue();
					}
				}else
					return null;
				return tmp;
			}
			
			public void Stop() { this.finished = true; }
		}
	}
	
	/// <summary>
	/// Parameters are found by name using a current-culture comparison that ignores case, kana type
	/// and width. Add only accepts named CsvDbParameter objects; any other object fails at the
	/// cast.
	/// </summary>
	public class CsvDbParameterCollection : ArrayList, IDataParameterCollection
	{
		/// <summary>
		/// An unknown name gives index -1, which makes the ArrayList indexer throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public object this[string index] {
			// since index is now the name of the parameter, we 
			// need to get the ordinal value associated with it.
			get { return this[IndexOf(index)]; }
			set { this[IndexOf(index)] = value; }
		}
	
		public bool Contains(string parameterName) {
			return (-1 != IndexOf(parameterName));
		}
	
		public int IndexOf(string parameterName) {
			int idx = 0;

			foreach (CsvDbParameter parameter in this) {
				if (0 == _cultureAwareCompare(parameter.ParameterName, parameterName))
					return idx;
				++idx;
			}

			return -1;
		}
	
		public void RemoveAt(string parameterName) {
			RemoveAt(IndexOf(parameterName));
		}
	
		public override int Add(object value) {
			// make sure that the object being added is a CsvDbParameter and
			// that it has a valid parameter name
			return Add((CsvDbParameter) value);
		}
	
		public int Add(CsvDbParameter value) {
			if (value.ParameterName != null)
				return base.Add(value);
			throw new ArgumentException("parameter must be named");
		}
	
		public int Add(string parameterName, DbType type) {
			return Add(new CsvDbParameter(parameterName, type));
		}
	
		public int Add(string parameterName, object value) {
			return Add(new CsvDbParameter(parameterName, value));
		}

		public int Add(string parameterName, DbType dbType, string sourceColumn) {
			return Add(new CsvDbParameter(parameterName, dbType, sourceColumn));
		}
	
		int _cultureAwareCompare(string strA, string strB) {
			return System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare(strA, strB, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreKanaType | System.Globalization.CompareOptions.IgnoreWidth);
		}
	}
	
	/// <summary>
	/// Holds the four commands. The IDbDataAdapter properties cast to CsvDbCommand, and the
	/// row-update handlers are stored in Events under the two static keys.
	/// </summary>
	public class CsvDbDataAdapter :  System.Data.Common.DbDataAdapter, IDbDataAdapter
	{
      		private static readonly object EventRowUpdated = new object();
		private static readonly object EventRowUpdating = new object();
		
		private CsvDbCommand m_selectCommand;
		private CsvDbCommand m_insertCommand;
		private CsvDbCommand m_updateCommand;
		private CsvDbCommand m_deleteCommand;

		public CsvDbDataAdapter(string selectcommand, string connectionstring) {
			this.m_selectCommand = new CsvDbCommand(selectcommand, new CsvDbConnection(connectionstring));
		}

		public CsvDbDataAdapter(CsvDbCommand selectcommand) {
			this.m_selectCommand = selectcommand;
		}

		public CsvDbCommand SelectCommand {
			get {
				return this.m_selectCommand;
			}
			set {
				this.m_selectCommand = value;
			}
		}

		IDbCommand System.Data.IDbDataAdapter.SelectCommand {
			get {
				return this.m_selectCommand;
			}
			set {
				// Any other IDbCommand type throws InvalidCastException here.
				this.m_selectCommand = (CsvDbCommand) value;
			}
		}

		public CsvDbCommand InsertCommand {
			get {
				return this.m_insertCommand;
			}
			set {
				this.m_insertCommand = value;
			}
		}

		IDbCommand System.Data.IDbDataAdapter.InsertCommand {
			get {
				return this.m_insertCommand;
			}
			set {
				this.m_insertCommand = (CsvDbCommand) value;
			}
		}

		public CsvDbCommand UpdateCommand {
			get {
				return this.m_updateCommand;
			}
			set {
				this.m_updateCommand = value;
			}
		}

		IDbCommand System.Data.IDbDataAdapter.UpdateCommand {
			get {
				return this.m_updateCommand;
			}
			set {
				this.m_updateCommand = (CsvDbCommand) value;
			}
		}

		public CsvDbCommand DeleteCommand {
			get {
				return this.m_deleteCommand;
			}
			set {
				this.m_deleteCommand = value;
			}
		}

		IDbCommand System.Data.IDbDataAdapter.DeleteCommand {
			get {
				return this.m_deleteCommand;
			}
			set {
				this.m_deleteCommand = (CsvDbCommand) value;
			}
		}

		/// <summary>
		/// Creates this provider's argument type so OnRowUpdated can pass typed arguments.
		/// </summary>
		protected override System.Data.Common.RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, System.Data.Common.DataTableMapping tableMapping) {
			return new CsvDbRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override System.Data.Common.RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, System.Data.Common.DataTableMapping tableMapping) {
			return new CsvDbRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		/// <summary>
		/// The handler runs only when the arguments are of this provider's type.
		/// </summary>
		protected override void OnRowUpdating(System.Data.Common.RowUpdatingEventArgs value) {
			CsvDbRowUpdatingEventHandler handler = (CsvDbRowUpdatingEventHandler) Events[EventRowUpdating];
			if ((null != handler) && (value is CsvDbRowUpdatingEventArgs))
				handler(this, (CsvDbRowUpdatingEventArgs) value);
		}

		protected override void OnRowUpdated(System.Data.Common.RowUpdatedEventArgs value) {
			CsvDbRowUpdatedEventHandler handler = (CsvDbRowUpdatedEventHandler) Events[EventRowUpdated];
			if ((null != handler) && (value is CsvDbRowUpdatedEventArgs))
				handler(this, (CsvDbRowUpdatedEventArgs) value);
		}

		public event CsvDbRowUpdatingEventHandler RowUpdating { 
			add { Events.AddHandler(EventRowUpdating, value); }
			remove { Events.RemoveHandler(EventRowUpdating, value); }
		}

		public event CsvDbRowUpdatedEventHandler RowUpdated { 
			add { Events.AddHandler(EventRowUpdated, value); }
			remove { Events.RemoveHandler(EventRowUpdated, value); }
		}			
	}
	
	public class CsvDbRowUpdatingEventArgs : System.Data.Common.RowUpdatingEventArgs 
	{
		public CsvDbRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, System.Data.Common.DataTableMapping tableMapping) : 
			base(row, command, statementType, tableMapping) {
		}
		
		/// <summary>
		/// Typed view of the base Command; a getter on a command of another type throws
		/// InvalidCastException.
		/// </summary>
		new public CsvDbCommand Command {
			get { return (CsvDbCommand) base.Command; }
			set { base.Command = value; }
		}
	}

	public class CsvDbRowUpdatedEventArgs : System.Data.Common.RowUpdatedEventArgs 
	{
		public CsvDbRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, System.Data.Common.DataTableMapping tableMapping) : 
				base(row, command, statementType, tableMapping) {
		}
		
		new public CsvDbCommand Command {
			get { return (CsvDbCommand) base.Command; }
		}
	}
}
