/*
 * Starts the Windows Forms app with visual styles on and runs the user-data form as its main
 * window.
 */
using System;
using System.Windows.Forms;

namespace BrivaVia.Vt.Client.UI
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UserDataForm());
        }
    }
}
