/*
 * Tests the CSV provider through the same DataFactory entry points the program uses. Connection
 * strings come from GetConnectionString, and queries run through GetDataAdapter or GetDataCommand.
 * Each test writes files into dir and queries each one by its file name as if it were a table. The
 * tests cover headers, quoted fields with doubled quotes, empty cells read as DBNull, TOP,
 * single-column selects, COUNT, case-insensitive named parameters, and refusal of paths outside
 * the folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CsvDb;
using DorteRo.DMT_OLEDB;
using DorteRo.Threads;
using Xunit;

namespace DorteRo.Tests
{
    /// <summary>
    /// The CSV provider, called as DataFactory calls it, on connection strings that
    /// DataFactory.GetConnectionString writes.
    /// </summary>
    public class CsvDbTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this initializer runs once per test.
        /// </summary>
        private readonly string dir = Ui.TempFolder();

        /// <summary>
        /// The defaults give a header row, a ';' separator and a '"' enclosure; the two empty
        /// strings fill the slots GetConnectionString takes before the folder.
        /// </summary>
        private string connection(bool header = true, string seperator = ";", string enclosure = "\"")
        {
            return DataFactory.GetConnectionString(DatabaseType.TXTCSV, "", "", dir, header, seperator, enclosure);
        }

        private DataTable fill(string sql, string connectionstring)
        {
            DataTable table = new DataTable();
            DataFactory.GetDataAdapter(connectionstring, DatabaseType.TXTCSV, sql).Fill(table);
            return table;
        }

        private static string[] row(DataTable t, int i)
        {
            // Each row becomes one string array with DBNull shown as "<null>", so a whole row is
            // checked in one assert. Every non-null field is taken to come back as a string.
            return Array.ConvertAll(t.Rows[i].ItemArray, v => v is DBNull ? "<null>" : (string)v);
        }

        [Fact]
        public void FillReadsHeaderEnclosedFieldsEmptyCellsAndALastLineWithoutBreak()
        {
            // In Ann's note the ';' inside the quotes stays in the field and each doubled quote
            // becomes one, giving a;"b". Bob's empty city comes back as DBNull. Cy's line has no
            // final break and still counts as a row.
            File.WriteAllText(Path.Combine(dir, "people.csv"), "name;city;note\r\nAnn;Oslo;\"a;\"\"b\"\"\"\r\nBob;;c\r\nCy;Lima;d");
            DataTable t = fill("SELECT * FROM people.csv", connection());

            Assert.Equal(new[] { "name", "city", "note" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal(new[] { "Ann", "Oslo", "a;\"b\"" }, row(t, 0));
            Assert.Equal(new[] { "Bob", "<null>", "c" }, row(t, 1));
            Assert.Equal(new[] { "Cy", "Lima", "d" }, row(t, 2));

            // A bare \n break and a TOP larger than the file give the same row.
            File.WriteAllText(Path.Combine(dir, "quoted.csv"), "a;b\n1;\"x y\"");
            Assert.Equal(new[] { "1", "x y" }, row(fill("SELECT TOP 1000 * FROM quoted.csv", connection()), 0));
        }

        [Fact]
        public void TopAndOneChosenColumnReturnOnlyWhatIsThere()
        {
            Ui.Csv(dir, "a.csv", "name;city", "Ann;Oslo", "Bob;Lima", "Cy;Rome");

            // TOP 5 over three rows returns all three in file order instead of failing.
            DataTable top5 = fill("SELECT TOP 5 * FROM a.csv", connection());
            Assert.Equal(3, top5.Rows.Count);
            Assert.Equal("Cy", top5.Rows[2][0]);
            DataTable top2 = fill("SELECT TOP 2 * FROM a.csv", connection());
            Assert.Equal(new[] { "Ann", "Bob" }, new[] { (string)top2.Rows[0][0], (string)top2.Rows[1][0] });

            DataTable city = fill("SELECT [city] FROM a.csv", connection());
            Assert.Single(city.Columns);
            Assert.Equal("city", city.Columns[0].ColumnName);
            Assert.Equal(new[] { "Oslo", "Lima", "Rome" }, new[] { (string)city.Rows[0][0], (string)city.Rows[1][0], (string)city.Rows[2][0] });

            // A file name written in capitals is found and read as well.
            Ui.Csv(dir, "LIMITS.csv", "name;city", "Ann;Oslo");
            Assert.Equal("Ann", fill("SELECT * FROM LIMITS.csv", connection()).Rows[0][0]);
        }

        [Fact]
        public void AFileWithoutHeaderGetsNumberedColumnsAndItsOwnSeparator()
        {
            Ui.Csv(dir, "b.csv", "Ann,Oslo", "Bob,Lima");
            // Without a header the first line is data, so both lines are rows and the columns are
            // numbered from Column0. The ',' given here replaces the default ';'.
            DataTable t = fill("SELECT * FROM b.csv", connection(false, ",", ""));
            Assert.Equal("Column0", t.Columns[0].ColumnName);
            Assert.Equal("Column1", t.Columns[1].ColumnName);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal(new[] { "Bob", "Lima" }, row(t, 1));
        }

        [Fact]
        public void CountStarGivesTheDataRowCount()
        {
            File.WriteAllText(Path.Combine(dir, "c.csv"), "name;city\r\nAnn;Oslo\r\nBob;Lima");
            // The SQL comes from QueryHandler's row count for c.csv. The header line is not
            // counted, so two data lines give 2.
            IDbCommand command = DataFactory.GetDataCommand(connection(), DatabaseType.TXTCSV, new QueryHandler("c.csv", DatabaseType.TXTCSV).GetRowCount());
            command.Connection.Open();
            Assert.Equal(2, Convert.ToInt32(command.ExecuteScalar()));
            command.Connection.Close();
        }

        [Fact]
        public void ParametersAreFoundByNameIgnoringCaseAndMustBeNamed()
        {
            CsvDbParameterCollection parameters = (CsvDbParameterCollection)new CsvDbCommand("", new CsvDbConnection(connection())).Parameters;
            parameters.Add("City", "Oslo");
            parameters.Add("name", DbType.String);
            Assert.True(parameters.Contains("CITY"));
            // The lookup ignores case, and "name" was added second, so its index is 1.
            Assert.Equal(1, parameters.IndexOf("NAME"));
            Assert.Equal("Oslo", ((CsvDbParameter)parameters["city"]).Value);
            // A parameter must have a name; a null one is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => parameters.Add(new CsvDbParameter(null, DbType.String)));
        }

        [Fact]
        public void AFileOutsideTheFolderAndAMissingFolderAreRefused()
        {
            Ui.Csv(Path.GetDirectoryName(dir), "outside.csv", "a;b", "1;2");
            // The ..\ path names a real file in the parent folder, so the refusal comes from the
            // path check, not from a missing file.
            Assert.Throws<ArgumentException>(() => fill("SELECT * FROM ..\\outside.csv", connection()));

            CsvDbConnection missing = new CsvDbConnection(DataFactory.GetConnectionString(DatabaseType.TXTCSV, "", "", dir + "-missing", true, ";", "\""));
            // ThrowsAny also accepts exceptions derived from IOException, such as a
            // missing-directory one.
            Assert.ThrowsAny<IOException>(() => missing.Open());
        }
    }
}
