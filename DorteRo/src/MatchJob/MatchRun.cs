using System;
using System.Data;
using System.Linq;

namespace DorteRo.MatchJob
{
    /// <summary>
    /// The result of running a matching config: the records grouped by ClusterId and the
    /// figures of the report.
    /// </summary>
    public class MatchRun
    {
        public DataTable Result { get; private set; }
        public int Records { get; private set; }
        public int Segments { get; private set; }
        /// <summary>Records beyond the first of each cluster.</summary>
        public int Duplicates { get; private set; }
        /// <summary>Clusters of two or more records.</summary>
        public int Clusters { get; private set; }
        public String Duration { get; private set; }

        public MatchRun(DataTable _result, int _records, int _segments, TimeSpan _duration)
        {
            Result = _result;
            Records = _records;
            Segments = _segments;
            var _sizes = _result.AsEnumerable().GroupBy(r => r.Field<Int32>("ClusterId")).Select(g => g.Count()).ToList();
            Duplicates = _records - _sizes.Count;
            Clusters = _sizes.Count(s => s > 1);
            Duration = _duration.ToString(@"hh\:mm\:ss\.fff");
        }
    }
}
