/*
 * Shows text-check results for a piece of text in one reusable WinForms window that hosts a
 * WebBrowser. ShowResult escapes the caller's text and add-in details into a form body, creates or
 * restores the shared window, shows a wait image and POSTs the body to a fixed service URL. The
 * Load handler gives a new window the working-area height and right-aligns it. DocumentCompleted
 * then swaps the wait image for the loaded page.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using BrivaVia.Vt.Client.Common.Api;

namespace BrivaVia.Vt.Client.UI
{
    public class VtBrowserForm : Form
    {
        /// <summary>
        /// Target of the POST built in ShowResult.
        /// </summary>
        private const string VtUrl = "https://www.textcheck-service.example/integration/msword/html";

        /// <summary>
        /// One shared window, reused until the user closes it, then recreated.
        /// </summary>
        private static VtBrowserForm vtBrowserWindow;

        /// <summary>
        /// Released in Dispose only when it has been set.
        /// </summary>
        private IContainer components;
        private WebBrowser vtWebBrowser;
        private PictureBox waitPictureBox;

        public VtBrowserForm()
        {
            InitializeComponent();
        }

        public static void ShowResult(HtmlApi htmlApi)
        {
            // An empty or null text shows a message and opens no window.
            var rawText = System.Net.WebUtility.UrlEncode(htmlApi.RawText ?? string.Empty);
            if (rawText == String.Empty) {
                MessageBox.Show("Det finns ingen text att validera. Skriv in en text och försök igen.", "Valideratext", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Percent-escaped so &, = or spaces cannot split the form body, e.g. "a&b" becomes
            // "a%26b". Null becomes an empty field.
            var applicationName = Uri.EscapeDataString(htmlApi.ApplicationName ?? string.Empty);
            var applicationVersion = Uri.EscapeDataString(htmlApi.ApplicationVersion ?? string.Empty);
            var userName = Uri.EscapeDataString(htmlApi.UserName ?? string.Empty);
            var userPassword = Uri.EscapeDataString(htmlApi.UserPassword ?? string.Empty);
            var addInPublisher = Uri.EscapeDataString(htmlApi.AddInPublisher ?? string.Empty);
            var addInName = Uri.EscapeDataString(htmlApi.AddInName ?? string.Empty);
            var addInVersion = Uri.EscapeDataString(htmlApi.AddInVersion ?? string.Empty);

            // Closing a non-modal form disposes it, so IsDisposed leads to a fresh instance. An
            // open but minimized window is restored instead of replaced.
            if (vtBrowserWindow == null || vtBrowserWindow.IsDisposed) {
                vtBrowserWindow = new VtBrowserForm();
            } else if (vtBrowserWindow.WindowState == FormWindowState.Minimized) {
                vtBrowserWindow.WindowState = FormWindowState.Normal;
            }

            // Uses the unescaped name, so a null name gives the title "Valideratext - ".
            vtBrowserWindow.Text = "Valideratext - " + htmlApi.ApplicationName;

            // Must precede Navigate: the wait image stays until DocumentCompleted swaps it.
            vtBrowserWindow.vtWebBrowser.Visible = false;
            vtBrowserWindow.waitPictureBox.Visible = true;
            vtBrowserWindow.Show();
            vtBrowserWindow.Focus();

            // Placeholders 0 to 7 match, in order, the eight escaped values passed to
            // String.Format below, so a new field must be added to both.
            const string postData = "RawText={0}&ApplicationName={1}&ApplicationVersion={2}&UserName={3}&UserPassword={4}&AddInPublisher={5}&AddInName={6}&AddInVersion={7}";
            var encodedPostData = String.Format(postData, rawText, applicationName, applicationVersion, userName, userPassword, addInPublisher, addInName, addInVersion);
            // UTF-8 to match the header's charset; passing a body makes Navigate POST.
            var bytes = Encoding.UTF8.GetBytes(encodedPostData);
            // A null target frame loads the response into this control. The header string declares
            // the body's content type.
            vtBrowserWindow.vtWebBrowser.Navigate(VtUrl, null, bytes, "Content-Type: application/x-www-form-urlencoded; charset=utf-8");
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so it runs once per new instance before the first
        /// display. StartPosition is Manual, so these coordinates are kept.
        /// </summary>
        private void VtBrowserFormLoad(object sender, EventArgs e)
        {
            // Justera höjd och placera till höger
            Height = Screen.PrimaryScreen.WorkingArea.Height;
            // Right-aligns the window; e.g. 1280 - 857 = 423. Max keeps the left edge on screen
            // for wider windows.
            Left = Math.Max(Screen.PrimaryScreen.WorkingArea.Width - Width, 0);
        }

        /// <summary>
        /// Can fire several times per navigation; only the first swaps the views.
        /// </summary>
        private void vtWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Visa resultatet när det finns.
            if (vtBrowserWindow.vtWebBrowser.Visible) return;

            // The next ShowResult call hides the page and shows the wait image again before it
            // navigates.
            vtBrowserWindow.waitPictureBox.Visible = false;
            vtBrowserWindow.vtWebBrowser.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The browser fills the client area, and the wait image docks at the top, hidden until
        /// ShowResult. Script errors and the browser's context menu are turned off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VtBrowserForm));
            this.vtWebBrowser = new System.Windows.Forms.WebBrowser();
            this.waitPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // vtWebBrowser
            //
            this.vtWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vtWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.vtWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.vtWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.vtWebBrowser.Name = "vtWebBrowser";
            this.vtWebBrowser.ScriptErrorsSuppressed = true;
            this.vtWebBrowser.Size = new System.Drawing.Size(841, 886);
            this.vtWebBrowser.TabIndex = 0;
            this.vtWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.vtWebBrowser_DocumentCompleted);
            //
            // waitPictureBox
            //
            this.waitPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.waitPictureBox.ErrorImage = null;
            this.waitPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("waitPictureBox.Image")));
            this.waitPictureBox.Location = new System.Drawing.Point(0, 0);
            this.waitPictureBox.Name = "waitPictureBox";
            this.waitPictureBox.Size = new System.Drawing.Size(841, 243);
            this.waitPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.waitPictureBox.TabIndex = 1;
            this.waitPictureBox.TabStop = false;
            this.waitPictureBox.UseWaitCursor = true;
            this.waitPictureBox.Visible = false;
            //
            // VtBrowserForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(841, 886);
            this.Controls.Add(this.waitPictureBox);
            this.Controls.Add(this.vtWebBrowser);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VtBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "VtBrowserForm";
            this.Load += new System.EventHandler(this.VtBrowserFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
