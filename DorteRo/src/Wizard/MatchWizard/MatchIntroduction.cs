/*
 * Shows the wizard's opening page, a single fixed-position label that lists the steps the later
 * pages ask for. The page takes no Next button, so it never enables or disables Next, and it is
 * sized 486 by 241 like the other wizard pages.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorteRo.Wizard.MatchWizard
{
    /// <summary>
    /// The first page of the New Match Wizard.
    /// </summary>
    public class MatchIntroduction : UserControl
    {
        public MatchIntroduction()
        {
            Label _text = new Label();
            _text.Location = new Point(36, 20);
            _text.Size = new Size(420, 200);
            _text.Text = "This wizard finds the duplicate records of a table.\n\n"
                + "First choose the table, then the columns to match on, the columns that divide the "
                + "records into segments, and whether to deduplicate. The wizard then matches the table "
                + "and shows the report.\n\nClick Next to continue.";
            this.Controls.Add(_text);
            this.Size = new Size(486, 241);
        }
    }
}
