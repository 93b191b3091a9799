using System;
using System.Drawing;
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// The page on which the kind of data source is chosen. Choosing one enables Next.
    /// </summary>
    public class SelectConnectionType : UserControl
    {
        private Button nextButton;
        private RadioButton rb_csv;
        private RadioButton rb_excel;
        private RadioButton rb_access;
        private RadioButton rb_mssql;
        private RadioButton rb_oracle;

        public SelectConnectionType(Button _nextbutton, bool _oracledriverpresent)
        {
            this.nextButton = _nextbutton;
            Label _label = new Label();
            _label.AutoSize = true;
            _label.Location = new Point(36, 4);
            _label.Text = "Select the type of data source that holds your table.";
            this.Controls.Add(_label);
            this.rb_csv = addOption("Text file (CSV)", 0);
            this.rb_excel = addOption("Microsoft Excel", 1);
            this.rb_access = addOption("Microsoft Access", 2);
            this.rb_mssql = addOption("Microsoft SQL Server", 3);
            this.rb_oracle = addOption("Oracle", 4);
            this.rb_oracle.Visible = _oracledriverpresent;
            this.Size = new Size(486, 241);
            // Coming back to this page, Next reflects a choice already made.
            this.Paint += delegate { this.nextButton.Enabled = this.GetParams() != null; };
        }

        private RadioButton addOption(string _text, int _index)
        {
            RadioButton _option = new RadioButton();
            _option.AutoSize = true;
            _option.Location = new Point(39, 30 + _index * 25);
            _option.Text = _text;
            _option.CheckedChanged += delegate { if (_option.Checked) this.nextButton.Enabled = true; };
            this.Controls.Add(_option);
            return _option;
        }

        /// <summary>
        /// A new field set for the chosen kind of source, or null while none is chosen.
        /// </summary>
        public TableConnectionFieldSet GetParams()
        {
            TableConnectionFieldSet _fieldset = new TableConnectionFieldSet();
            if (rb_csv.Checked) _fieldset.OledbType = DatabaseType.TXTCSV;
            else if (rb_excel.Checked) _fieldset.OledbType = DatabaseType.EXCEL;
            else if (rb_access.Checked) _fieldset.OledbType = DatabaseType.ACCESS;
            else if (rb_mssql.Checked) _fieldset.OledbType = DatabaseType.MSSQL;
            else if (rb_oracle.Checked) _fieldset.OledbType = DatabaseType.ORACLE;
            else return null;
            return _fieldset;
        }

        /// <summary>
        /// The installed Office OLE DB provider: ACE where it is registered, else Jet. It only
        /// reads the registry, so it does not throw where OLE DB is absent.
        /// </summary>
        public static string FindProvider()
        {
            using (Microsoft.Win32.RegistryKey _key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Microsoft.ACE.OLEDB.12.0"))
            {
                if (_key != null)
                    return "Microsoft.ACE.OLEDB.12.0";
            }
            return "Microsoft.Jet.OLEDB.4.0";
        }
    }
}
