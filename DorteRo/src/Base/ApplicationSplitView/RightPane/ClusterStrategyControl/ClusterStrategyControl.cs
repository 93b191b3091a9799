/*
 * Edits one matching config. On construction it points the shared match thread at the config's
 * table, reads five records as a preview, and seeds the config with one ColDef per column if it
 * has none. Two wizard pages then edit those columns and share the Run button, which starts
 * disabled. The top bar binds the cleaning choice and the dedupe flag to the config, and Run opens
 * the report as a modal dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application;
using DorteRo.Application.Strategy_Classes;
using DorteRo.Application.Strategy_Classes.Clustering;
using DorteRo.Threads;
using DorteRo.Wizard.MatchWizard;

namespace DorteRo.Base.ApplicationSplitView.RightPane.ClusterStrategyControl
{
    /// <summary>
    /// The editor of a matching config: its match and segment columns (the match wizard's
    /// pages), deduplication, its cleaning config, and Run, which opens the report.
    /// </summary>
    public class ClusterStrategyControl : UserControl
    {
        private const string NoCleaning = "None";
        private const string NewCleaning = "New cleaning config...";

        private ClusterStrategy strat;
        private TableConfig tableConfig;
        private bool filling;
        private Panel pan_top;
        private Label lbl_cleaning;
        private ComboBox cbx_cleaning;
        private CheckBox cb_dedupe;
        private Button btn_run;
        private TabControl tabs;

        public ClusterStrategyControl(string _stratname, string _tablename, ApplicationFile _applicationfile)
            : this(_applicationfile.TableList.Find(t => t.TableName == _tablename).ClusterStratList.Find(s => s.StratName == _stratname))
        {
        }

        /// <summary>
        /// Protected so a derived editor can pass its own config object straight in, as the linking
        /// editor does.
        /// </summary>
        protected ClusterStrategyControl(ClusterStrategy _strat)
        {
            this.strat = _strat;
            this.tableConfig = _strat.Data.Table;
            InitializeComponent();

            Match_InteropThread _thread = Match_InteropThread.GetInstance();
            // Config must be set before AcquireDataRowRange so the preview comes from this table.
            _thread.Config = this.tableConfig;
            DataTable _preview = _thread.AcquireDataRowRange(5);
            // A new config starts with every column of the table, none of them used yet.
            if (_strat.Data.ColumnList.Count == 0)
            {
                foreach (DataColumn _col in _preview.Columns)
                    _strat.Data.ColumnList.Add(new ColDef(_col.ColumnName, _strat.Data));
            }
            addPage("Match columns", new MatchColumnSelection(this.btn_run, _strat, _preview));
            addPage("Segment columns", new MatchSegmentColumnSelection(this.btn_run, _strat, _preview));
            // Any type other than NONE shows as checked. The handler writes fuzzy when the box is
            // checked and NONE when it is unchecked.
            this.cb_dedupe.Checked = _strat.DedupeType != MatchInterop.DeduplicationType.NONE;
            fillCleaningList();
            // The table's cleaning configs may have changed while another tab was shown.
            this.VisibleChanged += delegate { if (this.Visible) fillCleaningList(); };
        }

        private void addPage(string _text, Control _page)
        {
            TabPage _tab = new TabPage(_text);
            _page.Dock = DockStyle.Fill;
            _tab.Controls.Add(_page);
            this.tabs.TabPages.Add(_tab);
        }

        private void fillCleaningList()
        {
            // Clearing the items and setting SelectedIndex both raise SelectedIndexChanged; this
            // flag makes the handler return at once for those events.
            this.filling = true;
            this.cbx_cleaning.Items.Clear();
            this.cbx_cleaning.Items.Add(NoCleaning);
            foreach (var _cleanstrat in this.tableConfig.CleanStratList)
                this.cbx_cleaning.Items.Add(_cleanstrat.CleanStratName);
            this.cbx_cleaning.Items.Add(NewCleaning);
            // Item 0 is None, so a config at list index i sits at item i+1. IndexOf returns -1 for
            // a null config or one not in the table's list, which selects None. Example: configs A
            // and B, with B in use, gives IndexOf 1 and selects item 2, "B".
            this.cbx_cleaning.SelectedIndex = this.tableConfig.CleanStratList.IndexOf(this.strat.Data.CleaningStrat) + 1;
            this.filling = false;
        }

        /// <summary>
        /// None clears the cleaning config, a name picks that config of the table, and the last
        /// item adds a new cleaning config to the table and uses it.
        /// </summary>
        private void cbx_cleaning_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.filling)
                return;
            int _index = this.cbx_cleaning.SelectedIndex;
            if (_index == 0)
                this.strat.Data.CleaningStrat = null;
            else if (_index <= this.tableConfig.CleanStratList.Count)
                this.strat.Data.CleaningStrat = this.tableConfig.CleanStratList[_index - 1];
            else
            {
                ProjectExplorer.sAddCleaningStrategy(this.tableConfig, this.strat);
                // Refilling lists the added config and selects whatever config the matching config
                // now holds, instead of leaving the new-config entry selected.
                fillCleaningList();
            }
        }

        private void cb_dedupe_CheckedChanged(object sender, EventArgs e)
        {
            this.strat.DedupeType = this.cb_dedupe.Checked ? MatchInterop.DeduplicationType.fuzzy : MatchInterop.DeduplicationType.NONE;
        }

        private void btn_run_Click(object sender, EventArgs e)
        {
            // DeploymentForm runs the match in its constructor, so the run finishes before the
            // dialog appears; ShowDialog then blocks until the report closes.
            using (DeploymentForm _report = new DeploymentForm(this.strat))
            {
                _report.ShowDialog(this.FindForm());
            }
        }

        private void InitializeComponent()
        {
            this.pan_top = new Panel();
            this.lbl_cleaning = new Label();
            this.cbx_cleaning = new ComboBox();
            this.cb_dedupe = new CheckBox();
            this.btn_run = new Button();
            this.tabs = new TabControl();
            this.pan_top.Dock = DockStyle.Top;
            this.pan_top.Height = 32;
            this.lbl_cleaning.AutoSize = true;
            this.lbl_cleaning.Location = new Point(3, 9);
            this.lbl_cleaning.Text = "Cleaning config";
            this.cbx_cleaning.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx_cleaning.Location = new Point(95, 5);
            this.cbx_cleaning.Size = new Size(170, 21);
            this.cbx_cleaning.SelectedIndexChanged += new EventHandler(this.cbx_cleaning_SelectedIndexChanged);
            this.cb_dedupe.AutoSize = true;
            this.cb_dedupe.Location = new Point(285, 7);
            this.cb_dedupe.Text = "Deduplicate";
            this.cb_dedupe.CheckedChanged += new EventHandler(this.cb_dedupe_CheckedChanged);
            this.btn_run.Location = new Point(400, 4);
            this.btn_run.Text = "Run";
            this.btn_run.Enabled = false;
            this.btn_run.Click += new EventHandler(this.btn_run_Click);
            this.pan_top.Controls.AddRange(new Control[] { this.lbl_cleaning, this.cbx_cleaning, this.cb_dedupe, this.btn_run });
            this.tabs.Dock = DockStyle.Fill;
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.pan_top);
            this.Size = new Size(600, 400);
        }
    }
}
