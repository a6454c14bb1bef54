/*
 * Edits the login details that apply to the current user, and shows the login details for all
 * users read-only. The constructor loads two UserData objects, one for all users and one for the
 * current user. The Load handler binds them to the text boxes. Spara trims the current user's
 * fields, runs the Validating handlers and saves only the current user's data. Those handlers
 * require that a user name and a password be given together or both left empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrivaVia.Vt.Client.Common;

namespace BrivaVia.Vt.Client.UI
{
    public class UserDataForm : Form
    {
        private readonly UserData commonUserData;
        private readonly UserData currentUserData;
        private IContainer components;
        private GroupBox currentUserDataGroupBox;
        private GroupBox commonUserDataGroupBox;
        private GroupBox userCredentialsGroupBox;
        private TextBox currentPasswordTextBox;
        private Label currentPasswordLabel;
        private TextBox currentUserNameTextBox;
        private Label currentUserNameLabel;
        private TextBox commonPasswordTextBox;
        private Label commonPasswordLabel;
        private TextBox commonUserNameTextBox;
        private Label commonUserNameLabel;
        private BindingSource currentUserDataBindingSource;
        private BindingSource commonUserDataBindingSource;
        private Button cancelButton;
        private Button OkButton;
        private Label commonUserInfoLabel;
        private TextBox commonUserDataPathTextBox;
        private Label currentUserInfoLabel;
        private ErrorProvider errorProvider1;

        public UserDataForm()
        {
            InitializeComponent();
            // If either read returns null, an empty UserData is used, so the Load handler never
            // binds null.
            commonUserData = UserData.ReadXmlFile(true) ?? new UserData();
            currentUserData = UserData.ReadXmlFile(false) ?? new UserData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDataForm));
            this.currentUserDataGroupBox = new System.Windows.Forms.GroupBox();
            this.currentUserInfoLabel = new System.Windows.Forms.Label();
            this.currentPasswordTextBox = new System.Windows.Forms.TextBox();
            this.currentUserDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.currentPasswordLabel = new System.Windows.Forms.Label();
            this.currentUserNameTextBox = new System.Windows.Forms.TextBox();
            this.currentUserNameLabel = new System.Windows.Forms.Label();
            this.commonUserDataGroupBox = new System.Windows.Forms.GroupBox();
            this.commonUserDataPathTextBox = new System.Windows.Forms.TextBox();
            this.commonUserInfoLabel = new System.Windows.Forms.Label();
            this.commonPasswordTextBox = new System.Windows.Forms.TextBox();
            this.commonUserDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.commonPasswordLabel = new System.Windows.Forms.Label();
            this.commonUserNameTextBox = new System.Windows.Forms.TextBox();
            this.commonUserNameLabel = new System.Windows.Forms.Label();
            this.userCredentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.currentUserDataGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currentUserDataBindingSource)).BeginInit();
            this.commonUserDataGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commonUserDataBindingSource)).BeginInit();
            this.userCredentialsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            //
            // currentUserDataGroupBox
            //
            this.currentUserDataGroupBox.Controls.Add(this.currentUserInfoLabel);
            this.currentUserDataGroupBox.Controls.Add(this.currentPasswordTextBox);
            this.currentUserDataGroupBox.Controls.Add(this.currentPasswordLabel);
            this.currentUserDataGroupBox.Controls.Add(this.currentUserNameTextBox);
            this.currentUserDataGroupBox.Controls.Add(this.currentUserNameLabel);
            this.currentUserDataGroupBox.Location = new System.Drawing.Point(21, 29);
            this.currentUserDataGroupBox.Name = "currentUserDataGroupBox";
            this.currentUserDataGroupBox.Size = new System.Drawing.Size(379, 125);
            this.currentUserDataGroupBox.TabIndex = 0;
            this.currentUserDataGroupBox.TabStop = false;
            this.currentUserDataGroupBox.Text = "Inloggning för aktuell anvädare";
            //
            // currentUserInfoLabel
            //
            this.currentUserInfoLabel.AutoSize = true;
            this.currentUserInfoLabel.Location = new System.Drawing.Point(6, 84);
            this.currentUserInfoLabel.Name = "currentUserInfoLabel";
            this.currentUserInfoLabel.Size = new System.Drawing.Size(314, 26);
            this.currentUserInfoLabel.TabIndex = 4;
            this.currentUserInfoLabel.Text = "Denna inloggning har prioritet över den för alla användare nedan.\r\nOm uppgifterna" +
                " är tomma används inloggning för alla användare.";
            //
            // currentPasswordTextBox
            //
            this.currentPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.currentUserDataBindingSource, "Password", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.currentPasswordTextBox.Location = new System.Drawing.Point(96, 51);
            this.currentPasswordTextBox.Name = "currentPasswordTextBox";
            this.currentPasswordTextBox.Size = new System.Drawing.Size(260, 20);
            this.currentPasswordTextBox.TabIndex = 3;
            this.currentPasswordTextBox.UseSystemPasswordChar = true;
            this.currentPasswordTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.currentPasswordTextBox_Validating);
            //
            // currentUserDataBindingSource
            //
            this.currentUserDataBindingSource.DataSource = typeof(UserData);
            //
            // currentPasswordLabel
            //
            this.currentPasswordLabel.AutoSize = true;
            this.currentPasswordLabel.Location = new System.Drawing.Point(6, 54);
            this.currentPasswordLabel.Name = "currentPasswordLabel";
            this.currentPasswordLabel.Size = new System.Drawing.Size(51, 13);
            this.currentPasswordLabel.TabIndex = 1;
            this.currentPasswordLabel.Text = "Lösenord";
            //
            // currentUserNameTextBox
            //
            this.currentUserNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.currentUserDataBindingSource, "UserName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.currentUserNameTextBox.Location = new System.Drawing.Point(96, 25);
            this.currentUserNameTextBox.Name = "currentUserNameTextBox";
            this.currentUserNameTextBox.Size = new System.Drawing.Size(260, 20);
            this.currentUserNameTextBox.TabIndex = 2;
            this.currentUserNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.currentUserNameTextBox_Validating);
            //
            // currentUserNameLabel
            //
            this.currentUserNameLabel.AutoSize = true;
            this.currentUserNameLabel.Location = new System.Drawing.Point(6, 28);
            this.currentUserNameLabel.Name = "currentUserNameLabel";
            this.currentUserNameLabel.Size = new System.Drawing.Size(79, 13);
            this.currentUserNameLabel.TabIndex = 0;
            this.currentUserNameLabel.Text = "Användarnamn";
            //
            // commonUserDataGroupBox
            //
            this.commonUserDataGroupBox.Controls.Add(this.commonUserDataPathTextBox);
            this.commonUserDataGroupBox.Controls.Add(this.commonUserInfoLabel);
            this.commonUserDataGroupBox.Controls.Add(this.commonPasswordTextBox);
            this.commonUserDataGroupBox.Controls.Add(this.commonPasswordLabel);
            this.commonUserDataGroupBox.Controls.Add(this.commonUserNameTextBox);
            this.commonUserDataGroupBox.Controls.Add(this.commonUserNameLabel);
            this.commonUserDataGroupBox.Location = new System.Drawing.Point(21, 172);
            this.commonUserDataGroupBox.Name = "commonUserDataGroupBox";
            this.commonUserDataGroupBox.Size = new System.Drawing.Size(379, 155);
            this.commonUserDataGroupBox.TabIndex = 1;
            this.commonUserDataGroupBox.TabStop = false;
            this.commonUserDataGroupBox.Text = "Inloggning för alla användare";
            //
            // commonUserDataPathTextBox
            //
            this.commonUserDataPathTextBox.Location = new System.Drawing.Point(9, 100);
            this.commonUserDataPathTextBox.Multiline = true;
            this.commonUserDataPathTextBox.Name = "commonUserDataPathTextBox";
            this.commonUserDataPathTextBox.ReadOnly = true;
            this.commonUserDataPathTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.commonUserDataPathTextBox.Size = new System.Drawing.Size(347, 41);
            this.commonUserDataPathTextBox.TabIndex = 6;
            //
            // commonUserInfoLabel
            //
            this.commonUserInfoLabel.AutoSize = true;
            this.commonUserInfoLabel.Location = new System.Drawing.Point(6, 84);
            this.commonUserInfoLabel.Name = "commonUserInfoLabel";
            this.commonUserInfoLabel.Size = new System.Drawing.Size(139, 13);
            this.commonUserInfoLabel.TabIndex = 4;
            this.commonUserInfoLabel.Text = "Dessa uppgifter sätts i filen: ";
            //
            // commonPasswordTextBox
            //
            this.commonPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.commonUserDataBindingSource, "Password", true));
            this.commonPasswordTextBox.Location = new System.Drawing.Point(96, 51);
            this.commonPasswordTextBox.Name = "commonPasswordTextBox";
            this.commonPasswordTextBox.ReadOnly = true;
            this.commonPasswordTextBox.Size = new System.Drawing.Size(260, 20);
            this.commonPasswordTextBox.TabIndex = 3;
            this.commonPasswordTextBox.UseSystemPasswordChar = true;
            //
            // commonUserDataBindingSource
            //
            this.commonUserDataBindingSource.DataSource = typeof(UserData);
            //
            // commonPasswordLabel
            //
            this.commonPasswordLabel.AutoSize = true;
            this.commonPasswordLabel.Location = new System.Drawing.Point(6, 54);
            this.commonPasswordLabel.Name = "commonPasswordLabel";
            this.commonPasswordLabel.Size = new System.Drawing.Size(51, 13);
            this.commonPasswordLabel.TabIndex = 2;
            this.commonPasswordLabel.Text = "Lösenord";
            //
            // commonUserNameTextBox
            //
            this.commonUserNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.commonUserDataBindingSource, "UserName", true));
            this.commonUserNameTextBox.Location = new System.Drawing.Point(96, 25);
            this.commonUserNameTextBox.Name = "commonUserNameTextBox";
            this.commonUserNameTextBox.ReadOnly = true;
            this.commonUserNameTextBox.Size = new System.Drawing.Size(260, 20);
            this.commonUserNameTextBox.TabIndex = 1;
            //
            // commonUserNameLabel
            //
            this.commonUserNameLabel.AutoSize = true;
            this.commonUserNameLabel.Location = new System.Drawing.Point(6, 28);
            this.commonUserNameLabel.Name = "commonUserNameLabel";
            this.commonUserNameLabel.Size = new System.Drawing.Size(79, 13);
            this.commonUserNameLabel.TabIndex = 0;
            this.commonUserNameLabel.Text = "Användarnamn";
            //
            // userCredentialsGroupBox
            //
            this.userCredentialsGroupBox.Controls.Add(this.commonUserDataGroupBox);
            this.userCredentialsGroupBox.Controls.Add(this.currentUserDataGroupBox);
            this.userCredentialsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.userCredentialsGroupBox.Name = "userCredentialsGroupBox";
            this.userCredentialsGroupBox.Size = new System.Drawing.Size(419, 344);
            this.userCredentialsGroupBox.TabIndex = 2;
            this.userCredentialsGroupBox.TabStop = false;
            this.userCredentialsGroupBox.Text = "Inloggningsuppgifter";
            //
            // cancelButton
            //
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(356, 371);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Avbryt";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // OkButton
            //
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(275, 371);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "Spara";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            //
            // errorProvider1
            //
            this.errorProvider1.ContainerControl = this;
            //
            // UserDataForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(443, 411);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.userCredentialsGroupBox);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Valideratext - Användarinformation";
            this.Load += new System.EventHandler(this.UserDataFormLoad);
            this.currentUserDataGroupBox.ResumeLayout(false);
            this.currentUserDataGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currentUserDataBindingSource)).EndInit();
            this.commonUserDataGroupBox.ResumeLayout(false);
            this.commonUserDataGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commonUserDataBindingSource)).EndInit();
            this.userCredentialsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Trimming first makes whitespace-only input count as empty in the Validating handlers.
        /// The OnPropertyChanged bindings push the trimmed text into currentUserData before it is
        /// saved.
        /// </summary>
        private void FixValueInput()
        {
            currentPasswordTextBox.Text = currentPasswordTextBox.Text.Trim();
            currentUserNameTextBox.Text = currentUserNameTextBox.Text.Trim();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            FixValueInput();
            // ValidateChildren runs both Validating handlers and returns false if either sets
            // Cancel.
            if (ValidateChildren()) {
                UserData.SaveUserData(currentUserData);
                Close();
            } else {
                // The button's DialogResult is OK, so it is reset to None to keep the form open if
                // it is shown as a dialog.
                DialogResult = DialogResult.None;
                MessageBox.Show("Det finns felaktigheter i formuläret. Korrigera markerade fält och försök igen.", "Valideratext", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void UserDataFormLoad(object sender, EventArgs e)
        {
            // With automatic validation off, focus can leave a field freely, and checks run only
            // through ValidateChildren when Spara is clicked.
            AutoValidate = AutoValidate.Disable;
            // The designer binds to the UserData type only; the instances created in the
            // constructor are attached here.
            commonUserDataBindingSource.DataSource = commonUserData;
            currentUserDataBindingSource.DataSource = currentUserData;
            commonUserDataPathTextBox.Text = UserData.CommonUserDataPath;
            // A read error for the all-users data is shown under its file path.
            if (!String.IsNullOrEmpty(commonUserData.ErrorMessage)) {
                commonUserDataPathTextBox.Text += Environment.NewLine + commonUserData.ErrorMessage;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void currentPasswordTextBox_Validating(object sender, CancelEventArgs e)
        {
            var currentUserName = currentUserNameTextBox.Text;
            var currentPassword = currentPasswordTextBox.Text;
            // For example, user name "anna" with an empty password fails here, while both fields
            // empty passes.
            if (currentPassword == String.Empty && currentUserName != String.Empty) {
                e.Cancel = true;
                errorProvider1.SetError(currentPasswordTextBox, "Lösenord måste anges.");
            }
        }

        private void currentUserNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            var currentUserName = currentUserNameTextBox.Text;
            var currentPassword = currentPasswordTextBox.Text;
            // This mirrors the password check: a password without a user name is rejected.
            if (currentUserName == String.Empty && currentPassword != String.Empty) {
                e.Cancel = true;
                errorProvider1.SetError(currentUserNameTextBox, "Användarnamn måste anges.");
            }
        }
    }
}
