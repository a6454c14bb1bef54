using System;
using System.Linq;
using System.Windows.Forms;
using BrivaVia.Vt.Client.Common;
using BrivaVia.Vt.Client.Common.Api;
using BrivaVia.Vt.Client.UI;

namespace BrivaVia.Vt.Client.Example
{
    /// <summary>
    /// Plays a calling add-in's part: sends the text on the command line to the text check with the
    /// saved login, then waits until the result window is closed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var userData = UserData.GetUserData() ?? new UserData();
            VtBrowserForm.ShowResult(new HtmlApi {
                RawText = String.Join(" ", args),
                ApplicationName = "BrivaViaVtClientExample",
                ApplicationVersion = "1.0",
                AddInName = "BrivaViaVtClientExample",
                AddInPublisher = "BrivaVia",
                AddInVersion = "1.0",
                UserName = userData.UserName,
                UserPassword = userData.Password
            });
            // No window opens when there is no text: ShowResult has shown its message.
            var vtBrowserWindow = Application.OpenForms.OfType<VtBrowserForm>().FirstOrDefault();
            if (vtBrowserWindow != null) {
                Application.Run(vtBrowserWindow);
            }
        }
    }
}
