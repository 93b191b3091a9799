using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorteRo.Application.Strategy_Classes.Clustering;
using match_interop;
using DorteRo.Application.Strategy_Classes.Linking;

namespace DorteRo.ResultReport.ClusterReport
{
    /// <summary>
    /// This class views the contents of a DataTable in a certain DGV. Only the 'Preserve record' column can be edited.
    /// </summary>
    public partial class ReportDataViewer : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.DataGridViewCellStyle _cellstyle;
        private System.Windows.Forms.DataGridViewCellStyle _cbcellstyle;

        private ClusterStrategy executedStrategy;
        private DataTable resultTable;
        private DataTable cleanTable;
        private bool busy = false;

        /// <summary>
        /// Initializes the viewer object and initializes it by sorting everything.
        /// </summary>
        /// <param name="_inputtable">The clustering result.</param>
        /// <param name="_inputstrategy">The clustering strategy.</param>
        public ReportDataViewer(DataTable _inputtable, ClusterStrategy _inputstrategy)
        {
            InitializeComponent();
            // The style is cloned so the grey shading does not change the grid's default style.
            _cellstyle = this.dgv_data.DefaultCellStyle.Clone();
            _cellstyle.BackColor = Color.LightGray;

            this.executedStrategy = _inputstrategy;
            this.resultTable = _inputtable;
            // The grid's handle is made before binding: under Mono, making it later rebinds the
            // grid and undoes the column settings below.
            IntPtr gridhandle = this.dgv_data.Handle;
            this.dgv_data.DataSource = _inputtable.DefaultView;
            this.dgv_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (_inputstrategy.DedupeType != global::match_interop.MatchInterop.DeduplicationType.NONE)
            {
                SetDedupe();

                this._cbcellstyle = dgv_data.Columns["Preserve record"].DefaultCellStyle.Clone();
                this._cbcellstyle.BackColor = Color.LightGray;

                // Highest Dedupe first puts the record SetDedupe marked at the top of each
                // cluster.
                _inputtable.DefaultView.Sort = "ClusterId ASC, Dedupe DESC";
            }
            else
            {
                _inputtable.DefaultView.Sort = "ClusterId ASC";
            }

            if (_inputstrategy.Data.CleaningStrat != null)
            {
                this.cleanTable = match_interop.MatchInterop.InteropCleanTable(this.resultTable, _inputstrategy.Data.CleaningStrat.ColumnList);
                this.cleanTable.DefaultView.Sort = _inputtable.DefaultView.Sort;
                radioButtonClean.Enabled = true;
                radioButtonRaw.Enabled = true;
            }

            fillColSelection();
            setColumns();
        }

