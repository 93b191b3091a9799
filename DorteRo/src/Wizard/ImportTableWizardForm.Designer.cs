using System;
using DorteRo.Application;
using DorteRo.Application.Strategy_Classes.Clustering;
using System.Collections.Generic;
using System.Windows.Forms;
namespace DorteRo.Wizard
{
    public class ImportTableWizardForm : System.Windows.Forms.Form
    {
        private int currentPageIndex;
        private DorteRo.Application.ApplicationFile currentApplication;
        private ProjectExplorer projectExplorer;
        private Boolean OracleDriverPresent;
        private WizardType _type;
        public enum WizardType { DataSource, Full};

        // Wizard pages

        private Wizard.ImportTableWizard.SelectConnectionType _wizardconnectiontype;
        private Wizard.ImportTableWizard.TableSelection _wizardtableselection;
        private Wizard.ImportTableWizard.ConnectionParameters _wizardconnectionparams;
        private TableConfig _newtable;
        private List<System.Windows.Forms.UserControl> WizardPages;

        private ImportTableWizard.TableConnectionFieldSet currentConnection;

        private ClusterStrategy _strat;

        public ImportTableWizardForm(ApplicationFile _currentapplication, ProjectExplorer _projectexpl, WizardType type)
        {
            // Form init
            InitializeComponent();
            _type = type;
            OracleDriverPresent = true;
            projectExplorer = _projectexpl;
            currentApplication = _currentapplication;
            currentPageIndex = 0;

            WizardPages = new List<UserControl>();
           
            UserControl introductionPage;
            switch (type)
            {
                case WizardType.DataSource:
                    introductionPage = new DorteRo.Wizard.ImportTableWizard.IntroductionPage(OracleDriverPresent, _currentapplication.TableList.Count == 0);
                    break;
                default:
                    introductionPage = new Wizard.MatchWizard.MatchIntroduction();
                    break;
            }

            // Wizard pages
            _wizardconnectiontype = new DorteRo.Wizard.ImportTableWizard.SelectConnectionType(NextButton, OracleDriverPresent);
            _wizardconnectionparams = new DorteRo.Wizard.ImportTableWizard.ConnectionParameters(NextButton);
            _wizardtableselection = new Wizard.ImportTableWizard.TableSelection(NextButton);

            WizardPages.Add(introductionPage);
            WizardPages.Add(_wizardconnectiontype);
            WizardPages.Add(_wizardconnectionparams);
            WizardPages.Add(_wizardtableselection);
            if (type == WizardType.Full)
            {
                WizardPages.Add(null);
                WizardPages.Add(null);
                WizardPages.Add(null);
            }

            WizardPages[0].Parent = mainPanel;
            WizardPages[0].Dock = DockStyle.Fill;
            mainPanel.Focus();
            _wizardconnectiontype.Focus();

            if (currentApplication.TableList.Count == 0)
            {
                this.Text = "Welcome to CYRADOR Match!";
            }
        }

        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            if (_strat != null)
            {
                _newtable.ClusterStratList.Remove(_strat);
                _newtable.CleanStratList.Remove(_strat.Data.CleaningStrat);
                currentApplication.TableList.Remove(_newtable);
                if (projectExplorer != null)
                {
                    projectExplorer.RefreshTreeView();
                }
            }
            Close();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            WizardPages[currentPageIndex].Hide();
            currentPageIndex--;
            WizardPages[currentPageIndex].Show();
            toggleButtons();
            NextButton.Enabled = true;
        }

