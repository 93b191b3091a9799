namespace DorteRo.ResultReport.ClusterReport
{
    partial class ReportDataViewer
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
            this.btn_colsel = new System.Windows.Forms.Button();
            this.pan_colselection = new System.Windows.Forms.Panel();
            this.clb_colselection = new System.Windows.Forms.CheckedListBox();
            this.radioButtonClean = new System.Windows.Forms.RadioButton();
            this.radioButtonRaw = new System.Windows.Forms.RadioButton();
            this.dgv_data = new System.Windows.Forms.DataGridView();
            this.groupBox1.SuspendLayout();
            this.pan_colselection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btn_colsel);
            this.groupBox1.Controls.Add(this.pan_colselection);
            this.groupBox1.Controls.Add(this.radioButtonClean);
            this.groupBox1.Controls.Add(this.radioButtonRaw);
            this.groupBox1.Controls.Add(this.dgv_data);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(411, 289);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Matching results";
            // 
            // btn_colsel
            // 
            this.btn_colsel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_colsel.Location = new System.Drawing.Point(275, 16);
            this.btn_colsel.Name = "btn_colsel";
            this.btn_colsel.Size = new System.Drawing.Size(130, 23);
            this.btn_colsel.TabIndex = 4;
            this.btn_colsel.Text = "Show column selection";
            this.btn_colsel.UseVisualStyleBackColor = true;
            this.btn_colsel.Click += new System.EventHandler(this.btn_colsel_Click);
            // 
            // pan_colselection
            // 
            this.pan_colselection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pan_colselection.BackColor = System.Drawing.SystemColors.Window;
            this.pan_colselection.Controls.Add(this.clb_colselection);
            this.pan_colselection.Location = new System.Drawing.Point(165, 42);
            this.pan_colselection.Name = "pan_colselection";
            this.pan_colselection.Size = new System.Drawing.Size(240, 241);
            this.pan_colselection.TabIndex = 5;
            this.pan_colselection.Visible = false;
            // 
            // clb_colselection
            // 
            this.clb_colselection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb_colselection.CheckOnClick = true;
            this.clb_colselection.FormattingEnabled = true;
            this.clb_colselection.Location = new System.Drawing.Point(3, 3);
            this.clb_colselection.Name = "clb_colselection";
            this.clb_colselection.Size = new System.Drawing.Size(234, 229);
            this.clb_colselection.TabIndex = 6;
            this.clb_colselection.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_colselection_ItemCheck);
            // 
            // radioButtonClean
            // 
            this.radioButtonClean.AutoSize = true;
            this.radioButtonClean.Enabled = false;
            this.radioButtonClean.Location = new System.Drawing.Point(59, 19);
            this.radioButtonClean.Name = "radioButtonClean";
            this.radioButtonClean.Size = new System.Drawing.Size(52, 17);
            this.radioButtonClean.TabIndex = 2;
            this.radioButtonClean.Text = "Clean";
            this.radioButtonClean.UseVisualStyleBackColor = true;
            this.radioButtonClean.CheckedChanged += new System.EventHandler(this.radioButtonClean_CheckedChanged);
            // 
            // radioButtonRaw
            // 
            this.radioButtonRaw.AutoSize = true;
            this.radioButtonRaw.Checked = true;
            this.radioButtonRaw.Enabled = false;
            this.radioButtonRaw.Location = new System.Drawing.Point(6, 19);
            this.radioButtonRaw.Name = "radioButtonRaw";
            this.radioButtonRaw.Size = new System.Drawing.Size(47, 17);
            this.radioButtonRaw.TabIndex = 1;
            this.radioButtonRaw.TabStop = true;
            this.radioButtonRaw.Text = "Raw";
            this.radioButtonRaw.UseVisualStyleBackColor = true;
            // 
            // dgv_data
            // 
            this.dgv_data.AllowUserToAddRows = false;
            this.dgv_data.AllowUserToDeleteRows = false;
            this.dgv_data.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_data.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_data.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_data.Location = new System.Drawing.Point(6, 42);
            this.dgv_data.Name = "dgv_data";
            this.dgv_data.Size = new System.Drawing.Size(399, 241);
            this.dgv_data.TabIndex = 5;
            this.dgv_data.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv_data_CellFormatting);
            // 
            // ReportDataViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ReportDataViewer";
            this.Size = new System.Drawing.Size(417, 295);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pan_colselection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgv_data;
        private System.Windows.Forms.RadioButton radioButtonClean;
        private System.Windows.Forms.RadioButton radioButtonRaw;
        private System.Windows.Forms.Button btn_colsel;
        private System.Windows.Forms.Panel pan_colselection;
        private System.Windows.Forms.CheckedListBox clb_colselection;
    }
}
