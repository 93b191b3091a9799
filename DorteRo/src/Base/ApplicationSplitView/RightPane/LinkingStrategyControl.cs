using DorteRo.Application;
using DorteRo.Application.Strategy_Classes.Linking;

namespace DorteRo.Base.ApplicationSplitView.RightPane
{
    /// <summary>
    /// The editor of a linking config: the matching config editor on the LinkingStrategy. The
    /// explorer opens it only while the license allows linking.
    /// </summary>
    public class LinkingStrategyControl : ClusterStrategyControl.ClusterStrategyControl
    {
        public LinkingStrategyControl(LinkingStrategy _linkingstrategy, ApplicationFile _applicationfile)
            : base(_linkingstrategy)
        {
        }
    }
}
