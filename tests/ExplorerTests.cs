/*
 * Drives the Application Explorer as a user would, through its tree, its menu items and the public
 * methods behind them. Each test then checks the tree nodes, the tab pages and each TableConfig's
 * strategy lists. The explorer, tree, tabs, app and helpers such as addTable, select, node, menu
 * and tabTexts are inherited from ProgramTest. Steps that raise a message box run inside a Dialogs
 * block, whose Messages the tests read back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorteRo.Application;
using DorteRo.Application.Strategy_Classes.Linking;
using Xunit;

namespace DorteRo.Tests
{
    /// <summary>
    /// The Application Explorer as MainForm creates it: its tree, menus, tabs and dialogs.
    /// </summary>
    public class ExplorerTests : ProgramTest
    {
        /// <summary>Edits the selected node's label as a user does, ending with Enter.</summary>
        private void rename(string label)
        {
            // EndEdit(false) commits the typed label rather than cancelling it, so the explorer's
            // rename handling runs as it does on Enter.
            explorer.RenameNode();
            Ui.Pump();
            Ui.Get<TextBox>(tree, "edit_text_box").Text = label;
            tree.SelectedNode.EndEdit(false);
            Ui.Pump();
        }

        [Fact]
        public void StartShowsTheApplicationRootAndAnEmptyRightPane()
        {
            // A new application has no tables and no tabs, and the cleaning and remove items start
            // disabled.
            Assert.Equal("New application", tree.Nodes[0].Text);
            Assert.Empty(tree.Nodes[0].Nodes);
            Assert.Equal("Application Explorer", Ui.Find<Label>(explorer, "label1").Text);
            Assert.Empty(tabs.TabPages);
            Assert.False(tabs.Visible);
            Assert.False(menu("addCleaningConfigToolStripMenuItem").Enabled);
            Assert.False(menu("removeToolStripMenuItem").Enabled);
            Assert.Equal(Keys.Control | Keys.I, menu("addDataSourceToolStripMenuItem").ShortcutKeys);
        }

        [Fact]
        public void ConfigsAreAddedFromThePlaceholderTheFolderMenuAndTheMainMenu()
        {
            TableConfig table = addTable("people");

            // Three routes each add one config, numbered 1 to 3: selecting the placeholder node,
            // the Cleaning folder's own menu item, and the main menu with the table selected.
            select(node("people", "Cleaning", "Click here to clean your data."));
            select(node("people", "Cleaning"));
            Ui.Get<ToolStripMenuItem>(explorer, "addCleanStratToolStripMenuItem").PerformClick();
            select(node("people"));
            Assert.True(menu("addCleaningConfigToolStripMenuItem").Enabled);
            menu("addCleaningConfigToolStripMenuItem").PerformClick();
            Ui.Pump();
            Assert.Equal(new[] { "Cleaning config 1", "Cleaning config 2", "Cleaning config 3" }, table.CleanStratList.Select(c => c.CleanStratName));
            Assert.Equal("Cleaning config 3", tree.SelectedNode.Text);
            Assert.Equal("Cleaning config (Cleaning config 3)", tabs.SelectedTab.Text);

            select(node("people", "Matching", "Click here to match your data."));
            select(node("people", "Matching"));
            Ui.Get<ToolStripMenuItem>(explorer, "addClusterStratToolStripMenuItem").PerformClick();
            select(node("people"));
            menu("addMatchingConfigToolStripMenuItem").PerformClick();
            Ui.Pump();
            Assert.Equal(new[] { "Matching config 1", "Matching config 2", "Matching config 3" }, table.ClusterStratList.Select(c => c.StratName));
            Assert.Equal("Matching config 3", tree.SelectedNode.Text);
            // Config 1's tab stays open after later configs are added, beside the table's Data
            // View tab.
            Assert.Contains("Matching config (Matching config 1)", tabTexts);
            Assert.Equal("Matching config (Matching config 3)", tabs.SelectedTab.Text);
            Assert.Contains("Data View (people)", tabTexts);
        }

        [Fact]
        public void RenameRefusesTakenAndEmptyNamesAndTabsFollow()
        {
            TableConfig people = addTable("people");
            addTable("other");
            select(node("people"));
            explorer.AddCleaningStrategy();
            select(node("people"));
            explorer.AddCleaningStrategy();

            select(node("people"));
            using (Dialogs d = Dialogs.Answer("Cancel"))
            {
                // 'other' is another table's name, so the rename is refused with a message and
                // 'people' stays; an empty name is also refused, and the node keeps its text.
                rename("other");
                Assert.Contains(d.Messages, m => m.StartsWith("The specified table name already exists"));
            }
            Assert.Equal("people", people.TableName);
            rename("");
            Assert.Equal("people", people.TableName);
            Assert.Equal("people", node("people").Text);

            // An accepted rename updates the TableConfig, the Data View tab title and every tab's
            // ObjectParentTable.
            rename("clients");
            Assert.Equal("clients", people.TableName);
            Assert.Contains("Data View (clients)", tabTexts);
            Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.NotEqual("people", Ui.Get<string>(p, "ObjectParentTable")));

            select(node("clients", "Cleaning", "Cleaning config 2"));
            using (Dialogs d = Dialogs.Answer("Cancel"))
            {
                // Config names are checked within this table's cleaning list: 'Cleaning config 1'
                // is taken, while 'Trimmed' is free and is accepted.
                rename("Cleaning config 1");
                Assert.Contains(d.Messages, m => m.StartsWith("The specified Cleaning config name already exists"));
            }
            rename("Trimmed");
            Assert.Equal(new[] { "Cleaning config 1", "Trimmed" }, people.CleanStratList.Select(c => c.CleanStratName));
            Assert.Contains("Cleaning config (Trimmed)", tabTexts);
        }

        [Fact]
        public void RemoveTakesTablesAndConfigsAwayAndWarnsForACleaningConfigInUse()
        {
            TableConfig people = addTable("people");
            TableConfig other = addTable("other");
            select(node("people"));
            explorer.AddCleaningStrategy();
            select(node("people"));
            explorer.AddClusteringStrategy();
            // Pointing the matching config at the cleaning config puts it in use, so removing it
            // gives the in-use warning before it goes ahead under Yes.
            people.ClusterStratList[0].Data.CleaningStrat = people.CleanStratList[0];

            select(node("people", "Cleaning", "Cleaning config 1"));
            using (Dialogs d = Dialogs.Answer("Yes"))
            {
                menu("removeToolStripMenuItem").PerformClick();
                Assert.Contains(d.Messages, m => m.Contains("is currently being used by one or more matching configurations"));
            }
            Assert.Empty(people.CleanStratList);
            Assert.DoesNotContain("Cleaning config (Cleaning config 1)", tabTexts);

            select(node("people", "Matching", "Matching config 1"));
            using (Dialogs.Answer("Yes")) explorer.RemoveClusterStrat();
            Assert.Empty(people.ClusterStratList);
            // Removing the last matching config brings the placeholder node back.
            Assert.NotNull(node("people", "Matching", "Click here to match your data."));

            // The table goes with its data view, cleaning and matching tabs open.
            select(node("people"));
            explorer.AddCleaningStrategy();
            select(node("people"));
            explorer.AddClusteringStrategy();
            // The tabs are listed in opening order: the data view first, then the configs in the
            // order they were added.
            Assert.Equal(new[] { "Data View (people)", "Cleaning config (Cleaning config 1)", "Matching config (Matching config 1)" }, tabTexts);
            select(node("people"));
            using (Dialogs.Answer("Yes")) explorer.RemoveTable();
            // Only 'other' is left, as the same TableConfig instance, and no tab remains open.
            Assert.Equal(new[] { other }, app.TableList);
            Assert.Equal(new[] { "other" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Empty(tabTexts);
        }

        [Fact]
        public void TheLicenseDialogShowsTheLimitedLicenseAndLinkingStaysClosed()
        {
            string licence = null, version = null;
            // The handler reads both labels from the form it is given and closes that form itself.
            using (new Dialogs((f, m) =>
            {
                licence = Ui.Find<Label>(f, "lbl_license").Text;
                version = Ui.Find<Label>(f, "lbl_licversion").Text;
                f.Close();
                return null;
            }))
            {
                menu("licenseToolStripMenuItem").PerformClick();
            }
            Assert.Equal("Limited license", version);
            // The 1,000 matches the 1000 that GetMaximumRecords returns.
            Assert.Contains("limited to 1,000 records", licence);
            Assert.Contains("10,000 records", licence);

            TableConfig table = addTable("people");
            // The linking config is added straight to the list, without the explorer, so only the
            // tab call below is exercised.
            table.LinkStratList.Add(new LinkingStrategy("Linking config 1", table));
            select(node("people", "Cleaning"));
            Ui.Call(explorer, "AlterViewPanelTabControl", "Linking config", "Linking config 1", "people");
            // GetLink returns false, and a direct AlterViewPanelTabControl call for a linking
            // config opens no Linking config tab.
            Assert.DoesNotContain(tabs.TabPages.Cast<TabPage>(), p => Ui.Get<string>(p, "ObjectType") == "Linking config");
        }
    }
}
