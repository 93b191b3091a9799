/*
 * Extends the WinForms TabPage with three public string fields and no behavior.
 */
using System.Windows.Forms;

namespace DorteRo
{
    internal class DmtTabPage : TabPage
    {
        public string ObjectParentTable;
        public string ObjectType;
        public string ObjectName;
    }
}
