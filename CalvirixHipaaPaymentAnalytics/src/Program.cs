/*
 * Opens MainForm with the HipaaData connection string from the app config; a missing entry throws
 * before any window shows.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Calvirix.Hipaa.PaymentAnalytics
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(ConfigurationManager.ConnectionStrings["HipaaData"].ConnectionString));
        }
    }
}
