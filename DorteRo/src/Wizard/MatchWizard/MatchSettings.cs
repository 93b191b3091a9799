/*
 * Writes the deduplication choice straight into the clustering strategy each time the box is
 * ticked or cleared, with no separate save step. Ticking sets fuzzy, which makes
 * InteropClusterTable add the Dedupe and Preserve record columns; clearing sets NONE. Painting
 * enables Next with no condition, because this page has nothing that must be chosen.
 */
using System.Drawing;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application.Strategy_Classes.Clustering;

namespace DorteRo.Wizard.MatchWizard
{
    /// <summary>
    /// The last page of the New Match Wizard: whether the matched records are deduplicated.
    /// </summary>
    public class MatchSettings : UserControl
    {
        private CheckBox dedupeCheckBox;

        public MatchSettings(Button nextbutton, ClusterStrategy strat)
        {
            this.dedupeCheckBox = new CheckBox();
            this.dedupeCheckBox.AutoSize = true;
            this.dedupeCheckBox.Location = new Point(39, 20);
            this.dedupeCheckBox.Text = "Deduplicate: mark the most complete record of each cluster to preserve";
            // The box starts from the strategy's current value, and any type other than NONE shows
            // as ticked.
            this.dedupeCheckBox.Checked = strat.DedupeType != MatchInterop.DeduplicationType.NONE;
            this.dedupeCheckBox.CheckedChanged += delegate
            {
                strat.DedupeType = this.dedupeCheckBox.Checked ? MatchInterop.DeduplicationType.fuzzy : MatchInterop.DeduplicationType.NONE;
            };
            Label _text = new Label();
            _text.Location = new Point(36, 60);
            _text.Size = new Size(420, 60);
            _text.Text = "Click Finish to match the table and show the report.";
            this.Controls.Add(this.dedupeCheckBox);
            this.Controls.Add(_text);
            this.Size = new Size(486, 241);
            this.Paint += delegate { nextbutton.Enabled = true; };
        }
    }
}
