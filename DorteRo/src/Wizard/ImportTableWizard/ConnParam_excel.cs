/*
 * Collects an Excel workbook path for the import wizard and stores an OLE DB connection string for
 * it on the shared connection. Edits to the path box and every repaint run textBoxValuesChanged,
 * which rebuilds the string and enables Next only while a path is present. The Browse button fills
 * in the path from the file dialog.
 */
using System;
using System.Windows.Forms;
using DorteRo.DMT_OLEDB;
namespace DorteRo.Wizard.ImportTableWizard
{
    public partial class ConnParam_excel : ConnectionParamUserControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        string provider;
        public ConnParam_excel(System.Windows.Forms.Button _nextbutton,TableConnectionFieldSet _currentconnection)
        {
            provider=SelectConnectionType.FindProvider();
           
            
            InitializeComponent();
            nextButton = _nextbutton;
            currentConnection = _currentconnection;
            Oledbtype = DatabaseType.EXCEL;
        }        

        private void textBoxValuesChanged(object sender, EventArgs e)
        {
            if (xlsFileNameTextBox.Text.Length>0)
            {
                currentConnection.ConnectionString = buildConnectionString(); 
                nextButton.Enabled = true;
            }
            else
            {
                nextButton.Enabled = false;
            }
        }
        private string buildConnectionString()
        {
            // Only the ending of the text is checked. "r.xlsx" and "r.xlsb" get the Excel 12.0 Xml
            // properties, and anything else, such as "r.xls", gets Excel 8.0. Both set HDR=NO, so
            // the first row is read as data.
            if (xlsFileNameTextBox.Text.EndsWith("xlsx")|| xlsFileNameTextBox.Text.EndsWith("xlsb"))
            {
             return  "Provider=" + provider + ";Data Source=" + xlsFileNameTextBox.Text + ";Extended Properties=\"Excel 12.0 Xml;HDR=NO\"";   
            }
            else
            {
                return "Provider=" + provider + ";Data Source=" + xlsFileNameTextBox.Text + ";Extended Properties=\"Excel 8.0;HDR=NO;\"";
            }
        }

        private void ConnParam_excel_Paint(object sender, PaintEventArgs e)
        {
            // Rechecking on each paint keeps Next's enabled state in step with the path whenever
            // the page is drawn.
            textBoxValuesChanged(this, null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                xlsFileNameTextBox.Text = openFileDialog1.FileName;
                nextButton.Focus();
               
            }

        }
    }
}
