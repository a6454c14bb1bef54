/*
 * Checks that ShowResult opens a single VtBrowserForm in its waiting state and reuses that window
 * when it is called again. The class does not derive from LoginFiles, so it touches no login
 * files.
 */
using System.Linq;
using System.Windows.Forms;
using BrivaVia.Vt.Client.Common.Api;
using BrivaVia.Vt.Client.UI;
using Xunit;

namespace BrivaVia.Vt.Client.Tests
{
    public class VtBrowserFormTests
    {
        [Fact]
        public void ShowResultOpensOneReusedWindowThatWaitsForTheResult()
        {
            var htmlApi = new HtmlApi { RawText = "En text & mer", ApplicationName = "Ordbehandlare" };
            VtBrowserForm.ShowResult(htmlApi);
            var window = Application.OpenForms.OfType<VtBrowserForm>().Single();
            try {
                Assert.EndsWith("Ordbehandlare", window.Text);
                // While the result is pending, the wait picture is shown and the browser is
                // hidden.
                Assert.True(LoginFiles.Find<PictureBox>(window, "waitPictureBox").Visible);
                Assert.False(LoginFiles.Find<WebBrowser>(window, "vtWebBrowser").Visible);

                // The second call sends a 70000-character text, and it must still reuse the same
                // window.
                htmlApi.RawText = new string('a', 70000);
                VtBrowserForm.ShowResult(htmlApi);
                Assert.Same(window, Application.OpenForms.OfType<VtBrowserForm>().Single());
            } finally {
                // The window is closed in finally, so a failed assert does not leave it open for
                // later tests.
                window.Close();
            }
        }
    }
}
