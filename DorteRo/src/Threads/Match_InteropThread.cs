using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using match_interop;
using DorteRo.Application;
using DorteRo.Application.Strategy_Classes.Clustering;
using DorteRo.DMT_OLEDB;
using DorteRo.MatchJob;

namespace DorteRo.Threads
{
    /// <summary>
    /// Reads records of the configured table and runs matching configs on them through the
    /// matching engine.
    /// </summary>
    public class Match_InteropThread
    {
        private static Match_InteropThread instance;

        public TableConfig Config { get; set; }

        public static Match_InteropThread GetInstance()
        {
            if (instance == null)
                instance = new Match_InteropThread();
            return instance;
        }

        /// <summary>
        /// The first _rows records of the configured table.
        /// </summary>
        public DataTable AcquireDataRowRange(UInt32 _rows)
        {
            QueryHandler _handler = new QueryHandler(Config.SourceTableName, Config.OledbType);
            DbDataAdapter _adapter = DataFactory.GetDataAdapter(Config.ConnectionString, Config.OledbType, _handler.SelectRangeRows(_rows));
            DataTable _table = new DataTable(Config.TableName);
            _adapter.Fill(_table);
            _adapter.Dispose();
            return _table;
        }

        /// <summary>
        /// Matches the config's table on as many records as the license allows and times it.
        /// </summary>
        public MatchRun Run(ClusterStrategy _strat)
        {
            this.Config = _strat.Data.Table;
            Stopwatch _watch = Stopwatch.StartNew();
            DataTable _records = AcquireDataRowRange(MatchInterop.GetMaximumRecords());
            int _segments;
            DataTable _result = MatchInterop.InteropClusterTable(_records, _strat.Data, _strat.DedupeType, out _segments);
            _watch.Stop();
            return new MatchRun(_result, _records.Rows.Count, _segments, _watch.Elapsed);
        }
    }
}
