using System.Windows.Forms;

namespace DorteRo.Base.ApplicationSplitView.RightPane
{
    /// <summary>
    /// The right pane: one DmtTabPage for each open data view or config editor.
    /// </summary>
    public class RightPaneTabControl : UserControl
    {
        public TabControl tabControl1;

        public RightPaneTabControl()
        {
            this.tabControl1 = new TabControl();
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.Controls.Add(this.tabControl1);
        }

        /// <summary>
        /// The tabs show while there is at least one page.
        /// </summary>
        public void ToggleTabVisibility()
        {
            this.tabControl1.Visible = this.tabControl1.TabPages.Count > 0;
        }
    }
}
