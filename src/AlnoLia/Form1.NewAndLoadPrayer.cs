/*
 * Runs the prayer editor part of the main form: starting a new prayer, loading saved prayer files
 * with BinaryFormatter, marking loaded prayers as changed, applying color schemes and starting or
 * dismissing searches. Three form flags, blnWorkingOnNewPrayer, blnSavedPrayerHasBeenLoaded and
 * blnLoadedPrayerHasBeenModified, plus a " *" suffix on the form caption, record what is in the
 * editor. beginNewPrayer and the parameterless loadSavedPrayerFile ask before discarding work and
 * then reset those flags. Edits reach showThatLoadedPrayerHasBeenModified through
 * rtbMyPrayers_TextChanged. Loading also checks the author's password file and the prayer's
 * tracking file, and a search will not start while any of the three background workers is busy.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using IWshRuntimeLibrary;
using Shell32;
using System.Media;
using System.Runtime.Serialization.Formatters.Binary;
using Drarotra.Dialogs.Logging;
using Drarotra.Dialogs;

namespace AlnoLia
{
    public partial class Form1 : Form
    {
        #region FieldsStringsArrays

        /// <summary>
        /// Nested in Form1, so code outside the class names these as Form1.TimeConstraint and
        /// Form1.SearchType.
        /// </summary>
        public enum TimeConstraint  { NoConstraint, PastWeek, PastMonth, PastYear };
        public enum SearchType { Normal, ExactMatch, SearchWithinFiles };

        #endregion FieldsStringsArrays

        #region Events

        /// <summary>
        /// Maps cboColorScheme.SelectedIndex to a back/fore color pair and paints the prayer and
        /// search controls with it. Index 0, -1 (no selection) and anything above 11 take the
        /// default branch. For example, index 8 gives black text background with orange text, while
        /// index 0 gives AntiqueWhite on Black.
        /// </summary>
        private void setBackForeColors()
        {
            Color clrBack = Color.AntiqueWhite;
            Color clrFore = Color.Black;

            whitePrayerHands(true);

            // The values set above are overwritten in every branch, so the switch alone decides
            // the colors.
            switch (cboColorScheme.SelectedIndex)
            {
                case 1:
                    // n.b. There is no case 0.
                    clrBack = Color.Black;
                    clrFore = Color.White;
                    break;
                case 2:
                    clrBack = Color.Chocolate;
                    clrFore = Color.Black;
                    break;
                case 3:
                    clrBack = Color.Azure;
                    clrFore = Color.Black;
                    break;
                case 4:
                    clrBack = Color.BurlyWood;
                    clrFore = Color.Black;
                    break;
                case 5:
                    clrBack = Color.BlanchedAlmond;
                    clrFore = Color.Black;
                    break;
                case 6:
                    clrBack = Color.BlueViolet;
                    clrFore = Color.White;
                    break;
                case 7:
                    clrBack = Color.DarkBlue;
                    clrFore = Color.White;
                    break;
                case 8:
                    clrBack = Color.Black;
                    clrFore = Color.Orange;
                    break;
                case 9:
                    clrBack = Color.Black;
                    clrFore = Color.LimeGreen;
                    break;
                case 10:
                    clrBack = Color.LightCyan;
                    clrFore = Color.DarkCyan;
                    break;
                case 11:
                    clrBack = Color.LightBlue;
                    clrFore = Color.DarkBlue;
                    break;
                // Only this branch right-aligns the four button captions; the numbered schemes
                // leave TextAlign as it was, so switching from the default to another scheme keeps
                // the right alignment.
                default:
                    clrBack = Color.AntiqueWhite;
                    clrFore = Color.Black;
                    btnNewPrayer.TextAlign = ContentAlignment.MiddleRight;
                    btnSavePrayer.TextAlign = ContentAlignment.MiddleRight;
                    btnLoadPrayer.TextAlign = ContentAlignment.MiddleRight;
                    btnExitMyPrayers.TextAlign = ContentAlignment.MiddleRight;
                    break;
            } // end switch


            // Text boxes, group boxes, buttons, radio buttons and the combo box get both colors,
            // but the labels get only a fore color. A control added to the prayer or search panels
            // must be added here too, or it keeps its old colors after a scheme change.
            rtbMyPrayers.BackColor = clrBack;
            rtbMyPrayers.ForeColor = clrFore;
            btnNewPrayer.BackColor = clrBack;
            btnNewPrayer.ForeColor = clrFore;
            btnSavePrayer.BackColor = clrBack;
            btnSavePrayer.ForeColor = clrFore;
            btnLoadPrayer.BackColor = clrBack;
            btnLoadPrayer.ForeColor = clrFore;
            btnExitMyPrayers.BackColor = clrBack;
            btnExitMyPrayers.ForeColor = clrFore;
            pnlMyPrayers.BackColor = clrBack;
            lblAuthor.ForeColor = clrFore;
            lblTags.ForeColor = clrFore;
            lblOrigDate.ForeColor = clrFore;
            lblLastModified.ForeColor = clrFore;
            lblAnswers.ForeColor = clrFore;
            lblPleaseWait.ForeColor = clrFore;
            lblPrayerInfo.ForeColor = clrFore;
            lblColorScheme.ForeColor = clrFore;
            grpBoxSelectedPrayerInfo.BackColor = clrBack;
            grpBoxSelectedPrayerInfo.ForeColor = clrFore;
            grpBoxSearchParameters.BackColor = clrBack;
            grpBoxSearchParameters.ForeColor = clrFore;
            txtPrayerInfoTags.BackColor = clrBack;
            txtPrayerInfoTags.ForeColor = clrFore;
            txtSearchParameters.BackColor = clrBack;
            txtSearchParameters.ForeColor = clrFore;
            // The search help text is reloaded from resources on every scheme change, so any text
            // put in this box elsewhere is replaced here.
            txtSearchParameters.Text = Properties.Resources.searchParametersInfo;
            grpBoxSearchDateRange.ForeColor = clrFore;
            grpBoxSearchDateRange.BackColor = clrBack;
            radPastWeek.ForeColor = clrFore;
            radPastWeek.BackColor = clrBack;
            radPastMonth.ForeColor = clrFore;
            radPastMonth.BackColor = clrBack;
            radPastYear.ForeColor = clrFore;
            radPastYear.BackColor = clrBack;
            radNoDateConstraints.ForeColor = clrFore;
            radNoDateConstraints.BackColor = clrBack;
            cboSearchType.ForeColor = clrFore;
            cboSearchType.BackColor = clrBack;
        }

        /// <summary>
        /// Moving focus to the rich text box after a drag selection keeps the selection usable
        /// there, for example for copying or formatting.
        /// </summary>
        private void rtbMyPrayers_MouseUp(object sender, MouseEventArgs e)
        {
            // If the user has click-drag-highlighted some 
            // text, shift the focus to rtbMyPrayers.
            if (rtbMyPrayers.SelectedText.Length > 0)
            {
                rtbMyPrayers.Focus();
            }
        }

        /// <summary>
        /// Clears the editor for a new prayer after up to three Yes/No confirmations. A No at any
        /// of them returns before any flag or control changes. The text "This field is disabled"
        /// placed in txtAnswers below is the marker tested here and in loadSavedPrayerFile, so
        /// rewording that text breaks both checks.
        /// </summary>
        private void beginNewPrayer()
        {
            if (txtAnswers.Text.Contains("This field is disabled"))
            {
                string thisMsgStr = "You're ALREADY creating a new prayer.  Do you wish ";
                thisMsgStr += "to discard it and start another new prayer?";

                if (DialogResult.No == MessageBox.Show(thisMsgStr, "Discard New Prayer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }

            if (blnSavedPrayerHasBeenLoaded)
            {
                string thisMsgStr = "A saved prayer has been loaded.  Are you certain you wish ";
                thisMsgStr += "to discard it and create a new prayer?";

                if (DialogResult.No == MessageBox.Show(thisMsgStr, "Discard Loaded Prayer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }


            if (blnLoadedPrayerHasBeenModified)
            {
                string thisMsgStr = "A saved prayer has been loaded and modified.  Are you certain you ";
                thisMsgStr += "wish to discard these changes and create a new prayer?";

                if (DialogResult.No == MessageBox.Show(thisMsgStr, "Discard Changes in Loaded Prayer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }


            // The loaded flag is cleared before rtbMyPrayers.Text is reassigned. The assignments
            // below raise TextChanged, and showThatLoadedPrayerHasBeenModified does nothing while
            // blnSavedPrayerHasBeenLoaded is false, so the placeholder does not mark the prayer as
            // modified or add " *".
            blnWorkingOnNewPrayer = true;
            blnSavedPrayerHasBeenLoaded = false;
            blnLoadedPrayerHasBeenModified = false;

            if (this.Text.EndsWith(" *"))
            {
                removeAsteriskFromEndOfFormCaption();
            }

            lblOrigDate.Text = "Original date: Will be set when you Save this prayer.";
            lblLastModified.Text = "Last Modified: Not applicable";

            rtbMyPrayers.ReadOnly = false;

            // Each += raises TextChanged again; the ordering above keeps those events harmless.
            rtbMyPrayers.Text = Environment.NewLine;
            rtbMyPrayers.Text += "Click here to begin entering the content of your prayer. ";
            rtbMyPrayers.Text += "When you are ready, save your prayer by clicking the ";
            rtbMyPrayers.Text += "\"Save Prayer\" button. -->";
            rtbMyPrayers.Text += Environment.NewLine + Environment.NewLine;
            rtbMyPrayers.Text += "If you wish to abandon the New Prayer without saving it, ";
            rtbMyPrayers.Text += "use the \"File -> My Prayers Interface\" menu item to toggle back to ";
            rtbMyPrayers.Text += "main form. Or, use the \"Exit Prayers\" button.";

            // Selects the whole placeholder and formats it as 14-point bold red centered Georgia.
            // Text the user types afterwards at the end of the box takes on this selection
            // formatting.
            rtbMyPrayers.SelectionStart = 0;
            rtbMyPrayers.SelectionLength = rtbMyPrayers.TextLength;
            rtbMyPrayers.SelectionFont = new Font("Georgia", 14, FontStyle.Bold);
            rtbMyPrayers.SelectionColor = Color.Red;
            rtbMyPrayers.SelectionAlignment = HorizontalAlignment.Center;


            txtAuthor.Text = "Your name goes here...";
            // When a session author has been collected, it replaces the placeholder name, passed
            // through beltalin.authorNamePresentedWithCorrectCase.
            if (sessionAuthor != string.Empty)
            {
                txtAuthor.Text = Drarotra.OftenNeededMethods.beltalin.authorNamePresentedWithCorrectCase(sessionAuthor);
            }
            txtAnswers.Text = "This field is disabled when you first enter a prayer. Later, if you review this ";
            txtAnswers.Text += "prayer, this field will be enabled, in case you wish to record any answers you ";
            txtAnswers.Text += "feel that the Lord has given you to this prayer.";
            // Answers stay read-only for a new prayer; the loaders set ReadOnly back to false.
            txtAnswers.ReadOnly = true;

            pnlSearch.Visible = false;
            pnlMyPrayers.Visible = true;

            // Because a session author/password are permitted to have been colllected
            // from the user, we need to ask once again whether or not to enable
            // the searchMenuItem.
            if (myPrayersToolStripMenuItem.Checked)
            {
                searchToolStripMenuItem.Enabled = true;
            }

            // Selecting all of txtAuthor lets the first keystroke replace the placeholder name.
            txtAuthor.Focus();
            txtAuthor.SelectionStart = 0;
            txtAuthor.SelectionLength = txtAuthor.TextLength;
        }

        /// <summary>
        /// Puts the caret at the end each time the box gets focus, so typing appends rather than
        /// landing at the click point.
        /// </summary>
        private void rtbMyPrayers_Enter(object sender, EventArgs e)
        {
            // Cursor set to the end, whether text has been typed into the control or not:
            rtbMyPrayers.SelectionStart = rtbMyPrayers.TextLength;
        }

        private void btnNewPrayer_Click(object sender, EventArgs e)
        {
            beginNewPrayer();
        }

        /// <summary>
        /// Drops the last two characters. Every caller first checks EndsWith(" *"), so exactly the
        /// suffix is removed; calling it without that check would cut the real caption.
        /// </summary>
        private void removeAsteriskFromEndOfFormCaption()
        {
            this.Text = this.Text.Substring(0, this.Text.Length - 2);
        }
        /// <summary>
        /// Fills the editor from an already deserialized prayer. It uses a fixed 11-point Georgia
        /// font, unlike the parameterless loader, which uses FntFam and cboFontSizes. The dates
        /// come from the file system, not from the clsPrayer.
        /// </summary>
        private void presentPrayerFileDataToUser(clsPrayer _prayerInfo, string _pathToPrayer)
        {
            rtbMyPrayers.Font = new Font("Georgia", 11, FontStyle.Regular);

            // Setting Text raises TextChanged. If a saved prayer was already loaded, that marks it
            // modified and adds " *". The flag reset and the asterisk removal below undo this, so
            // they must stay after the field assignments.
            rtbMyPrayers.Text = _prayerInfo.content;
            txtAuthor.Text = _prayerInfo.author;
            txtAddRemoveTag.Text = _prayerInfo.tags;
            txtAnswers.Text = _prayerInfo.answers;
            txtAnswers.ReadOnly = false;
            rtbMyPrayers.ReadOnly = false;

            blnSavedPrayerHasBeenLoaded = true;
            blnLoadedPrayerHasBeenModified = false;

            if (this.Text.EndsWith(" *"))
            {
                removeAsteriskFromEndOfFormCaption();
            }

            lblOrigDate.Text = "Original Date: " + File.GetCreationTime(_pathToPrayer).ToString();
            lblLastModified.Text = "Last Modified: " + File.GetLastWriteTime(_pathToPrayer).ToString();


            pnlMyPrayers.Visible = true;
            rtbMyPrayers.Focus();
        }

        /// <summary>
        /// Deserializes a clsPrayerInfo from a tracking file. A missing file or any failure while
        /// reading or casting is only logged, and the caller gets a new default clsPrayerInfo
        /// rather than null, so the caller cannot tell a failure from an empty record.
        /// </summary>
        private clsPrayerInfo loadPrayerInfoFromTrackingFile(string pathOfTrackingFile)
        {
            clsPrayerInfo prayerInfo = new clsPrayerInfo();

            if (!File.Exists(pathOfTrackingFile))
            {
                log.write("File doesn't exist: " + pathOfTrackingFile);
                return prayerInfo;
            }

            // FileShare.None makes any other attempt to open the file fail while this stream is
            // open.
            FileStream fs = new FileStream(pathOfTrackingFile, FileMode.Open,
                FileAccess.Read, FileShare.None);

            try
            {
                BinaryFormatter formatter = new BinaryFormatter();

                // Since the following method returns a
                // System.Object, the compiler needs us to SPECIFY AN EXPLICIT
                // CAST TO A clsPrayerInfo OBJECT.  Since we know what we
                // expect to get back froma tracking file's deserialized
                // contents, we know what the cast should be.
                prayerInfo = (clsPrayerInfo)formatter.Deserialize(fs);

            }
            catch (Exception ex)
            {
                log.write("Exception caught while trying to load clsPrayerInfo data from this tracking file: " + Path.GetFileName(pathOfTrackingFile));
                log.write(ex.Message);
            }
            finally
            {
                if (fs != null) fs.Close();
                // Restores the default cursor on every path through the try, whether or not
                // deserialization succeeded.
                Cursor.Current = Cursors.Default;
            }

            return prayerInfo;
        }


        /// <summary>
        /// Loads a prayer the user picks in a file dialog. It refuses while any background worker
        /// runs, confirms discarding unsaved work, and deserializes the file. It then checks the
        /// author's password and the tracking file and fills the editor. Cancelling the dialog
        /// leaves the editor and flags as they were.
        /// </summary>
        private void loadSavedPrayerFile()
        {
            string thisMsgStr = string.Empty;

            // The same three workers are checked before a search starts; a load during copying,
            // searching or report building is refused outright.
            if (bgWorkerFileCopier.IsBusy || bgWorkerSearch.IsBusy || bgCompileReport.IsBusy)
            {
                thisMsgStr = "There is currently a background operation in progress with which loading a prayer ";
                thisMsgStr += "might interfere. Please try again in a couple of seconds.";
                MessageBox.Show(thisMsgStr, "Please Wait");
                return;
            }

            // A Yes here clears blnWorkingOnNewPrayer, so the later new-prayer question is not
            // asked a second time.
            if (txtAnswers.Text.Contains("This field is disabled") && blnWorkingOnNewPrayer)
            {
                thisMsgStr = "You're working on a New Prayer. Are you certain you wish to discard ";
                thisMsgStr += "this prayer in order to load another prayer?";

                if (DialogResult.No == MessageBox.Show(thisMsgStr, "Discard New Prayer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                blnWorkingOnNewPrayer = false;
            }


            if (blnLoadedPrayerHasBeenModified)
            {
                thisMsgStr = "A loaded Prayer has been modified.  Are you certain you wish to ";
                thisMsgStr += "load another prayer anyway, without saving the currently loaded prayer?";

                if (DialogResult.No == MessageBox.Show(thisMsgStr, "Discard Loaded Prayer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                blnLoadedPrayerHasBeenModified = false;
            }

            // This is reached only when the new-prayer flag is still set after the marker check
            // above, for example when txtAnswers no longer holds the "This field is disabled"
            // text.
            if (blnWorkingOnNewPrayer)
            {
                thisMsgStr = "Currently, you're working on an unsaved New Prayer. If you load a prayer without ";
                thisMsgStr += "first saving this one, it will be lost. Load a prayer anyway?";

                if (DialogResult.No == MessageBox.Show(thisMsgStr, "Discard New Prayer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                blnWorkingOnNewPrayer = false;
                blnLoadedPrayerHasBeenModified = false;
            }

            bool thisAppWasNotTheProgramToCreateTheSelectedPrayer = false;

            OpenFileDialog OpenPrayer = new OpenFileDialog();
            OpenPrayer.InitialDirectory = pathToMyPrayers;
            OpenPrayer.CheckFileExists = true;
            OpenPrayer.CheckPathExists = true;
            OpenPrayer.RestoreDirectory = true;
            if (OpenPrayer.ShowDialog() == DialogResult.OK)
            {
                // The fields are cleared before the file is read, so they stay empty if the
                // password check later returns.
                clearMyPrayerFields();
                txtAnswers.ScrollBars = ScrollBars.Vertical;

                // If deserialization fails, this empty clsPrayer is what the code after the catch
                // writes into the fields.
                clsPrayer prayerInfo = new clsPrayer();

                FileStream fs = new FileStream(OpenPrayer.FileName, FileMode.Open,
                    FileAccess.Read, FileShare.None);

                try
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder from clsReportForm decides which types the type names stored in
                    // the stream resolve to during deserialization.
                    formatter.Binder = new clsReportForm.PrayerFileBinder();
                    prayerInfo = (clsPrayer)formatter.Deserialize(fs);

                    // Check to see if the author named in the currently loaded prayer
                    // has a password file.  If so, and if the saved prayer was made
                    // by someone BESIDES THIS USER, then this app won't load
                    // the prayer.
                    string pathOfPasswordFile = Path.Combine(specFldrAppData, "passwords");
                    // The password file name is the author lowercased plus ".dat". For example,
                    // author "Guest" maps to passwords\guest.dat under specFldrAppData.
                    // returnPasswordForThisAuthor also trims the name, so an author with
                    // surrounding spaces may pass this File.Exists test differently from the
                    // lookup.
                    pathOfPasswordFile = Path.Combine(pathOfPasswordFile, prayerInfo.author.ToLower() + ".dat");

                    if (File.Exists(pathOfPasswordFile))
                    {
                        // returnPasswordForThisAuthor lowercases the stored password, so this
                        // comparison matches only a sessionPassword held in lowercase. On a
                        // mismatch, the method returns from inside the try. The finally still
                        // closes the stream, but nothing below the catch runs, so the editor stays
                        // cleared.
                        if (sessionPassword != returnPasswordForThisAuthor(prayerInfo.author))
                        {
                            thisMsgStr = "All files created by author \"" + Drarotra.OftenNeededMethods.beltalin.authorNamePresentedWithCorrectCase(prayerInfo.author) + "\" are passworded. ";
                            thisMsgStr += "You have not entered the proper session author/password that allows you to load prayer files created by this author. ";
                            thisMsgStr += "Would you like to do so now?";

                            if (DialogResult.Yes == MessageBox.Show(thisMsgStr, "Set session author/password ?",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            {
                                obtainSessionData();
                            }
                            return;
                        }
                    }
                    // Confirmed: if the app hits this point, the user has passed
                    // the author-and-password test.  Now, check to see if the
                    // prayer file that has just been presented for viewing has its
                    // corresponding tracking file.  If not, notify the user that the
                    // prayer needs to be re-saved in order to create the tracking file.
                    if (!File.Exists(Path.Combine(pathToTrackingDirectory, Path.GetFileName(OpenPrayer.FileName))))
                    {
                        // Inform the user that the tracking file has not been located,
                        // and that the prayer file needs to be saved again.
                        thisMsgStr = "A tracking file was not found for the prayer file you have loaded. Please make sure to Save this prayer ";
                        thisMsgStr += "file, even if you don't edit it, so that \"Prayer Minder\" can create its associated tracking file.";

                        // This message is only a notice; loading continues without the tracking
                        // file.
                        MessageBox.Show(thisMsgStr, "Please save",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // The panel is shown here on success; the code after the catch shows it again,
                    // and also does so after a failed read.
                    enableAllPrayerControls(true);
                    pnlMyPrayers.Visible = true;
                    pnlSearch.Visible = false;

                    myPrayersInterfaceToolStripMenuItem.Checked = true;
                    presentMyPrayersPanel();
                }
                catch (Exception ex)
                {
                    // Only suppresses the file date labels below. Execution still falls through to
                    // fill the fields from prayerInfo, which is still the empty clsPrayer if the
                    // read failed.
                    thisAppWasNotTheProgramToCreateTheSelectedPrayer = true;
                    // An exception raised while reading a file that was not
                    // written by this program usually mentions the stream
                    // (e.g. "This stream is either not seekable or 
                    // appears to have not been written in.")
                    // To keep things simple, I'll search the exception message for
                    // the string "stream" -- which might not always work.
                    string thisExceptionStr = ex.Message.ToLower();
                    // Picks the "not created by Prayer Minder" wording only when the exception
                    // message contains "stream". Any other message is shown raw.
                    if (thisExceptionStr.Contains("stream"))
                    {
                        thisExceptionStr = "It appears that you attempted to load a file that was not created ";
                        thisExceptionStr += "by \"Prayer Minder\"";

                        MessageBox.Show(thisExceptionStr, "Attempted to load invalid file-type");
                    }

                    else
                    { 
                        MessageBox.Show(ex.Message); 
                    }
                }
                finally { if (fs != null) fs.Close(); }


                // Runs after a successful load or a caught exception, but not after the
                // password-check return.
                pnlSearch.Visible = false;
                pnlMyPrayers.Visible = true;

                // The loaded flag is set before the text assignments, so the TextChanged events
                // they raise set blnLoadedPrayerHasBeenModified and add " *". The reset and
                // asterisk removal further down cancel that.
                blnSavedPrayerHasBeenLoaded = true;

                // The font comes from FntFam and the size chosen in cboFontSizes, whose text is
                // converted to an integer here.
                rtbMyPrayers.Font = new Font(this.FntFam, Convert.ToInt32(cboFontSizes.Text), FontStyle.Regular);
                rtbMyPrayers.Text = prayerInfo.content;
                // The lines are passed through beltalin.removeExtraWhitespaceWithinEachLine and
                // written back, which raises TextChanged once more.
                rtbMyPrayers.Lines = Drarotra.OftenNeededMethods.beltalin.removeExtraWhitespaceWithinEachLine(rtbMyPrayers.Lines);
                txtAuthor.Text = prayerInfo.author;
                txtAddRemoveTag.Text = prayerInfo.tags;
                txtAnswers.Text = prayerInfo.answers;
                txtAnswers.ReadOnly = false;
                rtbMyPrayers.ReadOnly = false;

                // These must follow every assignment to rtbMyPrayers above, or a freshly loaded
                // prayer would show as modified.
                blnSavedPrayerHasBeenLoaded = true;
                blnLoadedPrayerHasBeenModified = false;


                if (this.Text.EndsWith(" *"))
                {
                    removeAsteriskFromEndOfFormCaption();
                }

                // Dates are shown only when reading did not throw; after a failed read the labels
                // keep whatever clearMyPrayerFields left.
                if (!thisAppWasNotTheProgramToCreateTheSelectedPrayer)
                {
                    lblOrigDate.Text = "Original Date: " + File.GetCreationTime(OpenPrayer.FileName).ToString();
                    lblLastModified.Text = "Last Modified: " + File.GetLastWriteTime(OpenPrayer.FileName).ToString();
                }

                rtbMyPrayers.Focus();
            }

        }

        /// <summary>
        /// Returns the lowercased password stored for an author, or string.Empty when the file is
        /// missing, is no longer than MarkerText, or does not start with the marker. The first
        /// MarkerText.Length characters are run through xorString with SecretKey and compared with
        /// MarkerText. Only on a match is the whole content converted the same way, stripped of the
        /// marker, trimmed and split on '|'. For example, a remainder "name|word" splits into
        /// ["name", "word"] and returns "word".
        /// </summary>
        private string returnPasswordForThisAuthor(string _author)
        {
            // Returned as-is if no password can be found for this author.
            string passwordToReturn = string.Empty;

            string pathToPasswordFile = _author.Trim().ToLower() + ".dat";
            string pathToPasswordsDir = Path.Combine(specFldrAppData, "passwords");
            pathToPasswordFile = Path.Combine(pathToPasswordsDir, pathToPasswordFile);

            // A password file must hold more than the MarkerText:
            if (File.Exists(pathToPasswordFile))
            {
                long thisPasswordFilesFileLength = new FileInfo(pathToPasswordFile).Length;
                // Compares the file's byte length with the marker's character count, so a file of
                // exactly marker length or shorter is not read at all.
                if (thisPasswordFilesFileLength > this.MarkerText.Length)
                {
                    string passwordFileContents;
                    using (StreamReader sr = new StreamReader(pathToPasswordFile))
                    {
                        passwordFileContents = sr.ReadToEnd();
                    }
                    {
                        string thisMarker = Drarotra.OftenNeededMethods.beltalin.xorString(
                            passwordFileContents.Substring(0, MarkerText.Length),
                            SecretKey);

                        // If the de-xored beginning of the file is the MarkerText,
                        // this is a password file: read the password from it.
                        if (thisMarker == MarkerText)
                        {
                            // It's safe to de-xor any text because this text-file surely holds a
                            // xored MarkerText in its first X chars.
                            passwordFileContents = Drarotra.OftenNeededMethods.beltalin.xorString(passwordFileContents, SecretKey);

                            // With the de-xoring completed, remove the MarkerText and split the rest on "|":
                            passwordFileContents = passwordFileContents.Substring(this.MarkerText.Length, passwordFileContents.Length - this.MarkerText.Length).Trim();
                            // RemoveEmptyEntries drops empty pieces, so "|name||word|" still
                            // yields "word" at index 1.
                            string[] thisSetOfAuthorPasswordStrings = passwordFileContents.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                            passwordToReturn = thisSetOfAuthorPasswordStrings[1].Trim().ToLower();

                        } // endif
                    }
                } // endif
            } // endif

            return passwordToReturn;
        }

        /// <summary>
        /// Loads a prayer from a given path without the busy-worker check, the confirmations, the
        /// password check or the tracking-file check of the parameterless overload. It returns null
        /// when the file is missing or the read throws, after a message box. On success it also
        /// fills the editor through presentPrayerFileDataToUser.
        /// </summary>
        private clsPrayer loadSavedPrayerFile(string pathToPrayerFile)
        {
            // This version of the method must always be passed a valid path to a
            // valid prayer file.  Therefore, no need to look for a password,
            // or anything else.

            // Initialization to prepare for a failure in this method:
            clsPrayer this_prayerInfo = null;

            if (!File.Exists(pathToPrayerFile))
            {
                MessageBox.Show("The prayer file whose path was passed into loadSavedPrayerFile() was invalid. No file exists at that path!", "File Not Found!");
                return this_prayerInfo;
            }

            // The wait cursor is set only after the existence check. The finally below restores it
            // on every later path.
            Cursor.Current = Cursors.WaitCursor;

            // Clearing happens before the read, so a failed read leaves the editor empty.
            clearMyPrayerFields();

            txtAnswers.ScrollBars = ScrollBars.Vertical;

            FileStream fs = new FileStream(pathToPrayerFile, FileMode.Open,
                FileAccess.Read, FileShare.None);

            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new clsReportForm.PrayerFileBinder();
                this_prayerInfo = (clsPrayer)formatter.Deserialize(fs);

                // Runs only if deserialization and the cast succeeded; an exception skips both
                // this and the display step.
                enableAllPrayerControls(true);
                presentPrayerFileDataToUser(this_prayerInfo, pathToPrayerFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally { if (fs != null) fs.Close(); Cursor.Current = Cursors.Default; }

            // return the filled out prayerInfo object.
            return this_prayerInfo;

        }
                
        #endregion // Events

        /// <summary>
        /// Asks no questions itself; all the discard checks live in loadSavedPrayerFile.
        /// </summary>
        private void btnLoadPrayer_Click(object sender, EventArgs e)
        {
            loadSavedPrayerFile();
        }

        /// <summary>
        /// Marks a change only while a saved prayer is loaded, so a new prayer never gets the flag
        /// or " *". The EndsWith test keeps repeated edits from stacking asterisks.
        /// </summary>
        private void showThatLoadedPrayerHasBeenModified()
        {
            if (blnSavedPrayerHasBeenLoaded)
            {
                blnLoadedPrayerHasBeenModified = true;
                if (!this.Text.EndsWith(" *"))
                {
                    this.Text += " *";
                }
            }
        }

        #region MyPrayers...

        /// <summary>
        /// Fires for text set in code as well as typed text, which is why both loaders reset the
        /// modified flag after filling the editor.
        /// </summary>
        private void rtbMyPrayers_TextChanged(object sender, EventArgs e)
        {
            showThatLoadedPrayerHasBeenModified();

        }


        #endregion MyPrayers...

        #region Search...

        /// <summary>
        /// CancelAsync only requests cancellation; the search worker stops only if it checks
        /// CancellationPending. The panel is hidden and the results cleared immediately, without
        /// waiting for the worker.
        /// </summary>
        private void btnDismissSearch_Click_1(object sender, EventArgs e)
        {
            if (bgWorkerSearch.IsBusy)
            {
                bgWorkerSearch.CancelAsync();
            }

            pnlSearch.Visible = false;
            lstSearchResults.Items.Clear();
            lblPrayerInfo.Text = string.Empty;
            txtPrayerInfoTags.Visible = false;
            btnBeginSearch.Enabled = true;
            btnDismissSearch.Enabled = true;
        }

        /// <summary>
        /// Before a normal or exact-match search, compares the number of top-level files in the
        /// prayers folder, excluding thumbs.db in any case, with the number of files in the
        /// tracking folder. For example, 12 prayer files including Thumbs.db count as 11. With 10
        /// tracking files and the copy option unchecked, the user is told and the search does not
        /// start. Only totals are compared, not matching names.
        /// </summary>
        private void btnBeginSearch_Click_1(object sender, EventArgs e)
        {
            // Check to see if it appears that there are fewer tracking
            // files than there are prayer files in the current directory.
            // If so, advise the user that he needs to "Copy New Files..."
            // to the backup location before performing a Search:
            if (!cboSearchType.Text.StartsWith("Search Within"))
            {
                int prayerFileCount = 0;
                int trackingFiles = 0;
                DirectoryInfo dirInfoMyPrayers = new DirectoryInfo(pathToMyPrayers);
                DirectoryInfo dirInfoTrackingData = new DirectoryInfo(pathToTrackingDirectory);
                FileInfo[] prayerFiles = dirInfoMyPrayers.GetFiles();
                prayerFileCount = prayerFiles.GetLength(0);
                foreach (FileInfo fi in prayerFiles)
                {
                    if (Path.GetFileName(fi.FullName).ToLower() == "thumbs.db")
                    {
                        --prayerFileCount;
                    }
                }
                FileInfo[] trackingFilesArray = dirInfoTrackingData.GetFiles();
                trackingFiles = trackingFilesArray.GetLength(0);
                // With the copy option checked, the shortfall is not reported here and the search
                // goes ahead.
                if (prayerFileCount > trackingFiles && !copyNewFilesToBackupDirectoryToolStripMenuItem.Checked)
                {
                    string thisMsgStr = "It appears there is not a tracking file in existence for each and every prayer file. To correct ";
                    thisMsgStr += "this, please check the option entitled \"Copy new files to backup directory\". Then try running Search again.";
                    MessageBox.Show(thisMsgStr, "Missing Tracking File(s)");
                    return;
                }
            }

            // Starts a search only when none of the file copier, search or report workers is
            // running; otherwise the user is asked to retry.
            if (!bgWorkerFileCopier.IsBusy && 
                !bgWorkerSearch.IsBusy && 
                !bgCompileReport.IsBusy)
            {
                // Old results are cleared before searchPrayers runs, so the list shows only this
                // search's results.
                if (lstSearchResults.Items.Count > 0)
                {
                    lstSearchResults.Items.Clear(); // We don't want the result set(s) from any earlier search to linger when we refresh the result box.
                }
                
                searchPrayers();
            }
            else
            {
                string thisMsgStr = "\"Prayer Minder\" is either synching prayer files with backups, ";
                thisMsgStr += "building a report, or currently running a search. Please try to run Search ";
                thisMsgStr += "again in a few seconds.";

                MessageBox.Show(thisMsgStr, "Synching files", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            
        }
        #endregion Search...

    } // End class
}
