namespace DorteRo.Wizard.ImportTableWizard
{
    partial class ConnParam_csv
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.csvFileNameTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.fd_csvselect = new System.Windows.Forms.OpenFileDialog();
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
            // csvFileNameTextBox
            // 
            this.csvFileNameTextBox.Location = new System.Drawing.Point(71, 12);
            this.csvFileNameTextBox.Name = "csvFileNameTextBox";
            this.csvFileNameTextBox.Size = new System.Drawing.Size(268, 20);
            this.csvFileNameTextBox.TabIndex = 2;
            this.csvFileNameTextBox.TextChanged += new System.EventHandler(this.textBoxValuesChanged);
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
            // fd_csvselect
            // 
            this.fd_csvselect.Filter = "Comma Separated Values files (*.csv; *.txt)|*.csv;*.txt|All files (*.*) | *.*";
            this.fd_csvselect.Tag = "Open";
            // 
            // ConnParam_csv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.csvFileNameTextBox);
            this.Controls.Add(this.label2);
            this.Name = "ConnParam_csv";
            this.Size = new System.Drawing.Size(486, 241);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox csvFileNameTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog fd_csvselect;
        #endregion
    }
}
