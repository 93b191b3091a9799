using System;
using System.Collections.Generic;

namespace DorteRo.Application.Strategy_Classes.Cleaning
{
    /// <summary>
    /// A cleaning config: how each column of its table is cleaned.
    /// </summary>
    [Serializable]
    public class CleaningStrategy
    {
        public string CleanStratName { get; set; }
        public List<CleanColDef> ColumnList { get; private set; }
        public TableConfig Parent { get; private set; }

        public CleaningStrategy(string _name, TableConfig _parent)
        {
            CleanStratName = _name;
            Parent = _parent;
            ColumnList = new List<CleanColDef>();
        }
    }
}