        /// <summary>
        /// Makes the column settings, again after each change of DataSource, which regenerates
        /// the columns.
        /// </summary>
        private void setColumns()
        {
            foreach (DataGridViewColumn c in dgv_data.Columns)
            {
                c.ReadOnly = true;
                // Sorting is off so users cannot reorder rows and break the cluster grouping that
                // the alternate shading relies on.
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            if (executedStrategy.DedupeType != global::match_interop.MatchInterop.DeduplicationType.NONE)
            {
                this.dgv_data.Columns["Dedupe"].Visible = false;
                this.dgv_data.Columns["Preserve record"].ReadOnly = false;
            }
            // An index of -1 matches no item, so every column simply follows its checked state.
            showHideColumns(-1);

            this.dgv_data.Columns[0].Visible = false; // We never want to show the clusterid.
        }

        /// <summary>
        /// Marks the record with the highest dedupe value in each cluster as preserved.
        /// </summary>
        private void SetDedupe()
        {
            IEnumerable<IGrouping<Int32, DataRow>> groups =
                from rows in resultTable.AsEnumerable()
                group rows by rows.Field<Int32>("ClusterId") into g
                select g;

            foreach (IGrouping<Int32, DataRow> grp in groups)
            {
                IOrderedEnumerable<DataRow> rows = from row in grp
                                     orderby row.Field<Int32>("Dedupe") ascending
                                     select row;

                // The group is never empty, so Last() always finds a row; with equal Dedupe values
                // the stable order marks the later row in table order. Other rows are not set to
                // false here.
                rows.Last()["Preserve record"] = true;
            }
        }

        /// <summary>
        /// Switches the datasource to the cleaned table or the raw table.
        /// </summary>
        private void radioButtonClean_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonClean.Checked)
            {
                this.dgv_data.DataSource = cleanTable;
            }
            else
            {
                this.dgv_data.DataSource = resultTable;
            }
            setColumns();
            // The new source starts editing its first cell (EditOnEnter), which is the hidden
            // ClusterId; ending the edit also lets the shown columns fill the grid again.
            this.dgv_data.EndEdit();
        }


        /// <summary>
        /// Fill up the column selection
        /// </summary>
        private void fillColSelection()
        {
            busy = true;
            clb_colselection.Items.Add("Select all", false);
            List<String> relevant_cols = executedStrategy.Data.getRelevantColumnNames();
            if (executedStrategy is LinkingStrategy)
            {
                // Duplicate names are harmless because the list is only used with Contains.
                relevant_cols.AddRange(((LinkingStrategy)executedStrategy).LinkData.getRelevantColumnNames());
            }

            // Starting at 1 keeps column 0 out of the list; it is hidden at the end of the
            // constructor.
            for (int jj = 1; jj < dgv_data.Columns.Count; jj++)
            {
                if (!(dgv_data.Columns[jj].Name.Equals("Dedupe") || dgv_data.Columns[jj].Name.Equals("Preserve record")))
                {
                    clb_colselection.Items.Add(dgv_data.Columns[jj].Name, false);

                    if (relevant_cols.Contains(dgv_data.Columns[jj].Name))
                    {
                        clb_colselection.SetItemChecked(jj, true);
                    }
                }
            }
            busy = false;
        }

        /// <summary>
        /// Show or hide the columns as defined by the checkbox list.
        /// </summary>
        private void showHideColumns(int index)
        {
            // Item 0 is "Select all" and has no column.
            for (int jj = 1; jj < clb_colselection.Items.Count; jj++)
            {
                if (jj == index)
                {
                    // ItemCheck fires before the check state changes, so the item being clicked
                    // still reports its old state and is inverted here.
                    this.dgv_data.Columns[(String)clb_colselection.Items[jj]].Visible = !clb_colselection.GetItemChecked(jj);
                }
                else
                {
                    this.dgv_data.Columns[(String)clb_colselection.Items[jj]].Visible = clb_colselection.GetItemChecked(jj);
                }
            }
            this.dgv_data.Refresh();
        }

        private void btn_colsel_Click(object sender, EventArgs e)
        {
            if (pan_colselection.Visible)
            {
                btn_colsel.Text = "Show column selection";
                pan_colselection.Visible = false;
                // The grid narrows by the panel width when the panel shows, and widens by the same
                // amount when it hides.
                dgv_data.Width = dgv_data.Width + pan_colselection.Width;
            }
            else
            {
                btn_colsel.Text = "Hide column selection";
                pan_colselection.Visible = true;
                dgv_data.Width = dgv_data.Width - pan_colselection.Width;
                clb_colselection.Focus();
            }
        }

        private void clb_colselection_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // SetItemChecked raises ItemCheck again, so this flag stops the handler from running
            // again inside itself.
            if (busy) return;

            busy = true;
            int jj;
            if (e.Index == 0 && e.NewValue == CheckState.Checked)
            {
                // Select all
                for (jj = 1; jj < clb_colselection.Items.Count; jj++)
                {
                    clb_colselection.SetItemChecked(jj, true);
                }
            }
            else
            {
                for (jj = 1; jj < clb_colselection.Items.Count; jj++)
                {
                    // The clicked item counts by its new value and all others by their current
                    // state.
                    if ((e.Index == jj && e.NewValue == CheckState.Unchecked) || (e.Index!=jj && !clb_colselection.GetItemChecked(jj)))
                    {
                        // Found a clear, uncheck the 'All'
                        clb_colselection.SetItemChecked(0, false);
                        break;
                    }
                }
                // The loop ran to the end without finding a cleared item, so every column is
                // checked.
                if (jj == clb_colselection.Items.Count)
                {
                    clb_colselection.SetItemChecked(0, true);
                }
            }

            showHideColumns(e.Index);

            busy = false;
        }

        /// <summary>
        /// Returns the column names currently shown
        /// </summary>
        public IList<String> GetSelectedColumnNames()
        {
            List<String> names = new List<string>();
            foreach (DataGridViewColumn col in dgv_data.Columns)
            {
                // Dedupe is always hidden, so only Preserve record needs an explicit exclusion.
                if (!(col.Name.Equals("Preserve record")) && col.Visible)
                {
                    names.Add(col.Name);
                }
            }
            return names;
        }

        private void dgv_data_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Even cluster ids are shaded and odd ones keep the default. Since rows are sorted by
            // ClusterId, clusters 4, 5 and 6 show grey, white and grey.
            if (dgv_data.Columns.Contains("ClusterId") && (Int32)dgv_data.Rows[e.RowIndex].Cells["ClusterId"].Value % 2 == 0  )
            {
                // Clear alternative backcolor
                if (dgv_data.Columns[e.ColumnIndex].Name.Equals("Preserve record"))
                    e.CellStyle = _cbcellstyle;
                else
                    e.CellStyle = _cellstyle;

            }
        }
    }

}
