/*
 * Lets a user choose an author, reads that author's password file if one exists, and writes a new
 * password file once the entries pass their checks. On load, the form builds its application-data
 * paths and disables the password group. A one-shot timer then fills the author list from the
 * serialized tracking files. btnProceed_Click must run before btnSetPassword_Click, because it
 * sets authorInQuestion, oldPasswordFromFile and blnAuthorAlreadyPassworded, which the save path
 * reads. A password file holds MarkerText, the lowercased author, a '|' and the lowercased
 * password, passed together through beltalin.xorString with SecretKey; reading applies the same
 * call and checks for the marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Drarotra.OftenNeededMethods;
using Drarotra.Conversions.GetFilesizeDescription;
using System.IO;

namespace AlnoLia
{
    public partial class frmPassword : Form
    {
        /// <summary>
        /// Built in frmPassword_Load as the ApplicationData folder plus the Drarotra\AlnoLia
        /// subfolder; the tracking and passwords paths are then combined from it.
        /// </summary>
        public string specFldrAppData = String.Empty;
        public string passwordsDirectory = String.Empty;
        public string pathToTrackingDirectory = String.Empty;
        /// <summary>
        /// Passed to every beltalin.xorString call on both the write and read paths; the marker
        /// comparison in btnProceed_Click only matches when a file is read with the key it was
        /// written with.
        /// </summary>
        public int SecretKey = 1630;
        /// <summary>
        /// Prefix written at the start of each password file; finding it after decoding is how
        /// btnProceed_Click recognizes a file as a password file.
        /// </summary>
        public string MarkerText = Properties.Resources.MarkerText;
        /// <summary>
        /// Set by btnProceed_Click when a marked file is found; it decides whether
        /// btnSetPassword_Click demands the correct old password and the four-character minimum.
        /// </summary>
        public bool blnAuthorAlreadyPassworded;
        /// <summary>
        /// Trimmed, lowercased name from txtAuthor, used both as the file name stem and as the
        /// author stored in the file, so "John Smith" and "john smith " share one file.
        /// </summary>
        public string authorInQuestion = String.Empty;
        /// <summary>
        /// Lowercased password read from the author's file;
        /// passwordUserSuppliedForOldPasswordWasCorrect compares the old-password textbox against
        /// it.
        /// </summary>
        public string oldPasswordFromFile = String.Empty;
        public string authorFromFile = String.Empty;
        /// <summary>
        /// Filled once by timer1_Tick; the Contains check keeps each name only once before the
        /// names are copied into the sorted list box.
        /// </summary>
        private List<String> existingAuthorNames = new List<String>();

        public frmPassword()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private void btnProceed_Click(object sender, EventArgs e)
        {
            // Names shorter than two characters after trimming are rejected; the textbox MaxLength
            // of 32 enforces the upper end given in the message.
            authorInQuestion = txtAuthor.Text.Trim().ToLower();
            if (authorInQuestion.Length < 2)
            {
                MessageBox.Show("An author's name must be 2 to 32 characters in length!", "No valid name specified");
                return;
            }
            else
            {
                // The label keeps the user's casing, while authorInQuestion is lowercased for the
                // file lookup.
                lblAuthorName.Text = txtAuthor.Text.Trim();
            }

            //  Look through the passwords directory (if it is there, and try to glean whether there is a passworded
            //  file with the specified author's name.
            string authorPasswordFileName = System.IO.Path.Combine(passwordsDirectory, (authorInQuestion + ".dat"));
            if (File.Exists(authorPasswordFileName))
            {
                // Files no longer than the marker are not read at all.
                long passwordFileSize = (new System.IO.FileInfo(authorPasswordFileName).Length);
                if (passwordFileSize > MarkerText.Length)
                {
                    string encryptedTextInFile;
                    using (StreamReader sr = new StreamReader(authorPasswordFileName))
                    {
                        encryptedTextInFile = sr.ReadToEnd();
                    }
                    if (encryptedTextInFile.Length == passwordFileSize)
                    {
                        MessageBox.Show("Successfully read encrypted text from file");
                    }
                    // Decodes only the first MarkerText.Length characters, to test for the marker
                    // before decoding the whole file.
                    string encryptionPresumedAtBeginningOfFile = beltalin.xorString(encryptedTextInFile.Substring(0, MarkerText.Length), SecretKey);

                    if (encryptionPresumedAtBeginningOfFile == MarkerText)
                    {
                        // The whole text is decoded with the same call and key used when saving,
                        // then the marker is cut off and the rest is trimmed.
                        encryptedTextInFile = beltalin.xorString(encryptedTextInFile, SecretKey);
                        encryptedTextInFile = encryptedTextInFile.Substring(MarkerText.Length, encryptedTextInFile.Length - MarkerText.Length).Trim();
                        // Saved text has the form author|password, so part 0 is the author and
                        // part 1 the password; for example "john|abcd" splits into "john" and
                        // "abcd". RemoveEmptyEntries drops empty pieces such as those from a
                        // doubled '|'.
                        string[] parts = encryptedTextInFile.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        authorFromFile = parts[0].Trim().ToLower();
                        oldPasswordFromFile = parts[1].Trim().ToLower();
                        blnAuthorAlreadyPassworded = true;
                        lblPasswordOld.Enabled = true;
                        txtOldPassword.Enabled = true;
                    }
                }
            }
            else
            {
                // No file means a first-time password, so the old-password fields stay disabled
                // and values from an earlier lookup are cleared.
                blnAuthorAlreadyPassworded = false;
                lblPasswordOld.Enabled = false;
                txtOldPassword.Enabled = false;
                oldPasswordFromFile = String.Empty;
                authorFromFile = String.Empty;
            }
            // The group is enabled for new and existing authors alike; focus goes to the first
            // field the user must fill.
            grpBoxSetPassword.Enabled = true;

            if (blnAuthorAlreadyPassworded)
            {
                lblPasswordOld.Enabled = true;
                txtOldPassword.Enabled = true;
                txtOldPassword.Focus();
            }
            else
            {
                lblPasswordOld.Enabled = false;
                txtOldPassword.Enabled = false;
                txtNewPassword.Focus();
            }
        } // end btnProceed_Click(...)

        private void frmPassword_Load(object sender, EventArgs e)
        {
            //  Make sure the passwords directory is there. It should have been created by frmMain at startup.
            specFldrAppData += System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Drarotra\\AlnoLia\\";
            // specFldrAppData ends in a backslash, and Path.Combine adds the Tracking and
            // passwords subfolders under it; timer1_Tick relies on pathToTrackingDirectory having
            // been set here first.
            pathToTrackingDirectory = System.IO.Path.Combine(specFldrAppData, "Tracking");
            passwordsDirectory = System.IO.Path.Combine(specFldrAppData, "passwords");
            // Stays disabled until btnProceed_Click accepts an author name.
            grpBoxSetPassword.Enabled = false;
            // Without the passwords directory, both the author and password groups are hidden,
            // leaving only the author list visible.
            if (!Directory.Exists(passwordsDirectory))
            {
                MessageBox.Show("The passwords directory should've been created at program startup!", "Big Problem!");
                grpBoxAuthor.Visible = false;
                grpBoxSetPassword.Visible = false;
            }
        } // end frmPassword_Load(...)

        /// <summary>
        /// Returns the clsPrayerInfo deserialized from a tracking file, or a new empty one when the
        /// file is missing or deserialization throws; the caller cannot tell these cases apart.
        /// </summary>
        private clsPrayerInfo loadPrayerInfoFromTrackingFile(string pathOfTrackingFile)
        {
            clsPrayerInfo curClsPrayerInf = new clsPrayerInfo();
            if (!System.IO.File.Exists(pathOfTrackingFile))
            {
                return curClsPrayerInf;  // Will be returning presumably empty clsPrayerInfo object.
            }
            // FileShare.None blocks any other open of the file while it is being read.
            System.IO.FileStream objectFstream = new System.IO.FileStream(pathOfTrackingFile,
                                                                                System.IO.FileMode.Open,
                                                                                System.IO.FileAccess.Read,
                                                                                System.IO.FileShare.None);

            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ObjBF =
                                            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // A file holding some other type makes the cast throw, and the catch below absorbs
                // that.
                curClsPrayerInf = (clsPrayerInfo)ObjBF.Deserialize(objectFstream);
            }
            catch (Exception loadProblem)
            {
                // The message is only captured; the exception is swallowed and the empty object
                // created at the start is returned.
                string dummyString1 = loadProblem.Message;
            }
            finally
            {
                if (objectFstream != null)
                {
                    objectFstream.Close();
                }
                Cursor.Current = Cursors.Default;
            }
                return curClsPrayerInf;
        } // end loadPrayerInfoFromTrackingFile(...)

        private void txtAuthor_TextChanged(object sender, EventArgs e)
        {
            // Emptying the author box, including when btnSetPassword_Click clears it after a save,
            // blanks the label and disables the password group; other edits leave the group as it
            // is until Proceed is pressed again.
            if (txtAuthor.Text.Length == 0)
            {
                lblAuthorName.Text = String.Empty;
                grpBoxSetPassword.Enabled = false;
            }
        }

        /// <summary>
        /// Compares the new and confirm entries after trimming and lowercasing, so " Secret" and
        /// "secret" count as a match.
        /// </summary>
        private bool passwordConfirmed()
        {
            bool retVal = false;

            if (txtNewPassword.Text.Trim().ToLower() == txtConfirm.Text.Trim().ToLower())
            {
                retVal = true;
            }

            return retVal;
        } // End of passwordConfirmed

        /// <summary>
        /// Uses the same trimmed, case-insensitive comparison against oldPasswordFromFile, which
        /// btnProceed_Click loaded.
        /// </summary>
        private bool passwordUserSuppliedForOldPasswordWasCorrect()
        {
            bool retVal = false;

            if (txtOldPassword.Text.Trim().ToLower() == oldPasswordFromFile.Trim().ToLower())
            {
                retVal = true;
            }

            return retVal;
        } // end passwordUserSuppliedForOldPasswordWasCorrect()

        /// <summary>
        /// Uppercases the first character and every character that follows a space, keeping all
        /// others as given; "mary ann lee" becomes "Mary Ann Lee", and an empty name yields an
        /// empty string.
        /// </summary>
        private string authorNamePresentedWithCorrectCase(string _name)
        {
            // Remember...all author names in the files will be stored in lower case

            string retVal = String.Empty;

            char[] charArr = _name.ToCharArray();
            

            for (int i = 0; i < _name.Length; i++)
            {
                if (i == 0)
                {
                    retVal += charArr[i].ToString().ToUpper();
                }
                else
                {
                    // This branch only runs for i of 1 or more, so charArr[i-1] is always in
                    // range.
                    char charBefore = charArr[i-1];
                    if (charBefore == ' ')
                    {
                        retVal += charArr[i].ToString().ToUpper();
                    }
                    else
                    {
                        retVal += charArr[i];
                    }
                }
            }

            return retVal;
        } // end authorNamePresentedWithCorrectCase(string)

        private void offerToDisplayPassword(string _author)
        {
            // Skipped when the passwords are already unmasked, because the Success message has
            // then already included the password.
            if (chkUnmaskPasswords.Checked == false) // Only offer unencrypted password if not already "visible"
            {
                string confirmMsg = "You have successfully set a password for author \""
                                    + authorNamePresentedWithCorrectCase(_author) + "\". Would you like to see the password now so you can ";
                confirmMsg += "be sure you've recorded or memorized it? (Be sure the coast is clear, and you're the only one who ";
                confirmMsg += "can see the computer screen before you answer \"Yes\")";

                if (DialogResult.Yes == MessageBox.Show(confirmMsg, "View password?", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    confirmMsg = "Author name: " + authorNamePresentedWithCorrectCase(_author) + Environment.NewLine + Environment.NewLine;
                    // Shows the trimmed, lowercased form, which is what was saved, rather than the
                    // text as typed.
                    confirmMsg += "Password: " + txtNewPassword.Text.Trim().ToLower();
                    MessageBox.Show(confirmMsg, "Author and assigned password");
                }
            }
        }

        private void btnSetPassword_Click(object sender, EventArgs e)
        {
            // Empty new or confirm entries are refused first. An existing author then needs the
            // correct old password, matching entries and at least four characters; a new author
            // needs only matching entries.
            if (txtNewPassword.Text.Trim().Length == 0 || txtConfirm.Text.Trim().Length == 0)
            {
                MessageBox.Show("A zero-length password is not acceptable!", "Invalid password");
                return;
            }

            if (blnAuthorAlreadyPassworded)
            {
                if (passwordUserSuppliedForOldPasswordWasCorrect())
                {
                    if (passwordConfirmed())
                    {
                        // The length check runs after the match check, so it applies to the value
                        // that will actually be saved.
                        if (txtNewPassword.Text.Trim().Length < 4)
                        {
                            MessageBox.Show("Password length be at least four characters.", "Insufficient password length");
                            return;
                        }
                        try
                        {
                            // Overwrites the author's file with the marker, author, '|' and
                            // password encoded together; author "john" with password "Abcd" stores
                            // MarkerText + "john|abcd" after encoding.
                            string authorPasswordFileName = System.IO.Path.Combine(passwordsDirectory, (authorInQuestion + ".dat"));
                            string writeText = beltalin.xorString(MarkerText + authorInQuestion + "|" + txtNewPassword.Text.Trim().ToLower(), SecretKey);
                            beltalin.saveStringToFile(writeText, authorPasswordFileName);

                            string confirmationMsg = "New password was successfully assigned to author " + authorNamePresentedWithCorrectCase(authorInQuestion) + ".";
                            if (chkUnmaskPasswords.Checked == true)
                            {
                                confirmationMsg += " The newly assigned password is \"" + txtNewPassword.Text.Trim().ToLower() + "\"";
                            }
                            MessageBox.Show(confirmationMsg, "Success");
                            offerToDisplayPassword(authorInQuestion);

                            // Clearing txtAuthor also fires txtAuthor_TextChanged, which blanks
                            // the author label, and unchecking the box re-masks the fields through
                            // chkUnmaskPasswords_CheckedChanged.
                            txtOldPassword.Text = String.Empty;
                            txtNewPassword.Text = String.Empty;
                            txtConfirm.Text = String.Empty;
                            txtAuthor.Text = String.Empty;
                            chkUnmaskPasswords.Checked = false;

                            grpBoxSetPassword.Enabled = false;
                        }
                        catch (Exception saveProblem)
                        {
                            MessageBox.Show(saveProblem.Message, "Problem saving new password to existing author");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Text in New Password textbox and Confirm textbox doesn't match!", "Unconfirmed new password");
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("The password you supplied in the Old Password textbox doesn't match the existing password!", "Incorrect old password");
                    return;
                }
            }
            else if (passwordConfirmed())
            {
                try
                {
                    // Same file name and stored format as in the existing-author branch.
                    string authorPasswordFileName = System.IO.Path.Combine(passwordsDirectory, (authorInQuestion + ".dat"));
                    string writeText = beltalin.xorString(MarkerText + authorInQuestion + "|" + txtNewPassword.Text.Trim().ToLower(), SecretKey);
                    beltalin.saveStringToFile(writeText, authorPasswordFileName);

                    string confirmationMsg = "A password was successfully saved for author " + authorNamePresentedWithCorrectCase(authorInQuestion) + ".";
                    if (chkUnmaskPasswords.Checked == true)
                    {
                        confirmationMsg += " The newly assigned password is \"" + txtNewPassword.Text.Trim().ToLower() + "\"";
                    }
                    MessageBox.Show(confirmationMsg, "Success");
                    offerToDisplayPassword(authorInQuestion);

                    txtOldPassword.Text = String.Empty;
                    txtNewPassword.Text = String.Empty;
                    txtConfirm.Text = String.Empty;
                    txtAuthor.Text = String.Empty;
                    chkUnmaskPasswords.Checked = false;

                    grpBoxSetPassword.Enabled = false;
                }
                catch (Exception saveProblem)
                {
                    MessageBox.Show(saveProblem.Message, "Problem saving first-time password to author");
                }
            }
            else
            {
                MessageBox.Show("Text in New Password textbox and Confirm textbox doesn't match!", "Unconfirmed new password");
                return;
            }
        } // end btnSetPassword_Click(...)

        private void chkUnmaskPasswords_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUnmaskPasswords.Checked == true)
            {
                // A PasswordChar of '\0' shows the text as typed; '*' masks it again.
                txtOldPassword.PasswordChar = '\0';
                txtNewPassword.PasswordChar = '\0';
                txtConfirm.PasswordChar = '\0';
            }
            else
            {
                txtOldPassword.PasswordChar = '*';
                txtNewPassword.PasswordChar = '*';
                txtConfirm.PasswordChar = '*';
            }
        } // end chkUnmaskPasswords_CheckedChanged(...)

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer stops itself so the scan runs only once, after the form has loaded and
            // pathToTrackingDirectory is set.
            timer1.Stop();
            timer1.Enabled = false;

            clsPrayerInfo existingPrayerInfo = new clsPrayerInfo(); // Keep track of prayer-info, not tracking-info
            DirectoryInfo dir = new DirectoryInfo(pathToTrackingDirectory);
            // GetFiles lists only the files directly in the tracking directory, not those in
            // subfolders, and it throws if the directory does not exist.
            FileInfo[] trackingFiles = dir.GetFiles();
            foreach (FileInfo trackingFile in trackingFiles)
            {
                if (!trackingFile.Name.StartsWith("compat")) // Exclude from consideration any compatibility trackers
                {
                    existingPrayerInfo = loadPrayerInfoFromTrackingFile(trackingFile.FullName);
                    if (existingPrayerInfo != null)
                    {
                        // A name is added only when it is new, not null and not the placeholder
                        // "Your Name Goes Here..."; the comparison is case-sensitive, so "John"
                        // and "john" are both kept.
                        if ((!existingAuthorNames.Contains(existingPrayerInfo.author)) && (existingPrayerInfo.author != null) && (existingPrayerInfo.author != "Your Name Goes Here..."))
                        {
                            existingAuthorNames.Add(existingPrayerInfo.author);
                        }
                    }
                }
            }
            // When no names are found, the list and label keep their designer contents.
            if (existingAuthorNames.Count > 0)
            {
                lblExistingAuthors.Text = "   Existing Passworded authors:" + Environment.NewLine + "(click entry to add to author textbox)";
                foreach (String authName in existingAuthorNames)
                {
                    lstExistingAuthors.Items.Add(authName);
                }
            }
        } // end timer1_Tick(...)

        private void lstExistingAuthors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so that case is skipped.
            if (lstExistingAuthors.SelectedIndex > -1)
            {
                txtAuthor.Text = lstExistingAuthors.Items[lstExistingAuthors.SelectedIndex].ToString();
            }
        } // end lstExistingAuthors_SelectedIndexChanged(...)
    } // end of class frmPassword
} // end of namespace AlnoLia
