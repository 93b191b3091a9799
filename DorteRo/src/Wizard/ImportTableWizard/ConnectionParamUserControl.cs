using System.Windows.Forms;
using DorteRo.DMT_OLEDB;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// Base of the connection parameter pages: each writes the connection string into the shared
    /// field set and enables the wizard's Next button when it has enough to connect.
    /// </summary>
    public class ConnectionParamUserControl : UserControl
    {
        protected Button nextButton;
        protected TableConnectionFieldSet currentConnection;
        protected DatabaseType Oledbtype;
    }
}
