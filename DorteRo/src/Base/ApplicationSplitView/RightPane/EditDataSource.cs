/*
 * Shows a table's connection string and source table in two text boxes filled from the TableConfig
 * at construction. Apply copies both texts back onto that same object, so typing alone leaves the
 * config untouched. The boxes are filled only once, so changes made to the config elsewhere do not
 * show here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorteRo.Application;

namespace DorteRo.Base.ApplicationSplitView.RightPane
{
    /// <summary>
    /// The connection string and source table of a table, editable; Apply stores them.
    /// </summary>
    public class EditDataSource : UserControl
    {
        /// <summary>
        /// The config object shared with the rest of the application; Apply writes into it
        /// directly.
        /// </summary>
        private TableConfig tableConfig;
        private TextBox connectionStringTextBox;
        private TextBox sourceTableTextBox;
        private Button applyButton;

        public EditDataSource(TableConfig _tableconfig)
        {
            this.tableConfig = _tableconfig;
            Label _connectionlabel = new Label();
            _connectionlabel.AutoSize = true;
            _connectionlabel.Location = new Point(6, 9);
            _connectionlabel.Text = "Connection string";
            this.connectionStringTextBox = new TextBox();
            this.connectionStringTextBox.Location = new Point(110, 6);
            this.connectionStringTextBox.Size = new Size(450, 20);
            this.connectionStringTextBox.Text = _tableconfig.ConnectionString;
            Label _tablelabel = new Label();
            _tablelabel.AutoSize = true;
            _tablelabel.Location = new Point(6, 35);
            _tablelabel.Text = "Source table";
            this.sourceTableTextBox = new TextBox();
            this.sourceTableTextBox.Location = new Point(110, 32);
            this.sourceTableTextBox.Size = new Size(250, 20);
            this.sourceTableTextBox.Text = _tableconfig.SourceTableName;
            this.applyButton = new Button();
            this.applyButton.Location = new Point(110, 60);
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new EventHandler(this.applyButton_Click);
            this.Controls.AddRange(new Control[] { _connectionlabel, this.connectionStringTextBox, _tablelabel, this.sourceTableTextBox, this.applyButton });
            this.Size = new Size(600, 400);
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // Both values are stored exactly as typed, and an empty box stores an empty string. No
            // attempt is made to open the source or find the table here, so a wrong value surfaces
            // only when the table is next read.
            this.tableConfig.ConnectionString = this.connectionStringTextBox.Text;
            this.tableConfig.SourceTableName = this.sourceTableTextBox.Text;
        }
    }
}
