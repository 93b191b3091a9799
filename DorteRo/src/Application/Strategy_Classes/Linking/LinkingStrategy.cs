/*
 * Adds a settable reference match data set to the clustering strategy, which GetRefData returns as
 * IMatchData.
 */
using System;
using DorteRo.Application.Strategy_Classes.Clustering;
using match_interop;

namespace DorteRo.Application.Strategy_Classes.Linking
{
    [Serializable()]
    public class LinkingStrategy : ClusterStrategy, ILinkParams
    {
        #region LinkData
        public MatchData LinkData { get; set; }
        #endregion

        #region Constructor
        public LinkingStrategy(string _name, TableConfig _inputtableconfig) : base(_name, _inputtableconfig)
        {
        }

        #endregion

        public IMatchData GetRefData()
        {
            // Returns null until LinkData is assigned, because this constructor does not set it.
            return LinkData;
        }
    }
}
