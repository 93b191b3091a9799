/*
 * Tests the full New Match Wizard, where the import pages are followed by pages for match columns,
 * segment columns and settings. Finish then runs the match and shows the report. toMatchColumns
 * imports a three-row customers.csv and stops on the match column page. current reads the wizard's
 * private page list to get the control of the page shown.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application;
using DorteRo.Wizard;
using DorteRo.Wizard.MatchWizard;
using Xunit;

namespace DorteRo.Tests
{
    /// <summary>
    /// The New Match Wizard: the import pages, then the match columns, segment columns and
    /// settings, then the report.
    /// </summary>
    public class MatchWizardTests : ProgramTest
    {
        private T current<T>() where T : Control
        {
            // Indexes the private WizardPages list by the current page index; the cast through
            // Control lets T be any control type.
            return (T)(Control)Ui.Get<System.Collections.Generic.List<UserControl>>(wizard, "WizardPages")[page];
        }

        /// <summary>Up to the match column page of a CSV file of duplicates.</summary>
        private MatchColumnSelection toMatchColumns()
        {
            Ui.Csv(dir, "customers.csv", "name;city", "Ann Smith;Oslo", "Ann Smyth;Oslo", "Bob Jones;Lima");
            open(ImportTableWizardForm.WizardType.Full);
            toTableName(Path.Combine(dir, "customers.csv"));
            Ui.Click(next);
            // In the full wizard the match column page follows the name page, at index 4.
            Assert.Equal(4, page);
            return current<MatchColumnSelection>();
        }

        private static void tick(MatchColumnSelection page, int row)
        {
            Ui.Get<DataGridView>(page, "dgv_columns").Rows[row].Cells[0].Value = true;
            Ui.Pump();
        }

        [Fact]
        public void TheWizardImportsMatchesAndReportsACsvFile()
        {
            // The menu shows the wizard modally. Only the full wizard, recognised by its
            // MatchIntroduction page, is cancelled, and exactly one dialog must be seen.
            using (Dialogs d = new Dialogs((f, m) => f is ImportTableWizardForm && Ui.All(f).OfType<MatchIntroduction>().Any() ? "Cancel" : null))
            {
                menu("newMatchWizardToolStripMenuItem").PerformClick();
                Assert.Single(d.Messages);
            }

            MatchColumnSelection columns = toMatchColumns();
            DataGridView grid = Ui.Get<DataGridView>(columns, "dgv_columns");
            Assert.Equal("Ann Smith ; Ann Smyth ; Bob Jones ; ", grid.Rows[0].Cells[2].Value);
            Assert.False(next.Enabled);
            tick(columns, 0);
            Assert.True(next.Enabled);
            Ui.Click(next);
            MatchSegmentColumnSelection segments = current<MatchSegmentColumnSelection>();
            Assert.True(next.Enabled);
            // Only city is offered as a segment, because name became the match column. Next stays
            // enabled with no segment ticked.
            Assert.Equal(new[] { "city" }, Ui.Get<DataGridView>(segments, "dgv_columns").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            tick(segments, 0);
            Ui.Click(next);
            Assert.True(Ui.Find<CheckBox>(current<MatchSettings>()).Checked);
            Assert.Equal("Finish", next.Text);

            string report = null;
            // The callback records the report title and the duplicates count, then closes the
            // report. A count of 1 means Ann Smyth is found as a duplicate of Ann Smith.
            using (new Dialogs((f, m) => { report = f.Text + " " + Ui.Find<TextBox>(f, "duplicatesFoundTextBox").Text; f.Close(); return null; }))
            {
                Ui.Click(next);
            }
            Assert.Equal("Matching report (Default) 1", report);
            TableConfig table = app.TableList.Single();
            // The table is named after the file, and both configs are named Default.
            Assert.Equal("customers.csv", table.TableName);
            Assert.Equal(MatchInterop.DeduplicationType.fuzzy, table.ClusterStratList.Single().DedupeType);
            Assert.Equal(new[] { "name", "city" }, table.ClusterStratList.Single().Data.getRelevantColumnNames());
            Assert.NotNull(node("customers.csv", "Cleaning", "Default"));
            Assert.NotNull(node("customers.csv", "Matching", "Default"));
            Assert.Equal("Matching config (Default)", tabs.SelectedTab.Text);
        }

        [Fact]
        public void BackReturnsAPageAndCancelLeavesNoTable()
        {
            MatchColumnSelection columns = toMatchColumns();
            tick(columns, 0);
            Ui.Click(next);
            Assert.Equal(5, page);
            Ui.Click(Ui.Get<Button>(wizard, "BackButton"));
            Assert.Equal(4, page);
            Assert.True(columns.Visible);
            // Going back keeps the earlier tick, so Next stays enabled.
            Assert.True(next.Enabled);

            Ui.Click(Ui.Get<Button>(wizard, "Cancelbutton"));
            // Cancel hides the wizard and leaves no table, neither in the list nor under the
            // tree's root node.
            Assert.False(wizard.Visible);
            Assert.Empty(app.TableList);
            Assert.Empty(tree.Nodes[0].Nodes);
        }
    }
}
