using System.Data;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application.Strategy_Classes.Clustering;

namespace DorteRo.Wizard.MatchWizard
{
    /// <summary>
    /// The page on which the segment columns are ticked. Segment columns are optional: records
    /// are only compared with records that have the same values in them.
    /// </summary>
    public class MatchSegmentColumnSelection : MatchColumnSelection
    {
        public MatchSegmentColumnSelection(Button nextbutton, ClusterStrategy strat, DataTable previewdata)
            : base(nextbutton, strat, previewdata, IColDef.ColumnType.Segment,
                "Optionally tick the columns whose values must be equal for two records to be compared.")
        {
        }
    }
}
