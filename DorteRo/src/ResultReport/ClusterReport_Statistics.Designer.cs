using System;
using DorteRo.Application.Strategy_Classes.Clustering;
namespace DorteRo.ResultReport
{
    public class ClusterReport_Statistics : System.Windows.Forms.UserControl
    {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.clusterStrategyNameTextBox = new System.Windows.Forms.TextBox();
            this.cleaningStrategyNameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.clusterTableTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.segmentsRecordsTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.recordsTextBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.clusterTbx = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.uniquerecsTbx = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.matchDurationTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.duplicatesFoundTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.clusterStrategyNameTextBox);
            this.groupBox1.Controls.Add(this.cleaningStrategyNameTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.clusterTableTextBox);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(241, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Config properties";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Cleaning config";
            // 
            // clusterStrategyNameTextBox
            // 
            this.clusterStrategyNameTextBox.Location = new System.Drawing.Point(103, 71);
            this.clusterStrategyNameTextBox.Name = "clusterStrategyNameTextBox";
            this.clusterStrategyNameTextBox.ReadOnly = true;
            this.clusterStrategyNameTextBox.Size = new System.Drawing.Size(132, 20);
            this.clusterStrategyNameTextBox.TabIndex = 3;
            // 
            // cleaningStrategyNameTextBox
            // 
            this.cleaningStrategyNameTextBox.Location = new System.Drawing.Point(103, 45);
            this.cleaningStrategyNameTextBox.Name = "cleaningStrategyNameTextBox";
            this.cleaningStrategyNameTextBox.ReadOnly = true;
            this.cleaningStrategyNameTextBox.Size = new System.Drawing.Size(132, 20);
            this.cleaningStrategyNameTextBox.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Matching config";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Table";
            // 
            // clusterTableTextBox
            // 
            this.clusterTableTextBox.Location = new System.Drawing.Point(103, 19);
            this.clusterTableTextBox.Name = "clusterTableTextBox";
            this.clusterTableTextBox.ReadOnly = true;
            this.clusterTableTextBox.Size = new System.Drawing.Size(132, 20);
            this.clusterTableTextBox.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Segments";
            // 
            // segmentsRecordsTextBox
            // 
            this.segmentsRecordsTextBox.Location = new System.Drawing.Point(103, 45);
            this.segmentsRecordsTextBox.Name = "segmentsRecordsTextBox";
            this.segmentsRecordsTextBox.ReadOnly = true;
            this.segmentsRecordsTextBox.Size = new System.Drawing.Size(132, 20);
            this.segmentsRecordsTextBox.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Records";
            // 
            // recordsTextBox
            // 
            this.recordsTextBox.Location = new System.Drawing.Point(103, 19);
            this.recordsTextBox.Name = "recordsTextBox";
            this.recordsTextBox.ReadOnly = true;
            this.recordsTextBox.Size = new System.Drawing.Size(132, 20);
            this.recordsTextBox.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Location = new System.Drawing.Point(250, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(247, 294);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Ratio";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.clusterTbx);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.uniquerecsTbx);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.matchDurationTextBox);
            this.groupBox3.Controls.Add(this.recordsTextBox);
            this.groupBox3.Controls.Add(this.segmentsRecordsTextBox);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.duplicatesFoundTextBox);
            this.groupBox3.Location = new System.Drawing.Point(3, 109);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(241, 175);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Statistics";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 126);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "Clusters found";
            // 
            // clusterTbx
            // 
            this.clusterTbx.Location = new System.Drawing.Point(103, 123);
            this.clusterTbx.Name = "clusterTbx";
            this.clusterTbx.ReadOnly = true;
            this.clusterTbx.Size = new System.Drawing.Size(132, 20);
            this.clusterTbx.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.Location = new System.Drawing.Point(6, 152);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "Unique records";
            // 
            // uniquerecsTbx
            // 
            this.uniquerecsTbx.Location = new System.Drawing.Point(103, 149);
            this.uniquerecsTbx.Name = "uniquerecsTbx";
            this.uniquerecsTbx.ReadOnly = true;
            this.uniquerecsTbx.Size = new System.Drawing.Size(132, 20);
            this.uniquerecsTbx.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Duration";
            // 
            // matchDurationTextBox
            // 
            this.matchDurationTextBox.Location = new System.Drawing.Point(103, 71);
            this.matchDurationTextBox.Name = "matchDurationTextBox";
            this.matchDurationTextBox.ReadOnly = true;
            this.matchDurationTextBox.Size = new System.Drawing.Size(132, 20);
            this.matchDurationTextBox.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 100);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Duplicates found";
            // 
            // duplicatesFoundTextBox
            // 
            this.duplicatesFoundTextBox.Location = new System.Drawing.Point(103, 97);
            this.duplicatesFoundTextBox.Name = "duplicatesFoundTextBox";
            this.duplicatesFoundTextBox.ReadOnly = true;
            this.duplicatesFoundTextBox.Size = new System.Drawing.Size(132, 20);
            this.duplicatesFoundTextBox.TabIndex = 6;
            // 
            // ClusterReport_Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ClusterReport_Statistics";
            this.Size = new System.Drawing.Size(500, 300);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        public ClusterReport_Statistics(Application.TableConfig _inputtableconfig, ClusterStrategy _inputstrategy, 
            int _rowcount, int _duplicaterows, int _segmentamount, String _duration, int clusters)
        {
            InitializeComponent();
            this.clusterStrategy = _inputstrategy;
            rowCount = _rowcount;
            segmentAmount = _segmentamount;
            duplicateRows = _duplicaterows;
            this.currentTable = _inputtableconfig;
            this.clusterDuration = _duration;

            PieChart = new ZedGraph.ZedGraphControl();
            PieChart.Parent = groupBox2;
            PieChart.Dock = System.Windows.Forms.DockStyle.Fill;
            PieChart.BackColor = System.Drawing.Color.Transparent;
            PieChart.Size = new System.Drawing.Size(250, 400);
            PieChart.BorderStyle = System.Windows.Forms.BorderStyle.None;
            CreateChart(PieChart);
            PieChart.Show();

            this.clusters = clusters;

            fillTextBoxes(clusterStrategy);
        }

