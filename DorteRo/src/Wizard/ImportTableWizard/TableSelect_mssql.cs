/*
 * Lets a wizard user pick one user table from an SQL Server database reached through OLE DB, and
 * stores the table name and alias on a connection field set shared with the wizard. The
 * constructor waits until the window handle exists, then starts a worker thread. That thread shows
 * a wait form and queries the table names, then hands the result or the exception back to the UI
 * thread through Invoke. Picking a table enables the shared Next button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using he.npcomplete;
using System.Data.OleDb;
using DorteRo.Threads;

namespace DorteRo.Wizard.ImportTableWizard
{
    public class TableSelect_mssql : UserControl
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.tableAliasTextBoxLabel = new System.Windows.Forms.Label();
            this.tableAliasTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(368, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the table that you wish to import to your CYRADOR Match application.";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(39, 20);
            this.listBox1.Name = "listBox1";
            this.listBox1.ScrollAlwaysVisible = true;
            this.listBox1.Size = new System.Drawing.Size(381, 173);
            this.listBox1.TabIndex = 1;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // tableAliasTextBoxLabel
            // 
            this.tableAliasTextBoxLabel.AutoSize = true;
            this.tableAliasTextBoxLabel.Location = new System.Drawing.Point(36, 202);
            this.tableAliasTextBoxLabel.Name = "tableAliasTextBoxLabel";
            this.tableAliasTextBoxLabel.Size = new System.Drawing.Size(97, 13);
            this.tableAliasTextBoxLabel.TabIndex = 2;
            this.tableAliasTextBoxLabel.Text = "Internal table name";
            // 
            // tableAliasTextBox
            // 
            this.tableAliasTextBox.Location = new System.Drawing.Point(139, 199);
            this.tableAliasTextBox.Name = "tableAliasTextBox";
            this.tableAliasTextBox.Size = new System.Drawing.Size(281, 20);
            this.tableAliasTextBox.TabIndex = 3;
            this.tableAliasTextBox.TextChanged += new System.EventHandler(this.tableAliasTextBox_TextChanged);
            // 
            // TableSelect_mssql
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableAliasTextBox);
            this.Controls.Add(this.tableAliasTextBoxLabel);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Name = "TableSelect_mssql";
            this.Size = new System.Drawing.Size(486, 241);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private ListBox listBox1;
        private Label tableAliasTextBoxLabel;
        private TextBox tableAliasTextBox;


        //***************************//
        //                           //
        //          METHODS          //
        //                           //
        //***************************//

        delegate void GuiDelegate(System.Data.DataTable dt, Exception e);
        delegate DialogResult GuiDelegateParLess();

        /// <summary>
        /// Shared with the wizard host; it stays as the designer left it until a table is selected.
        /// </summary>
        Button nextButton;
        /// <summary>
        /// Shared field set; the handlers below write Tablename and TableAlias into it.
        /// </summary>
        TableConnectionFieldSet currentConnection;

        private WaitForm waitform;

        /// <summary>
        /// Set once the window handle exists, because Invoke from the worker threads requires a
        /// handle.
        /// </summary>
        bool initialized;
        public TableSelect_mssql(Button _nextbutton, TableConnectionFieldSet _fieldset)
        {
            InitializeComponent();
            this.nextButton = _nextbutton;
            this.initialized = false;
            this.currentConnection = _fieldset;
            this.listBox1.Items.Clear();
            this.fillTable();
        }

        /// <summary>
        /// Runs on the UI thread via Invoke. The wait form is closed before any message box
        /// appears. On error the list is left unchanged.
        /// </summary>
        private void showTable(System.Data.DataTable TableNamesTable, Exception e)
        {
            this.waitform.CloseForm();
            this.waitform.Visible = false;
            if (e != null)
            {
                // An InvalidOperationException gets extra text telling the user to install
                // drivers; any other exception shows only its message.
                if (e.GetType() == typeof(InvalidOperationException))
                    MessageBox.Show(this, e.Message + " Please download these drivers from the Microsoft website and install them on your system.", "CYRADOR Match", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(this, e.Message, "CYRADOR Match");
                return;
            }
            this.listBox1.Items.Clear();
            // Each row's name column becomes one list item, in the order the query returned them,
            // since the query has no ORDER BY.
            foreach (DataRow row in TableNamesTable.Rows)
            {
                listBox1.Items.Add(row["name"].ToString());
            }
        }

        void fillTable()
        {
            // Reading Handle forces the handle to be created, so this loop retries until that
            // succeeds.
            while (!this.initialized)
            {
                try
                {
                    IntPtr handle = this.Handle;
                    this.initialized = true;
                }
                catch (InvalidOperationException)
                {
                }
            }
            // Runs the query off the UI thread so the control stays responsive.
            Thread ChildThread = new Thread(new ThreadStart(this.fillTableThreaded));
            ChildThread.Start();
        }

        void ShowWaitDialog()
        {
            this.waitform = new WaitForm("Please wait - acquiring data...", false, this);
            // Invoke blocks until the modal dialog closes, so this extra thread waits in its place
            // and the loading thread keeps running.
            Thread ChildThread = new Thread((ThreadStart)delegate
            {
                Invoke(new GuiDelegateParLess(this.waitform.ShowDialog));
                return;
            });            
            ChildThread.Start();
        }

        private void fillTableThreaded()
        {
            ShowWaitDialog();
            DataTable dt = new DataTable();
            try
            {
                // xtype 'U' restricts sysobjects to user tables.
                string selectString = "SELECT name FROM dbo.sysobjects WHERE xtype = 'U'";

                using (OleDbConnection oConn = new OleDbConnection())
                {
                    oConn.ConnectionString = this.currentConnection.ConnectionString;
                    OleDbCommand oCmd = new OleDbCommand(selectString, oConn);
                    OleDbDataAdapter odAdapter = new OleDbDataAdapter(oCmd);
                    oConn.Open();
                    odAdapter.Fill(dt);
                    odAdapter.Dispose();
                    oConn.Close();
                    oConn.Dispose();
                }
            }
            catch (Exception e)
            {                
                // Failures reach showTable with a null table.
                Invoke(new GuiDelegate(this.showTable), new object[] { null, e });
                return;
            }
            Invoke(new GuiDelegate(this.showTable), new object[] { dt, null });
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and then nothing is changed.
            if (listBox1.SelectedItem != null)
            {
                this.currentConnection.Tablename = listBox1.SelectedItem.ToString();
                this.nextButton.Enabled = true;
                this.nextButton.Focus();
                // Prefills the alias with the table name. This raises TextChanged, which copies
                // the same value into TableAlias.
                this.tableAliasTextBox.Text = this.currentConnection.Tablename;
            }
        }


        private void tableAliasTextBox_TextChanged(object sender, EventArgs e)
        {
            // Copies the text on every edit, so clearing the box stores an empty alias.
            this.currentConnection.TableAlias = tableAliasTextBox.Text;
        }

    }
}
