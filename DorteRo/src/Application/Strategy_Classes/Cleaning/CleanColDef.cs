using System;
using match_interop;

namespace DorteRo.Application.Strategy_Classes.Cleaning
{
    /// <summary>
    /// The cleaning of one column: case transformation and removal of special characters.
    /// </summary>
    [Serializable]
    public class CleanColDef : ICleanColDef
    {
        public string ColumnName { get; set; }
        public ICleanColDef.CaseTransFormationType CaseTransform { get; set; }
        public ICleanColDef.CharacterCleaningType RemoveSpecialChars { get; set; }

        /// <param name="_typename">The column's type name, as the wizard passes it; nothing reads it.</param>
        public CleanColDef(string _colname, string _typename)
        {
            ColumnName = _colname;
            CaseTransform = ICleanColDef.CaseTransFormationType.None;
            RemoveSpecialChars = ICleanColDef.CharacterCleaningType.None;
        }
    }
}
