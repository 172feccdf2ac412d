/*
 * Removes one author's password by deleting that author's password file, but only after the
 * password typed in matches the one stored in it. The controls are built in the constructor, which
 * also works out the passwords folder under the user's application data. The click handler finds
 * the file by the lower-cased author name, checks and decodes it with MarkerText and SecretKey,
 * and compares the passwords without regard to case.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Drarotra.OftenNeededMethods;
using AlnoLia.Properties;

namespace AlnoLia
{
    // Removes the password from one author, given that author's password.
    public class frmRemovePassword : Form
    {
        public string specFldrAppData = string.Empty;
        public string passwordsDirectory = string.Empty;
        /// <summary>
        /// The key passed to beltalin.xorString both to check the marker and to decode the file, so
        /// it must match the key used when the file was written.
        /// </summary>
        public int SecretKey = 1630;
        public string MarkerText = Resources.MarkerText;
        private TextBox txtAuthor;
        private TextBox txtPassword;
        private Button btnRemove;

        public frmRemovePassword()
        {
            this.Text = "Remove Password From Particular Author";
            this.Icon = Resources.white_hands;
            this.Size = new Size(330, 180);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            Label lblAuthor = new Label();
            lblAuthor.Text = "Author:";
            lblAuthor.Location = new Point(12, 15);
            txtAuthor = new TextBox();
            txtAuthor.Location = new Point(120, 12);
            txtAuthor.Width = 180;
            Label lblPassword = new Label();
            lblPassword.Text = "Author's password:";
            lblPassword.Location = new Point(12, 50);
            txtPassword = new TextBox();
            txtPassword.Location = new Point(120, 47);
            txtPassword.Width = 180;
            txtPassword.PasswordChar = '*';
            btnRemove = new Button();
            btnRemove.Text = "Remove Password";
            btnRemove.AutoSize = true;
            btnRemove.Location = new Point(120, 85);
            btnRemove.Click += new EventHandler(btnRemove_Click);

            this.Controls.Add(lblAuthor);
            this.Controls.Add(txtAuthor);
            this.Controls.Add(lblPassword);
            this.Controls.Add(txtPassword);
            this.Controls.Add(btnRemove);
            // With this set, pressing Enter in either text box runs the removal.
            this.AcceptButton = btnRemove;

            // The folder is built from the application data path plus a fixed suffix, and the
            // passwords folder sits inside it.
            specFldrAppData += Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Drarotra\AlnoLia\";
            passwordsDirectory = Path.Combine(specFldrAppData, "passwords");
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            string authorInQuestion = txtAuthor.Text.Trim().ToLower();
            // The file name is the trimmed, lower-cased author, so "Anna " and "anna" both map to
            // "anna.dat".
            string passwordFile = Path.Combine(passwordsDirectory, authorInQuestion + ".dat");
            if (!File.Exists(passwordFile))
            {
                MessageBox.Show("Author \"" + txtAuthor.Text.Trim() + "\" doesn't have a password to remove.", "No password");
                return;
            }

            // The file is read as frmPassword and frmSessionData read it: the xored MarkerText,
            // then "author|password".
            string fileContents;
            using (StreamReader sr = new StreamReader(passwordFile))
            {
                fileContents = sr.ReadToEnd();
            }
            string passwordFromFile = string.Empty;
            // A file that is too short, or whose decoded start is not MarkerText, leaves
            // passwordFromFile empty, and the check below then rejects every password, even an
            // empty one.
            if (fileContents.Length > MarkerText.Length
                && beltalin.xorString(fileContents.Substring(0, MarkerText.Length), SecretKey) == MarkerText)
            {
                fileContents = beltalin.xorString(fileContents, SecretKey);
                // After the marker is cut off, the remainder is "author|password", for example
                // "anna|Secret"; the split gives ["anna", "Secret"], and "secret" is kept.
                fileContents = fileContents.Substring(MarkerText.Length, fileContents.Length - MarkerText.Length).Trim();
                string[] parts = fileContents.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                passwordFromFile = parts[1].Trim().ToLower();
            }

            // Both sides are trimmed and lower-cased, so the comparison ignores case and
            // surrounding spaces.
            if (passwordFromFile.Length == 0 || passwordFromFile != txtPassword.Text.Trim().ToLower())
            {
                MessageBox.Show("Sorry, but the password you specified doesn't match the one stored for author \""
                    + beltalin.authorNamePresentedWithCorrectCase(authorInQuestion) + "\".", "Invalid password");
                return;
            }

            // Deleting the file is what removes the password, because the File.Exists check above
            // treats an author without a file as having no password.
            File.Delete(passwordFile);
            MessageBox.Show("The password was removed from author \""
                + beltalin.authorNamePresentedWithCorrectCase(authorInQuestion) + "\".", "Success");
            // The dialog is closed only on success; after a failed attempt it stays open so the
            // user can try again.
            this.Close();
        }
    }
}