        public void savePieChart(String _filename)
        {
            using (System.Drawing.Image _image = PieChart.GetImage())
                _image.Save(_filename, System.Drawing.Imaging.ImageFormat.Png);
        }

        private void fillTextBoxes(ClusterStrategy _input)
        {
            recordsTextBox.Text = String.Format("{0:#,0}", rowCount);
            clusterStrategyNameTextBox.Text = clusterStrategy.StratName;
            if(clusterStrategy.Data.CleaningStrat != null)
            {
                cleaningStrategyNameTextBox.Text = clusterStrategy.Data.CleaningStrat.CleanStratName;
            }
            else
            {
                cleaningStrategyNameTextBox.Text = "None";
            }
            clusterTableTextBox.Text = currentTable.TableName;
            segmentsRecordsTextBox.Text = Convert.ToString(segmentAmount);
            duplicatesFoundTextBox.Text = String.Format("{0:#,0}", duplicateRows);
            matchDurationTextBox.Text = clusterDuration;
            clusterTbx.Text = string.Format("{0:#,0}", clusters);
            uniquerecsTbx.Text = string.Format("{0:#,0}", rowCount-duplicateRows);
            
        }

        public void CreateChart(ZedGraph.ZedGraphControl zgc)
        {
            ZedGraph.GraphPane myPane = zgc.GraphPane;

            myPane.Fill = new ZedGraph.Fill(System.Drawing.Color.Transparent);

            myPane.Title.Text = "Matching overview";
            myPane.Title.FontSpec.Size = 24;
            myPane.Title.FontSpec.Family = "Tahoma";

            myPane.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.DarkGray, 45.0f);

            // Turn of the Chart fill
            myPane.Chart.Fill.Type = ZedGraph.FillType.None;

            myPane.Legend.Position = ZedGraph.LegendPos.InsideBotRight;
            myPane.Legend.FontSpec.Size = 11;
            myPane.Legend.FontSpec.Family = "Microsoft Sans Serif";
            myPane.Legend.IsHStack = true;

            ZedGraph.PieItem segment1 = myPane.AddPieSlice((rowCount - duplicateRows), System.Drawing.Color.LightBlue, System.Drawing.Color.White, 10.0f, 0.0, "Unique records: " + String.Format("{0:0.00}", (((rowCount-duplicateRows) * 100.0) / Math.Max(rowCount, 1))) + "%");
            ZedGraph.PieItem segment2 = myPane.AddPieSlice(duplicateRows, System.Drawing.Color.Salmon, System.Drawing.Color.White, 10.0f, 0.0, "Possible duplicate records: " + String.Format("{0:0.00}", (((duplicateRows * 100.0)) / Math.Max(rowCount, 1))) + "%");

            segment1.LabelType = ZedGraph.PieLabelType.None;
            segment2.LabelType = ZedGraph.PieLabelType.None;

            zgc.AxisChange();
        }

        private Application.Strategy_Classes.Clustering.ClusterStrategy _clusterStrategy;

        private DorteRo.Application.Strategy_Classes.Clustering.ClusterStrategy clusterStrategy
        {
            get
            {
                return _clusterStrategy;
            }
            set
            {
                _clusterStrategy = value;
            }
        }
        private int _rowCount;

        private int rowCount
        {
            get
            {
                return _rowCount;
            }
            set
            {
                _rowCount = value;
            }
        }
        private int _segmentAmount;

        private int segmentAmount
        {
            get
            {
                return _segmentAmount;
            }
            set
            {
                _segmentAmount = value;
            }
        }
        private int _duplicateRows;

        private int duplicateRows
        {
            get
            {
                return _duplicateRows;
            }
            set
            {
                _duplicateRows = value;
            }
        }
        private int _clusters;

        private int clusters
        {
            get
            {
                return _clusters;
            }
            set
            {
                _clusters = value;
            }
        }
        private Application.TableConfig _currentTable;

        private Application.TableConfig currentTable
        {
            get
            {
                return _currentTable;
            }
            set
            {
                _currentTable = value;
            }
        }
        private String _clusterDuration;

        private String clusterDuration
        {
            get
            {
                return _clusterDuration;
            }
            set
            {
                _clusterDuration = value;
            }
        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox clusterStrategyNameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox clusterTableTextBox;
        private System.Windows.Forms.TextBox cleaningStrategyNameTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox segmentsRecordsTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox recordsTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox duplicatesFoundTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox matchDurationTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox uniquerecsTbx;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox clusterTbx;
        private ZedGraph.ZedGraphControl PieChart;

    }
}
