/*
 * Describes one data column by its name and a category that starts as Others. It keeps a reference
 * to the MatchData it belongs to so it can look up that column's cleaning settings.
 */
using System;
using match_interop;
using DorteRo.Application.Strategy_Classes.Cleaning;

namespace DorteRo.Application.Strategy_Classes
{   
    [System.Serializable]
    public class ColDef:IColDef
    {
        public string ColumnName { get; set; }
        public IColDef.ColumnType ColumnType{get;set;}

        private MatchData parent;

        public ColDef(String _colname, MatchData data)
        {
            ColumnName = _colname;
            ColumnType = IColDef.ColumnType.Others;
            parent = data;
        }
        
        

        public ICleanColDef GetCleanColDef()
        {

            // Returns the first cleaning column definition whose name equals this column's name.
            // Returns null when there is no cleaning strategy or no name matches.
            if (parent.CleaningStrat != null)
                foreach (CleanColDef cp in parent.CleaningStrat.ColumnList)
                {
                    if (cp.ColumnName == this.ColumnName)
                        return cp;
                }
            return null;
            
        }

        

        public string GetColumnName()
        {
            return this.ColumnName;
        }

        public System.Enum GetColumnType()
        {
            return this.ColumnType;
        }

        System.Enum IColDef.GetColumnType()
        {
            return GetColumnType();
        }
    }
        

}
