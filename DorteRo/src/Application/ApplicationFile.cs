using System;
using System.Collections.Generic;

namespace DorteRo.Application
{
    /// <summary>
    /// One application: its name and the tables imported into it.
    /// </summary>
    [Serializable]
    public class ApplicationFile
    {
        public string ApplicationFileName { get; set; }
        public List<TableConfig> TableList { get; set; }

        public ApplicationFile(string _name)
        {
            ApplicationFileName = _name;
            TableList = new List<TableConfig>();
        }
    }
}
