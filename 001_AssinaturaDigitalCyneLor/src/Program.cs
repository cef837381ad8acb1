using System;
using System.Windows.Forms;

namespace AssinaturaDigital_CyneLor
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The login form is the main form, so closing it ends the application.
            Application.Run(new frmLogin());
        }
    }
}
