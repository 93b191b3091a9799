/*
 * Base class for the UI tests. Each test instance gets its own temp folder holding people.csv and
 * a shown MainForm, whose explorer, ApplicationFile and tree are read from private fields. Helpers
 * add tables without the wizard, walk tree nodes by their text and pump messages after a
 * selection. They also open the Import Table Wizard non-modally, so a test can step through it
 * with the next button and the page index. xUnit creates a new instance for each test and calls
 * Dispose after it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorteRo.Application;
using DorteRo.Base.ApplicationSplitView.RightPane;
using DorteRo.DMT_OLEDB;
using DorteRo.Threads;
using DorteRo.Wizard;
using DorteRo.Wizard.ImportTableWizard;

namespace DorteRo.Tests
{
    /// <summary>
    /// The started program: MainForm with its Application Explorer, and a folder of CSV files.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected readonly string dir = Ui.TempFolder();
        protected readonly MainForm form = new MainForm();
        protected readonly ProjectExplorer explorer;
        protected readonly ApplicationFile app;
        protected readonly TreeView tree;

        protected ProgramTest()
        {
            Ui.Csv(dir, "people.csv", "name;city", "Ann;Oslo", "Bob;Lima");
            form.Show();
            // Pump runs the messages queued by Show before the private fields are read.
            Ui.Pump();
            explorer = Ui.Get<ProjectExplorer>(form, "projectExplorer");
            app = Ui.Get<ApplicationFile>(form, "applicationFile");
            tree = Ui.Get<TreeView>(explorer, "tv_project");
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Built on each access: a TXTCSV connection to the temp folder with ";" as the separator
        /// and a double quote as the text delimiter.
        /// </summary>
        protected string connection { get { return DataFactory.GetConnectionString(DatabaseType.TXTCSV, "", "", dir, true, ";", "\""); } }

        /// <summary>
        /// Bypasses the wizard. The row count comes from the caller rather than the file, and
        /// RefreshTreeView adds the table's nodes.
        /// </summary>
        protected TableConfig addTable(string name, string file = "people.csv", uint rows = 2)
        {
            TableConfig table = new TableConfig(name, connection, file, DatabaseType.TXTCSV, rows);
            app.TableList.Add(table);
            explorer.RefreshTreeView();
            return table;
        }

        protected TabControl tabs { get { return Ui.Get<RightPaneTabControl>(explorer, "RightPanelUserControl").tabControl1; } }

        protected string[] tabTexts { get { return tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray(); } }

        protected TreeNode node(params string[] path)
        {
            // Walks down from the root node by child text; First throws on a missing step.
            TreeNode n = tree.Nodes[0];
            foreach (string text in path) n = n.Nodes.Cast<TreeNode>().First(c => c.Text == text);
            return n;
        }

        protected void select(TreeNode n)
        {
            tree.SelectedNode = n;
            Ui.Pump();
        }

        protected ToolStripMenuItem menu(string field)
        {
            return Ui.Get<ToolStripMenuItem>(form, field);
        }

        /// <summary>
        /// Set only by open; wizards shown from menu items are not stored here.
        /// </summary>
        protected ImportTableWizardForm wizard;

        protected Button next { get { return Ui.Get<Button>(wizard, "NextButton"); } }

        /// <summary>
        /// Zero-based, as the tests step through the pages: 0 is the intro, 1 the source type, 2
        /// the connection details and 3 the table name.
        /// </summary>
        protected int page { get { return Ui.Get<int>(wizard, "currentPageIndex"); } }

        protected void open(ImportTableWizardForm.WizardType type = ImportTableWizardForm.WizardType.DataSource)
        {
            wizard = new ImportTableWizardForm(app, explorer, type);
            // Show rather than ShowDialog, so the call returns and the test can fill in fields and
            // press buttons itself.
            wizard.Show(form);
            Ui.Pump();
        }

        /// <summary>Intro, then a source type, up to its connection parameters page.</summary>
        protected void chooseSource(string type)
        {
            Ui.Click(next);
            Ui.Find<RadioButton>(wizard, type).Checked = true;
            Ui.Click(next);
        }

        /// <summary>Intro, CSV, the file: on to the table name page.</summary>
        protected TextBox toTableName(string file)
        {
            chooseSource("Text file (CSV)");
            Ui.Find<TextBox>(wizard, "csvFileNameTextBox").Text = file;
            Ui.Click(next);
            return Ui.Get<TextBox>(Ui.Get<TableSelection>(wizard, "_wizardtableselection"), "tableAliasTextBox");
        }
    }
}
