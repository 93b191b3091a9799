/*
 * Builds the main window's menu, split container and view panel, then creates a new application
 * file and a ProjectExplorer that fills the left pane. Menu handlers forward to the explorer. The
 * explorer reports the selected node's level back through refreshStrategyContextMenu, which stores
 * it and enables the Config items, and Remove later dispatches on that stored level. The License
 * item opens a modal dialog whose level GetLicenseType derives from the matching engine's record
 * limit and days valid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorteRo.Licensing;

namespace DorteRo
{
    /// <summary>
    /// The main window: the Application Explorer on the left, the open tabs on the right and the
    /// main menu, whose config items follow the level of the selected tree node.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Other counts as inside a table, so it enables the add items but not Rename or Remove.
        /// </summary>
        public enum NodeType { Root, Data, Cleaning, Clustering, Other }

        private DorteRo.Application.ApplicationFile applicationFile;
        private ProjectExplorer projectExplorer;
        /// <summary>
        /// Set only by refreshStrategyContextMenu and read by Remove to pick the explorer call; it
        /// holds Root, the enum default, until the explorer first reports a level.
        /// </summary>
        private NodeType selectedNodeType;

        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem addDataSourceToolStripMenuItem;
        private ToolStripMenuItem newMatchWizardToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem configToolStripMenuItem;
        private ToolStripMenuItem addCleaningConfigToolStripMenuItem;
        private ToolStripMenuItem addMatchingConfigToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem licenseToolStripMenuItem;
        private SplitContainer splitContainer;
        private Panel viewPanel;

        public MainForm()
        {
            // The menu must exist before the explorer, whose first tree build already calls
            // refreshStrategyContextMenu.
            InitializeComponent();
            this.applicationFile = new DorteRo.Application.ApplicationFile("New application");
            // The explorer gets the view panel to open tabs in and this form so it can call
            // refreshStrategyContextMenu on selection changes.
            this.projectExplorer = new ProjectExplorer(this.applicationFile, this.viewPanel, this.splitContainer, this);
            this.projectExplorer.Dock = DockStyle.Fill;
            // Setting Parent adds the explorer to the left pane; since Panel1 is the fixed panel,
            // its width stays when the window resizes.
            this.projectExplorer.Parent = this.splitContainer.Panel1;
        }

        /// <summary>
        /// Enables the config items of the main menu for the level of the selected node. Adding a
        /// config needs a table; rename and remove need a table or a config.
        /// </summary>
        public void refreshStrategyContextMenu(NodeType _type)
        {
            this.selectedNodeType = _type;
            // Example: Root disables all four items, Other enables only the two add items, and
            // Data, Cleaning or Clustering enable all four.
            bool _intable = _type != NodeType.Root;
            bool _named = _type == NodeType.Data || _type == NodeType.Cleaning || _type == NodeType.Clustering;
            this.addCleaningConfigToolStripMenuItem.Enabled = _intable;
            this.addMatchingConfigToolStripMenuItem.Enabled = _intable;
            this.renameToolStripMenuItem.Enabled = _named;
            this.removeToolStripMenuItem.Enabled = _named;
        }

        /// <summary>
        /// The license level: up to 1000 records Free, up to 10000 Expanded, otherwise Expiring
        /// within 30 days and Unlimited after that.
        /// </summary>
        public static LicensePanel.LicenseType GetLicenseType()
        {
            // The bounds are inclusive: exactly 1000 records is Free and 10000 is Expanded, while
            // 50000 records with 12 days left is Expiring.
            UInt32 _max = match_interop.MatchInterop.GetMaximumRecords();
            if (_max <= 1000)
                return LicensePanel.LicenseType.Free;
            if (_max <= 10000)
                return LicensePanel.LicenseType.Expanded;
            if (match_interop.MatchInterop.GetDaysValid() <= 30)
                return LicensePanel.LicenseType.Expiring;
            return LicensePanel.LicenseType.Unlimited;
        }

        private void addDataSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.projectExplorer.ImportNewTable();
        }

        private void newMatchWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.projectExplorer.NewMatchWizard();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void addCleaningConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.projectExplorer.AddCleaningStrategy();
        }

        private void addMatchingConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.projectExplorer.AddClusteringStrategy();
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.projectExplorer.RenameNode();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Root and Other match no case, so Remove does nothing for them; those levels also
            // leave the item disabled.
            switch (this.selectedNodeType)
            {
                case NodeType.Data:
                    this.projectExplorer.RemoveTable();
                    break;
                case NodeType.Cleaning:
                    this.projectExplorer.RemoveCleaningStrat();
                    break;
                case NodeType.Clustering:
                    this.projectExplorer.RemoveClusterStrat();
                    break;
            }
        }

        private void licenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose the form it shows, so the using block frees the dialog
            // and its panel once it closes.
            using (Form _license = new Form())
            {
                _license.Text = "License";
                _license.FormBorderStyle = FormBorderStyle.FixedDialog;
                _license.MaximizeBox = false;
                _license.MinimizeBox = false;
                _license.ShowInTaskbar = false;
                _license.StartPosition = FormStartPosition.CenterParent;
                LicensePanel _panel = new LicensePanel(GetLicenseType());
                _license.Controls.Add(_panel);
                // The panel's labels grow with the font, so the dialog takes the panel's size.
                _license.ClientSize = _panel.PreferredSize + new Size(12, 12);
                // Passing this as owner lets CenterParent center the dialog on the main window and
                // blocks that window until the dialog closes.
                _license.ShowDialog(this);
            }
        }

        /// <summary>
        /// A null handler is used for the top-level menus, which only open their drop-downs.
        /// </summary>
        private static ToolStripMenuItem menuItem(string _text, EventHandler _click)
        {
            ToolStripMenuItem _item = new ToolStripMenuItem(_text);
            if (_click != null)
                _item.Click += _click;
            return _item;
        }

        /// <summary>
        /// The split container is added before the menu strip so that the menu docks first at the
        /// top and the container fills the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenuStrip = new MenuStrip();
            this.fileToolStripMenuItem = menuItem("&File", null);
            this.addDataSourceToolStripMenuItem = menuItem("Add Data Source", this.addDataSourceToolStripMenuItem_Click);
            this.addDataSourceToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.I;
            this.newMatchWizardToolStripMenuItem = menuItem("New Match Wizard", this.newMatchWizardToolStripMenuItem_Click);
            this.exitToolStripMenuItem = menuItem("Exit", this.exitToolStripMenuItem_Click);
            this.configToolStripMenuItem = menuItem("&Config", null);
            this.addCleaningConfigToolStripMenuItem = menuItem("Add cleaning config", this.addCleaningConfigToolStripMenuItem_Click);
            this.addMatchingConfigToolStripMenuItem = menuItem("Add matching config", this.addMatchingConfigToolStripMenuItem_Click);
            this.renameToolStripMenuItem = menuItem("Rename", this.renameToolStripMenuItem_Click);
            this.removeToolStripMenuItem = menuItem("Remove", this.removeToolStripMenuItem_Click);
            this.helpToolStripMenuItem = menuItem("&Help", null);
            this.licenseToolStripMenuItem = menuItem("License", this.licenseToolStripMenuItem_Click);
            this.splitContainer = new SplitContainer();
            this.viewPanel = new Panel();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();

            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.addDataSourceToolStripMenuItem, this.newMatchWizardToolStripMenuItem,
                new ToolStripSeparator(), this.exitToolStripMenuItem });
            this.configToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.addCleaningConfigToolStripMenuItem, this.addMatchingConfigToolStripMenuItem,
                new ToolStripSeparator(), this.renameToolStripMenuItem, this.removeToolStripMenuItem });
            this.helpToolStripMenuItem.DropDownItems.Add(this.licenseToolStripMenuItem);
            this.mainMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem, this.configToolStripMenuItem, this.helpToolStripMenuItem });
            this.mainMenuStrip.Dock = DockStyle.Top;

            this.viewPanel.Dock = DockStyle.Fill;
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Panel2.Controls.Add(this.viewPanel);

            this.ClientSize = new Size(1000, 650);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CYRADOR Match";
            this.splitContainer.FixedPanel = FixedPanel.Panel1;
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.splitContainer.SplitterDistance = 280;
        }
    }
}
