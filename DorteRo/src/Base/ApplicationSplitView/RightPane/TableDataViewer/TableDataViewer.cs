/*
 * Shows up to the license's maximum number of records of one table in a read-only grid, loaded
 * once at construction through the shared match thread. A label compares the shown count with the
 * table's stored row count. The two links hand off to the project explorer to add a cleaning or
 * matching config.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application;
using DorteRo.Threads;

namespace DorteRo.Base.ApplicationSplitView.RightPane.TableDataViewer
{
    /// <summary>
    /// The records of a table, as many as the license allows, with links that add a cleaning or
    /// matching config to it.
    /// </summary>
    public class TableDataViewer : UserControl
    {
        private TableConfig tableConfig;
        private ProjectExplorer projectExplorer;
        private Panel pan_top;
        private Label lbl_records;
        private LinkLabel ll_clean;
        private LinkLabel ll_match;
        private DataGridView dgv_data;

        public TableDataViewer(TableConfig _tableconfig, ProjectExplorer _projectexplorer, ApplicationFile _applicationfile)
        {
            InitializeComponent();
            this.tableConfig = _tableconfig;
            this.projectExplorer = _projectexplorer;

            Match_InteropThread _thread = Match_InteropThread.GetInstance();
            // Config must be set on the shared instance before the read so the rows come from this
            // table.
            _thread.Config = _tableconfig;
            DataTable _records = _thread.AcquireDataRowRange(MatchInterop.GetMaximumRecords());
            this.dgv_data.DataSource = _records;
            // RowCount is the stored count, not a recount. For example, 100 rows read from a table
            // stored with 2500 reads "Showing 100 of 2500 records".
            this.lbl_records.Text = "Showing " + _records.Rows.Count + " of " + _tableconfig.RowCount + " records of \"" + _tableconfig.TableName + "\".";
        }

        /// <summary>
        /// The table's node is selected first, so the new config goes to this table.
        /// </summary>
        private void ll_clean_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.projectExplorer.goToTableNode(this.tableConfig.TableName);
            this.projectExplorer.AddCleaningStrategy();
        }

        private void ll_match_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same order as the cleaning link: the node is selected first, then the config is
            // added to that table.
            this.projectExplorer.goToTableNode(this.tableConfig.TableName);
            this.projectExplorer.AddClusteringStrategy();
        }

        private void InitializeComponent()
        {
            this.pan_top = new Panel();
            this.lbl_records = new Label();
            this.ll_clean = new LinkLabel();
            this.ll_match = new LinkLabel();
            this.dgv_data = new DataGridView();
            this.pan_top.Dock = DockStyle.Top;
            this.pan_top.Height = 26;
            this.lbl_records.AutoSize = true;
            this.lbl_records.Location = new Point(3, 6);
            this.ll_clean.AutoSize = true;
            this.ll_clean.Location = new Point(380, 6);
            this.ll_clean.Text = "Clean this table";
            this.ll_clean.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ll_clean_LinkClicked);
            this.ll_match.AutoSize = true;
            this.ll_match.Location = new Point(480, 6);
            this.ll_match.Text = "Match this table";
            this.ll_match.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ll_match_LinkClicked);
            this.pan_top.Controls.Add(this.lbl_records);
            this.pan_top.Controls.Add(this.ll_clean);
            this.pan_top.Controls.Add(this.ll_match);
            this.dgv_data.Dock = DockStyle.Fill;
            this.dgv_data.ReadOnly = true;
            this.dgv_data.AllowUserToAddRows = false;
            this.dgv_data.AllowUserToDeleteRows = false;
            this.Controls.Add(this.dgv_data);
            this.Controls.Add(this.pan_top);
            this.Size = new Size(600, 400);
        }
    }
}
