/*
 * SetParams rebuilds the page for a field set. SQL Server gets a TableSelect_mssql page laid over
 * the list controls. Other sources hide the list for CSV or fill it from the OLE DB schema.
 * Picking a table writes its name into the field set and copies it into the alias box, whose
 * changes write TableAlias. Paint re-enables Next from the current state. The field set and the
 * Next button are the only state shared with the wizard.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// The page on which the source table is chosen and named. SQL Server uses TableSelect_mssql;
    /// Excel, Access and Oracle list the source's tables; a CSV file is its own table, so only
    /// its name in the application is asked, defaulting to the file name.
    /// </summary>
    public class TableSelection : UserControl
    {
        private Button nextButton;
        private TableConnectionFieldSet currentConnection;
        private Label label1;
        private ListBox tableListBox;
        private Label tableAliasTextBoxLabel;
        private TextBox tableAliasTextBox;
        private TableSelect_mssql mssqlPage;

        public TableSelection(Button _nextbutton)
        {
            InitializeComponent();
            this.nextButton = _nextbutton;
        }

        public void SetParams(TableConnectionFieldSet _fieldset)
        {
            this.currentConnection = _fieldset;
            // Dropping an earlier SQL Server page lets a later choice of another source show the
            // list controls again.
            if (this.mssqlPage != null)
            {
                this.mssqlPage.Dispose();
                this.mssqlPage = null;
            }
            if (_fieldset.OledbType == DatabaseType.MSSQL)
            {
                this.mssqlPage = new TableSelect_mssql(this.nextButton, _fieldset);
                this.mssqlPage.Dock = DockStyle.Fill;
                this.Controls.Add(this.mssqlPage);
                // The list controls stay beneath it, so the SQL Server page must be brought to the
                // front to be seen.
                this.mssqlPage.BringToFront();
                return;
            }
            bool _csv = _fieldset.OledbType == DatabaseType.TXTCSV;
            this.label1.Visible = !_csv;
            this.tableListBox.Visible = !_csv;
            // Clearing the items also clears the selection, so Paint keeps Next disabled until a
            // table is picked from the new source.
            this.tableListBox.Items.Clear();
            // Setting the text fires tableAliasTextBox_TextChanged, so TableAlias matches the box
            // at once, and it is reset to empty for listed sources.
            this.tableAliasTextBox.Text = _csv ? _fieldset.Tablename : "";
            if (!_csv)
            {
                try
                {
                    foreach (string _name in getTableNames(_fieldset))
                        this.tableListBox.Items.Add(_name);
                }
                catch (Exception e)
                {
                    // A failed connection or schema read leaves the list empty, so Next stays
                    // disabled.
                    MessageBox.Show(this, e.Message, "CYRADOR Match", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// The source's tables from the OLE DB schema: the sheets of a workbook, the user tables
        /// of an Access database, and OWNER.TABLE for Oracle.
        /// </summary>
        private static System.Collections.Generic.List<string> getTableNames(TableConnectionFieldSet _fieldset)
        {
            System.Collections.Generic.List<string> _names = new System.Collections.Generic.List<string>();
            using (OleDbConnection _connection = new OleDbConnection(_fieldset.ConnectionString))
            {
                _connection.Open();
                // The restriction array holds catalog, schema, table name and table type; only the
                // type is given, so only entries of type TABLE are listed.
                DataTable _schema = _connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                foreach (DataRow _row in _schema.Rows)
                {
                    if (_fieldset.OledbType == DatabaseType.ORACLE)
                        _names.Add(_row["TABLE_SCHEMA"] + "." + _row["TABLE_NAME"]);
                    else
                        _names.Add(_row["TABLE_NAME"].ToString());
                }
            }
            return _names;
        }

        private void tableListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tableListBox.SelectedItem != null)
            {
                this.currentConnection.Tablename = this.tableListBox.SelectedItem.ToString();
                // Overwrites any alias typed before the pick, and through TextChanged also sets
                // TableAlias.
                this.tableAliasTextBox.Text = this.currentConnection.Tablename;
                this.nextButton.Enabled = true;
            }
        }

        private void tableAliasTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.currentConnection != null)
                this.currentConnection.TableAlias = this.tableAliasTextBox.Text;
        }

        /// <summary>
        /// Revalidates on each repaint: a CSV file can go on at once, a listed source once a table
        /// is chosen. The wizard itself checks the name.
        /// </summary>
        private void TableSelection_Paint(object sender, PaintEventArgs e)
        {
            // While the SQL Server page is shown it manages Next itself, so this handler leaves
            // the button alone.
            if (this.currentConnection != null && this.mssqlPage == null)
                this.nextButton.Enabled = !this.tableListBox.Visible || this.tableListBox.SelectedItem != null;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tableListBox = new ListBox();
            this.tableAliasTextBoxLabel = new Label();
            this.tableAliasTextBox = new TextBox();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(36, 4);
            this.label1.Text = "Select the table that you wish to import to your CYRADOR Match application.";
            this.tableListBox.Location = new Point(39, 20);
            this.tableListBox.ScrollAlwaysVisible = true;
            this.tableListBox.Size = new Size(381, 173);
            this.tableListBox.SelectedIndexChanged += new EventHandler(this.tableListBox_SelectedIndexChanged);
            this.tableAliasTextBoxLabel.AutoSize = true;
            this.tableAliasTextBoxLabel.Location = new Point(36, 202);
            this.tableAliasTextBoxLabel.Text = "Internal table name";
            this.tableAliasTextBox.Location = new Point(139, 199);
            this.tableAliasTextBox.Size = new Size(281, 20);
            this.tableAliasTextBox.TextChanged += new EventHandler(this.tableAliasTextBox_TextChanged);
            this.Controls.Add(this.tableAliasTextBox);
            this.Controls.Add(this.tableAliasTextBoxLabel);
            this.Controls.Add(this.tableListBox);
            this.Controls.Add(this.label1);
            this.Size = new Size(486, 241);
            this.Paint += new PaintEventHandler(this.TableSelection_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
