// Stand-in for match_interop, the matching engine's interop library, which cannot be had here.
// Its license members always refuse: they report the limited license (1000 records, no linking,
// no days valid, no licensee). Its engine members do the real work: cleaning a table, and
// clustering records into groups of likely duplicates (Levenshtein distance within segments).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace match_interop
{
    /// <summary>A column of a matching config, as the engine reads it.</summary>
    public interface IColDef
    {
        enum ColumnType { Others, Match, Segment }

        string GetColumnName();

        System.Enum GetColumnType();

        /// <summary>The column's cleaning settings, or null to match the raw values.</summary>
        ICleanColDef GetCleanColDef();
    }

    /// <summary>A column of a cleaning config, as the engine reads it.</summary>
    public interface ICleanColDef
    {
        enum CaseTransFormationType { None, Uppercase }

        enum CharacterCleaningType { None, Extended }

        string ColumnName { get; }

        CaseTransFormationType CaseTransform { get; }

        CharacterCleaningType RemoveSpecialChars { get; }
    }

    /// <summary>The columns of a matching config.</summary>
    public interface IMatchData
    {
        IEnumerable<IColDef> GetColumns();
    }

    public interface ILinkParams
    {
        IMatchData GetRefData();
    }

    public static class MatchInterop
    {
        public enum DeduplicationType { NONE, fuzzy }

        // License: this stand-in always answers with the limited license.
        public static bool GetLink() { return false; }

        public static UInt32 GetMaximumRecords() { return 1000; }

        public static int GetDaysValid() { return 0; }

        public static string GetName() { return ""; }

        /// <summary>
        /// A cleaned copy of the table: same columns, types and row order. Uppercase upper-cases
        /// the text; Extended keeps only letters, digits and spaces.
        /// </summary>
        public static DataTable InteropCleanTable(DataTable table, IEnumerable<ICleanColDef> columns)
        {
            DataTable clean = table.Copy();
            foreach (ICleanColDef cd in columns)
            {
                if (!clean.Columns.Contains(cd.ColumnName) || clean.Columns[cd.ColumnName].DataType != typeof(string))
                    continue;
                foreach (DataRow row in clean.Rows)
                {
                    if (row[cd.ColumnName] is string s)
                        row[cd.ColumnName] = Clean(s, cd);
                }
            }
            return clean;
        }

        private static string Clean(string value, ICleanColDef cd)
        {
            if (cd == null) return value;
            if (cd.CaseTransform == ICleanColDef.CaseTransFormationType.Uppercase)
                value = value.ToUpper();
            if (cd.RemoveSpecialChars == ICleanColDef.CharacterCleaningType.Extended)
                value = new string(value.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
            return value;
        }

        /// <summary>
        /// Clusters the records. Records are compared only within a segment (equal cleaned values
        /// in every segment column); two are alike when every match column's cleaned values differ
        /// by a Levenshtein distance of at most a fifth of the longer value; clusters are the
        /// transitive groups of alike records. The result holds ClusterId, the source columns and,
        /// unless deduplication is NONE, Dedupe (count of non-empty fields) and Preserve record,
        /// ordered by ClusterId.
        /// </summary>
        public static DataTable InteropClusterTable(DataTable records, IMatchData data, DeduplicationType dedupe, out int segments)
        {
            List<IColDef> matchcols = data.GetColumns().Where(c => IColDef.ColumnType.Match.Equals(c.GetColumnType())).ToList();
            List<IColDef> segmentcols = data.GetColumns().Where(c => IColDef.ColumnType.Segment.Equals(c.GetColumnType())).ToList();
            int n = records.Rows.Count;

            string[][] values = new string[n][];
            Dictionary<string, List<int>> segmentlist = new Dictionary<string, List<int>>();
            for (int i = 0; i < n; i++)
            {
                values[i] = matchcols.Select(c => CleanValue(records.Rows[i], c)).ToArray();
                StringBuilder key = new StringBuilder();
                foreach (IColDef c in segmentcols) key.Append(CleanValue(records.Rows[i], c)).Append('\u0001');
                string segment = key.ToString();
                if (!segmentlist.TryGetValue(segment, out List<int> members))
                    segmentlist[segment] = members = new List<int>();
                members.Add(i);
            }
            segments = segmentlist.Count;

            int[] parent = Enumerable.Range(0, n).ToArray();
            foreach (List<int> members in segmentlist.Values)
                for (int a = 0; a < members.Count; a++)
                    for (int b = a + 1; b < members.Count; b++)
                        if (Alike(values[members[a]], values[members[b]]))
                            parent[Find(parent, members[b])] = Find(parent, members[a]);

            DataTable result = new DataTable(records.TableName);
            result.Columns.Add("ClusterId", typeof(Int32));
            foreach (DataColumn col in records.Columns) result.Columns.Add(col.ColumnName, col.DataType);
            if (dedupe != DeduplicationType.NONE)
            {
                result.Columns.Add("Dedupe", typeof(Int32));
                result.Columns.Add("Preserve record", typeof(Boolean));
            }

            // Cluster ids follow the order of each cluster's first record.
            Dictionary<int, int> clusterids = new Dictionary<int, int>();
            int[] clusterof = new int[n];
            for (int i = 0; i < n; i++)
            {
                int root = Find(parent, i);
                if (!clusterids.ContainsKey(root)) clusterids[root] = clusterids.Count + 1;
                clusterof[i] = clusterids[root];
            }
            foreach (int i in Enumerable.Range(0, n).OrderBy(i => clusterof[i]))
            {
                object[] items = records.Rows[i].ItemArray;
                List<object> row = new List<object> { clusterof[i] };
                row.AddRange(items);
                if (dedupe != DeduplicationType.NONE)
                {
                    row.Add(items.Count(v => v != null && v != DBNull.Value && v.ToString().Trim().Length > 0));
                    row.Add(false);
                }
                result.Rows.Add(row.ToArray());
            }
            return result;
        }

        private static string CleanValue(DataRow row, IColDef col)
        {
            object value = row[col.GetColumnName()];
            string text = value == null || value == DBNull.Value ? "" : value.ToString();
            return Clean(text, col.GetCleanColDef());
        }

        private static bool Alike(string[] a, string[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (Levenshtein(a[i], b[i]) * 5 > Math.Max(a[i].Length, b[i].Length))
                    return false;
            }
            return true;
        }

        private static int Find(int[] parent, int i)
        {
            while (parent[i] != i) i = parent[i] = parent[parent[i]];
            return i;
        }

        private static int Levenshtein(string a, string b)
        {
            int[] prev = Enumerable.Range(0, b.Length + 1).ToArray();
            int[] cur = new int[b.Length + 1];
            for (int i = 1; i <= a.Length; i++)
            {
                cur[0] = i;
                for (int j = 1; j <= b.Length; j++)
                    cur[j] = Math.Min(Math.Min(cur[j - 1] + 1, prev[j] + 1), prev[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
                int[] tmp = prev; prev = cur; cur = tmp;
            }
            return prev[b.Length];
        }
    }
}
