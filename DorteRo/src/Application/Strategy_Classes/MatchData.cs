using System;
using System.Collections.Generic;
using match_interop;
using DorteRo.Application.Strategy_Classes.Cleaning;

namespace DorteRo.Application.Strategy_Classes
{
    /// <summary>
    /// The columns of a matching config, the table they belong to and the cleaning config
    /// applied to them before matching.
    /// </summary>
    [Serializable]
    public class MatchData : IMatchData
    {
        public CleaningStrategy CleaningStrat { get; set; }
        public List<ColDef> ColumnList { get; private set; }
        public TableConfig Table { get; set; }

        public MatchData(TableConfig _table)
        {
            Table = _table;
            ColumnList = new List<ColDef>();
        }

        /// <summary>
        /// The names of the columns that take part in matching (match and segment columns).
        /// </summary>
        public List<string> getRelevantColumnNames()
        {
            List<string> _names = new List<string>();
            foreach (ColDef cd in ColumnList)
            {
                if (cd.ColumnType != IColDef.ColumnType.Others)
                    _names.Add(cd.ColumnName);
            }
            return _names;
        }

        public IEnumerable<IColDef> GetColumns()
        {
            return ColumnList;
        }
    }
}
