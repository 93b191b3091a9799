using System;
using System.Windows.Forms;

namespace DorteRo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. Inside namespace DorteRo, "Application" names
        /// the namespace DorteRo.Application, so the WinForms class is written in full.
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new MainForm());
        }
    }
}
