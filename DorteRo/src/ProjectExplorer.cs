/*
 * Shows an application file as a tree of tables, each with a Cleaning and a Matching folder of
 * configs, and opens an editor for the chosen item as a tab in a right-hand pane. RefreshTreeView
 * rebuilds the whole tree from CurrentApplicationFile after every model change. Each node stores
 * its kind in Name, using the Prefix constants, and its object name in Text. Selection drives the
 * rest: AfterSelect sends table and config nodes to AlterViewPanelTabControl, which focuses a
 * DmtTabPage keyed by type, name and parent table or builds a new one. The add and go-to methods
 * rebuild the tree and then set SelectedNode to reach that same path. Renames go through in-place
 * label editing, and removals ask for confirmation, drop the object and its tabs, and rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DorteRo.MatchJob;

using match_interop;

using DorteRo.Wizard;
using DorteRo.Application;
using DorteRo.Base.ApplicationSplitView.RightPane.CleaningStrategyControl;
using DorteRo.Base.ApplicationSplitView.RightPane;
using DorteRo.Base.ApplicationSplitView.RightPane.ClusterStrategyControl;
using DorteRo.Base.ApplicationSplitView.RightPane.TableDataViewer;
using DorteRo.Application.Strategy_Classes.Cleaning;
using DorteRo.Application.Strategy_Classes.Clustering;
using DorteRo.Application.Strategy_Classes.Linking;

namespace DorteRo
{
    public class ProjectExplorer : UserControl
    {
        /// <summary>
        /// These strings are stored in node Name to tag each node's kind, and the same strings are
        /// used as tab ObjectType values. The folder constants are also the folder's visible text,
        /// so a folder's Text and Name are equal.
        /// </summary>
        private const string PrefixApplication = "Application";
        private const string PrefixTable = "Table";
        private const string PrefixCleanstratList = "Cleaning";
        private const string PrefixCleanstrat = "Cleaning config";
        private const string PrefixClusterstratList = "Matching";
        private const string PrefixClusterstrat = "Matching config";
        private const string PrefixLinkstratList = "Linking";
        private const string PrefixLinkstrat = "Linking config";

        /// <summary>
        /// This is the model the tree mirrors. Tables are found in its TableList by TableName, and
        /// configs by name in the table's lists, so names serve as keys throughout this class.
        /// </summary>
        private DorteRo.Application.ApplicationFile CurrentApplicationFile;
        /// <summary>
        /// This panel becomes the parent of the right-pane tab control in initialiseRightPanel.
        /// </summary>
        private Panel ViewPanel;
        /// <summary>
        /// Holds the editor tabs. Every open tab is a DmtTabPage identified by ObjectType,
        /// ObjectName and ObjectParentTable.
        /// </summary>
        private RightPaneTabControl RightPanelUserControl;
        /// <summary>
        /// Used only to move focus to its first panel when the header is clicked.
        /// </summary>
        private SplitContainer MainSplitContainer;
        /// <summary>
        /// Told which kind of node is selected, through NodeType, so it can adjust its strategy
        /// menu.
        /// </summary>
        private MainForm mainForm;
        /// <summary>
        /// Shared by all explorers, and null until the first constructor has run.
        /// </summary>
        private static ProjectExplorer instance;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView tv_project;
        private System.Windows.Forms.ContextMenuStrip tableContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem renameTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cleanStratContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addCleanStratToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip clusterStratContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addClusterStratToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip applicationContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem importTableToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip linkStratContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addLinkStratToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip cleaningStrategyContextStrip;
        private System.Windows.Forms.ToolStripMenuItem renameCleanStratToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip clusterStrategyContextStrip;
        private System.Windows.Forms.ToolStripMenuItem renameClusterStratToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip linkStrategyContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem renameLinkStratToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeCleanStratToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeClusterStratToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeLinkStratToolStripMenuItem;

        /// <summary>
        /// The panel hosts the right pane, the split container only takes focus from header clicks,
        /// and the main form receives the context-menu updates.
        /// </summary>
        public ProjectExplorer(DorteRo.Application.ApplicationFile _curfile, Panel _getpanel,
            SplitContainer _splitcontainer, MainForm _mainform)
        {
            // Creates the tree, the header and the context menus. Every statement below sets
            // properties on these controls.
            this.InitializeComponent();
            // The static sAddCleaningStrategy goes through this field, so the most recently
            // constructed explorer receives those calls.
            instance = this;
            this.CurrentApplicationFile = _curfile;
            this.ViewPanel = _getpanel;
            this.MainSplitContainer = _splitcontainer;
            this.mainForm = _mainform;
            // The order of images fixes the ImageIndex values used below: 0 root, 1 table, 2
            // folder, 3 config, 4 closed folder, 5 disabled closed folder, 6 the "click here"
            // placeholder.
            ImageList il = new ImageList();
            il.Images.Add(global::DorteRo.Properties.Resources.dpf_mt_icon);
            il.Images.Add(global::DorteRo.Properties.Resources.datatable);
            il.Images.Add(global::DorteRo.Properties.Resources.folder);
            il.Images.Add(global::DorteRo.Properties.Resources.Document);
            il.Images.Add(global::DorteRo.Properties.Resources.ClosedFolder);
            il.Images.Add(global::DorteRo.Properties.Resources.ClosedFolder_Disabled);
            il.Images.Add(global::DorteRo.Properties.Resources._1288083791_gtk_go_back_rtl);
            // The image list is assigned before any node exists, so the ImageIndex values set in
            // RefreshTreeView resolve against it.
            this.tv_project.ImageList = il;
            // The tree sits under the header panel, so its top margin equals the header height.
            this.tv_project.Margin = new Padding(0, this.panel1.Height, 0, 0);
            // The tree is built before the right pane exists, so nothing during the first build
            // may touch RightPanelUserControl.
            this.RefreshTreeView();
            // Only from this point can selection-driven code such as AlterViewPanelTabControl and
            // findTab use the tab control.
            this.initialiseRightPanel();
        }

        ///Method adds tableconfig node and all sub nodes
        public void RefreshTreeView()
        {
            // Resets the main form's menu to the root state, because the rebuild below drops
            // whatever node was selected.
            this.refreshStrategyContextMenu();
            // Restores the header image and white label, undoing any earlier call with false.
            this.toggleHeaderStatus(true);
            // The tree is rebuilt from scratch, so node references taken before this call no
            // longer belong to it. Callers that want a node selected afterwards find it again by
            // type and text, as goToGivenNode does.
            this.tv_project.Nodes.Clear();

            // Only the part after the last backslash is shown, e.g. "projects\demo.app" becomes
            // "demo.app". A name without a backslash is shown as it stands.
            String _appfilename = this.CurrentApplicationFile.ApplicationFileName;
            if (this.CurrentApplicationFile.ApplicationFileName.Contains("\\"))
            {
                _appfilename =
                    this.CurrentApplicationFile.ApplicationFileName.Substring(
                        this.CurrentApplicationFile.ApplicationFileName.LastIndexOf("\\") + 1);
            }
            // The root is the only level-0 node, and OpenTableDataViewer and OpenClusterWindow
            // reach it as Nodes[0].
            TreeNode AppTree = this.tv_project.Nodes.Add(_appfilename);
            // Name carries the kind and Text the display name. NodeMouseClick picks its menu by
            // Name, and the lookups in this class match on Text.
            AppTree.Name = PrefixApplication;
            AppTree.ImageIndex = 0;
            AppTree.SelectedImageIndex = 0;
            // With no table list the tree holds only the root node.
            if (this.CurrentApplicationFile.TableList != null)
            {
                // Tables become level-1 nodes in list order. Their Text is the table name, which
                // getSelectedTable uses to find the TableConfig again.
                this.CurrentApplicationFile.TableList.ForEach(delegate(DorteRo.Application.TableConfig tableobj)
                {
                    TreeNode _curr = AppTree.Nodes.Add(tableobj.TableName);
                    _curr.Name = PrefixTable;
                    _curr.ImageIndex = 1;
                    _curr.SelectedImageIndex = 1;
                    // Cleaning is always added before Matching, so Nodes[0] of a table is the
                    // cleaning folder and Nodes[1] the matching folder. OpenClusterWindow relies
                    // on this.
                    TreeNode _CurrCleanStrat = _curr.Nodes.Add(PrefixCleanstratList);
                    _CurrCleanStrat.Name = PrefixCleanstratList;
                    _CurrCleanStrat.ImageIndex = 4;
                    _CurrCleanStrat.SelectedImageIndex = 4;
                    // Each config becomes a level-3 node whose Text is the config name. The tab
                    // lookups and the rename checks use that text to find the config object again.
                    tableobj.CleanStratList.ForEach(delegate(CleaningStrategy cleanstrat)
                    {
                        TreeNode _curcleanstrat = _CurrCleanStrat.Nodes.Add(cleanstrat.CleanStratName);
                        _curcleanstrat.Name = PrefixCleanstrat;
                        _curcleanstrat.ImageIndex = 3;
                        _curcleanstrat.SelectedImageIndex = 3;
                    });

                    // The placeholder is a level-3 node, so selecting it goes through AfterSelect
                    // and its Name "CleaningAdd" makes AlterViewPanelTabControl create a config.
                    if (tableobj.CleanStratList.Count == 0)
                    {
                        TreeNode _newClean = _CurrCleanStrat.Nodes.Add("Click here to clean your data.");
                        _newClean.ForeColor = Color.Blue;
                        _newClean.ImageIndex = 6;
                        _newClean.SelectedImageIndex = 6;
                        _newClean.Name = "CleaningAdd";
                        _newClean.ToolTipText = "Cleaning your data prior to matching improves your results.";
                    }

                    // Only the Cleaning and Matching folders are built here, so the table's
                    // linking configs get no nodes in this rebuild.
                    TreeNode _CurrMatchStrat = _curr.Nodes.Add(PrefixClusterstratList);
                    _CurrMatchStrat.Name = PrefixClusterstratList;
                    _CurrMatchStrat.ImageIndex = 4;
                    _CurrMatchStrat.SelectedImageIndex = 4;
                    tableobj.ClusterStratList.ForEach(delegate(ClusterStrategy cluststrat)
                    {
                        TreeNode _curclusterstrat = _CurrMatchStrat.Nodes.Add(cluststrat.StratName);
                        _curclusterstrat.Name = PrefixClusterstrat;
                        _curclusterstrat.ImageIndex = 3;
                        _curclusterstrat.SelectedImageIndex = 3;
                    });

                    // Same as the cleaning placeholder, with the Name "MatchingAdd" routing to
                    // AddClusteringStrategy.
                    if (tableobj.ClusterStratList.Count == 0)
                    {
                        TreeNode _newMatch = _CurrMatchStrat.Nodes.Add("Click here to match your data.");
                        _newMatch.ForeColor = Color.Blue;
                        _newMatch.ImageIndex = 6;
                        _newMatch.SelectedImageIndex = 6;
                        _newMatch.Name = "MatchingAdd";
                        _newMatch.ToolTipText = "Match data to find duplicate records or even deduplicate your recordset.";
                    }
                });
            }
            // Expands every level, so all configs are visible after each rebuild whatever was
            // expanded before.
            AppTree.ExpandAll();
        }

        /// <summary>
        /// Each selection updates the main form's context menu for the node's level. Levels 1 and 3
        /// also open or focus the matching editor tab. Setting SelectedNode in code raises this
        /// event too, which is how the goTo and Open methods open tabs.
        /// </summary>
        private void tv_project_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root has no editor, so only the main form's menu is updated.
            if (e.Node.Level == 0)
            {
                this.mainForm.refreshStrategyContextMenu(MainForm.NodeType.Root);
                return;
            }
            else if (e.Node.Level == 1)
            {
                // Opens or focuses the table's data view tab using the node's text, then updates
                // the menu.
                this.OpenTableDataViewer(e.Node.Text);
                this.mainForm.refreshStrategyContextMenu(MainForm.NodeType.Data);
                return;
            }
            else if (e.Node.Level == 3)
            {
                // The node's Name is the object type and its grandparent's text is the table,
                // which together with the node text make up the key used by findTab.
                this.AlterViewPanelTabControl(this.tv_project.SelectedNode.Name, this.tv_project.SelectedNode.Text, this.tv_project.SelectedNode.Parent.Parent.Text);
                // The folder is identified by its text, which equals its Name because both come
                // from the same prefix.
                if (e.Node.Parent.Text.Equals(ProjectExplorer.PrefixCleanstratList))
                {
                    this.mainForm.refreshStrategyContextMenu(MainForm.NodeType.Cleaning);
                }
                if (e.Node.Parent.Text.Equals(ProjectExplorer.PrefixClusterstratList))
                {
                    this.mainForm.refreshStrategyContextMenu(MainForm.NodeType.Clustering);
                }
            }
            else
            {
                // Level-2 folders end up here and open no tab.
                this.mainForm.refreshStrategyContextMenu(MainForm.NodeType.Other);
            }
        }

        /// <summary>
        /// The tab control stays hidden until ToggleTabVisibility runs after a tab change.
        /// </summary>
        public void initialiseRightPanel()
        {
            // A new tab control is created on each call and attached to ViewPanel.
            this.RightPanelUserControl = new RightPaneTabControl();
            // Setting Parent adds the control to ViewPanel's controls, and DockStyle.Fill makes it
            // fill the whole panel.
            this.RightPanelUserControl.Parent = this.ViewPanel;
            this.RightPanelUserControl.Dock = DockStyle.Fill;
            this.RightPanelUserControl.tabControl1.Hide();
        }

        /// <summary>
        /// True shows the header image with white text. False removes the image and uses black
        /// text, so the label stays readable either way.
        /// </summary>
        public void toggleHeaderStatus(Boolean _status)
        {
            if (_status == false)
            {
                this.panel1.BackgroundImage = null;
                this.label1.ForeColor = Color.Black;
                return;
            }
            else
            {
                this.panel1.BackgroundImage = global::DorteRo.Properties.Resources.backgrnd;
                this.label1.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// The main form's menu is only reset when the file has a table list.
        /// </summary>
        public void refreshStrategyContextMenu()
        {
            if (this.CurrentApplicationFile.TableList != null)
            {
                this.mainForm.refreshStrategyContextMenu(MainForm.NodeType.Root);
                return;
            }
        }

        /// <summary>
        /// Focuses the tab whose type, name and table all match, otherwise builds one. Placeholder
        /// types create a new config instead. The config lookups use the selected node's text, so
        /// the node for the object must already be selected.
        /// </summary>
        private void AlterViewPanelTabControl(string _objecttype, string _objectname, string _objectparenttable)
        {
            // Placeholder types never match a tab, because tabs are only ever created with the
            // Prefix constants as ObjectType. CleaningAdd, MatchingAdd and Linking configAdd
            // therefore always reach the add branches below.
            var _foundtab = this.findTab(_objecttype, _objectname, _objectparenttable);
            if (_foundtab != null)
            {
                // The existing tab is only brought to the front. Its editor control is not
                // rebuilt, so it keeps whatever it already shows.
                this.RightPanelUserControl.tabControl1.SelectedTab = _foundtab;
            }
            else
            {
                // Resolved from the selection, so it is null when nothing is selected.
                TableConfig _curtableconfig = this.getSelectedTable();

                // The chain compares against the exact strings that RefreshTreeView stores in node
                // Name. Any change to a prefix must be made in both places.
                if (_objecttype == PrefixTable)
                {
                    // Table tabs look the table up by name rather than by selection, because
                    // OpenTableDataViewer can pass a table whose node is not the one selected.
                    _curtableconfig = this.CurrentApplicationFile.TableList.Find(table => table.TableName == _objectname);

                    TableDataViewer _table = new TableDataViewer(_curtableconfig, this, this.CurrentApplicationFile);
                    DmtTabPage _TabPage = new DmtTabPage();
                    _table.Parent = _TabPage;
                    _table.Dock = DockStyle.Fill;
                    _TabPage.ObjectName = _curtableconfig.TableName;
                    _TabPage.ObjectType = ProjectExplorer.PrefixTable;
                    // Table tabs use the table name as both ObjectName and ObjectParentTable.
                    // Rename and remove depend on this.
                    _TabPage.ObjectParentTable = _curtableconfig.TableName;
                    // The caption is for display only. findTab compares the three key fields and
                    // never Text.
                    _TabPage.Text = "Data View (" + _curtableconfig.TableName + ")";
                    this.RightPanelUserControl.tabControl1.TabPages.Add(_TabPage);
                    this.RightPanelUserControl.tabControl1.SelectedTab = _TabPage;
                }
                else if (_objecttype == PrefixCleanstrat)
                {
                    // The config is found through the selected node's text rather than
                    // _objectname. On the AfterSelect path both come from the same node.
                    CleaningStrategy _cleanstrat = _curtableconfig.CleanStratList.Find(cleanstrat => cleanstrat.CleanStratName == this.tv_project.SelectedNode.Text);
                    CleaningStrategyControl _cleaningstrategycontrol = new CleaningStrategyControl(_cleanstrat, _curtableconfig, this.CurrentApplicationFile);
                    DmtTabPage _TabPage = new DmtTabPage();
                    _cleaningstrategycontrol.Parent = _TabPage;
                    _cleaningstrategycontrol.Dock = DockStyle.Fill;
                    // The tab key is taken from the config object found above, so it equals the
                    // node text that findTab receives on later selections.
                    _TabPage.ObjectName = _cleanstrat.CleanStratName;
                    _TabPage.ObjectType = ProjectExplorer.PrefixCleanstrat;
                    _TabPage.ObjectParentTable = _curtableconfig.TableName;
                    _TabPage.Text = "Cleaning config (" + _cleanstrat.CleanStratName + ")";
                    this.RightPanelUserControl.tabControl1.TabPages.Add(_TabPage);
                    this.RightPanelUserControl.tabControl1.SelectedTab = _TabPage;
                }
                else if (_objecttype == PrefixClusterstrat)
                {
                    ClusterStrategy _clusterstrat =
                        _curtableconfig.ClusterStratList.Find(
                            clusterstrat => clusterstrat.StratName == this.tv_project.SelectedNode.Text);
                    // The matching editor is given the config and table by name together with the
                    // application file, while the cleaning and linking editors receive the objects
                    // themselves.
                    ClusterStrategyControl _clusterstrategycontrol = new ClusterStrategyControl(_clusterstrat.StratName,
                        _curtableconfig.TableName, this.CurrentApplicationFile);
                    DmtTabPage _TabPage = new DmtTabPage();
                    _clusterstrategycontrol.Parent = _TabPage;
                    _clusterstrategycontrol.Dock = DockStyle.Fill;
                    _TabPage.ObjectName = _clusterstrat.StratName;
                    _TabPage.ObjectType = ProjectExplorer.PrefixClusterstrat;
                    _TabPage.ObjectParentTable = _curtableconfig.TableName;
                    _TabPage.Text = "Matching config (" + _clusterstrat.StratName + ")";
                    this.RightPanelUserControl.tabControl1.TabPages.Add(_TabPage);
                    this.RightPanelUserControl.tabControl1.SelectedTab = _TabPage;
                }
                else if (_objecttype == PrefixLinkstrat && MatchInterop.GetLink())
                {
                    LinkingStrategy _linkingstrategy =
                        _curtableconfig.LinkStratList.Find(
                            linkstrat => linkstrat.StratName == this.tv_project.SelectedNode.Text);
                    LinkingStrategyControl _linkingstrategycontrol = new LinkingStrategyControl(_linkingstrategy,
                        this.CurrentApplicationFile);
                    DmtTabPage _TabPage = new DmtTabPage();
                    _linkingstrategycontrol.Parent = _TabPage;
                    _linkingstrategycontrol.Dock = DockStyle.Fill;
                    _TabPage.ObjectName = _linkingstrategy.StratName;
                    _TabPage.ObjectType = ProjectExplorer.PrefixLinkstrat;
                    _TabPage.ObjectParentTable = _curtableconfig.TableName;
                    _TabPage.Text = "Linking config (" + _linkingstrategy.StratName + ")";
                    this.RightPanelUserControl.tabControl1.TabPages.Add(_TabPage);
                    this.RightPanelUserControl.tabControl1.SelectedTab = _TabPage;
                }
                else if (_objecttype.Equals("CleaningAdd"))
                {
                    this.AddCleaningStrategy();
                }
                else if (_objecttype.Equals("MatchingAdd"))
                {
                    this.AddClusteringStrategy();
                }
                else if (_objecttype.Equals("Linking configAdd"))
                {
                    this.AddLinkingStrategy();
                }
            }
            // Runs after every path, including focusing an existing tab and the placeholder adds.
            this.RightPanelUserControl.ToggleTabVisibility();
        }

        /// <summary>
        /// A tab matches only when type, name and parent table are all equal, so configs with the
        /// same name under different tables keep separate tabs. Returns null when there is no such
        /// tab.
        /// </summary>
        private DmtTabPage findTab(string _objecttype, string _objectname, string _objectparenttable)
        {
            // foreach casts every page to DmtTabPage, so any other kind of page added to
            // tabControl1 would make this loop throw.
            foreach (DmtTabPage item in this.RightPanelUserControl.tabControl1.TabPages)
            {
                if (item.ObjectType == _objecttype && item.ObjectName == _objectname && item.ObjectParentTable == _objectparenttable)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Context menus are only shown while no label edit is in progress. AfterLabelEdit turns
        /// LabelEdit off again.
        /// </summary>
        private void tv_project_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.tv_project.LabelEdit == false)
            {
                // This tests the selection as it was before the click, because the clicked node is
                // only selected at the end of this handler.
                if (this.tv_project.SelectedNode != null)
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        // The menu depends on the node's Name. Placeholder nodes, named
                        // CleaningAdd and MatchingAdd, match no case and show no menu.
                        switch (e.Node.Name)
                        {
                            case PrefixApplication:
                                // The point is in the tree's client coordinates, which is what
                                // e.Location supplies, so the menu appears where the user clicked.
                                this.applicationContextMenuStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixTable:
                                this.tableContextMenuStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixCleanstratList:
                                this.cleanStratContextMenuStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixCleanstrat :
                                this.cleaningStrategyContextStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixClusterstratList:
                                this.clusterStratContextMenuStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixClusterstrat:
                                this.clusterStrategyContextStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixLinkstrat:
                                this.linkStrategyContextMenuStrip.Show(this.tv_project, e.Location);
                                break;
                            case PrefixLinkstratList:
                                this.linkStratContextMenuStrip.Show(this.tv_project, e.Location);
                                break;
                        }
                        // A right click does not select a node by itself in a TreeView. Selecting
                        // here makes getSelectedTable and the menu actions work on the clicked
                        // node, and raises AfterSelect.
                        e.Node.TreeView.SelectedNode = e.Node;
                    }
                }
            }
        }

        /// <summary>
        /// Open a dataviewer if it is not already open otherwise bring to focus
        /// </summary>
        /// <param name="_tableName"></param>
        public void OpenTableDataViewer(String _tableName)
        {
            if (this.tv_project.SelectedNode == null || this.tv_project.SelectedNode.Name != _tableName)
            {
                // Searches only the root's direct children, the table nodes, for matching text. If
                // none matches, the selection is left as it is and the tab is still opened by name
                // below.
                foreach (TreeNode _curtable in this.tv_project.Nodes[0].Nodes)
                {
                    if (_curtable.Text == _tableName)
                    {
                        // Changing the selection raises AfterSelect, which for a table node calls
                        // this method again and opens the tab. The call below then finds that tab
                        // with findTab and only focuses it.
                        this.tv_project.SelectedNode = _curtable;
                        break;
                    }
                }
            }
            AlterViewPanelTabControl(ProjectExplorer.PrefixTable, _tableName, _tableName);
        }

        /// <summary>
        /// Selecting the node raises AfterSelect, which opens or focuses the matching config tab.
        /// If the table or config is not found, the selection stays as it was.
        /// </summary>
        public void OpenClusterWindow(string _tablename, string _stratname)
        {
            // Searches from the root by text, so it keeps working after any rebuild without
            // holding on to node references.
            foreach (TreeNode _tablenode in this.tv_project.Nodes[0].Nodes)
            {
                if (_tablenode.Text == _tablename)
                {
                    foreach (TreeNode _stratnode in _tablenode.Nodes[1].Nodes)
                    {
                        if (_stratnode.Text == _stratname)
                        {
                            this.tv_project.SelectedNode = _stratnode;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the Matching folder's Add config item. The right click that opened the menu
        /// has already selected the folder, so the table is resolved from it.
        /// </summary>
        private void addClusterStrategy(object sender, EventArgs e)
        {
            AddClusteringStrategy();
        }

        /// <summary>
        /// Picks the lowest free "Matching config N" for the selected table. Setting i to -1
        /// restarts the scan after each bump, so the result is free whatever the list order. For
        /// example, with "Matching config 2" and "Matching config 1" in that order: 1 is taken,
        /// giving 2, then the rescan finds 2 is taken, giving 3, which is free.
        /// </summary>
        public void AddClusteringStrategy()
        {
            Int32 _iIndex = 1;
            // Precondition: the selected node must be a table or lie below one, because the table
            // is resolved from the selection.
            TableConfig _curconfig = this.getSelectedTable();
            String _stratname = "Matching config " + _iIndex.ToString();

            // The loop's i++ runs right after i is set to -1, so each rescan starts again at index
            // 0.
            for (int i = 0; i < _curconfig.ClusterStratList.Count; i++)
            {
                ClusterStrategy _clusterstrat = _curconfig.ClusterStratList[i];
                if (_stratname.Equals(_clusterstrat.StratName))
                {
                    _iIndex++;
                    _stratname = "Matching config " + _iIndex.ToString();
                    i = -1;
                }
            }
            // The new config is appended to the list, so after the rebuild its node is the last
            // one in the Matching folder.
            _curconfig.ClusterStratList.Add(new ClusterStrategy(_stratname, _curconfig));            
            // The tree must be rebuilt before goToGivenNode, because the new node only exists
            // afterwards. Selecting it opens the new config's tab.
            this.RefreshTreeView();
            goToGivenNode(ProjectExplorer.PrefixClusterstrat, _stratname, _curconfig.TableName);
        }

        /// <summary>
        /// Handler for the Cleaning folder's Add config item, which works on the folder selected by
        /// the right click.
        /// </summary>
        private void addCleaningStrategy(object sender, EventArgs e)
        {
            AddCleaningStrategy();
        }

        public void AddCleaningStrategy()
        {
            // No matching config is passed, so the new cleaning config is not assigned to one. The
            // table again comes from the selection.
            this.AddCleaningStrategy(this.getSelectedTable(),null);
        }

        /// <summary>
        /// Uses the same restart scan as AddClusteringStrategy, within this table's cleaning
        /// configs. When strat is given, the new cleaning config is also assigned to that matching
        /// config's data.
        /// </summary>
        public void AddCleaningStrategy(TableConfig config, ClusterStrategy strat)
        {
            Int32 _iIndex = 1;
            String _stratname = "Cleaning config " + _iIndex.ToString();

            // For a list holding only "Cleaning config 1" and "Cleaning config 3", the name moves
            // from 1 to 2. The rescan finds 2 free and stops, so the gap is filled and 4 is not
            // used.
            for (int i = 0; i < config.CleanStratList.Count; i++)
            {
                CleaningStrategy _cleanstrat = config.CleanStratList[i];
                if (_stratname.Equals(_cleanstrat.CleanStratName))
                {
                    _iIndex++;
                    _stratname = "Cleaning config " + _iIndex.ToString();
                    i = -1;
                }
            }
            CleaningStrategy _clstrat = new CleaningStrategy(_stratname, config);
            if (strat != null)
            {
                // The matching config holds the cleaning config by reference. RemoveCleaningStrat,
                // however, detects users by comparing CleanStratName.
                strat.Data.CleaningStrat = _clstrat;
            }
            config.CleanStratList.Add(_clstrat);
            this.RefreshTreeView();
            goToGivenNode(ProjectExplorer.PrefixCleanstrat, _stratname, config.TableName);
        }

        ///
        ///Start Link Stuff
        ///

        private void AddLinkingStrategy()
        {
            // Nothing happens when no node is selected.
            TableConfig _curconfig = this.getSelectedTable();
            if (_curconfig != null)
            {
                string _stratname;
                int _iIndex = 1;
                LinkingStrategy _curlinkingstrat;
                // Tries "Linking config 1", 2 and so on, with one Find per candidate, until a name
                // is unused. For example, with 1 and 2 taken it stops at 3. List order does not
                // matter.
                do
                {
                    _stratname = "Linking config " + _iIndex.ToString();
                    _curlinkingstrat = _curconfig.LinkStratList.Find(_c => _c.StratName == _stratname);
                    if (_curlinkingstrat != null)
                    {
                        _iIndex++;
                    }
                } while (_curlinkingstrat != null);
                _curconfig.LinkStratList.Add(new LinkingStrategy(_stratname, _curconfig));
                this.RefreshTreeView();
                goToGivenNode(ProjectExplorer.PrefixLinkstrat, _stratname, _curconfig.TableName);
            }
        }
        ///
        ///End Link Stuff
        ///

        public void ImportNewTable()
        {
            // ShowDialog blocks until the wizard closes.
            using (ImportTableWizardForm _table = new ImportTableWizardForm(this.CurrentApplicationFile, this, ImportTableWizardForm.WizardType.DataSource))
                _table.ShowDialog(this);
        }

        /// <summary>
        /// Uses the same wizard as ImportNewTable, in Full mode. The using block disposes the form
        /// once the modal ShowDialog returns.
        /// </summary>
        public void NewMatchWizard()
        {
            using (ImportTableWizardForm _table = new ImportTableWizardForm(this.CurrentApplicationFile, this, ImportTableWizardForm.WizardType.Full))
                _table.ShowDialog(this);
        }



        private void importTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportNewTable();
        }

        /// <summary>
        /// Walks up from the selection to its level-1 ancestor. Returns null when nothing is
        /// selected, and also when no table has that node's text.
        /// </summary>
        private TableConfig getSelectedTable()
        {
            TreeNode node = this.tv_project.SelectedNode;
            if (node == null)
            {
                return null;
            }
            // Climbs from a level-3 config or a level-2 folder up to its level-1 table node.
            while (node.Level != 1)
            {
                node = node.Parent;
            }
            // Matches by text, so node text and TableName must stay equal. AfterLabelEdit keeps
            // them equal when a table is renamed.
            return this.CurrentApplicationFile.TableList.Find(table => table.TableName == node.Text);
        }

        /// <summary>
        /// Nodes.Find matches on Name, which holds the type prefix, so it returns every node of
        /// that type. The text and the grandparent's table text then narrow it to one. The first
        /// match is selected, which raises AfterSelect.
        /// </summary>
        public void goToGivenNode(string _nodename, string _nodetext, string _tablename)
        {
            TreeNode[] _treenodearr = this.tv_project.Nodes.Find(_nodename, true);
            foreach (TreeNode _curr in _treenodearr)
            {
                if (_curr.Text == _nodetext && _curr.Parent.Parent.Text == _tablename)
                {
                    // Returns after the first match, so only one AfterSelect is raised.
                    this.tv_project.SelectedNode = _curr;
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// The parent check keeps this to level-1 table nodes.
        /// </summary>
        public void goToTableNode(string _tablename)
        {
            // Nodes.Find with true searches the whole tree and returns every node whose Name is
            // the table prefix.
            TreeNode[] _treenodearr = this.tv_project.Nodes.Find(ProjectExplorer.PrefixTable, true);
            foreach (TreeNode _curr in _treenodearr)
            {
                // Unlike goToGivenNode, the loop continues after a match. If two tables share a
                // name, each is selected in turn, raising AfterSelect each time, and the last one
                // stays selected.
                if (_curr.Text == _tablename && _curr.Parent.Name == PrefixApplication)
                {
                    this.tv_project.SelectedNode = _curr;
                }
            }
        }

        private void renameTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameNode();
        }

        /// <summary>
        /// LabelEdit is switched off first so that right-click menus work again. A null label means
        /// the edit was left unchanged, and an empty one is refused. CancelEdit keeps the old text
        /// in the tree, and Retry reopens the editor.
        /// </summary>
        private void tv_project_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TableConfig _curtable, _tconfg;
            tv_project.LabelEdit = false;
            if (tv_project.SelectedNode == null)
            { return; }
            else
            {
                if (e.Label != string.Empty && e.Label != null)
                {
                    if (tv_project.SelectedNode.Name == ProjectExplorer.PrefixTable)
                    {
                        // The node text still holds the old name at this point, since the tree
                        // only takes the new label after this handler returns.
                        _curtable = this.CurrentApplicationFile.TableList.Find(table => table.TableName == tv_project.SelectedNode.Text);

                        if (_curtable != null)
                        {
                            // Table names must be unique in the application, so the rename is
                            // refused when another table already has the new label.
                            _tconfg = this.CurrentApplicationFile.TableList.Find(table => table.TableName == e.Label);

                            if (_tconfg == null)
                            {
                                // The tabs are updated while the model still has the old name,
                                // because the matching compares against _curtable.TableName.
                                foreach (DmtTabPage _tabpage in this.RightPanelUserControl.tabControl1.TabPages)
                                {
                                    //if open tabs refer to the renamed table then update them
                                    if (_tabpage.ObjectParentTable == _curtable.TableName)
                                    {
                                        // Config tabs of this table keep their own names and
                                        // captions. Only their parent table follows the rename.
                                        _tabpage.ObjectParentTable = e.Label;
                                        if (_tabpage.ObjectType == ProjectExplorer.PrefixTable)
                                        {
                                            _tabpage.Text = "Data View (" + e.Label + ")";
                                        }
                                    }
                                    // Data view tabs also carry the table name as ObjectName, so
                                    // both fields follow the rename.
                                    if (_tabpage.ObjectName == _curtable.TableName
                                        && _tabpage.ObjectType == ProjectExplorer.PrefixTable)
                                    {
                                        _tabpage.ObjectParentTable = e.Label;
                                        _tabpage.ObjectName = e.Label;
                                    }
                                }
                                _curtable.TableName = e.Label;
                            }
                            else
                            {
                                e.CancelEdit = true;
                                DialogResult result = MessageBox.Show("The specified table name already exists.\n\nPlease specify a different table name", "CYRADOR Match", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (result == System.Windows.Forms.DialogResult.Retry)
                                {
                                    this.RenameNode();
                                }
                            }
                        }
                    }

                    // Config names only need to be unique within their own table.
                    if (tv_project.SelectedNode.Name == ProjectExplorer.PrefixCleanstrat)
                    {
                        // A config finds its table through its grandparent, the table node two
                        // levels up.
                        TableConfig _tableconfig = this.CurrentApplicationFile.TableList.Find(table => table.TableName == tv_project.SelectedNode.Parent.Parent.Text);
                        if (_tableconfig != null)
                        {
                            CleaningStrategy _clst = _tableconfig.CleanStratList.Find(_newcleanstrat => _newcleanstrat.CleanStratName == e.Label);
                            CleaningStrategy _selectedclst = _tableconfig.CleanStratList.Find(_cleanstrat => _cleanstrat.CleanStratName == tv_project.SelectedNode.Text);

                            // Tabs are matched on the old name before the model is renamed.
                            if (_clst == null)
                            {
                                //rename Clean strat tab
                                foreach (DmtTabPage _tabpage in this.RightPanelUserControl.tabControl1.TabPages)
                                {
                                    // Cleaning configs reach their table through Parent, while the
                                    // matching and linking branches below use Data.Table.
                                    if (_tabpage.ObjectParentTable == _selectedclst.Parent.TableName
                                        && _tabpage.ObjectType == ProjectExplorer.PrefixCleanstrat
                                        && _tabpage.ObjectName == _selectedclst.CleanStratName)
                                    {
                                        _tabpage.ObjectName = e.Label;
                                        _tabpage.Text = "Cleaning config (" + e.Label + ")";
                                    }
                                }
                                if (_selectedclst != null)
                                    _selectedclst.CleanStratName = e.Label;
                            }
                            else
                            {
                                e.CancelEdit = true;
                                DialogResult result = MessageBox.Show("The specified Cleaning config name already exists for this table.\n\nPlease specify a different name", "CYRADOR Match", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (result == System.Windows.Forms.DialogResult.Retry)
                                {
                                    this.RenameNode();
                                }
                            }
                        }
                    }
                    // Same checks as for cleaning configs, applied to the table's matching
                    // configs.
                    if (tv_project.SelectedNode.Name == ProjectExplorer.PrefixClusterstrat)
                    {
                        TableConfig _tableconfig = this.CurrentApplicationFile.TableList.Find(table => table.TableName == tv_project.SelectedNode.Parent.Parent.Text);
                        if (_tableconfig != null)
                        {
                            ClusterStrategy _clst = _tableconfig.ClusterStratList.Find(_newclusterstrat => _newclusterstrat.StratName == e.Label);
                            ClusterStrategy _selectedclst = _tableconfig.ClusterStratList.Find(_clusterstrat => _clusterstrat.StratName == tv_project.SelectedNode.Text);

                            if (_clst == null)
                            {
                                //rename Cluster strat tab
                                foreach (DmtTabPage _tabpage in this.RightPanelUserControl.tabControl1.TabPages)
                                {
                                    if (_tabpage.ObjectParentTable == _selectedclst.Data.Table.TableName
                                        && _tabpage.ObjectType == ProjectExplorer.PrefixClusterstrat
                                        && _tabpage.ObjectName == _selectedclst.StratName)
                                    {
                                        _tabpage.ObjectName = e.Label;
                                        _tabpage.Text = "Matching config (" + e.Label + ")";
                                    }
                                }
                                if (_selectedclst != null)
                                    _selectedclst.StratName = e.Label;
                            }
                            else
                            {
                                e.CancelEdit = true;
                                DialogResult result = MessageBox.Show("The specified Matching config name already exists for this table.\n\nPlease specify a different name", "CYRADOR Match", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (result == System.Windows.Forms.DialogResult.Retry)
                                {
                                    this.RenameNode();
                                }
                            }
                        }
                    }
                    // Same checks as for cleaning configs, applied to the table's linking configs.
                    if (tv_project.SelectedNode.Name == ProjectExplorer.PrefixLinkstrat)
                    {
                        TableConfig _tableconfig = this.CurrentApplicationFile.TableList.Find(table => table.TableName == tv_project.SelectedNode.Parent.Parent.Text);
                        if (_tableconfig != null)
                        {
                            LinkingStrategy _clst = _tableconfig.LinkStratList.Find(_newlinkstrat => _newlinkstrat.StratName == e.Label);
                            LinkingStrategy _selectedclst = _tableconfig.LinkStratList.Find(_linkingstrat => _linkingstrat.StratName == tv_project.SelectedNode.Text);

                            if (_clst == null)
                            {
                                foreach (DmtTabPage _tabpage in this.RightPanelUserControl.tabControl1.TabPages)
                                {
                                    if (_tabpage.ObjectParentTable == _selectedclst.Data.Table.TableName
                                        && _tabpage.ObjectType == ProjectExplorer.PrefixLinkstrat
                                        && _tabpage.ObjectName == _selectedclst.StratName)
                                    {
                                        _tabpage.ObjectName = e.Label;
                                        _tabpage.Text = "Linking config (" + e.Label + ")";
                                    }
                                }
                                if (_selectedclst != null)
                                    _selectedclst.StratName = e.Label;
                            }
                            else
                            {
                                e.CancelEdit = true;
                                DialogResult result = MessageBox.Show("The specified Linking config name already exists for this table.\n\nPlease specify a different name", "CYRADOR Match", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (result == System.Windows.Forms.DialogResult.Retry)
                                {
                                    this.RenameNode();
                                }
                            }
                        }
                    }
                }
                else
                {
                    e.CancelEdit = true;
                }
                TreeNode temptn = this.tv_project.SelectedNode;
                this.tv_project.SelectedNode = temptn;
            }
        }

        private void removeTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveTable();
        }

        /// <summary>
        /// Removes the table with all of its configs and closes every tab whose parent table is
        /// that table. The tree is rebuilt whatever the answer.
        /// </summary>
        public void RemoveTable()
        {
            TableConfig _tbconf = getSelectedTable();
            // Returns before asking anything when no table can be resolved from the selection.
            if (_tbconf == null) return;
            DialogResult result = MessageBox.Show("Are you sure you want to remove the table \"" + _tbconf.TableName + "\"? This action will also remove all cleaning and matching configurations belonging to this table.", "CYRADOR Match", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The model and the tabs are only touched on a Yes answer.
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                if (_tbconf != null)
                {
                    // The configs live in the table's own lists, so removing the table object also
                    // takes them out of the model.
                    this.CurrentApplicationFile.TableList.Remove(_tbconf);
                    // A copy of the pages, since removing a page from the live collection skips the next one.
                    foreach (DmtTabPage _tabpage in new System.Collections.ArrayList(this.RightPanelUserControl.tabControl1.TabPages))
                    {
                        // Every tab this class opens for the table sets ObjectParentTable to the
                        // table name, including data view and edit data source tabs, so all of
                        // them close.
                        if (_tabpage.ObjectParentTable == _tbconf.TableName)
                        {
                            this.RightPanelUserControl.tabControl1.TabPages.Remove(_tabpage);
                        }
                    }
                }
            }
            this.RefreshTreeView();
        }

        /// <summary>
        /// Finds the table of the selected config through the node's grandparent text. When a
        /// matching config in that table refers to the config by name, the prompt warns that it is
        /// in use. Answering No returns without rebuilding the tree.
        /// </summary>
        public void RemoveCleaningStrat()
        {
            // Precondition: a level-3 config node must be selected, because its table is found
            // through the node's grandparent.
            foreach (TableConfig _tableconfig in this.CurrentApplicationFile.TableList)
            {
                if (_tableconfig.TableName == tv_project.SelectedNode.Parent.Parent.Text)
                {
                    // This is the default prompt. It is replaced below with a stronger warning
                    // when a matching config uses this cleaning config.
                    String _message = "Are you sure you want to remove the cleaning config \"" + tv_project.SelectedNode.Text + "\"?";
                    foreach (ClusterStrategy _clsrt in _tableconfig.ClusterStratList)
                    {
                        // Only matching configs of this same table are checked. A matching config
                        // with no CleaningStrat counts as not using it.
                        if (_clsrt.Data.CleaningStrat != null && _clsrt.Data.CleaningStrat.CleanStratName == tv_project.SelectedNode.Text)
                        {
                            _message = "The cleaning config \"" + tv_project.SelectedNode.Text + "\" is currently being used by one or more matching configurations. Are you sure you want to remove it?";
                            break;
                        }
                    }
                    DialogResult result = MessageBox.Show(_message, "CYRADOR Match", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // If several configs share the name, the last one in the list is removed.
                        CleaningStrategy _cls = null;
                        foreach (CleaningStrategy _cleanstrat in _tableconfig.CleanStratList)
                        {
                            if (_cleanstrat.CleanStratName == tv_project.SelectedNode.Text)
                            {
                                _cls = _cleanstrat;
                            }
                        }
                        // When no config has the selected name, _cls stays null and Remove leaves
                        // the list unchanged.
                        _tableconfig.CleanStratList.Remove(_cls);
                        // Tabs are matched against the selected node, so this must run before
                        // RefreshTreeView clears the tree.
                        foreach (DmtTabPage _tabpage in this.RightPanelUserControl.tabControl1.TabPages)
                        {
                            if (_tabpage.ObjectParentTable == tv_project.SelectedNode.Parent.Parent.Text
                                && _tabpage.ObjectType == ProjectExplorer.PrefixCleanstrat
                                && _tabpage.ObjectName == tv_project.SelectedNode.Text)
                            {
                                this.RightPanelUserControl.tabControl1.TabPages.Remove(_tabpage);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            this.RefreshTreeView();
        }
        /// <summary>
        /// Works like RemoveCleaningStrat without the in-use check. The tree is only rebuilt when
        /// the user confirms.
        /// </summary>
        public void RemoveClusterStrat()
        {
            // The prompt is shown before the table is looked up, so it appears even when no table
            // matches the node's grandparent.
            DialogResult result = MessageBox.Show("Are you sure you want to remove the matching config \"" + tv_project.SelectedNode.Text + "\"?", "CYRADOR Match", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                foreach (TableConfig _tableconfig in this.CurrentApplicationFile.TableList)
                {
                    if (_tableconfig.TableName == tv_project.SelectedNode.Parent.Parent.Text)
                    {
                        ClusterStrategy _cls = null;
                        // As in RemoveCleaningStrat, the last config in the list with the selected
                        // name is the one removed.
                        foreach (ClusterStrategy _clusterstrat in _tableconfig.ClusterStratList)
                        {
                            if (_clusterstrat.StratName == tv_project.SelectedNode.Text)
                            {
                                _cls = _clusterstrat;
                            }
                        }
                        _tableconfig.ClusterStratList.Remove(_cls);
                        foreach (DmtTabPage _tabpage in this.RightPanelUserControl.tabControl1.TabPages)
                        {
                            if (_tabpage.ObjectParentTable == tv_project.SelectedNode.Parent.Parent.Text
                                && _tabpage.ObjectType == ProjectExplorer.PrefixClusterstrat
                                && _tabpage.ObjectName == tv_project.SelectedNode.Text)
                            {
                                this.RightPanelUserControl.tabControl1.TabPages.Remove(_tabpage);
                            }
                        }
                    }
                }
                this.RefreshTreeView();
            }
        }

        private void dataViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // For a table node the text serves as both name and parent table, which matches the
            // key used for data view tabs.
            this.AlterViewPanelTabControl(tv_project.SelectedNode.Name, tv_project.SelectedNode.Text, tv_project.SelectedNode.Text);
        }

        private void renameCleanStratToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameNode();
        }

        private void renameClusterStratToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameNode();
        }

        /// <summary>
        /// LabelEdit must be on before BeginEdit. AfterLabelEdit turns it off again.
        /// </summary>
        public void RenameNode()
        {
            if (tv_project.SelectedNode != null)
            {
                tv_project.LabelEdit = true;
                // BeginEdit opens the in-place editor. The typed name arrives in
                // tv_project_AfterLabelEdit.
                tv_project.SelectedNode.BeginEdit();
            }
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the header moves focus out of the tree to the first panel of the host split
            // container.
            this.MainSplitContainer.Panel1.Focus();
        }

        private void panel2_MouseClick(object sender, MouseEventArgs e)
        {
            this.MainSplitContainer.Panel1.Focus();
        }

        /// <summary>
        /// Expanding a node that shows the folder image switches it to the closed-folder image.
        /// </summary>
        private void tv_project_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Folders built by RefreshTreeView already use index 4, so they are unaffected.
            // SelectedImageIndex is left unchanged.
            if (e.Node.ImageIndex == 2)
            {
                e.Node.ImageIndex = 4;
            }
        }

        private void renameLinkStratToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameNode();
        }

        private void removeCleanStratToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveCleaningStrat();
        }

        private void removeClusterStratToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveClusterStrat();
        }

        /// <summary>
        /// No ObjectType is set, so findTab never matches this tab and each call adds a new one. A
        /// table must be selected.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DmtTabPage _TabPage = new DmtTabPage();
            TableConfig _curtableconfig = this.getSelectedTable();
            EditDataSource _table = new EditDataSource(_curtableconfig);

            _table.Parent = _TabPage;
            _table.Dock = DockStyle.Fill;
            _TabPage.ObjectName = _curtableconfig.TableName;
            _TabPage.ObjectParentTable = _curtableconfig.TableName;
            _TabPage.Text = "Edit data source (" + _curtableconfig.TableName + ")";
            // Although findTab never finds these tabs, RemoveTable still closes them, because
            // ObjectParentTable holds the table name.
            this.RightPanelUserControl.tabControl1.TabPages.Add(_TabPage);
            this.RightPanelUserControl.tabControl1.SelectedTab = _TabPage;
        }

        /// <summary>
        /// Lets other controls add a cleaning config through the last constructed explorer without
        /// holding a reference to it.
        /// </summary>
        public static void sAddCleaningStrategy(TableConfig config, ClusterStrategy strat)
        {
            // Requires that an explorer has been constructed, since instance is null until then.
            instance.AddCleaningStrategy(config,strat);
        }

        private void addLinkStratToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddLinkingStrategy();
        }

        protected override void Dispose(bool disposing)
        {
            // The context menus and the tooltip were created with components as their container,
            // so disposing it disposes them as well.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tree, the header panel with its label, and the context menus, and wires the
        /// tree's select, expand, click and label-edit events. The tree starts just below the
        /// 19-pixel header. The menus are not attached to the tree itself but are shown from
        /// NodeMouseClick according to the clicked node's Name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tv_project = new System.Windows.Forms.TreeView();
            this.tableContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanStratContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addCleanStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clusterStratContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addClusterStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applicationContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.linkStratContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addLinkStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cleaningStrategyContextStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameCleanStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCleanStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clusterStrategyContextStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameClusterStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeClusterStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkStrategyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameLinkStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeLinkStratToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableContextMenuStrip.SuspendLayout();
            this.cleanStratContextMenuStrip.SuspendLayout();
            this.clusterStratContextMenuStrip.SuspendLayout();
            this.applicationContextMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.linkStratContextMenuStrip.SuspendLayout();
            this.cleaningStrategyContextStrip.SuspendLayout();
            this.clusterStrategyContextStrip.SuspendLayout();
            this.linkStrategyContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tv_project
            // 
            this.tv_project.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tv_project.Location = new System.Drawing.Point(0, 20);
            this.tv_project.Name = "tv_project";
            this.tv_project.Size = new System.Drawing.Size(323, 434);
            this.tv_project.TabIndex = 0;
            this.tv_project.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tv_project_AfterLabelEdit);
            this.tv_project.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_project_BeforeExpand);
            this.tv_project.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_project_AfterSelect);
            this.tv_project.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tv_project_NodeMouseClick);
            // 
            // tableContextMenuStrip
            // 
            this.tableContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.dataViewerToolStripMenuItem,
                this.editToolStripMenuItem,
                this.renameTableToolStripMenuItem,
                this.removeTableToolStripMenuItem});
            this.tableContextMenuStrip.Name = "contextMenuStrip1";
            this.tableContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tableContextMenuStrip.Size = new System.Drawing.Size(161, 92);
            // 
            // dataViewerToolStripMenuItem
            // 
            this.dataViewerToolStripMenuItem.Name = "dataViewerToolStripMenuItem";
            this.dataViewerToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.dataViewerToolStripMenuItem.Text = "View data";
            this.dataViewerToolStripMenuItem.Click += new System.EventHandler(this.dataViewerToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.editToolStripMenuItem.Text = "Edit data source";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // renameTableToolStripMenuItem
            // 
            this.renameTableToolStripMenuItem.Name = "renameTableToolStripMenuItem";
            this.renameTableToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.renameTableToolStripMenuItem.Text = "Rename";
            this.renameTableToolStripMenuItem.Click += new System.EventHandler(this.renameTableToolStripMenuItem_Click);
            // 
            // removeTableToolStripMenuItem
            // 
            this.removeTableToolStripMenuItem.Name = "removeTableToolStripMenuItem";
            this.removeTableToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeTableToolStripMenuItem.Text = "Remove";
            this.removeTableToolStripMenuItem.Click += new System.EventHandler(this.removeTableToolStripMenuItem_Click);
            // 
            // cleanStratContextMenuStrip
            // 
            this.cleanStratContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addCleanStratToolStripMenuItem});
            this.cleanStratContextMenuStrip.Name = "cleanStratContextMenuStrip1";
            this.cleanStratContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cleanStratContextMenuStrip.Size = new System.Drawing.Size(137, 26);
            // 
            // addCleanStratToolStripMenuItem
            // 
            this.addCleanStratToolStripMenuItem.Name = "addCleanStratToolStripMenuItem";
            this.addCleanStratToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.addCleanStratToolStripMenuItem.Text = "Add config";
            this.addCleanStratToolStripMenuItem.Click += new System.EventHandler(this.addCleaningStrategy);
            // 
            // clusterStratContextMenuStrip
            // 
            this.clusterStratContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addClusterStratToolStripMenuItem});
            this.clusterStratContextMenuStrip.Name = "clusterStratContextMenuStrip";
            this.clusterStratContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.clusterStratContextMenuStrip.Size = new System.Drawing.Size(137, 26);
            // 
            // addClusterStratToolStripMenuItem
            // 
            this.addClusterStratToolStripMenuItem.Name = "addClusterStratToolStripMenuItem";
            this.addClusterStratToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.addClusterStratToolStripMenuItem.Text = "Add config";
            this.addClusterStratToolStripMenuItem.Click += new System.EventHandler(this.addClusterStrategy);
            // 
            // applicationContextMenuStrip
            // 
            this.applicationContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.importTableToolStripMenuItem});
            this.applicationContextMenuStrip.Name = "applicationContextMenuStrip";
            this.applicationContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.applicationContextMenuStrip.Size = new System.Drawing.Size(211, 26);
            // 
            // importTableToolStripMenuItem
            // 
            this.importTableToolStripMenuItem.Name = "importTableToolStripMenuItem";
            this.importTableToolStripMenuItem.ShortcutKeyDisplayString = "CTRL+I";
            this.importTableToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.importTableToolStripMenuItem.Text = "Add Data Source";
            this.importTableToolStripMenuItem.Click += new System.EventHandler(this.importTableToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel1.BackgroundImage = global::DorteRo.Properties.Resources.backgrnd;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(323, 19);
            this.panel1.TabIndex = 1;
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Application Explorer";
            // 
            // linkStratContextMenuStrip
            // 
            this.linkStratContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addLinkStratToolStripMenuItem});
            this.linkStratContextMenuStrip.Name = "linkStratContextMenuStrip";
            this.linkStratContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.linkStratContextMenuStrip.Size = new System.Drawing.Size(153, 48);
            // 
            // addLinkStratToolStripMenuItem
            // 
            this.addLinkStratToolStripMenuItem.Name = "addLinkStratToolStripMenuItem";
            this.addLinkStratToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addLinkStratToolStripMenuItem.Text = "Add config";
            this.addLinkStratToolStripMenuItem.Click += new System.EventHandler(this.addLinkStratToolStripMenuItem_Click);
            // 
            // cleaningStrategyContextStrip
            // 
            this.cleaningStrategyContextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.renameCleanStratToolStripMenuItem,
                this.removeCleanStratToolStripMenuItem});
            this.cleaningStrategyContextStrip.Name = "cleaningStrategyContextStrip";
            this.cleaningStrategyContextStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cleaningStrategyContextStrip.Size = new System.Drawing.Size(125, 48);
            // 
            // renameCleanStratToolStripMenuItem
            // 
            this.renameCleanStratToolStripMenuItem.Name = "renameCleanStratToolStripMenuItem";
            this.renameCleanStratToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.renameCleanStratToolStripMenuItem.Text = "Rename";
            this.renameCleanStratToolStripMenuItem.Click += new System.EventHandler(this.renameCleanStratToolStripMenuItem_Click);
            // 
            // removeCleanStratToolStripMenuItem
            // 
            this.removeCleanStratToolStripMenuItem.Name = "removeCleanStratToolStripMenuItem";
            this.removeCleanStratToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeCleanStratToolStripMenuItem.Text = "Remove";
            this.removeCleanStratToolStripMenuItem.Click += new System.EventHandler(this.removeCleanStratToolStripMenuItem_Click);
            // 
            // clusterStrategyContextStrip
            // 
            this.clusterStrategyContextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.renameClusterStratToolStripMenuItem,
                this.removeClusterStratToolStripMenuItem});
            this.clusterStrategyContextStrip.Name = "clusterStrategyContextStrip";
            this.clusterStrategyContextStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.clusterStrategyContextStrip.Size = new System.Drawing.Size(125, 48);
            // 
            // renameClusterStratToolStripMenuItem
            // 
            this.renameClusterStratToolStripMenuItem.Name = "renameClusterStratToolStripMenuItem";
            this.renameClusterStratToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.renameClusterStratToolStripMenuItem.Text = "Rename";
            this.renameClusterStratToolStripMenuItem.Click += new System.EventHandler(this.renameClusterStratToolStripMenuItem_Click);
            // 
            // removeClusterStratToolStripMenuItem
            // 
            this.removeClusterStratToolStripMenuItem.Name = "removeClusterStratToolStripMenuItem";
            this.removeClusterStratToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeClusterStratToolStripMenuItem.Text = "Remove";
            this.removeClusterStratToolStripMenuItem.Click += new System.EventHandler(this.removeClusterStratToolStripMenuItem_Click);
            // 
            // linkStrategyContextMenuStrip
            // 
            this.linkStrategyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.renameLinkStratToolStripMenuItem,
                this.removeLinkStratToolStripMenuItem});
            this.linkStrategyContextMenuStrip.Name = "linkStrategyContextMenuStrip";
            this.linkStrategyContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.linkStrategyContextMenuStrip.Size = new System.Drawing.Size(125, 48);
            // 
            // renameLinkStratToolStripMenuItem
            // 
            this.renameLinkStratToolStripMenuItem.Name = "renameLinkStratToolStripMenuItem";
            this.renameLinkStratToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.renameLinkStratToolStripMenuItem.Text = "Rename";
            this.renameLinkStratToolStripMenuItem.Click += new System.EventHandler(this.renameLinkStratToolStripMenuItem_Click);
            // 
            // removeLinkStratToolStripMenuItem
            // 
            this.removeLinkStratToolStripMenuItem.Name = "removeLinkStratToolStripMenuItem";
            this.removeLinkStratToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeLinkStratToolStripMenuItem.Text = "Remove";
            // 
            // ProjectExplorer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tv_project);
            this.Name = "ProjectExplorer";
            this.Size = new System.Drawing.Size(323, 454);
            this.tableContextMenuStrip.ResumeLayout(false);
            this.cleanStratContextMenuStrip.ResumeLayout(false);
            this.clusterStratContextMenuStrip.ResumeLayout(false);
            this.applicationContextMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.linkStratContextMenuStrip.ResumeLayout(false);
            this.cleaningStrategyContextStrip.ResumeLayout(false);
            this.clusterStrategyContextStrip.ResumeLayout(false);
            this.linkStrategyContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
