/*
 * Checks the order in which UserData reads login files and its rules for saving, using real files
 * in the folders that LoginFiles prepares.
 */
using System.IO;
using BrivaVia.Vt.Client.Common;
using Xunit;

namespace BrivaVia.Vt.Client.Tests
{
    public class UserDataTests : LoginFiles
    {
        [Fact]
        public void GetUserDataPrefersTheCurrentLoginAndFallsBackToTheCommonOne()
        {
            WriteLogin(UserData.CommonUserDataPath, "alla", "två");
            WriteLogin(UserData.CurrentUserDataPath, "anna", "ett");
            Assert.Equal("anna", UserData.GetUserData().UserName);

            // The current file now has no UserName, so GetUserData is expected to fall back to the
            // common file.
            WriteFile(UserData.CurrentUserDataPath, "<UserData><Password>ett</Password></UserData>");
            var userData = UserData.GetUserData();
            Assert.Equal("alla", userData.UserName);
            // The password also comes from the common file, not "ett" from the current one, so the
            // fallback takes the whole login.
            Assert.Equal("två", userData.Password);
        }

        [Fact]
        public void SaveUserDataWritesNothingWhenTheLoginIsUnchanged()
        {
            // The XML comment would be lost if the file were written again, so unchanged text
            // shows that nothing was written.
            const string text = "<!-- kept --><UserData><UserName>anna</UserName><Password>ett</Password></UserData>";
            WriteFile(UserData.CurrentUserDataPath, text);

            Assert.False(UserData.SaveUserData(new UserData { UserName = "anna", Password = "ett" }));
            Assert.Equal(text, File.ReadAllText(UserData.CurrentUserDataPath));
        }

        [Fact]
        public void SaveUserDataStoresAnEmptyLoginAsNoValue()
        {
            WriteLogin(UserData.CurrentUserDataPath, "anna", "ett");

            // SaveUserData returns true here because the login changed. The empty strings then
            // read back as null.
            Assert.True(UserData.SaveUserData(new UserData { UserName = "", Password = "" }));
            var saved = UserData.ReadXmlFile();
            Assert.Null(saved.UserName);
            Assert.Null(saved.Password);
        }
    }
}
