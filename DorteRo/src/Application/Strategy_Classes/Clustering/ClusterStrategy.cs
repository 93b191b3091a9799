using System;
using match_interop;

namespace DorteRo.Application.Strategy_Classes.Clustering
{
    /// <summary>
    /// A matching config: its columns (Data) and whether the matched records are deduplicated.
    /// </summary>
    [Serializable]
    public class ClusterStrategy
    {
        public string StratName { get; set; }
        public MatchData Data { get; set; }
        public MatchInterop.DeduplicationType DedupeType { get; set; }

        public ClusterStrategy(string _name, TableConfig _inputtableconfig)
        {
            StratName = _name;
            Data = new MatchData(_inputtableconfig);
            DedupeType = MatchInterop.DeduplicationType.NONE;
        }
    }
}
