using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using Drarotra;
using Drarotra.OftenNeededMethods;


namespace AlnoLia
{
    public partial class Form1 : Form
    {
        #region method: searchPrayers
        /// <summary>
        /// three possible search types: normal, within-files, exactMatch
        /// </summary>
        private void searchPrayers()
        {
            // The button stays disabled while the checks and the worker run; every early return
            // below re-enables it, and once RunWorkerAsync is reached it is left disabled.
            btnBeginSearch.Enabled = false;
            // Cleared up front so that a search rejected by any check below leaves no phrase
            // behind; it only receives the new phrase after all input checks have passed.
            mostRecentSearchPhrase = string.Empty;

            DirectoryInfo dirMyPrayers = new DirectoryInfo(pathToMyPrayers);

            // complete fullpaths
            FileInfo[] arFiles = dirMyPrayers.Exists ? dirMyPrayers.GetFiles() : new FileInfo[0];

            string trimmedSearchPhrase = string.Empty;
            // With no time radio button checked the search is unconstrained; the value is later
            // passed on as an int, the same numbering timeConstraintTestPasses compares against.
            TimeConstraint TimeConst = TimeConstraint.NoConstraint;
            if (radPastWeek.Checked) { TimeConst = TimeConstraint.PastWeek; }
            else if (radPastMonth.Checked) { TimeConst = TimeConstraint.PastMonth; }
            else if (radPastYear.Checked) { TimeConst = TimeConstraint.PastYear; }


            // Chosen by the combo text prefix: text starting "Exact" gives ExactMatch, text
            // starting "Search Within" gives SearchWithinFiles, and any other text stays Normal.
            SearchType whichSearchType = SearchType.Normal;
            if (cboSearchType.Text.StartsWith("Exact"))
            {
                whichSearchType = SearchType.ExactMatch;
            }
            if (cboSearchType.Text.StartsWith("Search Within"))
            {
                whichSearchType = SearchType.SearchWithinFiles;
            }
            
            // just in case user left a semicolon on end... just clip it off
            txtAddRemoveTag.Text = txtAddRemoveTag.Text.Trim();
            // Only one trailing semicolon is clipped: "peace;" becomes "peace", but "peace;;"
            // becomes "peace;". Writing the value back to the textbox raises its TextChanged
            // handler whenever the text actually changes.
            if (txtAddRemoveTag.Text.EndsWith(";"))
            {
                txtAddRemoveTag.Text = txtAddRemoveTag.Text.Substring(0, txtAddRemoveTag.TextLength - 1);
            }
            string searchAuthor = txtAuthor.Text.Trim();

            string msg = string.Empty;

            // First need to make sure that there is a MyPrayers directory
            if (!Directory.Exists(pathToMyPrayers))
            {
                // Checked before any phrase validation, so a missing directory is reported first
                // whatever the search type.
                msg = "What!!? The \"MyPrayers\" directory is gone! Did YOU do that? Search cannot run if there is no \"MyPrayers\" directory.";
                MessageBox.Show(msg, "Missing \"MyPrayers\" Directory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnBeginSearch.Enabled = true;
                return;

            }


            // don't allow user to search for nothing. Only exception is a Normal type search for anything by someone or no one
            if ((txtAddRemoveTag.Text.Trim().Length == 0) &&
                (whichSearchType != SearchType.Normal)
               )
            {
                // The empty-phrase guard only runs for the two non-Normal types; the wording of
                // the message depends on which one was chosen.
                if (whichSearchType == SearchType.ExactMatch)
                {
                    msg = "You must enter a single tag into the Tags textbox! " +
                                    "Search will look for prayer files with only one tag, " +
                                    "where that tag matches the search-term tag.";
                }
                else
                {
                    msg = "You must enter search-phrase into the Tags textbox! " +
                                        "Search will look within-files for this phrase.";
                }

                MessageBox.Show(msg,
                                "No search-term or search-phrase specified",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Both search buttons are re-enabled and focus returns to the Tags box so the user
                // can type a term straight away.
                btnBeginSearch.Enabled = true;
                btnDismissSearch.Enabled = true;
                txtAddRemoveTag.Focus();
                return;
            }


            // This test uses the combo text rather than whichSearchType. A lone tag cannot contain
            // the tag separator, so any semicolon still present after the clipping above rejects
            // the search, e.g. "hope;joy".
            if (cboSearchType.Text.StartsWith("Exact Match"))
            {
                if (txtAddRemoveTag.Text.Contains(";"))
                {
                    msg = "You have chosen to search for an exact match (ignoring case), which means you'll be searching for ";
                    msg += "prayer files whose lone tag exactly matches the tag you specify in the Tags textbox (ignoring case). ";
                    msg += "However, the semicolon character is not legal in a search-term for this Search type. Please remove it.";
                    MessageBox.Show(msg,
                                     "Search Cannot Run",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Exclamation);
                    txtAddRemoveTag.Focus();
                    this.Cursor = Cursors.Default;
                    btnBeginSearch.Enabled = true;
                    btnDismissSearch.Enabled = true;
                    return;
                }
            }

            // The phrase is trimmed and lowercased before the length test and before being passed
            // on, so the worker only ever receives lowercase text.
            trimmedSearchPhrase = txtAddRemoveTag.Text.Trim().ToLower();
            // The three-character minimum applies whenever the combo text does not begin with
            // "Normal"; e.g. "ab" is rejected for Exact Match but allowed for Normal, which may
            // even be empty.
            if ((trimmedSearchPhrase.Length < 3) && (!cboSearchType.Text.StartsWith("Normal")))
            {
                msg = "In an \"Exact Match\" or \"Search Within Files\" type Search, the search phrase must be at least three characters in length.";
                MessageBox.Show(msg,
                                "Insufficent search phrase length",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Exclamation);
                btnBeginSearch.Enabled = true;
                btnDismissSearch.Enabled = true;
                return;
            }
            
            mostRecentSearchPhrase = trimmedSearchPhrase;


            // Only a Normal search can reach here with an empty phrase; the confirmation then says
            // whether the author filter alone, or nothing at all, narrows the results.
            if (trimmedSearchPhrase.Length == 0)
            {
                msg = "You have not entered a search phrase. This is permissible is a \"Normal\" Search. ";

                if (searchAuthor.Length == 0)
                {
                    msg += "Since you also have not specified an Author, " +
                                        "your Search will return every prayer file for which a tracking file is " +
                                        "found (which should be all of them).";
                }
                else
                {
                    msg += "Your Search will be filtered only by the Author name you have entered.";
                }
            }
            else // search phrase has been specified  
            {
                // For a within-files search the confirmation is prefixed with whose files will be
                // read, depending on whether sessionPassword is empty.
                if (whichSearchType == SearchType.SearchWithinFiles)
                {
                    if (sessionPassword == string.Empty)
                    {
                        msg = "Only files whose authors are not passworded will be searched. ";
                    }
                    else
                    {

                        msg = "Only files authored by \"" +
                               beltalin.authorNamePresentedWithCorrectCase(sessionAuthor) +
                               "\" will be searched. ";
                    }
                }
                // msg is still empty here unless the within-files prefix was set, since every
                // earlier assignment to it was followed by a return.
                msg += "The search phrase we'll be using is: \"" + trimmedSearchPhrase + "\". Proceed with search?";
            }


            // Answering No abandons the search before any worker is checked or started; only
            // btnBeginSearch needs re-enabling on this path.
            if (DialogResult.No == MessageBox.Show(msg, "Proceed with Search?", MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                btnBeginSearch.Enabled = true;
                return;
            }


            // RunWorkerAsync throws InvalidOperationException on a worker that is already busy, so
            // this check must come before it; the report and file-copier checks keep the search
            // away from files those workers are using.
            if (bgWorkerSearch.IsBusy)
            {
                msg = "You're already running a Search! Please wait for the current Search to complete.";
                MessageBox.Show(msg, "Search is Busy");
                btnBeginSearch.Enabled = true;
                return;
            }


            if (bgCompileReport.IsBusy)
            {
                msg = "You shouldn't run a Search while a report is being compiled, because both processes must access the same files.";
                MessageBox.Show(msg, "Please run Search after the current report is compiled.");
                btnBeginSearch.Enabled = true;
                return;
            }

            if (bgWorkerFileCopier.IsBusy)
            {
                msg = "Files are currently being synched. Please wait and run your Search after synching completes.";
                MessageBox.Show(msg, "Please let synching complete");
                btnBeginSearch.Enabled = true;
                return;
            }

            // Both enums are cast to int for the single argument object, since RunWorkerAsync
            // accepts only one argument.
            clsSearcherArgument searcherArg = new clsSearcherArgument(trimmedSearchPhrase, (int)whichSearchType, (int)TimeConst, searchAuthor);           

            // had to pass a custom class for arguments, because can only pass one parameter
            // http://msdn.microsoft.com/en-us/library/waw3xexc.aspx
            // Starts the search by calling bgWorkerSearch_DoWork in a separate thread:
            bgWorkerSearch.RunWorkerAsync(searcherArg);
        }
        #endregion method: searchPrayers



        #region method: timeConstraintTestPasses
        /// <summary>
        /// Pass it the number of SecondsApart, and the _timeConstraint which can be:
        ///       NoConstraint,
        ///       PastWeek,
        ///       PastMonth,
        ///       PastYear
        /// </summary>
        private bool timeConstraintTestPasses(double _secondsApart, int _timeConstraint)
        {
            // Starts false, so any _timeConstraint value outside the four TimeConstraint members
            // fails the test.
            bool testPasses = false;

            // _timeConstraint can be zero,one,two,three
            if (_timeConstraint == (int)TimeConstraint.NoConstraint)
            {
                testPasses = true;
            }
            else if (_timeConstraint == (int)TimeConstraint.PastWeek)
            {
                // 604800 is 7 × 24 × 3600 seconds. Example: a gap of 691200 seconds (eight days)
                // fails PastWeek but passes PastMonth. Comparisons use <=, so exactly seven days
                // passes, and a negative gap passes every constraint.
                if (_secondsApart <= 604800)
                {
                    testPasses = true;
                }
            }
            else if (_timeConstraint == (int)TimeConstraint.PastMonth)
            {
                // 2.592e+6 is 30 days of 86400 seconds, so the month is a fixed 30-day window
                // rather than a calendar month.
                if (_secondsApart <= 2.592e+6)
                {
                    testPasses = true;
                }
            }
            else if (_timeConstraint == (int)TimeConstraint.PastYear)
            {
                // 3.1536e+7 is 365 days of 86400 seconds; a leap year's extra day is not counted.
                if (_secondsApart <= 3.1536e+7)
                {
                    testPasses = true;
                }
            }
            return testPasses;
        }
        #endregion method: timeConstraintTestPasses



        #region Event: txtAddRemoveTag_TextChanged
        /// <summary>
        /// The four editor text boxes share one reaction, showThatLoadedPrayerHasBeenModified.
        /// These events also fire when code assigns a different Text, for example the Clear calls
        /// in clearMyPrayerFields.
        /// </summary>
        private void txtAddRemoveTag_TextChanged(object sender, EventArgs e)
        {
            showThatLoadedPrayerHasBeenModified();
        }
        #endregion Event: txtAddRemoveTag_TextChanged



        #region Event: txtTitle_TextChanged

        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            showThatLoadedPrayerHasBeenModified();
        }
        #endregion Event: txtTitle_TextChanged




        #region Event: txtAuthor_TextChanged
        private void txtAuthor_TextChanged(object sender, EventArgs e)
        {
            showThatLoadedPrayerHasBeenModified();
        }

        #endregion Event: txtAuthor_TextChanged




        #region Event: txtAnswers_TextChanged
        private void txtAnswers_TextChanged(object sender, EventArgs e)
        {
            showThatLoadedPrayerHasBeenModified();
        }

        #endregion Event: txtAnswers_TextChanged



        #region Event: pnlMyPrayers_Enter
        private void pnlMyPrayers_Enter(object sender, EventArgs e)
        {
            // One Font instance is shared by the three text boxes; entering the panel replaces the
            // Microsoft Sans Serif font that presentMyPrayersPanel gives txtAnswers.
            Font fnt = new Font("Georgia", 9, FontStyle.Regular);

            txtAuthor.Font = fnt;
            txtAddRemoveTag.Font = fnt;
            txtAnswers.Font = fnt;

        }
        #endregion Event: pnlMyPrayers_Enter


        #region clearMyPrayerFields()
        private void clearMyPrayerFields()
        {
            // Clearing the boxes raises their TextChanged handlers; the three flags are assigned
            // only after the clears and the caption fix, so they always end false whatever those
            // handlers did.
            rtbMyPrayers.Clear();
            txtAddRemoveTag.Clear();
            txtAnswers.Clear();
            txtAuthor.Clear();
            lblOrigDate.Text = "Original date:";
            lblLastModified.Text = "Last modified:";
            // The caption's trailing " *" marks unsaved changes; it is removed only if present.
            if (this.Text.EndsWith(" *"))
            {
                removeAsteriskFromEndOfFormCaption();
            }
                
            blnWorkingOnNewPrayer = false;
            blnSavedPrayerHasBeenLoaded = false;
            blnLoadedPrayerHasBeenModified = false;
            txtAuthor.Focus();
        }
        #endregion clearMyPrayerFields()


        private void enableAllPrayerControls(bool _enableControls)
        {
            // Enabling also clears ReadOnly on the editor boxes, while disabling leaves ReadOnly
            // untouched, so a box made read-only elsewhere becomes editable after a disable and
            // enable round trip.
            if (_enableControls)
            {
                rtbMyPrayers.Enabled = true;
                rtbMyPrayers.ReadOnly = false;

                txtAuthor.Enabled = true;
                txtAuthor.ReadOnly = false;

                txtAddRemoveTag.Enabled = true;
                txtAddRemoveTag.ReadOnly = false;

                txtAnswers.Enabled = true;
                txtAnswers.ReadOnly = false;

                btnNewPrayer.Enabled = true;
                btnLoadPrayer.Enabled = true;
                btnSavePrayer.Enabled = true;
                btnExitMyPrayers.Enabled = true;
            }
            else
            {
                rtbMyPrayers.Enabled = false;
                txtAuthor.Enabled = false;
                txtAddRemoveTag.Enabled = false;
                txtAnswers.Enabled = false;
                btnNewPrayer.Enabled = false;
                btnLoadPrayer.Enabled = false;
                btnSavePrayer.Enabled = false;
                btnExitMyPrayers.Enabled = false;
            }
        }


        #region method: saveCurrentPrayer
        private void saveCurrentPrayer()
        {
            string msg = string.Empty;

            // Nothing has been changed yet when this check refuses, so the user can simply retry
            // once the search, report or copy worker finishes.
            if (bgWorkerFileCopier.IsBusy ||
                bgWorkerSearch.IsBusy ||
                bgCompileReport.IsBusy)
            {
                msg = "Currently there is a background operation occurring with which saving " +
                      "this file would interfere. Please wait a second or two and then try to save the prayer.";
                MessageBox.Show(msg, "Please Wait A Moment...");
                return;
            }

            // first need to check for fundamentals
            if (rtbMyPrayers.TextLength == 0 ||
                (rtbMyPrayers.Text.Trim().StartsWith("Welcome to")) || 
                (rtbMyPrayers.Text.Trim().StartsWith("Click here")))
            {
                // Empty editor content, or text still starting with the placeholder "Welcome to"
                // or "Click here" after trimming, counts as nothing to save.
                msg = "There is no prayer content available to be saved!";
                MessageBox.Show(msg, "No Prayer Content Available");
                return;
            }
            if (txtAddRemoveTag.Text.Contains("(") || txtAddRemoveTag.Text.Contains(")"))
            {
                msg = "Your prayer cannot yet be saved, because tags cannot contain parentheses!";
                MessageBox.Show(msg, "No parentheses allowed in tags");
                return;
            }


            bool disallowedSequenceFound = false;
            char[] carray = txtAddRemoveTag.Text.ToCharArray();
            // The loop stops one short of the end so carray[index + 1] is always in range; an
            // empty or one-character tag string never enters it. Example: for "a;;b", index 1 sees
            // ';' followed by ';' and flags the sequence.
            for (int index = 0; index < (carray.Length - 1); index++)
            {
                if (carray[index] == ';' && carray[index + 1] == ';')
                {
                    disallowedSequenceFound = true;
                }
            }

            if (disallowedSequenceFound)
            {
                msg = "Please check your tags. Semicolons cannot appear consecutively in the tags textbox. ";
                msg += "Please edit to ensure that there are not two or more semicolons in a row, then try ";
                msg += "again to save your prayer.";
                MessageBox.Show(msg,
                                    "Cannot Yet Save",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                return;
            }


            // if no Author name is provided, let's ask for one
            if (txtAuthor.Text.Trim().Length == 0
                || (txtAuthor.Text.ToLower().Contains("your name goes here")))
            {
                // Yes returns to the author box without saving; No carries on and saves with
                // whatever author text is present, including an empty one or the placeholder.
                msg = "You've not specified who authored this prayer. Would you like to do so now?";
                if (DialogResult.Yes == MessageBox.Show(msg, "No author specified", MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1))
                {
                    txtAuthor.Focus();
                    return;
                }
            }



            clsPrayer myPrayer = new clsPrayer();
            myPrayer.author = txtAuthor.Text;
            myPrayer.answers = txtAnswers.Text;
            // The disabled-field notice shown in txtAnswers is not stored as an answer; the prayer
            // then carries an empty answers string.
            if (myPrayer.answers.StartsWith("This field is disabled"))
            {
                myPrayer.answers = string.Empty;
            }
            myPrayer.content = rtbMyPrayers.Text;

            myPrayer.tags = txtAddRemoveTag.Text;

            clsPrayerInfo trackerInfo;


            #region check whether session author/password obtained
            // The password file name is the trimmed, lowercased author plus ".dat"; e.g. author
            // "Prayer Group " maps to "prayer group.dat" inside the passwords folder under
            // specFldrAppData.
            string pwdFilename = txtAuthor.Text.Trim().ToLower() + ".dat";
            string pwdFldrPath = Path.Combine(specFldrAppData, "passwords");
            pwdFilename = Path.Combine(pwdFldrPath, pwdFilename);

            // If pwd file exists and user has not set session data, 
            // can't let him save this one with this name
            if (File.Exists(pwdFilename) && sessionAuthor !=
                txtAuthor.Text.Trim().ToLower())
            {
                // The save is blocked when that file exists and sessionAuthor differs from the
                // lowercased author, a case-sensitive comparison. The method returns whether or
                // not the user opts to enter session data now, so Save must be clicked again
                // afterwards.
                msg = "Author \"" + txtAuthor.Text.Trim() + "\" has a password associated with his or her name. ";
                msg += "You have not set a session author and password that ";
                msg += "would allow you to save files with this author's name, ";
                msg += "or load any files created by this author. You won't be ";
                msg += "allowed to save this file with this author's ";
                msg += "name until you supply the correct password. Would you ";
                msg += "like to set session author/password now?";
                if (DialogResult.Yes ==
                    MessageBox.Show(msg,
                                    "Obtain Session Data Now?",
                                     MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question))
                {
                    obtainSessionData();
                }
                return;
            }
            #endregion check whether session author/password obtained
            // The dialog is prepared before the tag check, so a No answer there returns without it
            // ever being shown.
            SaveFileDialog sfd = new SaveFileDialog();

            // This is where user will be planted when Save Dialog box appears, and
            // is where his prayer will be saved, (Rather than allow user to save in
            // some other unknown location where his prayers won't be automatically searched.
            // Also, if multiple search save data to different Synchronized folders,
            // the other Synchronized folder will get the new saved file *and*
            // trackingfiles!)
            sfd.InitialDirectory = pathToMyPrayers;
            sfd.CheckPathExists = true;
            sfd.OverwritePrompt = true;

            // No is the default button. Answering Yes stores the literal "no_tags" so the saved
            // prayer never carries an empty tag string; the textbox itself stays empty.
            if (myPrayer.tags.Length == 0)
            {
                msg = "You haven't specified any tags for this prayer. Are you certain you wish to save the prayer without tags?";
                if (DialogResult.Yes ==
                    MessageBox.Show(msg,
                                    "Save Without Tags?",
                                     MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question,
                                     MessageBoxDefaultButton.Button2))
                {
                    myPrayer.tags = "no_tags";
                }
                else
                {
                    return;
                }
            }



            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // A case-sensitive substring test on the whole chosen path: any path containing
                // "MyPrayers" passes without a prompt. Declining cancels the save before any file
                // is opened.
                if (!sfd.FileName.Contains("MyPrayers"))
                {
                    msg = "It appears that you intend to save the prayer file in a directory other than the ";
                    msg += "\"MyPrayers\" subdirectory of your \"My Documents\" directory. If you do so, the ";
                    msg += "program won't be able to track the prayer file, and thus it won't be included in ";
                    msg += "any later Searches. Save in specified directory anyway? (not recommended)";
                    if (MessageBox.Show(msg,
                                        "Save in alternate directory?",
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Exclamation,
                                         MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                // Declared outside try so finally can close it even when serialization throws
                // after the file was opened.
                FileStream stream = null;
                try
                {
                    // Create empties a file being overwritten, so none of its old bytes remain.
                    stream = new FileStream(sfd.FileName, FileMode.Create,
                                       FileAccess.Write, FileShare.None);

                    // Stream myPrayer into file

                    BinaryFormatter formatter = new BinaryFormatter();
                    // Do actual save operation here

                    formatter.Serialize(stream, myPrayer);

                    // formulate what we'll pass to MainForm
                    // for copying to assoc. tracking folder
                    trackerInfo = new clsPrayerInfo(myPrayer, sfd.FileName);
                    // Timestamps are read back from the file just written, so the tracker records
                    // the file system's creation and write times.
                    trackerInfo.creation = File.GetCreationTime(sfd.FileName);
                    trackerInfo.lastModified = File.GetLastWriteTime(sfd.FileName);

                    msg = "Tracking data:" + Environment.NewLine + Environment.NewLine;
                    msg += "Fullpath: " + trackerInfo.fullpath + Environment.NewLine;
                    msg += "Path Minus Filename: " + trackerInfo.pathMinusFilename + Environment.NewLine;
                    msg += "Filename: " + trackerInfo.filename + Environment.NewLine;
                    msg += "Author: " + trackerInfo.author + Environment.NewLine;
                    msg += "Creation: " + trackerInfo.creation + Environment.NewLine;
                    msg += "Last modified: " + trackerInfo.lastModified + Environment.NewLine;
                    msg += "Tags: " + trackerInfo.tags + Environment.NewLine;
                    msg += "File size: " + trackerInfo.filesize + Environment.NewLine + Environment.NewLine;
                    msg += "Save trackfile to: " + Path.Combine(pathToTrackingDirectory, trackerInfo.filename);

                    // This is the actual tracker filename that needs creating:
                    trackerToCreate = Path.Combine(pathToTrackingDirectory, trackerInfo.filename);

                    // The tracker path and info are kept in fields and the form Tag is set to
                    // "needToWriteTracker"; these match the two parameters of
                    // createTrackingFileForAssocPrayerFile, and nothing in this method writes the
                    // tracker itself.
                    _trackerInfo = trackerInfo;



                    this.Tag = "needToWriteTracker"; // only request tracker to be created if one is needed

                    // Resetting the caption drops the " *" unsaved marker while keeping the My
                    // Prayers suffix if it was showing.
                    if (this.Text.Contains("\"My Prayers\" interface"))
                    {
                        this.Text = appTitle + " (\"My Prayers\" interface)";
                    }
                    else
                    {
                        this.Text = appTitle;
                    }                    
                    blnWorkingOnNewPrayer = false;
                }
                catch (Exception exc)
                {
                    // The return still runs finally, so the stream is closed and the cursor reset,
                    // but the clearing and refresh below are skipped.
                    MessageBox.Show(exc.Message, "Problem in method saveCurrentPrayer()");
                    // The prayer stays in the fields, unsaved, so that it can be saved again.
                    return;
                }
                finally
                {
                    // stream stays null when the FileStream constructor threw, e.g. for a locked
                    // or read-only target.
                    if (stream != null)
                    {
                        stream.Close();
                    }
                    this.Cursor = Cursors.Default;
                }
                // The fields are cleared and the loaded and modified flags reset once the prayer
                // is saved.
                clearMyPrayerFields();
                blnSavedPrayerHasBeenLoaded = false;
                blnLoadedPrayerHasBeenModified = false;
                // Reached only after a successful write with the dialog answered OK; the file
                // count and combined size are refreshed and the polling timer is then switched on.
                determineNumFilesInMyPrayersFolderAndTheirCombinedSize();
                // This is an attempt to fix the bug where if user adds a file to
                // Synched Folder (MyPrayers) and then doesn't immediately copy
                // tracker file to C:\Users\Public\Documents\MyTracking folder,
                // the prayer file won't be tracked unless someone syncs the
                // FileWatcher so that it will track and copy a tracking file to
                // the MyTracking folder
                tmrPolling.Enabled = true;
                // just tried to fix issue where Polling didn't first return to zero, depending on when
                // method was last called:
                tmrPolling.Start();
            }
        }
        #endregion method: saveCurrentPrayer


        #region method: createTrackingFileForAssocPrayerFile

        /// <summary>
        /// receives an object of type clsPrayerInfo,
        /// creates the tracking file at the given full path, whose
        /// file name and extension correspond with the file that
        /// was created by saveCurrentPrayer() for the prayer content
        /// </summary>
        private void createTrackingFileForAssocPrayerFile(string fullpathOfTrackingFileToCreate, clsPrayerInfo _prayerInfo)
        {
            // The stream is opened outside try, so a failure to create the file propagates to the
            // caller unlogged and blnWorkingOnNewPrayer keeps its value; only serialization errors
            // are caught, logged through log.write and swallowed.
            FileStream stream = new FileStream(fullpathOfTrackingFileToCreate, FileMode.Create,
                                               FileAccess.Write, FileShare.None);



            try
            {
                // Stream _prayerInfo into file
                BinaryFormatter formatter = new BinaryFormatter();

                // Do actual save operation here
                formatter.Serialize(stream, _prayerInfo);
            }
            catch (Exception exc)
            {
                log.write("Error while attempting to create tracker file:");
                log.write(exc.Message);
            }
            finally
            {
                // Reset whether serialization succeeded or not, so a logged failure still ends
                // new-prayer mode.
                blnWorkingOnNewPrayer = false;
                if (stream != null)
                    stream.Close();
            }
        }
        #endregion method: createTrackingFileForAssocPrayerFile

        #region Event: btnSavePrayer_Click

        /// <summary>
        /// All validation, prompting and writing happen inside saveCurrentPrayer.
        /// </summary>
        private void btnSavePrayer_Click(object sender, EventArgs e)
        {
            saveCurrentPrayer();
        }
        #endregion Event: btnSavePrayer_Click


        #region method: areYouSureYouWantToLeaveWithoutSavingTheLoadedPrayer

        /// <summary>
        /// Returns DialogResult. If user clicks "Yes" (don't save), returns DialogResult.Yes.
        /// this shouldn't be called unless the title caption ends with "*"
        /// </summary>
        private DialogResult areYouSureYouWantToLeaveWithoutSavingTheLoadedPrayer()
        {
            // The initial value is always replaced by the dialog result; No is the default button,
            // so pressing Enter keeps the user on the prayer.
            DialogResult result = DialogResult.Yes;
            string msg = "You have modified the content of a loaded prayer. Are you certain ";
            msg += "that you wish to exit \"My Prayers\" without saving?";
            result = MessageBox.Show(msg, "Don't Save Modified Loaded Prayer?",
                 MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                 MessageBoxDefaultButton.Button2);
            return result;
        }
        #endregion method: areYouSureYouWantToLeaveWithoutSavingTheLoadedPrayer


        private void btnExitMyPrayers_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            // Text in txtAnswers containing "This field is disabled" is treated as the mark of an
            // unsaved new prayer. Either of the two prompts can cancel the exit, and a user may be
            // asked both in turn.
            if (txtAnswers.Text.Contains("This field is disabled"))
            {
                msg = "You're working on a New Prayer. Are you certain you wish to discard ";
                msg += "this prayer and return to the main form?";
                if (MessageBox.Show(msg, "Discard New Prayer?", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            if ((this.Text.EndsWith("*")))
            {
                DialogResult result = areYouSureYouWantToLeaveWithoutSavingTheLoadedPrayer();
                if (result == DialogResult.No)
                {
                    return;

                }
            }

            // After clearing, the panel is hidden, both menu check marks are removed, the caption
            // returns to the bare app title and the prayer info display is emptied.
            clearMyPrayerFields();
            pnlMyPrayers.Visible = false;
            myPrayersToolStripMenuItem.Checked = false;
            myPrayersInterfaceToolStripMenuItem.Checked = false;
            this.Text = appTitle;
            blnSavedPrayerHasBeenLoaded = false;
            blnLoadedPrayerHasBeenModified = false;
            lblPrayerInfo.Text = string.Empty;
            txtPrayerInfoTags.Visible = false;
        }

        private void clickedRtbMyPrayers()
        {
            // Acts only while the placeholder containing "Click here" is present, so later clicks
            // in a prayer being typed change nothing. Convert.ToInt32 throws FormatException if
            // the font-size combo text is not a whole number.
            if (rtbMyPrayers.Text.Contains("Click here"))
            {
                rtbMyPrayers.Clear();

                // Set so I can set flag to back to Bold or Regular
                FontStyle fntStyle;
                if (cboColorScheme.Text.ToLower().Contains("bold"))
                {
                    fntStyle = FontStyle.Bold;
                }
                else
                {
                    fntStyle = FontStyle.Regular;
                }
                rtbMyPrayers.Font = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text), fntStyle);
                txtAuthor.Enabled = true;
                txtAddRemoveTag.Enabled = true;
                txtAnswers.Enabled = true;
                rtbMyPrayers.Focus();
            }
        }



        private void rtbMyPrayers_Click(object sender, EventArgs e)
        {
            clickedRtbMyPrayers();
        }


        private void initiallyMyPrayerTextboxesShouldBeDisabled()
        {
            // Disables the three side boxes without clearing them.
            txtAuthor.Enabled = false;
            txtAddRemoveTag.Enabled = false;
            txtAnswers.Enabled = false;
        }




        #region presentMyPrayersPanel()

        private void presentMyPrayersPanel()
        {

            // Fields are cleared first, so the panel always opens on an empty prayer with all
            // modification flags false.
            clearMyPrayerFields();
            myPrayersToolStripMenuItem.Checked = true;
            pnlSearch.Visible = false;
            searchToolStripMenuItem.Enabled = true;
            savePrayerToFileToolStripMenuItem.Enabled = true;
            beginNewPrayerToolStripMenuItem.Enabled = true;
            // These boxes are disabled here but re-enabled further down, so the net state when the
            // method returns is enabled.
            initiallyMyPrayerTextboxesShouldBeDisabled();  


            this.Text = appTitle + " (\"My Prayers\" interface)";
            pnlMyPrayers.Width = this.Width;
            // The panel sits at y = 24 and is 49 pixels shorter than the form; e.g. a 700-pixel
            // form gives a 651-pixel panel.
            pnlMyPrayers.Height = this.Height - 49;
            pnlMyPrayers.Location = new Point(0, 24);
            pnlMyPrayers.BorderStyle = BorderStyle.None;
            pnlMyPrayers.Visible = true;

            rtbMyPrayers.Left = 6;
            // This size is overridden below: the final box is 500 wide and 455 high at top 25.
            rtbMyPrayers.Size = new Size(525, 500);

            FontStyle fntStyle;
            fntStyle = FontStyle.Regular;

            rtbMyPrayers.Font = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text), fntStyle);

            rtbMyPrayers.BorderStyle = BorderStyle.None;
            rtbMyPrayers.SelectionStart = rtbMyPrayers.TextLength;
            // Read-only while it shows the welcome resource text.
            rtbMyPrayers.ReadOnly = true;
            rtbMyPrayers.Top = 25;
            rtbMyPrayers.Width = 500;
            rtbMyPrayers.Height = 455;

            rtbMyPrayers.Text = Properties.Resources.welcome_to_myprayers;

            // Buttons are placed relative to the rich text box: with Left 6 and Width 500,
            // btnNewPrayer lands at x = 513, btnLoadPrayer 5 pixels right of it, and the save and
            // exit buttons beneath them.
            btnNewPrayer.Location = new Point(rtbMyPrayers.Left + rtbMyPrayers.Width + 7, 0);
            btnLoadPrayer.Location = new Point(btnNewPrayer.Left + btnNewPrayer.Width + 5, 0);
            btnSavePrayer.Location = new Point(btnNewPrayer.Left, btnNewPrayer.Height + 5);
            btnExitMyPrayers.Location = new Point(btnLoadPrayer.Left, btnLoadPrayer.Height + 5);

            // x is the left edge shared by the labels and boxes in the right-hand column.
            int x = btnNewPrayer.Left + 5;

            txtAuthor.MaxLength =  MAX_TITLE_LENGTH;


            lblColorScheme.Location = new Point(x, 145);

            cboColorScheme.Location = new Point(lblColorScheme.Left + lblColorScheme.Width + 5, 145);

            cboColorScheme.Width = 170;
            lblAuthor.Location = new Point(x, 175);
            txtAuthor.Location = new Point(lblAuthor.Left + lblAuthor.Width + 5, 175);

            lblTags.Text = "Tags must be separated by semicolon:";

            lblTags.Location = new Point(x, 210);

            txtAddRemoveTag.Location = new Point(x, 230);
            // Fills the space right of the editor less a 40-pixel margin; a 900-pixel-wide panel
            // gives 900 − 500 − 40 = 360 pixels.
            txtAddRemoveTag.Width = pnlMyPrayers.Width - rtbMyPrayers.Width - 40;

            txtAddRemoveTag.Multiline = true;
            // Four single-line heights tall and capped at 175 characters.
            txtAddRemoveTag.Height = 4 * txtAuthor.Height;
            txtAddRemoveTag.MaxLength = 175;




            lblOrigDate.Location = new Point(txtAddRemoveTag.Left, 320);
            lblLastModified.Location = new Point(txtAddRemoveTag.Left, 340);


            lblAnswers.Location = new Point(txtAddRemoveTag.Left, 365);
            txtAnswers.Width = pnlMyPrayers.Width - rtbMyPrayers.Width - 40;
            txtAnswers.Multiline = true;
            txtAnswers.ScrollBars = ScrollBars.Vertical;
            txtAnswers.Height = 90;

            txtAnswers.Font = new Font(@"Microsoft Sans Serif", 9.0f);
            txtAnswers.Location = new Point(txtAddRemoveTag.Left, 385);

            txtAuthor.Enabled = true;
            txtAuthor.ReadOnly = false;
            txtAddRemoveTag.Enabled = true;
            txtAddRemoveTag.ReadOnly = false;

            setBackForeColors();
            // The text is copied before the font change and reassigned after it, so the whole
            // welcome text is redrawn in the final face. The size comes from
            // returnCurrentFontSizeOfMyPrayersRichTextBox, and only the style depends on the
            // colour scheme text containing "bold".
            string aStrCopy = rtbMyPrayers.Text;
            float fntSize = returnCurrentFontSizeOfMyPrayersRichTextBox();
            if (cboColorScheme.Text.ToLower().Contains("bold"))
            {
                rtbMyPrayers.Font = new Font(FntFam, fntSize,FontStyle.Bold);
            }
            else
            {
                rtbMyPrayers.Font = new Font(FntFam, fntSize, FontStyle.Regular);
            }
            rtbMyPrayers.Text = aStrCopy;

            statusStrip.Visible = true;

            txtAnswers.ReadOnly = false;
            txtAnswers.Enabled = true;

            txtAuthor.Focus();
        }
        #endregion presentMyPrayersPanel()

        #region Event: myPrayersToolStripMenuItem_Click
        private void myPrayersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item acts as a toggle keyed on its Checked state: unchecked opens the
            // panel, checked closes it after discard prompts like those in btnExitMyPrayers_Click.
            if (myPrayersToolStripMenuItem.Checked == false)
            {
                presentMyPrayersPanel();
            }
            else
            {
                string msg = string.Empty;
                // Unlike the exit button, the new-prayer prompt here also requires
                // blnWorkingOnNewPrayer to be true.
                if ((txtAnswers.Text.Contains("This field is disabled")) && blnWorkingOnNewPrayer)
                {
                    msg = "You're working on a New Prayer. Are you certain you wish to discard ";
                    msg += "this prayer and return to the main form?";
                    if (MessageBox.Show(msg, "Discard New Prayer?", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (this.Text.EndsWith("*"))
                {
                    DialogResult result = areYouSureYouWantToLeaveWithoutSavingTheLoadedPrayer();
                    if (result == DialogResult.No)
                    {
                        return;

                    }
                }


                // Closing from the menu also disables the save and new-prayer menu items, which
                // presentMyPrayersPanel enables again.
                clearMyPrayerFields();
                rtbMyPrayers.Clear();
                txtAnswers.Text = "";
                pnlMyPrayers.Visible = false;
                myPrayersToolStripMenuItem.Checked = false;
                savePrayerToFileToolStripMenuItem.Enabled = false;
                beginNewPrayerToolStripMenuItem.Enabled = false;
                this.Text = appTitle;
                lblPrayerInfo.Text = string.Empty;
                txtPrayerInfoTags.Visible = false;
            }
        }



        #endregion Event: myPrayersToolStripMenuItem_Click

        private void whitePrayerHands(bool handsAreWhite)
        {
            // Swaps the background image of all four My Prayers buttons between the white and
            // normal prayer-hands resources.
            if (handsAreWhite)
            {
                btnNewPrayer.BackgroundImage = Properties.Resources.whitePrayerHands48x48;
                btnSavePrayer.BackgroundImage = Properties.Resources.whitePrayerHands48x48;
                btnLoadPrayer.BackgroundImage = Properties.Resources.whitePrayerHands48x48;
                btnExitMyPrayers.BackgroundImage = Properties.Resources.whitePrayerHands48x48;
            }
            else
            {
                btnNewPrayer.BackgroundImage = Properties.Resources.prayerHands48x48;
                btnSavePrayer.BackgroundImage = Properties.Resources.prayerHands48x48;
                btnLoadPrayer.BackgroundImage = Properties.Resources.prayerHands48x48;
                btnExitMyPrayers.BackgroundImage = Properties.Resources.prayerHands48x48;

            }
        }

    }
}
