/*
 * Collects a CSV or text file path, a header flag, a separator and an enclosure character for the
 * import wizard. Any change to these fields calls textBoxValuesChanged, which gets a connection
 * string from DataFactory and stores it with the table name on the shared connection. Next is
 * enabled only while a path is entered.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;
using DorteRo.Threads;
namespace DorteRo.Wizard.ImportTableWizard
{
    public partial class ConnParam_csv : ConnectionParamUserControl
    {
        public ConnParam_csv(System.Windows.Forms.Button _nextbutton,TableConnectionFieldSet _currentconnection)
        {
            InitializeComponent();
            nextButton = _nextbutton;
            currentConnection = _currentconnection;
            Oledbtype = DatabaseType.TXTCSV;
        }
        
        private void textBoxValuesChanged(object sender, EventArgs e)
        {
            if (csvFileNameTextBox.Text.Length>0)
            {
                // The connection points at the file's folder and the table is the file name, so
                // C:\data\people.csv gives folder C:\data and table people.csv.
                currentConnection.ConnectionString = DataFactory.GetConnectionString(Oledbtype,
                    "", "", Path.GetDirectoryName(csvFileNameTextBox.Text), firstLineHeaderCheckBox.Checked,
                    seperatorTextBox.Text, enclosureTextBox.Text);
                currentConnection.Tablename = Path.GetFileName(csvFileNameTextBox.Text);
                nextButton.Enabled = true;
            }
            else
            {
                nextButton.Enabled = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (fd_csvselect.ShowDialog() != DialogResult.Cancel)
            {
                // Setting the text triggers the rebuild through TextChanged.
                csvFileNameTextBox.Text = fd_csvselect.FileName;
                nextButton.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
