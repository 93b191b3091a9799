/*
 * Collects an Access database path and an optional password for the import wizard and turns them
 * into an OLE DB connection string on the shared connection object. Each edit of either text box,
 * and each repaint of the control, reruns textBoxValuesChanged. That method rebuilds the string
 * and enables the wizard's Next button only while a file name is present.
 */
using System;
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;
namespace DorteRo.Wizard.ImportTableWizard
{
    public partial class ConnParam_access : ConnectionParamUserControl
    {
        string provider;
        public ConnParam_access(System.Windows.Forms.Button _nextbutton,TableConnectionFieldSet _currentconnection)
        {
            // Looked up once here and reused in each connection string built later.
            provider = SelectConnectionType.FindProvider();


            InitializeComponent();
            nextButton = _nextbutton;
            currentConnection = _currentconnection;
            Oledbtype = DatabaseType.ACCESS;
        }        

        private void textBoxValuesChanged(object sender, EventArgs e)
        {
            // With an empty path, Next is disabled and the connection string stored earlier is
            // left as it was.
            if (mdbFileNameTextBox.Text.Length>0)
            {
                currentConnection.ConnectionString = buildConnectionString();
                nextButton.Enabled = true;
            }
            else
            {
                nextButton.Enabled = false;
            }
        }
        private string buildConnectionString()
        {
            string retval;
            // Both branches build the same form; for example, "a.accdb" with password "pw" gives:
            // Provider=…; Data Source=a.accdb; Jet OLEDB:Database Password="pw"; An empty password
            // adds no password clause.
            if(mdbFileNameTextBox.Text.EndsWith(".accdb"))
            {
                retval="Provider=" + provider + "; Data Source=" + mdbFileNameTextBox.Text + ";";
                if(passwordTextBox.Text.Length>0)
                {
                    retval+= " Jet OLEDB:Database Password=\"" + passwordTextBox.Text + "\";";
                }
            }
            else
            {
                retval = "Provider=" + provider + "; Data Source=" + mdbFileNameTextBox.Text + ";";
                if (passwordTextBox.Text.Length > 0)
                {
                    retval += " Jet OLEDB:Database Password=\"" + passwordTextBox.Text + "\";";
                }
            }
            return retval;
        }

        private void ConnParam_access_Paint(object sender, PaintEventArgs e)
        {
            // Running the check on every paint keeps Next in step with the fields whenever the
            // page is drawn, including its first display.
            textBoxValuesChanged(this, null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                // Setting the text fires TextChanged, which rebuilds the string; Cancel leaves the
                // path as it was.
                mdbFileNameTextBox.Text = openFileDialog1.FileName;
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
