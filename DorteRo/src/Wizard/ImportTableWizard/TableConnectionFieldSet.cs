using DorteRo.DMT_OLEDB;

namespace DorteRo.Wizard.ImportTableWizard
{
    /// <summary>
    /// What the wizard's pages gather about the table to import: where it is read from, its name
    /// in the source and its name in the application.
    /// </summary>
    public class TableConnectionFieldSet
    {
        public string ConnectionString = "";
        public string Tablename = "";
        public string TableAlias = "";
        public DatabaseType OledbType;
    }
}
