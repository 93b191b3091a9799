/*
 * Tests the cleaning and matching config editors and the match report on a six-row customers.csv
 * whose names hold near duplicates. The editors are opened through explorer placeholder nodes and
 * driven through their grids, tabs and combo boxes. The report tests skip the editors: they build
 * ClusterStrategy and CleaningStrategy objects directly with matchOn and cleanName, then construct
 * a DeploymentForm on them. Report assertions read private text boxes and the dgv_data grid after
 * Pump lets the match and view switches finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application;
using DorteRo.Application.Strategy_Classes;
using DorteRo.Application.Strategy_Classes.Cleaning;
using DorteRo.Application.Strategy_Classes.Clustering;
using DorteRo.Base.ApplicationSplitView.RightPane.CleaningStrategyControl;
using DorteRo.Base.ApplicationSplitView.RightPane.ClusterStrategyControl;
using DorteRo.ResultReport;
using DorteRo.Wizard.MatchWizard;
using Xunit;

namespace DorteRo.Tests
{
    /// <summary>
    /// The config editors, the match run and its report, as the explorer opens them.
    /// </summary>
    public class MatchTests : ProgramTest
    {
        /// <summary>
        /// Three spellings of Ann Smith share Oslo, and the two Bob Jones rows differ only in city.
        /// The count of 6 rows is passed to addTable by hand, not counted from the file.
        /// </summary>
        private TableConfig customers()
        {
            Ui.Csv(dir, "customers.csv", "name;city;phone",
                "Ann Smyth;Oslo;", "Ann Smith;Oslo;111", "ann smith!;Oslo;", "Bob Jones;Lima;222", "Bob Jones;Rome;333", "Cy Young;Lima;");
            return addTable("customers", "customers.csv", 6);
        }

        /// <summary>
        /// Selecting a placeholder node opens its editor in a new, selected tab; the first control
        /// of type T in that tab is returned.
        /// </summary>
        private T openConfig<T>(string folder, string placeholder) where T : Control
        {
            select(node("customers", folder, placeholder));
            return Ui.Find<T>(tabs.SelectedTab);
        }

        /// <summary>Ticks the grid row of a column on a match wizard page, as a click does.</summary>
        private static void tick(MatchColumnSelection page, string column, bool value = true)
        {
            DataGridView grid = Ui.Get<DataGridView>(page, "dgv_columns");
            // Cell 1 holds the column name and cell 0 the tick box; First throws when the column
            // is not listed.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == column);
            row.Cells[0].Value = value;
            Ui.Pump();
        }

        private static string[] gridColumn(DataGridView grid, int column)
        {
            // Convert.ToString turns null cells into "" and enum values into their names, so the
            // assertions compare plain strings.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        /// <summary>
        /// Builds a matching config without the editor: each of name, city and phone becomes Match,
        /// Segment or Others. Match wins if the same column is given for both.
        /// </summary>
        private static ClusterStrategy matchOn(TableConfig table, string match, string segment = null, bool dedupe = false)
        {
            ClusterStrategy strat = new ClusterStrategy("Run", table);
            foreach (string column in new[] { "name", "city", "phone" })
            {
                ColDef cd = new ColDef(column, strat.Data);
                cd.ColumnType = column == match ? IColDef.ColumnType.Match : column == segment ? IColDef.ColumnType.Segment : IColDef.ColumnType.Others;
                strat.Data.ColumnList.Add(cd);
            }
            strat.DedupeType = dedupe ? MatchInterop.DeduplicationType.fuzzy : MatchInterop.DeduplicationType.NONE;
            table.ClusterStratList.Add(strat);
            return strat;
        }

        /// <summary>
        /// Only name is cleaned, with upper case and Extended special-character removal; city and
        /// phone have no cleaning entry.
        /// </summary>
        private static CleaningStrategy cleanName(TableConfig table)
        {
            CleaningStrategy clean = new CleaningStrategy("Clean", table);
            CleanColDef name = new CleanColDef("name", "System.String");
            name.CaseTransform = ICleanColDef.CaseTransFormationType.Uppercase;
            name.RemoveSpecialChars = ICleanColDef.CharacterCleaningType.Extended;
            clean.ColumnList.Add(name);
            table.CleanStratList.Add(clean);
            return clean;
        }

        [Fact]
        public void TheCleaningEditorListsTheTableColumnsAndSetsTheirCleaning()
        {
            TableConfig table = customers();
            CleaningStrategyControl editor = openConfig<CleaningStrategyControl>("Cleaning", "Click here to clean your data.");
            DataGridView grid = Ui.Get<DataGridView>(editor, "dgv_columns");
            // Grid rows follow the table's columns, each starting at None, and each combo column
            // offers None plus one option.
            Assert.Equal(new[] { "name", "city", "phone" }, gridColumn(grid, 0));
            Assert.Equal(new[] { "None", "None", "None" }, gridColumn(grid, 1));
            Assert.Equal(new object[] { "None", "Uppercase" }, ((DataGridViewComboBoxColumn)grid.Columns[1]).Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal(new object[] { "None", "Extended" }, ((DataGridViewComboBoxColumn)grid.Columns[2]).Items.Cast<object>().Select(o => o.ToString()));

            // Setting the cells writes straight into the first column definition of the strategy
            // the editor created, with no apply step.
            grid.Rows[0].Cells[1].Value = ICleanColDef.CaseTransFormationType.Uppercase;
            grid.Rows[0].Cells[2].Value = ICleanColDef.CharacterCleaningType.Extended;
            CleanColDef name = table.CleanStratList.Single().ColumnList[0];
            Assert.Equal(ICleanColDef.CaseTransFormationType.Uppercase, name.CaseTransform);
            Assert.Equal(ICleanColDef.CharacterCleaningType.Extended, name.RemoveSpecialChars);
        }

        [Fact]
        public void TheMatchingEditorSetsColumnsDeduplicationAndItsCleaningConfig()
        {
            TableConfig table = customers();
            ClusterStrategyControl editor = openConfig<ClusterStrategyControl>("Matching", "Click here to match your data.");
            ClusterStrategy strat = table.ClusterStratList.Single();
            Button run = Ui.Get<Button>(editor, "btn_run");
            // MatchSegmentColumnSelection derives from MatchColumnSelection, so the segment page
            // is excluded to leave the match page.
            MatchColumnSelection matchPage = Ui.All(editor).OfType<MatchColumnSelection>().First(p => !(p is MatchSegmentColumnSelection));
            MatchSegmentColumnSelection segmentPage = Ui.Find<MatchSegmentColumnSelection>(editor);

            Assert.Equal(new[] { "name", "city", "phone" }, strat.Data.ColumnList.Select(c => c.ColumnName));
            // Column 2 of the first row previews the name values: the first five joined by " ; "
            // with a trailing separator, so the sixth, Cy Young, is absent.
            Assert.Equal("Ann Smyth ; Ann Smith ; ann smith! ; Bob Jones ; Bob Jones ; ", gridColumn(Ui.Get<DataGridView>(matchPage, "dgv_columns"), 2)[0]);
            Assert.False(run.Enabled);
            tick(matchPage, "name");
            Assert.True(run.Enabled);
            TabControl pages = Ui.Get<TabControl>(editor, "tabs");
            // Switching to the segment tab and pumping lets that page reload. Name is now the
            // match column, so it is no longer offered as a segment.
            pages.SelectedIndex = 1;
            Ui.Pump();
            Assert.Equal(new[] { "city", "phone" }, gridColumn(Ui.Get<DataGridView>(segmentPage, "dgv_columns"), 1));
            tick(segmentPage, "city");
            // The relevant columns list the match column before the segment column.
            Assert.Equal(new[] { "name", "city" }, strat.Data.getRelevantColumnNames());

            Ui.Get<CheckBox>(editor, "cb_dedupe").Checked = true;
            Assert.Equal(MatchInterop.DeduplicationType.fuzzy, strat.DedupeType);

            ComboBox cleaning = Ui.Get<ComboBox>(editor, "cbx_cleaning");
            Assert.Equal(new object[] { "None", "New cleaning config..." }, cleaning.Items.Cast<object>());
            // Picking "New cleaning config..." creates a config, adds it to the table and the
            // tree, and the combo then shows it by name. Index 0, None, detaches it from the
            // strategy again.
            cleaning.SelectedIndex = 1;
            Ui.Pump();
            Assert.Equal("Cleaning config 1", strat.Data.CleaningStrat.CleanStratName);
            Assert.Same(strat.Data.CleaningStrat, table.CleanStratList.Single());
            Assert.NotNull(node("customers", "Cleaning", "Cleaning config 1"));
            Assert.Equal("Cleaning config 1", cleaning.SelectedItem);
            cleaning.SelectedIndex = 0;
            Assert.Null(strat.Data.CleaningStrat);

            // The report opens modally, so the timer records its title and closes it. It returns
            // null so that no button is pressed.
            select(node("customers", "Matching", "Matching config 1"));
            string report = null;
            using (new Dialogs((f, m) => { report = f.Text; f.Close(); return null; }))
            {
                run.PerformClick();
            }
            Assert.Equal("Matching report (Matching config 1)", report);
        }

        [Fact]
        public void TheReportShowsTheFiguresAndTheRecordsGroupedByCluster()
        {
            TableConfig table = customers();
            // Name is matched, city splits the records into segments, dedupe is fuzzy, and phone
            // is Others.
            ClusterStrategy strat = matchOn(table, "name", "city", dedupe: true);
            strat.Data.CleaningStrat = cleanName(table);
            using (DeploymentForm report = new DeploymentForm(strat))
            {
                report.Show(form);
                Ui.Pump();
                ClusterReport_Statistics statistics = Ui.Find<ClusterReport_Statistics>(report);
                Func<string, string> box = name => Ui.Get<TextBox>(statistics, name).Text;
                // The expected figures add up as follows. There are six records and three cities.
                // The three Ann rows in Oslo form the only cluster, two of them duplicates, which
                // leaves four unique records. The two Bob Jones rows sit in different cities.
                Assert.Equal(new[] { "6", "3", "2", "4", "1" }, new[] { "recordsTextBox", "segmentsRecordsTextBox", "duplicatesFoundTextBox", "uniquerecsTbx", "clusterTbx" }.Select(box));
                Assert.Matches(@"^\d\d:\d\d:\d\d\.\d{3}$", box("matchDurationTextBox"));
                Assert.Equal("Clean", box("cleaningStrategyNameTextBox"));

                DataGridView grid = Ui.Find<DataGridView>(report, "dgv_data");
                // Column 0 numbers the clusters: the three Ann rows share 1, and each other row
                // has its own number. The first row, "Ann Smith", is the preserved record of that
                // cluster.
                Assert.Equal(new[] { "1", "1", "1", "2", "3", "4" }, gridColumn(grid, 0));
                Assert.Equal("Ann Smith", gridColumn(grid, 1)[0]);
                Assert.Equal(new[] { "True", "False", "False", "True", "True", "True" }, gridColumn(grid, grid.Columns["Preserve record"].Index));
                // ClusterId and phone are hidden; phone is neither matched nor a segment.
                Assert.False(grid.Columns["ClusterId"].Visible);
                Assert.False(grid.Columns["phone"].Visible);

                RadioButton clean = Ui.Find<RadioButton>(report, "radioButtonClean");
                Assert.True(clean.Enabled);
                // The Clean view is enabled because the strategy has a cleaning config. It shows
                // the upper-cased name.
                clean.Checked = true;
                Ui.Pump();
                // Sorted as the raw view: the preserved record first in its cluster.
                Assert.Equal(new[] { "1", "1", "1", "2", "3", "4" }, gridColumn(grid, 0));
                Assert.Equal("ANN SMITH", gridColumn(grid, 1)[0]);

                CheckedListBox columns = Ui.Find<CheckedListBox>(report, "clb_colselection");
                Assert.Equal(new object[] { "Select all", "name", "city", "phone" }, columns.Items.Cast<object>());
                // Checking item 0, "Select all", shows every column, phone included.
                columns.SetItemChecked(0, true);
                Ui.Pump();
                Assert.True(grid.Columns["phone"].Visible);
            }
        }

        [Fact]
        public void ExportWritesTheShownColumnsOfThePreservedRecordsAndTheChartIsSaved()
        {
            TableConfig table = customers();
            // With no segment, the two Bob Jones rows fall together, so the preserved records are
            // Ann Smith, Bob Jones and Cy Young.
            ClusterStrategy strat = matchOn(table, "name", dedupe: true);
            strat.Data.CleaningStrat = cleanName(table);
            using (DeploymentForm report = new DeploymentForm(strat))
            {
                report.Show(form);
                Ui.Pump();
                string csv = Path.Combine(dir, "export.csv"), png = Path.Combine(dir, "chart.png");
                // The Clean view and the way back keep the shown columns and edit no hidden cell.
                DataGridView grid = Ui.Find<DataGridView>(report, "dgv_data");
                grid.Focus();
                // Raw, Clean, then Raw again. Every pass expects the same raw-cased lines of the
                // shown name column only, so neither the view nor the switch back changes the
                // export.
                foreach (string view in new[] { "radioButtonRaw", "radioButtonClean", "radioButtonRaw" })
                {
                    Ui.Find<RadioButton>(report, view).Checked = true;
                    Ui.Pump();
                    Assert.False(grid.IsCurrentCellInEditMode);
                    report.Export(csv);
                    Assert.Equal(new[] { "name", "Ann Smith", "Bob Jones", "Cy Young" }, File.ReadAllLines(csv));
                }

                // The chart is saved as an image and loaded back to check it is a readable
                // picture.
                Ui.Find<ClusterReport_Statistics>(report).savePieChart(png);
                using (Image chart = Image.FromFile(png))
                    Assert.True(chart.Width > 0);
            }
        }

        [Fact]
        public void ATableOverTheLicenceLimitIsMatchedOnItsFirst1000Records()
        {
            Ui.Csv(dir, "big.csv", new[] { "name;city;phone" }.Concat(Enumerable.Range(1, 1200).Select(i => "Name" + i + ";Oslo;")).ToArray());
            TableConfig table = addTable("customers", "big.csv", 1200);
            // Phone is empty in every row, and the report is checked without being shown.
            using (DeploymentForm report = new DeploymentForm(matchOn(table, "phone")))
            {
                // The count is formatted with a thousands separator, and both it and the grid stop
                // at 1000 of the 1200 rows.
                Assert.Equal("1,000", Ui.Get<TextBox>(Ui.Find<ClusterReport_Statistics>(report), "recordsTextBox").Text);
                Assert.Equal(1000, Ui.Find<DataGridView>(report, "dgv_data").Rows.Count);
            }
        }
    }
}