        private bool verifyUniqueTableName()
        {
            var existingtable =
            currentApplication.TableList.Find(
                delegate(TableConfig table)
                {
                    return table.TableName == currentConnection.TableAlias;
                }
                );
            if (existingtable != null)
            {
                MessageBox.Show("The specified table name already exists, please select a different table.",
                    "CYRADOR Match", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if(currentConnection.TableAlias == "")
            {
                MessageBox.Show("Please specify a table name.",
                    "CYRADOR Match", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            if (currentPageIndex == 1)
            {
                currentConnection = this._wizardconnectiontype.GetParams();
                this._wizardconnectionparams.SetParams(currentConnection);
            }
            else if (currentPageIndex == 2)
            {
                // The wizard stays on this page while the source cannot be reached.
                if (!testOledbConnectionString())
                    return;
                // Get the supplied connection datasource parameters          
                this._wizardtableselection.SetParams(currentConnection);
            }

            if (currentPageIndex == 3)
            {
                UInt32 count = getTableRowCount();

                // Verify the uniqueness of the name
                if (verifyUniqueTableName())
                {
                    UInt32 maxrecords = match_interop.MatchInterop.GetMaximumRecords();
                    _newtable = new TableConfig(currentConnection.TableAlias, currentConnection.ConnectionString, currentConnection.Tablename, currentConnection.OledbType, count);
                    if(count > maxrecords)
                    {
                        MessageBox.Show("Due to your current license restrictions CYVONIX Match\nwill match up to " + string.Format("{0:0,0}", maxrecords) +
                            " records of this table. Please contact \nCYRADOR for an expanded license.", "CYRADOR Match",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (_type == WizardType.DataSource)
                    {
                        currentApplication.TableList.Add(_newtable);
                        if (projectExplorer != null)
                        {
                            projectExplorer.RefreshTreeView();
                        }
                        Close(); 
                        if (projectExplorer != null)
                        {
                            projectExplorer.OpenTableDataViewer(_newtable.TableName);
                        }
                        return;
                    }
                    else // full wizard
                    {
                        _strat = null;
                        WizardPages.RemoveRange(4, 3); // Clear wizard until column selection

                        _strat = new ClusterStrategy("Default", _newtable);
                        DorteRo.Application.Strategy_Classes.Cleaning.CleaningStrategy cleanStrat = new DorteRo.Application.Strategy_Classes.Cleaning.CleaningStrategy("Default", _newtable);
                        _strat.Data.CleaningStrat = cleanStrat;
                        _strat.DedupeType = match_interop.MatchInterop.DeduplicationType.fuzzy;

                        // Get the column names from the table, all columns should be a choice
                        Threads.Match_InteropThread thread = Threads.Match_InteropThread.GetInstance();
                        thread.Config = _newtable;
                        System.Data.DataTable columntable = thread.AcquireDataRowRange(5);
                        foreach (System.Data.DataColumn col in columntable.Columns)
                        {
                            // Add every column to the strategy's chosen columns list 
                            _strat.Data.ColumnList.Add(new DorteRo.Application.Strategy_Classes.ColDef(col.ColumnName, _strat.Data));
                            if (col.DataType == typeof(string))
                            {
                                var cleanCol = new Application.Strategy_Classes.Cleaning.CleanColDef(col.ColumnName, col.DataType.ToString());
                                cleanCol.CaseTransform = match_interop.ICleanColDef.CaseTransFormationType.Uppercase;
                                cleanCol.RemoveSpecialChars = match_interop.ICleanColDef.CharacterCleaningType.Extended;
                                cleanStrat.ColumnList.Add(cleanCol);                               
                            }
                        }
                        // Add the strategy to the table (cluster tab)
                        _newtable.ClusterStratList.Add(_strat);
                        _newtable.CleanStratList.Add(cleanStrat);
                        
                        WizardPages.Add(new Wizard.MatchWizard.MatchColumnSelection(NextButton, _strat, columntable));
                        WizardPages.Add(new Wizard.MatchWizard.MatchSegmentColumnSelection(NextButton, _strat, columntable));
                        WizardPages.Add(new Wizard.MatchWizard.MatchSettings(NextButton, _strat));   
                    }
                }
                else
                {
                    return;
                }
            }
            else if (currentPageIndex == 6)
            {
                // Last page
                currentApplication.TableList.Add(_newtable);
                if (projectExplorer != null)
                {
                    projectExplorer.RefreshTreeView();
                    projectExplorer.OpenClusterWindow(_newtable.TableName, "Default");
                }
                using (DeploymentForm df = new DeploymentForm(_strat))
                {
                    Hide();
                    df.ShowDialog(this);
                }
                Close();
                return;
            }

            // Toggle the visiblity of the form
            WizardPages[currentPageIndex].Hide();
            currentPageIndex++;
            WizardPages[currentPageIndex].Parent = mainPanel;
            WizardPages[currentPageIndex].Dock = DockStyle.Fill;
            WizardPages[currentPageIndex].Show();
            NextButton.Enabled = false;
            toggleButtons();
            NextButton.Focus();
        }

        private UInt32 getTableRowCount()
        {
            DMT_OLEDB.QueryHandler handler
                = new DorteRo.DMT_OLEDB.QueryHandler(currentConnection.Tablename, currentConnection.OledbType);
            System.Data.IDbCommand c =
               Threads.DataFactory.GetDataCommand(
                currentConnection.ConnectionString,
                currentConnection.OledbType,
                handler.GetRowCount()
            );
            using (c)
            using (c.Connection)
            {
                c.Connection.Open();
                UInt32 rowcount = Convert.ToUInt32(c.ExecuteScalar());
                c.Connection.Close();
                return rowcount;
            }
        }

        private void toggleButtons()
        {
            //Toggle the back button
            if (currentPageIndex == 0)
                BackButton.Enabled = false;
            else
                BackButton.Enabled = true;

            // Toggle last button action
            if (currentPageIndex + 1 == WizardPages.Count)
                NextButton.Text = "Finish";
            else
                NextButton.Text = "Next >";

        }

        private Boolean testOledbConnectionString()
        {
            Boolean success = true;
            try
            {
                if (currentConnection.OledbType != DMT_OLEDB.DatabaseType.TXTCSV)
                {
                    System.Data.OleDb.OleDbConnection c = new System.Data.OleDb.OleDbConnection();
                    c.ConnectionString = currentConnection.ConnectionString;
                    c.Open();
                }
                else
                {
                    // Csv
                    CsvDb.CsvDbConnection c = new CsvDb.CsvDbConnection();
                    c.ConnectionString = currentConnection.ConnectionString;
                    c.Open();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("The OleDb driver could not connect to the specified datasource.\n\nThe following message was returned: " + ex.Message, "CYRADOR Match",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.BackButton = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.darkline = new System.Windows.Forms.Panel();
            this.brightline = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.Location = new System.Drawing.Point(409, 313);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(75, 23);
            this.Cancelbutton.TabIndex = 3;
            this.Cancelbutton.Text = "Cancel";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            this.Cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(328, 313);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(75, 23);
            this.NextButton.TabIndex = 2;
            this.NextButton.Text = "Next >";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // BackButton
            // 
            this.BackButton.Enabled = false;
            this.BackButton.Location = new System.Drawing.Point(247, 314);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(75, 23);
            this.BackButton.TabIndex = 1;
            this.BackButton.Text = "< Back";
            this.BackButton.UseVisualStyleBackColor = true;
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(496, 310);
            this.mainPanel.TabIndex = 3;
            // 
            // darkline
            // 
            this.darkline.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.darkline.Dock = System.Windows.Forms.DockStyle.Top;
            this.darkline.Location = new System.Drawing.Point(0, 310);
            this.darkline.Name = "darkline";
            this.darkline.Size = new System.Drawing.Size(496, 1);
            this.darkline.TabIndex = 4;
            // 
            // brightline
            // 
            this.brightline.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.brightline.Dock = System.Windows.Forms.DockStyle.Top;
            this.brightline.Location = new System.Drawing.Point(0, 311);
            this.brightline.Name = "brightline";
            this.brightline.Size = new System.Drawing.Size(496, 1);
            this.brightline.TabIndex = 5;
            // 
            // ImportTableWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(496, 340);
            this.ControlBox = false;
            this.Controls.Add(this.brightline);
            this.Controls.Add(this.darkline);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.Cancelbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportTableWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Table Wizard";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button Cancelbutton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button BackButton;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel darkline;
        private System.Windows.Forms.Panel brightline;
    }
}
