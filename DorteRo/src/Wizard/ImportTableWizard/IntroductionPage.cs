/*
 * Shows one label whose text depends on two flags: the opening line welcomes a first table, and
 * Oracle is listed as a source only when its driver is present.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// The wizard's first page: what it does and which sources it reads.
    /// </summary>
    public class IntroductionPage : UserControl
    {
        public IntroductionPage(bool _oracledriverpresent, bool _firsttable)
        {
            Label _text = new Label();
            _text.Location = new Point(36, 20);
            _text.Size = new Size(420, 200);
            // Example: with no Oracle driver and an existing table, the text begins "This wizard
            // adds a table" and ends the source list with SQL Server.
            _text.Text = (_firsttable
                    ? "Welcome! To start matching, first add a table to your application.\n\n"
                    : "This wizard adds a table to your application.\n\n")
                + "A table can be read from a text file (CSV), a Microsoft Excel workbook, a Microsoft Access database"
                + (_oracledriverpresent ? ", a Microsoft SQL Server database or an Oracle database." : " or a Microsoft SQL Server database.")
                + "\n\nClick Next to continue.";
            this.Controls.Add(_text);
            this.Size = new Size(486, 241);
        }
    }
}
