using System;
using System.Windows.Forms;

namespace ME3_CZ_Installer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. MainForm ends the process itself when it
        /// closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
