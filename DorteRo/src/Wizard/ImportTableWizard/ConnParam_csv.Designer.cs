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
            this.firstLineHeaderCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.seperatorTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.enclosureTextBox = new System.Windows.Forms.TextBox();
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
            // firstLineHeaderCheckBox
            // 
            this.firstLineHeaderCheckBox.AutoSize = true;
            this.firstLineHeaderCheckBox.Checked = true;
            this.firstLineHeaderCheckBox.Location = new System.Drawing.Point(71, 38);
            this.firstLineHeaderCheckBox.Name = "firstLineHeaderCheckBox";
            this.firstLineHeaderCheckBox.Size = new System.Drawing.Size(120, 17);
            this.firstLineHeaderCheckBox.TabIndex = 5;
            this.firstLineHeaderCheckBox.Text = "First line is header";
            this.firstLineHeaderCheckBox.CheckedChanged += new System.EventHandler(this.textBoxValuesChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Separator";
            // 
            // seperatorTextBox
            // 
            this.seperatorTextBox.Location = new System.Drawing.Point(71, 64);
            this.seperatorTextBox.MaxLength = 1;
            this.seperatorTextBox.Name = "seperatorTextBox";
            this.seperatorTextBox.Size = new System.Drawing.Size(30, 20);
            this.seperatorTextBox.TabIndex = 7;
            this.seperatorTextBox.Text = ";";
            this.seperatorTextBox.TextChanged += new System.EventHandler(this.textBoxValuesChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(120, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Enclosure";
            // 
            // enclosureTextBox
            // 
            this.enclosureTextBox.Location = new System.Drawing.Point(180, 64);
            this.enclosureTextBox.MaxLength = 1;
            this.enclosureTextBox.Name = "enclosureTextBox";
            this.enclosureTextBox.Size = new System.Drawing.Size(30, 20);
            this.enclosureTextBox.TabIndex = 9;
            this.enclosureTextBox.Text = "\"";
            this.enclosureTextBox.TextChanged += new System.EventHandler(this.textBoxValuesChanged);
            // 
            // ConnParam_csv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.enclosureTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.seperatorTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.firstLineHeaderCheckBox);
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
        private System.Windows.Forms.CheckBox firstLineHeaderCheckBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox seperatorTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox enclosureTextBox;
        #endregion
    }
}
