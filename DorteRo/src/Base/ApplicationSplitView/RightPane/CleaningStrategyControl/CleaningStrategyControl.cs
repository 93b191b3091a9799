/*
 * Shows each column of a cleaning config in a grid whose case and special-character cells edit the
 * config's column definitions in place. If the config has no columns yet, it first reads one
 * record of the table through the shared match thread to learn the column names, then seeds the
 * list with them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application;
using DorteRo.Application.Strategy_Classes.Cleaning;
using DorteRo.Threads;

namespace DorteRo.Base.ApplicationSplitView.RightPane.CleaningStrategyControl
{
    /// <summary>
    /// The editor of a cleaning config: for each column of the table, its case transformation and
    /// character cleaning.
    /// </summary>
    public class CleaningStrategyControl : UserControl
    {
        private DataGridView dgv_columns;

        public CleaningStrategyControl(CleaningStrategy _cleanstrat, TableConfig _tableconfig, ApplicationFile _applicationfile)
        {
            // A new config starts with every column of the table, uncleaned.
            if (_cleanstrat.ColumnList.Count == 0)
            {
                // Setting Config on the shared instance points the next read at this table, so the
                // read must come after it.
                Match_InteropThread _thread = Match_InteropThread.GetInstance();
                _thread.Config = _tableconfig;
                // One record is enough because only the column names and types are used.
                foreach (DataColumn _col in _thread.AcquireDataRowRange(1).Columns)
                    _cleanstrat.ColumnList.Add(new CleanColDef(_col.ColumnName, _col.DataType.ToString()));
            }

            this.dgv_columns = new DataGridView();
            this.dgv_columns.Dock = DockStyle.Fill;
            // Without this, the grid would add a column for every public property of CleanColDef
            // beside the three defined here.
            this.dgv_columns.AutoGenerateColumns = false;
            this.dgv_columns.AllowUserToAddRows = false;
            this.dgv_columns.AllowUserToDeleteRows = false;
            this.dgv_columns.RowHeadersVisible = false;
            this.dgv_columns.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataGridViewTextBoxColumn _name = new DataGridViewTextBoxColumn();
            _name.DataPropertyName = "ColumnName";
            _name.HeaderText = "Column";
            _name.ReadOnly = true;
            this.dgv_columns.Columns.Add(_name);
            this.dgv_columns.Columns.Add(enumColumn("CaseTransform", "Case", typeof(ICleanColDef.CaseTransFormationType)));
            this.dgv_columns.Columns.Add(enumColumn("RemoveSpecialChars", "Special characters", typeof(ICleanColDef.CharacterCleaningType)));
            // The BindingList wraps the config's own list, so grid edits change the CleanColDef
            // objects of the config directly, with no separate save step.
            this.dgv_columns.DataSource = new BindingList<CleanColDef>(_cleanstrat.ColumnList);
            this.Controls.Add(this.dgv_columns);
        }

        private static DataGridViewComboBoxColumn enumColumn(string _property, string _header, Type _enum)
        {
            DataGridViewComboBoxColumn _column = new DataGridViewComboBoxColumn();
            _column.DataPropertyName = _property;
            _column.HeaderText = _header;
            _column.ValueType = _enum;
            // Every enum value becomes a choice, so a cell can take any value the property can
            // hold, None included.
            foreach (object _value in Enum.GetValues(_enum))
                _column.Items.Add(_value);
            return _column;
        }
    }
}
