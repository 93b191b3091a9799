/*
 * Swaps in a new parameter page, chosen by the field set's source type, on each SetParams call and
 * disposes the previous one. Each page receives the wizard's Next button and the field set it
 * fills.
 */
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// Holds the connection parameter page for the chosen kind of source.
    /// </summary>
    public class ConnectionParameters : UserControl
    {
        private Button nextButton;
        private ConnectionParamUserControl page;

        public ConnectionParameters(Button _nextbutton)
        {
            this.nextButton = _nextbutton;
            this.Size = new System.Drawing.Size(486, 241);
        }

        public void SetParams(TableConnectionFieldSet _fieldset)
        {
            // Disposing the page of an earlier choice also takes it out of Controls.
            if (this.page != null)
                this.page.Dispose();
            ConnectionParamUserControl _page;
            // CSV, Excel and Access have their own pages; every other type, which includes SQL
            // Server and Oracle, goes to the server page.
            switch (_fieldset.OledbType)
            {
                case DatabaseType.TXTCSV:
                    _page = new ConnParam_csv(this.nextButton, _fieldset);
                    break;
                case DatabaseType.EXCEL:
                    _page = new ConnParam_excel(this.nextButton, _fieldset);
                    break;
                case DatabaseType.ACCESS:
                    _page = new ConnParam_access(this.nextButton, _fieldset);
                    break;
                default:
                    _page = new ConnParam_server(this.nextButton, _fieldset);
                    break;
            }
            _page.Dock = DockStyle.Fill;
            this.Controls.Add(_page);
            // Kept so that the next call can dispose this page before adding a new one.
            this.page = _page;
        }
    }
}
