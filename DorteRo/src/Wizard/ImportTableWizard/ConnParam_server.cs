/*
 * Lays out one labeled text box per connection field, with Service, User and Password for Oracle
 * and Server, Database, User and Password otherwise. Every keystroke in any box rebuilds the
 * connection string into the shared field set, and Next is enabled while the server box has text.
 * The database box exists only for non-Oracle sources, and only the non-Oracle path of
 * buildConnectionString reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// Connection parameters of a database server: SQL Server (server, database, user,
    /// password) or Oracle (service, user, password). Without a user, Windows authentication is
    /// used.
    /// </summary>
    public class ConnParam_server : ConnectionParamUserControl
    {
        private TextBox serverTextBox;
        private TextBox databaseTextBox;
        private TextBox userTextBox;
        private TextBox passwordTextBox;

        public ConnParam_server(Button _nextbutton, TableConnectionFieldSet _currentconnection)
        {
            nextButton = _nextbutton;
            currentConnection = _currentconnection;
            Oledbtype = _currentconnection.OledbType;
            // The row counter closes the gap left by the missing database field, so for Oracle the
            // user box lands on row 1 instead of row 2.
            int _row = 0;
            serverTextBox = addField(Oledbtype == DatabaseType.ORACLE ? "Service" : "Server", _row++);
            // Oracle has no database to choose: the service holds the schema.
            if (Oledbtype != DatabaseType.ORACLE)
                databaseTextBox = addField("Database", _row++);
            userTextBox = addField("User (optional)", _row++);
            passwordTextBox = addField("Password", _row++);
            passwordTextBox.UseSystemPasswordChar = true;
            this.Size = new Size(486, 241);
        }

        private TextBox addField(string _caption, int _index)
        {
            Label _label = new Label();
            _label.AutoSize = true;
            // Rows are 26 pixels apart and each label sits 3 pixels below its box; for example,
            // row 2 puts the label at y 67 and the box at y 64.
            _label.Location = new Point(36, 15 + _index * 26);
            _label.Text = _caption;
            TextBox _box = new TextBox();
            _box.Location = new Point(141, 12 + _index * 26);
            _box.Size = new Size(198, 20);
            _box.TextChanged += textBoxValuesChanged;
            this.Controls.Add(_label);
            this.Controls.Add(_box);
            return _box;
        }

        private void textBoxValuesChanged(object sender, EventArgs e)
        {
            // Only the server is required, so an empty database or password still yields a string;
            // clearing the server disables Next but leaves the last built string in the field set.
            if (serverTextBox.Text.Length > 0)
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
            // Example: user "u" and password "p" give "User ID=u;Password=p;". An empty user gives
            // SSPI or, for Oracle, OSAuthent=1, and any typed password is then ignored.
            string _login = userTextBox.Text.Length > 0
                ? "User ID=" + userTextBox.Text + ";Password=" + passwordTextBox.Text + ";"
                : (Oledbtype == DatabaseType.ORACLE ? "OSAuthent=1;" : "Integrated Security=SSPI;");
            if (Oledbtype == DatabaseType.ORACLE)
                return "Provider=OraOLEDB.Oracle;Data Source=" + serverTextBox.Text + ";" + _login;
            // Example: server "db1", database "sales" and no user give "Provider=SQLOLEDB;Data
            // Source=db1;Initial Catalog=sales;Integrated Security=SSPI;".
            return "Provider=SQLOLEDB;Data Source=" + serverTextBox.Text + ";Initial Catalog=" + databaseTextBox.Text + ";" + _login;
        }
    }
}
