/*
 * Creates data-access objects for a DMT_OLEDB.DatabaseType: ACCESS, EXCEL, MSSQL and ORACLE all
 * get OleDb classes, while TXTCSV gets the CsvDb classes. The methods are static and keep no
 * state. GetConnectionString builds text only for TXTCSV and EXCEL, and that text can be passed
 * with the same type to GetDataAdapter or GetDataCommand along with a command text.
 */
using System;
using System.Data.Common;
using CsvDb;
using System.Data.OleDb;

namespace DorteRo.Threads
{
    public class DataFactory
    {
        /// <summary>
        /// A type with no case leaves the adapter null, so a null result means the type is not
        /// handled.
        /// </summary>
        public static DbDataAdapter GetDataAdapter(string connectionstring, DMT_OLEDB.DatabaseType type, string command)
        {
            DbDataAdapter adapter = null;
            switch (type)
            {
                case DMT_OLEDB.DatabaseType.ACCESS:
                    adapter = new OleDbDataAdapter(command, connectionstring);
                    break;
                case DMT_OLEDB.DatabaseType.EXCEL:
                    adapter = new OleDbDataAdapter(command, connectionstring);
                    break;
                case DMT_OLEDB.DatabaseType.MSSQL:
                    adapter = new OleDbDataAdapter(command, connectionstring);
                    break;
                case DMT_OLEDB.DatabaseType.ORACLE:
                    adapter = new OleDbDataAdapter(command, connectionstring);
                    break;
                case DMT_OLEDB.DatabaseType.TXTCSV:
                    adapter = new CsvDbDataAdapter(command, connectionstring);
                    break;
                default:
                    break;
            }
            return adapter;
        }

        /// <summary>
        /// Each call creates a new connection that is not opened here and is reached through the
        /// returned command's Connection; unhandled types give null.
        /// </summary>
        public static System.Data.IDbCommand GetDataCommand(string connectionstring, DMT_OLEDB.DatabaseType type, string command)
        {
            System.Data.IDbCommand ioCommand = null;
            switch (type)
            {
                case DMT_OLEDB.DatabaseType.ACCESS:
                    ioCommand = new OleDbCommand(command, new OleDbConnection(connectionstring));
                    break;
                case DMT_OLEDB.DatabaseType.EXCEL:
                    ioCommand = new OleDbCommand(command, new OleDbConnection(connectionstring));
                    break;
                case DMT_OLEDB.DatabaseType.MSSQL:
                    ioCommand = new OleDbCommand(command, new OleDbConnection(connectionstring));
                    break;
                case DMT_OLEDB.DatabaseType.ORACLE:
                    ioCommand = new OleDbCommand(command, new OleDbConnection(connectionstring));
                    break;
                case DMT_OLEDB.DatabaseType.TXTCSV:
                    ioCommand = new CsvDbCommand(command, new CsvDbConnection(connectionstring));
                    break;
                default:
                    break;
            }
            return ioCommand;
        }
        /// <summary>
        /// Any type other than TXTCSV or EXCEL returns the empty string; provider and exprops apply
        /// only to EXCEL, seperator and enclosure only to TXTCSV.
        /// </summary>
        public static string GetConnectionString(DMT_OLEDB.DatabaseType type, string provider, string exprops, string datasource, bool firstlineisheader, string seperator, string enclosure)
        {
            string connectionString = "";
            string HDR;
            switch (type)
            {
                case DMT_OLEDB.DatabaseType.TXTCSV:
                    HDR = "Yes";
                    if (!firstlineisheader)
                        HDR = "No";
                    // For example, datasource C:\data with a header row and separator ; gives Data
                    // Source="C:\data\";Extended Properties="text;HDR=Yes;FMT={;}".
                    connectionString = "Data Source=\"" + datasource + "\\\";Extended Properties=\"text;HDR=" + HDR + ";FMT={"+seperator+"}\"";
                    // ENC goes after the closing quote of Extended Properties and only when the
                    // separator is non-empty; the final semicolon is added either way.
                    if (!System.String.IsNullOrEmpty(seperator))
                            connectionString = connectionString + ";ENC={"+enclosure+"}";
                    connectionString = connectionString + ";";
                    break;
                case DMT_OLEDB.DatabaseType.EXCEL:
                    HDR = "YES";
                    if (!firstlineisheader)
                        HDR = "NO";
                    // Upper-case YES/NO follows the caller's extended properties inside one quoted
                    // value.
                    connectionString = "Provider=" + provider + ";Data Source=\"" + datasource + "\";Extended Properties=\"" + exprops + ";HDR=" + HDR + "\";";
                    break;
                default:
                    break;
            }

            return connectionString;
        }
    }
}
