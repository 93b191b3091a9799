using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application.Strategy_Classes;
using DorteRo.Application.Strategy_Classes.Clustering;

namespace DorteRo.Wizard.MatchWizard
{
    /// <summary>
    /// The page on which the match columns are ticked, with sample values of each column. Next is
    /// enabled once a match column is ticked.
    /// </summary>
    public class MatchColumnSelection : ClusterColumnSelectionSuper
    {
        private IColDef.ColumnType columnType;
        private DataGridView dgv_columns;

        public MatchColumnSelection(Button nextbutton, ClusterStrategy strat, DataTable previewdata)
            : this(nextbutton, strat, previewdata, IColDef.ColumnType.Match,
                "Tick the columns whose values must be alike for two records to match.")
        {
        }

        protected MatchColumnSelection(Button nextbutton, ClusterStrategy strat, DataTable previewdata,
            IColDef.ColumnType type, string caption)
            : base(nextbutton, strat, previewdata)
        {
            this.columnType = type;
            Label _caption = new Label();
            _caption.Dock = DockStyle.Top;
            _caption.Height = 22;
            _caption.Text = caption;
            this.dgv_columns = new DataGridView();
            this.dgv_columns.Dock = DockStyle.Fill;
            this.dgv_columns.AutoGenerateColumns = false;
            this.dgv_columns.AllowUserToAddRows = false;
            this.dgv_columns.AllowUserToDeleteRows = false;
            this.dgv_columns.RowHeadersVisible = false;
            this.dgv_columns.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataGridViewCheckBoxColumn _tick = new DataGridViewCheckBoxColumn();
            _tick.DataPropertyName = "colbool";
            _tick.HeaderText = "Use";
            _tick.FillWeight = 15;
            this.dgv_columns.Columns.Add(_tick);
            this.dgv_columns.Columns.Add(textColumn("colname", "Column", 35));
            this.dgv_columns.Columns.Add(textColumn("colcontents", "Sample values", 100));
            // A tick is committed at once, so Next follows it without leaving the cell.
            this.dgv_columns.CurrentCellDirtyStateChanged += delegate
            {
                if (this.dgv_columns.IsCurrentCellDirty)
                    this.dgv_columns.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            this.dgv_columns.CellValueChanged += delegate { this.refreshNextButton(); };
            this.Controls.Add(this.dgv_columns);
            this.Controls.Add(_caption);
            this.Size = new Size(486, 241);
            // The list is bound each time the page is placed or shows, so columns another page
            // has claimed since are left out.
            this.ParentChanged += delegate { this.bindColumns(); };
            this.VisibleChanged += delegate { if (this.Visible) this.bindColumns(); };
            this.Paint += delegate { this.refreshNextButton(); };
        }

        private static DataGridViewTextBoxColumn textColumn(string _property, string _header, float _weight)
        {
            DataGridViewTextBoxColumn _column = new DataGridViewTextBoxColumn();
            _column.DataPropertyName = _property;
            _column.HeaderText = _header;
            _column.ReadOnly = true;
            _column.FillWeight = _weight;
            return _column;
        }

        private void bindColumns()
        {
            this.dgv_columns.DataSource = GetBindingList(this.columnType);
        }

        /// <summary>
        /// Next needs at least one match column, on this page and on the pages after it.
        /// </summary>
        protected void refreshNextButton()
        {
            _nextbutton.Enabled = _strat.Data.ColumnList.Any(cd => cd.ColumnType == IColDef.ColumnType.Match);
        }
    }
}
