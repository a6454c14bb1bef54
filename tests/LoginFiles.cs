/*
 * Prepares each test's login files and cleans them up afterwards, and gives tests helpers to write
 * login files and find controls by name. The base constructor sets a process-wide environment
 * variable, and the all-users file sits at one fixed path. Because of this, the assembly turns off
 * parallel test runs, so tests cannot overwrite each other's files or settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BrivaVia.Vt.Client.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrivaVia.Vt.Client.Tests
{
    /// <summary>
    /// Points the current user's login file into a new temporary folder and removes the
    /// all-users file after each test.
    /// </summary>
    public abstract class LoginFiles : IDisposable
    {
        /// <summary>
        /// xUnit makes a new test class instance for each test, so each test gets its own random
        /// folder name.
        /// </summary>
        private readonly string configHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected LoginFiles()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        }

        public void Dispose()
        {
            File.Delete(UserData.CommonUserDataPath);
            // A test that writes no current login never creates this folder, and Directory.Delete
            // throws on a folder that does not exist.
            if (Directory.Exists(configHome)) {
                Directory.Delete(configHome, true);
            }
        }

        protected static void WriteLogin(string path, string userName, string password)
        {
            // The values go into the XML as they are, so they must contain no '<' or '&' if the
            // file is to parse.
            WriteFile(path, "<UserData><UserName>" + userName + "</UserName><Password>" + password + "</Password></UserData>");
        }

        protected static void WriteFile(string path, string text)
        {
            // CreateDirectory does nothing when the folder already exists, so a second write to
            // the same path also works.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, text);
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            // The true argument also searches controls nested in containers. An unknown name
            // throws IndexOutOfRangeException, and a control of another type throws
            // InvalidCastException.
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
