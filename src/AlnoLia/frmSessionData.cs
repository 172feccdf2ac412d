/*
 * Lets a user enter an author name and password, checks them against a per-author .dat file in the
 * user's application data folder, and on a match writes the pair to sessionAuthorPassword.dat.
 * frmSessionData_Load builds the folder paths, so the check can only work once Load has run. The
 * Assert button and the Return key both call the same check. The length labels and the trimming on
 * Leave act only on the text boxes. An author with no file is offered frmPassword instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Drarotra.OftenNeededMethods;
using AlnoLia.Properties;

namespace AlnoLia
{
    public partial class frmSessionData : Form
    {

        /// <summary>
        /// Stays empty until frmSessionData_Load fills it; both password file paths are built on
        /// it.
        /// </summary>
        public string specFldrAppData = string.Empty;
        public string passwordsDirectory = string.Empty;
        /// <summary>
        /// The same key is passed to every beltalin.xorString call here, both when reading author
        /// files and when writing the session file.
        /// </summary>
        public int SecretKey = 1630;
        /// <summary>
        /// Expected prefix of each file's content; its length sets where the author|password text
        /// begins.
        /// </summary>
        public string MarkerText = Resources.MarkerText;
        public string authorInQuestion = string.Empty;
        public string authorFromFile = string.Empty;
        public string oldPasswordFromFile = string.Empty;
        public string successMsg = string.Empty;
        
        public frmSessionData()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private void frmSessionData_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.white_hands;
            lblAuthorLen.Text = "Author name length: " + txtSessionAuthor.Text.Trim().Length.ToString();
            lblPasswordLen.Text = "Password length: " + txtSessionPassword.Text.Trim().Length.ToString();
            // Ends in a backslash, so Path.Combine can add the passwords folder and the session
            // file name directly to it.
            specFldrAppData += Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Drarotra\AlnoLia\";
            passwordsDirectory = Path.Combine(specFldrAppData, @"passwords");
        }

        private void assertThatCorrectSessionDataHasBeenEntered()
        {
            // Make sure both boxes have the required number of (non-spaces) characters (author:2, password:4)
            if (txtSessionAuthor.Text.Trim().Length < 2 || txtSessionPassword.Text.Trim().Length < 4)
            {
                MessageBox.Show("The Author's name must be at least two"
                    + " characters in length. The password must be at"
                    + " least four characters in length.", "Minimum length not met");
                return;
            }
            // Retrieve author name and password from file, and check
            // them. If they match, save the passwordPair to local file.
            authorInQuestion = txtSessionAuthor.Text.Trim().ToLower();
            string passwordFileFldrWithFilename = Path.Combine(passwordsDirectory,
                authorInQuestion + ".dat");
            if (File.Exists(passwordFileFldrWithFilename))
            {
                long fileLength = new System.IO.FileInfo(passwordFileFldrWithFilename).Length;
                // The file must be larger than the marker, so that some content follows the
                // marker.
                if (fileLength > this.MarkerText.Length)
                {
                    string fileContents = string.Empty;
                    using (StreamReader sr = new StreamReader(passwordFileFldrWithFilename))
                    {
                        fileContents = sr.ReadToEnd();
                    }
                    // This message appears only when the number of characters read equals the file
                    // size in bytes.
                    if (fileContents.Length == fileLength)
                    {
                        MessageBox.Show("Successfully read encrypted text from file");
                    }
                    // Only the first MarkerText.Length characters are transformed and compared, to
                    // check the file's layout before the whole content is decoded.
                    string decryptedMarker =
                        beltalin.xorString(fileContents.Substring(0, this.MarkerText.Length), this.SecretKey);
                    // If the passed marker equals the markerText constant, then
                    // go into this if statement.
                    if (decryptedMarker == this.MarkerText)
                    {
                        // The whole content is transformed, then the marker is cut off. With a
                        // 6-character marker and 15 decoded characters, Substring(6, 9) leaves the
                        // 9-character author|password text.
                        fileContents = beltalin.xorString(fileContents, this.SecretKey);
                        fileContents = fileContents.Substring(this.MarkerText.Length,
                            fileContents.Length - this.MarkerText.Length).Trim();
                        // parts[0] holds the author and parts[1] the password; RemoveEmptyEntries
                        // drops empty pieces, for example from doubled bars.
                        string[] parts = fileContents.Split(new char[] { '|' },
                            StringSplitOptions.RemoveEmptyEntries);
                        authorFromFile = parts[0].Trim().ToLower();
                        oldPasswordFromFile = parts[1].Trim().ToLower();
                        string errMsg;
                        // Both sides are lowercased, so the password match ignores case.
                        if(oldPasswordFromFile != txtSessionPassword.Text.Trim().ToLower()){
                            errMsg = "Sorry, but the password you specified doesn't match the" 
                                + " one stored for author \"" 
                                + beltalin.authorNamePresentedWithCorrectCase(authorFromFile);
                            errMsg += "\".";
                            MessageBox.Show(errMsg, "Invalid password");
                            return;
                        }
                        string appDataFile = Path.Combine(specFldrAppData, @"sessionAuthorPassword.dat");
                        string passwordPair = authorInQuestion + "|"
                            + txtSessionPassword.Text.Trim().ToLower();
                        // The marker is put in front before the transform, so the session file has
                        // the same layout as the author files.
                        passwordPair = beltalin.xorString(this.MarkerText + passwordPair, this.SecretKey);
                        successMsg = "Your session Author Name and Password were successfully logged. "
                            + "You should now be able to save or load files with this author's name.";
                        MessageBox.Show(successMsg, "Success");
                        // The file is written after the success message is shown, and the form
                        // closes only after that.
                        beltalin.saveStringToFile(passwordPair, appDataFile);
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Unexpectedly, the encrypted author/password" 
                            + " pair doesn't seem to be correctly formatted.");
                    }
                }
            }
            else
            {
                // Reached when no file exists for the lowercased author name.
                string question = "That particular author name doesn't have a password associated with it. Would" 
                    + " you like to create an author/password pair using that author name?";
                if (DialogResult.Yes == MessageBox.Show(question, "Set new author password?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    frmPassword newPasswordForm = new frmPassword();
                    newPasswordForm.ShowDialog();
                    // This form closes once the password dialog returns, whatever the user did in
                    // it.
                    this.Close();
                }
            }
        }
        
        private void btnAssert_Click(object sender, EventArgs e)
        {
            assertThatCorrectSessionDataHasBeenEntered();
        }

        private void txtSessionAuthor_TextChanged(object sender, EventArgs e)
        {
            lblAuthorLen.Text = "Author name length: " + txtSessionAuthor.Text.Trim().Length.ToString();
        }

        private void txtSessionPassword_TextChanged(object sender, EventArgs e)
        {
            lblPasswordLen.Text = "Password length: " + txtSessionPassword.Text.Trim().Length.ToString();
        }

        private void frmSessionData_KeyDown(object sender, KeyEventArgs e)
        {
            // With KeyPreview on, Return from either text box runs the check.
            if (e.KeyCode == Keys.Return)
            {
                assertThatCorrectSessionDataHasBeenEntered();
            }
        }

        private void txtSessionAuthor_Leave(object sender, EventArgs e)
        {
            // Trimming on Leave keeps the text the same as what the check and the length label
            // use.
            txtSessionAuthor.Text = txtSessionAuthor.Text.Trim();
        }

        private void txtSessionPassword_Leave(object sender, EventArgs e)
        {
            txtSessionPassword.Text = txtSessionPassword.Text.Trim();
        }
       
    }
}
