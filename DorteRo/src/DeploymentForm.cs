/*
 * Runs a matching config once in its constructor through the shared match thread, then builds the
 * statistics panel and the record viewer from that run before laying out the form. Save chart
 * hands a chosen PNG path to the statistics panel. Export writes the viewer's chosen columns of
 * the run's result table as semicolon-separated text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application.Strategy_Classes.Clustering;
using DorteRo.MatchJob;
using DorteRo.ResultReport;
using DorteRo.ResultReport.ClusterReport;
using DorteRo.Threads;

namespace DorteRo
{
    /// <summary>
    /// Runs a matching config and shows its report: the statistics with the pie chart and the
    /// records grouped by cluster. The chart can be saved and the records exported.
    /// </summary>
    public class DeploymentForm : Form
    {
        private ClusterStrategy strat;
        private MatchRun run;
        private ClusterReport_Statistics statistics;
        private ReportDataViewer dataViewer;
        private Panel pan_buttons;
        private Button btn_savechart;
        private Button btn_export;
        private Button btn_close;

        public DeploymentForm(ClusterStrategy _strat)
        {
            this.strat = _strat;
            // The match runs synchronously, so the form is not built until it finishes; the
            // statistics and the viewer below read this run's results and must come after it.
            this.run = Match_InteropThread.GetInstance().Run(_strat);
            this.statistics = new ClusterReport_Statistics(_strat.Data.Table, _strat, run.Records, run.Duplicates, run.Segments, run.Duration, run.Clusters);
            this.dataViewer = new ReportDataViewer(run.Result, _strat);
            // InitializeComponent docks the statistics panel and the viewer, so they must exist
            // before it runs.
            InitializeComponent();
        }

        /// <summary>
        /// Writes the shown columns of the records, in the order shown, to a CSV file; when
        /// deduplicating, only the records to preserve.
        /// </summary>
        public void Export(string _filename)
        {
            IList<String> _columns = this.dataViewer.GetSelectedColumnNames();
            bool _dedupe = this.strat.DedupeType != MatchInterop.DeduplicationType.NONE;
            using (StreamWriter _writer = new StreamWriter(_filename))
            {
                _writer.WriteLine(string.Join(";", _columns.Select(c => csvField(c))));
                // Iterating DefaultView writes the rows in the view's current sort order and
                // filter rather than the table's storage order.
                foreach (DataRowView _row in this.run.Result.DefaultView)
                {
                    // When deduplicating, the result must have a bool "Preserve record" column;
                    // rows where it is false are skipped.
                    if (_dedupe && !(bool)_row["Preserve record"])
                        continue;
                    _writer.WriteLine(string.Join(";", _columns.Select(c => csvField(_row[c]))));
                }
            }
        }

        private static string csvField(object _value)
        {
            string _text = _value == null ? "" : _value.ToString();
            // A field containing a separator, quote or line break is wrapped in quotes with its
            // quotes doubled, so ab"c;d becomes "ab""c;d". A null value becomes an empty field.
            if (_text.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0)
                return "\"" + _text.Replace("\"", "\"\"") + "\"";
            return _text;
        }

        private void btn_savechart_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog _dialog = new SaveFileDialog())
            {
                _dialog.Filter = "PNG images (*.png)|*.png";
                if (_dialog.ShowDialog(this) == DialogResult.OK)
                    this.statistics.savePieChart(_dialog.FileName);
            }
        }

        private void btn_export_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog _dialog = new SaveFileDialog())
            {
                _dialog.Filter = "Comma Separated Values files (*.csv)|*.csv";
                if (_dialog.ShowDialog(this) == DialogResult.OK)
                    this.Export(_dialog.FileName);
            }
        }

        private void InitializeComponent()
        {
            this.pan_buttons = new Panel();
            this.btn_savechart = new Button();
            this.btn_export = new Button();
            this.btn_close = new Button();
            this.statistics.Dock = DockStyle.Top;
            this.dataViewer.Dock = DockStyle.Fill;
            this.pan_buttons.Dock = DockStyle.Bottom;
            this.pan_buttons.Height = 32;
            this.btn_savechart.Location = new Point(6, 4);
            this.btn_savechart.Size = new Size(90, 23);
            this.btn_savechart.Text = "Save chart";
            this.btn_savechart.Click += new EventHandler(this.btn_savechart_Click);
            this.btn_export.Location = new Point(102, 4);
            this.btn_export.Size = new Size(90, 23);
            this.btn_export.Text = "Export";
            this.btn_export.Click += new EventHandler(this.btn_export_Click);
            this.btn_close.Location = new Point(198, 4);
            this.btn_close.Size = new Size(90, 23);
            this.btn_close.Text = "Close";
            this.btn_close.DialogResult = DialogResult.OK;
            this.pan_buttons.Controls.AddRange(new Control[] { this.btn_savechart, this.btn_export, this.btn_close });
            this.Controls.Add(this.dataViewer);
            this.Controls.Add(this.pan_buttons);
            this.Controls.Add(this.statistics);
            this.CancelButton = this.btn_close;
            this.ClientSize = new Size(760, 640);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Matching report (" + this.strat.StratName + ")";
        }
    }
}
