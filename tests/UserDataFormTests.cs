/*
 * Drives UserDataForm through its named controls. Each test first writes login files with the
 * LoginFiles helpers, then shows the form, fills or reads its text boxes and clicks its buttons.
 * It then checks what the form displays and what ends up on disk.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BrivaVia.Vt.Client.Common;
using BrivaVia.Vt.Client.UI;
using Xunit;

namespace BrivaVia.Vt.Client.Tests
{
    public class UserDataFormTests : LoginFiles
    {
        [Fact]
        public void ShowsCurrentLoginEditableAndCommonLoginReadOnlyWithItsPath()
        {
            WriteLogin(UserData.CurrentUserDataPath, "anna", "ett");
            WriteLogin(UserData.CommonUserDataPath, "alla", "två");
            using (var form = new UserDataForm()) {
                // Show raises the form's Load event, so anything the form sets up there is in
                // place before the boxes are read.
                form.Show();
                Assert.Equal("anna", Find<TextBox>(form, "currentUserNameTextBox").Text);
                Assert.Equal("ett", Find<TextBox>(form, "currentPasswordTextBox").Text);
                Assert.False(Find<TextBox>(form, "currentUserNameTextBox").ReadOnly);
                Assert.Equal("alla", Find<TextBox>(form, "commonUserNameTextBox").Text);
                Assert.Equal("två", Find<TextBox>(form, "commonPasswordTextBox").Text);
                Assert.True(Find<TextBox>(form, "commonUserNameTextBox").ReadOnly);
                Assert.True(Find<TextBox>(form, "commonPasswordTextBox").ReadOnly);
                Assert.Equal(UserData.CommonUserDataPath, Find<TextBox>(form, "commonUserDataPathTextBox").Text);
            }
        }

        [Fact]
        public void BrokenCommonFileShowsItsErrorUnderThePath()
        {
            // The XML breaks off after an opening tag, so reading this file must fail.
            WriteFile(UserData.CommonUserDataPath, "<UserData><UserName>");
            using (var form = new UserDataForm()) {
                form.Show();
                // Lines splits the box text at line breaks. The path is expected on the first line
                // and the error text on the second.
                var lines = Find<TextBox>(form, "commonUserDataPathTextBox").Lines;
                Assert.Equal(UserData.CommonUserDataPath, lines[0]);
                Assert.StartsWith("Fel i filen: ", lines[1]);
                // When the common file cannot be read, its user name box stays empty.
                Assert.Equal("", Find<TextBox>(form, "commonUserNameTextBox").Text);
            }
        }

        [Fact]
        public void SparaSavesTheTrimmedLoginAndCloses()
        {
            var form = new UserDataForm();
            form.Show();
            // The spaces around the values check that saving trims them, so "  bertil " is stored
            // as "bertil".
            Find<TextBox>(form, "currentUserNameTextBox").Text = "  bertil ";
            Find<TextBox>(form, "currentPasswordTextBox").Text = " hemligt  ";
            Find<Button>(form, "OkButton").PerformClick();

            var saved = UserData.ReadXmlFile();
            Assert.Equal("bertil", saved.UserName);
            Assert.Equal("hemligt", saved.Password);
            Assert.True(form.IsDisposed);
        }

        [Theory]
        [InlineData("bertil", "", "currentPasswordTextBox", "Lösenord måste anges.")]
        [InlineData("", "hemligt", "currentUserNameTextBox", "Användarnamn måste anges.")]
        public void HalfFilledLoginFailsValidationOnTheEmptyField(string userName, string password, string emptyField, string error)
        {
            using (var form = new UserDataForm()) {
                form.Show();
                Find<TextBox>(form, "currentUserNameTextBox").Text = userName;
                Find<TextBox>(form, "currentPasswordTextBox").Text = password;

                // ValidateChildren runs the Validating handlers of the child controls and returns
                // false when any of them cancels.
                Assert.False(form.ValidateChildren());
                // The error provider is a private field, so it is read by reflection. If the field
                // is renamed, GetField returns null and this line throws.
                var errorProvider = (ErrorProvider)typeof(UserDataForm).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(error, errorProvider.GetError(Find<TextBox>(form, emptyField)));
                // Failed validation must leave no current login file behind.
                Assert.False(File.Exists(UserData.CurrentUserDataPath));
            }
        }

        [Fact]
        public void AvbrytClosesWithoutSaving()
        {
            // Like the save test, this one skips using because Avbryt is expected to close and
            // dispose the form.
            var form = new UserDataForm();
            form.Show();
            Find<TextBox>(form, "currentUserNameTextBox").Text = "bertil";
            Find<TextBox>(form, "currentPasswordTextBox").Text = "hemligt";
            Find<Button>(form, "cancelButton").PerformClick();

            Assert.True(form.IsDisposed);
            Assert.False(File.Exists(UserData.CurrentUserDataPath));
        }
    }
}
