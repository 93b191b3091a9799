/*
 * Drives the Import Table Wizard and the explorer's table views through a real MainForm. It
 * inherits from ProgramTest the shown form, a temp folder holding people.csv, and helpers that
 * click through the wizard pages. Most tests open the wizard non-modally with open(), so they can
 * fill fields and press Next themselves. The rest reach it from a menu while a Dialogs timer
 * answers the modal windows. Results are checked in the ApplicationFile table list, the explorer
 * tree nodes and the grids of the right pane's Data View tabs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorteRo.Application;
using DorteRo.Base.ApplicationSplitView.RightPane;
using DorteRo.Base.ApplicationSplitView.RightPane.TableDataViewer;
using DorteRo.DMT_OLEDB;
using DorteRo.Wizard;
using DorteRo.Wizard.ImportTableWizard;
using Xunit;

namespace DorteRo.Tests
{
    /// <summary>
    /// The Import Table Wizard as the explorer opens it, the data view and the data source.
    /// </summary>
    public class ImportWizardTests : ProgramTest
    {
        /// <summary>
        /// Finds the tab titled "Data View (name)" and the first grid inside it. First throws when
        /// no such tab is open, so the test fails instead of getting null.
        /// </summary>
        private DataGridView dataView(string table)
        {
            TabPage tab = tabs.TabPages.Cast<TabPage>().First(p => p.Text == "Data View (" + table + ")");
            return Ui.Find<DataGridView>(tab);
        }

        [Fact]
        public void ACsvFileIsAddedAsATableAndItsDataViewOpens()
        {
            // The menu shows the wizard modally, so the timer has to close it: it answers Cancel
            // only for the wizard form and leaves any other dialog open. Messages records a
            // dialog's msgbox_text field, or its title when it has none.
            using (Dialogs d = new Dialogs((f, m) => f is ImportTableWizardForm ? "Cancel" : null))
            {
                menu("addDataSourceToolStripMenuItem").PerformClick();
                Assert.Contains("Welcome to CYRADOR Match!", d.Messages);
            }

            open();
            // toTableName walks the intro, source type and file pages. The wizard then sits on the
            // name page, with the alias prefilled from the file name and Next already relabelled
            // Finish.
            TextBox alias = toTableName(Path.Combine(dir, "people.csv"));
            Assert.Equal(3, page);
            Assert.Equal("people.csv", alias.Text);
            Assert.Equal("Finish", next.Text);
            alias.Text = "people";
            Ui.Click(next);

            // Finish counts as closing the wizard whether the form is disposed or only hidden.
            Assert.True(wizard.IsDisposed || !wizard.Visible);
            TableConfig table = app.TableList.Single();
            // Compared as object arrays so all four fields are checked at once. The value 2u is
            // the uint row count of the two data rows below the header of people.csv.
            Assert.Equal(new object[] { "people", "people.csv", DatabaseType.TXTCSV, 2u }, new object[] { table.TableName, table.SourceTableName, table.OledbType, table.RowCount });
            Assert.NotNull(node("people", "Cleaning", "Click here to clean your data."));
            Assert.NotNull(node("people", "Matching", "Click here to match your data."));
            DataGridView grid = dataView("people");
            Assert.Equal(new[] { "name", "city" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Rows[1] is Bob, the second data row, which shows the header line became column
            // titles and not a row.
            Assert.Equal("Bob", grid.Rows[1].Cells[0].Value);
        }

        [Fact]
        public void ASeparatorAndAFileWithoutHeaderAreRead()
        {
            // Written without Ui.Csv, so the file has no header line and uses a comma instead of
            // the semicolon the other files use.
            File.WriteAllText(Path.Combine(dir, "plain.txt"), "Ann,Oslo\r\nBob,Lima\r\n");
            open();
            chooseSource("Text file (CSV)");
            Ui.Find<CheckBox>(wizard, "firstLineHeaderCheckBox").Checked = false;
            Ui.Find<TextBox>(wizard, "seperatorTextBox").Text = ",";
            TextBox file = Ui.Find<TextBox>(wizard, "csvFileNameTextBox");
            // The path is typed while the box holds focus, and the check below confirms focus
            // stayed there. The Next click that follows must therefore accept a path from a box
            // that was never left.
            file.Focus();
            file.Text = Path.Combine(dir, "plain.txt");
            Assert.True(file.Focused);
            Ui.Click(next);
            Ui.Click(next);

            DataGridView grid = dataView("plain.txt");
            // With no header line, the columns get generated names numbered from zero, and both
            // lines count as data.
            Assert.Equal(new[] { "Column0", "Column1" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("Lima", grid.Rows[1].Cells[1].Value);
        }

        [Fact]
        public void TheWizardRefusesAMissingFolderAnEmptyNameAndATakenName()
        {
            addTable("people");
            open();
            using (Dialogs d = Dialogs.Answer("OK"))
            {
                // A folder that does not exist makes the connection fail. The wizard shows the
                // OleDb error, Answer("OK") dismisses it, and the wizard stays on page 2, the file
                // page.
                toTableName(Path.Combine(dir + "-missing", "people.csv"));
                Assert.Equal(2, page);
                Assert.Contains(d.Messages, m => m.StartsWith("The OleDb driver could not connect to the specified datasource."));

                Ui.Find<TextBox>(wizard, "csvFileNameTextBox").Text = Path.Combine(dir, "people.csv");
                Ui.Click(next);
                TextBox alias = Ui.Get<TextBox>(Ui.Get<TableSelection>(wizard, "_wizardtableselection"), "tableAliasTextBox");
                alias.Text = "";
                // The empty name and then the name already used by the table from addTable are
                // each refused with a message, which is answered with OK.
                Ui.Click(next);
                Assert.Contains("Please specify a table name.", d.Messages);
                alias.Text = "people";
                Ui.Click(next);
                Assert.Contains("The specified table name already exists, please select a different table.", d.Messages);
            }
            // After both refusals the wizard is still on the name page and visible, and the table
            // list holds only the table added first.
            Assert.Equal(3, page);
            Assert.True(wizard.Visible);
            Assert.Single(app.TableList);
            wizard.Close();
        }

        [Fact]
        public void ATableOverTheLicenceLimitIsWarnedAddedAndViewedUpToTheLimit()
        {
            // A header plus 1200 rows, from "1;Name1" to "1200;Name1200", which is more than the
            // 1,000 records the warning names.
            Ui.Csv(dir, "big.csv", new[] { "id;name" }.Concat(Enumerable.Range(1, 1200).Select(i => i + ";Name" + i)).ToArray());
            open();
            using (Dialogs d = Dialogs.Answer("OK"))
            {
                toTableName(Path.Combine(dir, "big.csv"));
                Ui.Click(next);
                Assert.Contains(d.Messages, m => m.Contains("will match up to 1,000 records of this table"));
            }
            // The stored row count is the file's full 1200, while the data view stops at 1000
            // rows.
            Assert.Equal(1200u, app.TableList.Single().RowCount);
            Assert.Equal(1000, dataView("big.csv").Rows.Count);
        }

        [Fact]
        public void TheDataViewLinksAddConfigsToItsTable()
        {
            TableConfig people = addTable("people");
            TableConfig other = addTable("other");
            // Selecting each table node opens a Data View tab for it, so two tabs exist and the
            // people viewer has to be picked by its title.
            select(node("people"));
            select(node("other"));
            TableDataViewer viewer = Ui.Find<TableDataViewer>(tabs.TabPages.Cast<TabPage>().First(p => p.Text == "Data View (people)"));
            LinkLabel clean = Ui.Get<LinkLabel>(viewer, "ll_clean"), match = Ui.Get<LinkLabel>(viewer, "ll_match");

            // The link handlers are private, so they are invoked by reflection with event args
            // built from each label's first link. Pump then lets the resulting tree and tab
            // updates run.
            Ui.Call(viewer, "ll_clean_LinkClicked", clean, new LinkLabelLinkClickedEventArgs(clean.Links[0]));
            Ui.Call(viewer, "ll_match_LinkClicked", match, new LinkLabelLinkClickedEventArgs(match.Links[0]));
            Ui.Pump();

            Assert.Equal("Cleaning config 1", people.CleanStratList.Single().CleanStratName);
            Assert.Equal("Matching config 1", people.ClusterStratList.Single().StratName);
            Assert.Empty(other.CleanStratList);
            Assert.Empty(other.ClusterStratList);
        }

        [Fact]
        public void TheTableMenuViewsDataAndEditsTheDataSource()
        {
            TableConfig people = addTable("people");
            Ui.Csv(dir, "clients.csv", "name;city", "Cy;Rome");
            select(node("people"));
            // Tabs are cleared so the data view found next comes from the menu item, not from the
            // tab the node selection opened.
            tabs.TabPages.Clear();
            Ui.Get<ToolStripMenuItem>(explorer, "dataViewerToolStripMenuItem").PerformClick();
            Assert.Equal(2, dataView("people").Rows.Count);

            Ui.Get<ToolStripMenuItem>(explorer, "editToolStripMenuItem").PerformClick();
            Assert.Equal("Edit data source (people)", tabs.SelectedTab.Text);
            EditDataSource editor = Ui.Find<EditDataSource>(tabs.SelectedTab);
            TextBox source = Ui.Get<TextBox>(editor, "sourceTableTextBox");
            Assert.Equal(connection, Ui.Get<TextBox>(editor, "connectionStringTextBox").Text);
            Assert.Equal("people.csv", source.Text);
            source.Text = "clients.csv";
            // Apply writes the new file name into the same TableConfig object the test holds.
            Ui.Get<Button>(editor, "applyButton").PerformClick();
            Assert.Equal("clients.csv", people.SourceTableName);

            // Cleared again so dataView cannot find the older tab of people.csv. The new tab's
            // first row must be Cy from clients.csv.
            tabs.TabPages.Clear();
            Ui.Get<ToolStripMenuItem>(explorer, "dataViewerToolStripMenuItem").PerformClick();
            Assert.Equal("Cy", dataView("people").Rows[0].Cells[0].Value);
        }

        [Fact]
        public void OleDbSourcesGetTheirOwnConnectionPagesWithoutOpeningOleDb()
        {
            string provider = SelectConnectionType.FindProvider();
            Assert.Equal("Microsoft.Jet.OLEDB.4.0", provider);

            open();
            chooseSource("Microsoft Excel");
            // Setting the file name alone rebuilds the string in the wizard's private
            // currentConnection field; no connection is opened.
            Ui.Find<TextBox>(wizard, "xlsFileNameTextBox").Text = "C:\\data\\book.xlsx";
            TableConnectionFieldSet fields = Ui.Get<TableConnectionFieldSet>(wizard, "currentConnection");
            Assert.Equal(DatabaseType.EXCEL, fields.OledbType);
            Assert.Equal("Provider=" + provider + ";Data Source=C:\\data\\book.xlsx;Extended Properties=\"Excel 12.0 Xml;HDR=NO\"", fields.ConnectionString);

            // Back returns to the source type page, where the next radio button is chosen by its
            // text.
            Ui.Click(Ui.Get<Button>(wizard, "BackButton"));
            Ui.Find<RadioButton>(wizard, "Microsoft Access").Checked = true;
            Ui.Click(next);
            Ui.Find<TextBox>(wizard, "mdbFileNameTextBox").Text = "C:\\data\\crm.mdb";
            // Only the start of the string is compared, including the space after the provider's
            // semicolon.
            Assert.StartsWith("Provider=" + provider + "; Data Source=C:\\data\\crm.mdb;", Ui.Get<TableConnectionFieldSet>(wizard, "currentConnection").ConnectionString);

            Ui.Click(Ui.Get<Button>(wizard, "BackButton"));
            Ui.Find<RadioButton>(wizard, "Microsoft SQL Server").Checked = true;
            Ui.Click(next);
            ConnParam_server server = Ui.Find<ConnParam_server>(wizard);
            // Next stays disabled until both the server and the database are filled in.
            Assert.False(next.Enabled);
            Ui.Get<TextBox>(server, "serverTextBox").Text = "db1";
            Ui.Get<TextBox>(server, "databaseTextBox").Text = "crm";
            Assert.True(next.Enabled);
            Assert.Equal("Provider=SQLOLEDB;Data Source=db1;Initial Catalog=crm;Integrated Security=SSPI;", Ui.Get<TableConnectionFieldSet>(wizard, "currentConnection").ConnectionString);

            Ui.Click(Ui.Get<Button>(wizard, "BackButton"));
            Ui.Find<RadioButton>(wizard, "Oracle").Checked = true;
            Ui.Click(next);
            server = Ui.Find<ConnParam_server>(wizard);
            // Ui.Get returns null here, so this page keeps the field but holds no database box in
            // it; a missing field would throw instead.
            Assert.Null(Ui.Get<TextBox>(server, "databaseTextBox"));
            Ui.Get<TextBox>(server, "userTextBox").Text = "scott";
            Ui.Get<TextBox>(server, "passwordTextBox").Text = "tiger";
            Ui.Get<TextBox>(server, "serverTextBox").Text = "orcl";
            Assert.Equal("Provider=OraOLEDB.Oracle;Data Source=orcl;User ID=scott;Password=tiger;", Ui.Get<TableConnectionFieldSet>(wizard, "currentConnection").ConnectionString);
            wizard.Close();
        }
    }
}
