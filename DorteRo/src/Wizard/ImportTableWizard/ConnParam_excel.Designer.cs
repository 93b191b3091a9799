namespace DorteRo.Wizard.ImportTableWizard
{
    partial class ConnParam_excel
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.xlsFileNameTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "File";
            // 
            // xlsFileNameTextBox
            // 
            this.xlsFileNameTextBox.Location = new System.Drawing.Point(71, 12);
            this.xlsFileNameTextBox.Name = "xlsFileNameTextBox";
            this.xlsFileNameTextBox.Size = new System.Drawing.Size(268, 20);
            this.xlsFileNameTextBox.TabIndex = 2;
            this.xlsFileNameTextBox.TextChanged += new System.EventHandler(this.textBoxValuesChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(345, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Browse...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Microsoft Excel Workbooks|*.xls; *.xlsx; *.xlsb";
            this.openFileDialog1.Tag = "Open";
            // 
            // ConnParam_excel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.xlsFileNameTextBox);
            this.Controls.Add(this.label2);
            this.Name = "ConnParam_excel";
            this.Size = new System.Drawing.Size(486, 241);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ConnParam_excel_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox xlsFileNameTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        #endregion
    }
}
