using System;
using System.Collections.Generic;
using DorteRo.DMT_OLEDB;
using DorteRo.Application.Strategy_Classes.Cleaning;
using DorteRo.Application.Strategy_Classes.Clustering;
using DorteRo.Application.Strategy_Classes.Linking;

namespace DorteRo.Application
{
    /// <summary>
    /// A table of the application: its alias (TableName), where its records are read from, and
    /// its cleaning, matching and linking configs.
    /// </summary>
    [Serializable]
    public class TableConfig
    {
        public string TableName { get; set; }
        public string ConnectionString { get; set; }
        /// <summary>The table, sheet or file name in the source.</summary>
        public string SourceTableName { get; set; }
        public DatabaseType OledbType { get; set; }
        public UInt32 RowCount { get; set; }

        public List<CleaningStrategy> CleanStratList { get; private set; }
        public List<ClusterStrategy> ClusterStratList { get; private set; }
        public List<LinkingStrategy> LinkStratList { get; private set; }

        public TableConfig(string _alias, string _connectionstring, string _tablename, DatabaseType _type, UInt32 _rowcount)
        {
            TableName = _alias;
            ConnectionString = _connectionstring;
            SourceTableName = _tablename;
            OledbType = _type;
            RowCount = _rowcount;
            CleanStratList = new List<CleaningStrategy>();
            ClusterStratList = new List<ClusterStrategy>();
            LinkStratList = new List<LinkingStrategy>();
        }
    }
}
