/*
 * Handles the main form's update check, startup, shutdown, tracking files and several
 * prayer-editing menu handlers. An update check reads a URL from a text file in the app-data
 * folder and downloads a pipe-delimited info file. It compares versions and, once the user agrees
 * to discard unsaved work, starts an asynchronous download of the installer to the Desktop,
 * tracked by a timer and progress bar. The Escape key and a user close both go through
 * exitApplication, which refuses or asks while edits, background workers or a download are
 * pending. Tracking files are made by deserializing each prayer file with BinaryFormatter and
 * serializing a clsPrayerInfo under the tracking folder.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using Drarotra.OftenNeededMethods;

namespace AlnoLia
{
    public partial class Form1 : Form
    {
        #region Local methods


        /// <summary>
        /// Runs on the UI thread, and everything before the asynchronous installer download blocks
        /// it. The downloaded info file must have at least three lines of the form label|value: the
        /// new version, the installer URL, then the expected size as an integer. A missing line
        /// gives a null ReadLine and a line without '|' gives an out-of-range index. An unparsable
        /// or overflowing size also throws. All of these land in the outer catch.
        /// </summary>
        private void checkForUpdatedVersionOfApplication()
        {
            // Returns before any UI state is changed, so the menu item, cursor and title are left
            // as they were.
            if (beltalin.networkIsUp() == false)
            {
                MessageBox.Show("You currently are not connected to the Internet.", "Cannot check for update");
                return;
            }
            string ans = string.Empty;
            // This file receives the current time only when a check finds no newer version;
            // askUserIfTheyWantToCheckForAnUpdate writes the same kind of timestamp when the user
            // declines.
            string prevCheckPath = Path.Combine(specFldrAppData, "lastUpdateCheck.txt");

            //Check for existence of text file containing URL for updates. If exists, check for available update.
            if (File.Exists(Path.Combine(specFldrAppData + "updateURL.txt")) == true)
            {
                //there is an URL for updating this application; let's use it...
                try
                {
                    // The menu item is disabled so a second check cannot start while this one
                    // runs; each early return puts it back together with the cursor and title.
                    updateToolStripMenuItem.Enabled = false;
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    this.Text = "Checking for update...";
                    var line = string.Empty;
                    // Only the first line of the URL file is used; an empty file leaves line null,
                    // which makes DownloadFile throw into the catch just below.
                    using (var sr = new StreamReader(Path.Combine(specFldrAppData + "updateURL.txt")))
                        line = sr.ReadLine();

                    // The same WebClient serves the synchronous info fetch and the later
                    // asynchronous installer download.
                    var client = new WebClient();
                    try
                    {
                        // temp.txt is overwritten on every check and is read back right after this
                        // call.
                        client.DownloadFile(line, specFldrAppData + "temp.txt");
                    }
                    catch (Exception exx)
                    {
                        // A failure to fetch the info file is handled here with its own restore
                        // and return, so it never reaches the outer catch's message mapping.
                        MessageBox.Show("Unable to obtain update info from website at this time. Please try again later." + Environment.NewLine + Environment.NewLine + exx.Message, "Try Again Later");
                        updateToolStripMenuItem.Enabled = true;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        this.Text = appTitle;
                        return;
                    }

                    // Subscribed after the synchronous DownloadFile, so progress events come only
                    // from the DownloadFileAsync call further down.
                    client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);

                    var pathToOnlineZip = string.Empty;
                    using (var sr = new StreamReader(Path.Combine(specFldrAppData, "temp.txt")))
                    {
                        // Each line is split on '|' and the second field is trimmed, e.g.
                        // "Version|1.2.3" gives "1.2.3".
                        var fields = sr.ReadLine().Split(new char[] { '|' });
                        string newVersionString = fields[1].Trim();

                        fields = sr.ReadLine().Split(new char[] { '|' });
                        pathToOnlineZip = fields[1].Trim();
                        // Kept in a form-level field so the installer URL outlives this local
                        // scope.
                        pathToOnlineZippedInstaller = pathToOnlineZip;

                        fields = sr.ReadLine().Split(new char[] { '|' });
                        // Convert.ToInt32 uses the current culture and accepts surrounding
                        // whitespace, so this field is not trimmed like the others.
                        expectedDownloadSize = Convert.ToInt32(fields[1]);
                        Version currentVersion, newVersion;
                        bool updateAvailable = (Version.TryParse(Application.ProductVersion, out currentVersion) && Version.TryParse(newVersionString, out newVersion))
                            ? currentVersion < newVersion
                            : string.Compare(Application.ProductVersion, newVersionString) < 0;
                        if (updateAvailable)
                        {
                            //an update is available...
                            if (blnLoadedPrayerHasBeenModified == true)
                            {
                                // Both prompts default to No. Declining restores the menu item,
                                // cursor and title and abandons the update without touching the
                                // prayer fields.
                                ans = "A loaded prayer has been modified. Discard it and download the available installer for an updated version of this application?";
                                if (DialogResult.No == MessageBox.Show(ans, "Discard modified prayer and download update?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                                {
                                    updateToolStripMenuItem.Enabled = true;
                                    this.Cursor = System.Windows.Forms.Cursors.Default;
                                    this.Text = appTitle;
                                    return;
                                }
                            }
                            //a new prayer is kept until the user is asked about it below...
                            else if (blnWorkingOnNewPrayer == false)
                                clearMyPrayerFields();

                            // When a modified loaded prayer is accepted for discard, the fields
                            // are cleared only here, in the else branch, provided no new prayer is
                            // in progress. A new prayer instead gets its own prompt.
                            if (blnWorkingOnNewPrayer == true)
                            {
                                ans = "You're currently working on a new prayer. Discard it and download the available installer for an updated version of this application?";
                                if (DialogResult.No == MessageBox.Show(ans, "Discard modified prayer and download update?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                                {
                                    updateToolStripMenuItem.Enabled = true;
                                    this.Cursor = System.Windows.Forms.Cursors.Default;
                                    this.Text = appTitle;
                                    return;
                                }
                            }
                            else
                                clearMyPrayerFields();

                            // versionDownloading stays empty except while an installer is
                            // downloading; exitApplication quotes it when it refuses to close.
                            versionDownloading = "v" + newVersionString;
                            this.Text = "Downloading newest version " + versionDownloading;

                            downloadProgress.Value = 0;
                            // The installer is saved on the Desktop under the file name taken from
                            // the URL. offerToDeleteInstallerFilesFromDesktop looks only for
                            // AlnoLiaSetup.zip and AlnoLiaSetup.exe, so it finds this file only
                            // when the online name matches one of those.
                            downloadFullpath = Path.Combine(pathToDesktop, Path.GetFileName(pathToOnlineZip));
                            // The timer is enabled and the start time recorded before the download
                            // begins, so the timer's work sees a valid start time from its first
                            // tick.
                            tmrDownload.Enabled = true;
                            //We'll show the "Prayers" interface in case it isn't showing because download progress should be
                            //reflected on the screen...
                            presentMyPrayersPanel();
                            // Keeps the menu check mark in step with the panel that
                            // presentMyPrayersPanel just showed.
                            myPrayersInterfaceToolStripMenuItem.Checked = true;
                            tmrDownload.Start();
                            _downloadUpdateBegins = DateTime.Now;
                            // While this flag is true, exitApplication refuses to close; the outer
                            // catch resets it if anything throws before the download starts.
                            blnDownloadingUpdateInstaller = true;
                            // DownloadFileAsync returns at once. The method then falls through to
                            // its closing lines, which re-enable the menu item and reset the
                            // cursor while the download continues.
                            client.DownloadFileAsync(new Uri(pathToOnlineZip), downloadFullpath);
                        }
                        else
                        {
                            //record previous check...
                            using (StreamWriter sw = new StreamWriter(prevCheckPath))
                                sw.WriteLine(DateTime.Now.ToString());
                            // The suffix is part of the title only while the message box below is
                            // open; the title goes back to appTitle afterwards.
                            this.Text = appTitle;
                            if (myPrayersInterfaceToolStripMenuItem.Checked == true)
                                this.Text += " (\"My Prayers\" interface) ";
                            MessageBox.Show("You are using the most recent version of the program: " + Application.ProductVersion, "No update is currently available");
                            this.Text = appTitle;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from reading the URL file, parsing the info file, version
                    // comparison and starting the download. It resets the download flag and the UI
                    // before reporting.
                    updateToolStripMenuItem.Enabled = true;
                    blnDownloadingUpdateInstaller = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    this.Text = appTitle;
                    //exception may require special attention...
                    string x = ex.Message;
                    // Messages containing either fragment are replaced with a connection message;
                    // the first matches the English text of an out-of-range index, as when an info
                    // line lacks '|'. Any other exception message is shown as it is.
                    if (ex.Message.Contains("outside the bounds") == true || ex.Message.Contains("remote name could not be resolved") == true)
                        x = "\"Prayer Minder\" was unable to connect to the download server to check for an"
                            + " available update at this time.";
                    MessageBox.Show(x, "Error while seeking available program update");
                }
            }
            else
                MessageBox.Show("\"Prayer Minder\" couldn't retrieve the URL to look for updates. Please contact the programmer.", "Failed to obtain update info");
            // Reached on every path that does not return early, including right after the
            // asynchronous download has started; the title is not reset here.
            updateToolStripMenuItem.Enabled = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        
        /// <summary>
        /// Order matters: folders and data files are created before the run count and preferences
        /// are read, and the splash test uses sleep_delay only after retrievePreferences has run.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // The span from here to the end of the method is stored in tsFormLoad.
            DateTime loadBegins = DateTime.Now;
            versionDownloading = string.Empty; //is not empty only when downloading an update...
            expectedDownloadSize = 0;

            createFoldersWriteData();
            determineNumberTimesAppHasExecutedAndPromptForDonationIfAppropiate();
            loadAvailableFontFaces();
            retrievePreferences();
            // The splash is shown only for a positive delay. Thread.Sleep blocks the UI thread for
            // the whole delay, so Refresh is called first to paint the image while no messages are
            // pumped. Gray is both the back colour and the TransparencyKey, so only the image
            // shows.
            if (sleep_delay > 0)
            {
                log.write("Showing Splash screen for " + sleep_delay.ToString() + " milliseconds...");
                Form SplashScreen = new Form();
                SplashScreen.Opacity = 1.0;
                SplashScreen.BackColor = Color.Gray;
                SplashScreen.TransparencyKey = Color.Gray;
                SplashScreen.ShowInTaskbar = false;
                SplashScreen.Size = this.Size;
                SplashScreen.StartPosition = this.StartPosition;
                SplashScreen.FormBorderStyle = FormBorderStyle.None;
                SplashScreen.BackgroundImageLayout = ImageLayout.Center;
                SplashScreen.BackgroundImage = AlnoLia.Properties.Resources.prayingHands_original;
                this.Hide();
                SplashScreen.Show();
                SplashScreen.Refresh();
                Thread.Sleep(sleep_delay);
                SplashScreen.Dispose();
            }
            // The prayers panel starts hidden; presentMyPrayersPanel is one way it is shown later.
            this.pnlMyPrayers.Visible = false;

            this.Text = appTitle;
            this.Icon = AlnoLia.Properties.Resources.white_hands;
            // Moves the mouse pointer to the point beltalin computes from the form's width and
            // height.
            Cursor.Position = beltalin.returnLocationOfFileMenu(this.Width, this.Height);
            setMainFormWithRandomBackgroundImage();

            // The status strip and its three progress labels are prepared here but stay hidden
            // until other code shows them.
            statusStrip.Visible = false;
            synchProgressLabel.Text = "File synch =>  ";
            searchProgressLabel.Text = "   Search =>  ";
            downloadProgressLabel.Text = "   Download =>  ";

            //This is initalization for background workers in this app.
            bgWorkerInit();

            DateTime loadEnds = DateTime.Now;
            // Elapsed time for the whole load, splash delay included.
            tsFormLoad = loadEnds.Subtract(loadBegins);
        }


        private void loadAvailableFontFaces()
        {
            // The combo box is cleared first so that calling this again does not add duplicate
            // entries.
            cboFontFaces.Items.Clear();
            cboFontFaces.Items.Add("Arial");
            cboFontFaces.Items.Add("Courier");
            cboFontFaces.Items.Add("Courier New");
            cboFontFaces.Items.Add("Tahoma");
            cboFontFaces.Items.Add("Times New Roman");
            cboFontFaces.Items.Add("Trebuchet");
            cboFontFaces.Items.Add("Verdana");
        }


        /// <summary>
        /// Checks only the two fixed installer names on the Desktop, and the prompt wording changes
        /// with how many exist.
        /// </summary>
        private void offerToDeleteInstallerFilesFromDesktop()
        {
            int count = 0;
            string _zipPath = Path.Combine(pathToDesktop, "AlnoLiaSetup.zip");
            string _exePath = Path.Combine(pathToDesktop, "AlnoLiaSetup.exe");
            if (File.Exists(_zipPath))
                count++;
            if (File.Exists(_exePath))
                count++;
            if (count > 0)
            {
                string msg = "It appears that ";
                if (count==1)                
                    msg += "an installer file is on ";                
                else
                    msg += "a pair of installation files are on ";
                msg += "your Desktop. Permission to delete?";
                // Existence is checked again before each delete because files may have changed
                // while the prompt was open. Both deletes share one try, so a failure on the zip
                // skips the exe.
                if (DialogResult.Yes == MessageBox.Show(msg, "Permission to delete installation files?", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    try
                    {
                        if (File.Exists(_zipPath))
                            File.Delete(_zipPath);
                        if (File.Exists(_exePath))
                            File.Delete(_exePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("There was a problem deleting installer file(s): " + ex.Message, "Problem deleting installation file(s)");
                    }
                }
            }

        }


        private void rtbMyPrayers_KeyDown(object sender, KeyEventArgs e)
        {
            // The placeholder text starting "Click here" is removed on the first key press, and
            // then a Backspace keystroke is queued to the focused control.
            if (rtbMyPrayers.Text.Trim().StartsWith("Click here") == true)
            {
                rtbMyPrayers.Text = string.Empty;
                SendKeys.Send("{BS}");
            }
        }


        /// <summary>
        /// Applies the chosen face to all text, keeping the current size and bold state. Bold is
        /// used when the colour-scheme name contains "bold" in any case, e.g. "Navy Bold". An empty
        /// or non-numeric size text makes Convert.ToInt32 throw.
        /// </summary>
        private void cboFontFaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            FntFam = cboFontFaces.Text;
            rtbMyPrayers.SelectAll();
            FontStyle fs= (cboColorScheme.Text.ToLower().Contains("bold") == true ? FontStyle.Bold : FontStyle.Regular);
            rtbMyPrayers.SelectionFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text), fs);
            rtbMyPrayers.DeselectAll();
            // Leaves the caret at the end with nothing selected, so the next keystroke does not
            // replace the whole text.
            rtbMyPrayers.SelectionStart = rtbMyPrayers.TextLength;
            rtbMyPrayers.SelectionLength = 0;
        }


        /// <summary>
        /// Shows text in a modal, read-only dialog 25 pixels smaller than the main form, with the
        /// textbox inset 10 pixels. txtArticle is a form-level field, so after each call it refers
        /// to the latest dialog's textbox, even once that dialog is disposed.
        /// </summary>
        private void showTextInDialogFormTextbox(string s, string caption, int fontsize, bool vertbar)
        {
            Form dlgform = new Form();
            dlgform.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlgform.Size = new Size(this.Width - 25, this.Height - 25);
            dlgform.StartPosition = FormStartPosition.CenterParent;
            dlgform.MinimizeBox = false;
            dlgform.MaximizeBox = false;
            dlgform.Text = caption;
            
            txtArticle = new TextBox();
            txtArticle.Size = new Size(dlgform.Size.Width - 25, dlgform.Size.Height - 45);
            if (vertbar == true) txtArticle.ScrollBars = ScrollBars.Vertical;
            txtArticle.Multiline = true;
            txtArticle.ReadOnly = true;
            txtArticle.Font = new Font(FntFam, fontsize, FontStyle.Regular);
            dlgform.Controls.Add(txtArticle);
            txtArticle.Location = new Point(10, 10);
            txtArticle.Text = s;
            // Putting the caret at the end stops the whole text from appearing selected when the
            // dialog opens.
            txtArticle.SelectionStart = txtArticle.Text.Length;
            txtArticle.SelectionLength = 0;

            // The pointer is moved to the dialog's close button before the dialog is shown.
            Point xButtonLocation = beltalin.returnLocationOfXbutton(dlgform.Width, dlgform.Height);
            Cursor.Position = xButtonLocation;
            
            //The following creates a contextmenustrip for the text in the form that can only be performed
            //when the user right clicks on the text area of the form.
            txtArticle.ContextMenuStrip = cntxtMnuStripArticle;

            //Since text is sent to a textbox for display purposes, we write the text to a file so that a user can use
            //the context menustrip to create a shortcut that launches viewing text from that file...
            beltalin.saveStringToFile(txtArticle.Text, Path.Combine(specFldrAppData, "article.txt"));
            
            dlgform.ShowInTaskbar = false;
            // ShowDialog blocks until the user closes the dialog, and Dispose then frees it
            // because a modal form is not disposed on close.
            dlgform.ShowDialog();
            dlgform.Dispose();
        }

        /// <summary>
        /// The checks run in a fixed order. Unsaved edits and a running search each ask, and Yes
        /// continues. A busy file copier or an installer download always refuses. Only when every
        /// check passes are preferences written, the workers and file watcher disposed, and
        /// Application.Exit called.
        /// </summary>
        private void exitApplication()
        {
            string ans = string.Empty;
            if (blnLoadedPrayerHasBeenModified == true)
            {
                ans = "You've modified a loaded prayer. Exit application without saving modifications?";
                if (MessageBox.Show(ans, "Exit without saving?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)                
                    return;                
            }
            // This is checked independently of the modified-prayer test, so a user with both
            // states is asked twice.
            if (blnWorkingOnNewPrayer == true)
            {
                ans = "You're working on a new prayer. Exit application without saving?";
                if (MessageBox.Show(ans, "Exit without saving?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)                
                    return;                
            }
            if (bgWorkerFileCopier.IsBusy == true)
            {
                ans = "\"Prayer Minder\" is still copying files in the background. You should be able to close in a couple seconds.";
                MessageBox.Show(ans, "Copying files...");
                return;
            }
            if (bgWorkerSearch.IsBusy == true)
            {
                ans = "\"Prayer Minder\" is still searching within files. Exit anyway?";
                if (DialogResult.No == MessageBox.Show(ans, "Search is busy", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
            }
            if (blnDownloadingUpdateInstaller == true)
            {
                ans = "\"Prayer Minder\" is downloading an installer for version " + versionDownloading + " of the program. Please exit after this download finishes.";
                MessageBox.Show(ans, "Download in progress...");
                return;
            }
            writePreferences();
            bgWorkerFileCopier.Dispose();
            bgWorkerSearch.Dispose();
            fsw.Dispose();
            // Application.Exit closes forms with CloseReason.ApplicationExitCall, so
            // Form1_FormClosing lets this close through instead of calling back here.
            Application.Exit();
        }


        private void txtAuthor_Enter(object sender, EventArgs e)
        {
            //we use select-all so that author will be changed easily...
            this.txtAuthor.SelectionStart = 0;
            this.txtAuthor.SelectionLength = this.txtAuthor.TextLength;
        }


        /// <summary>
        /// Parses the size out of Font.ToString(), which has the form "[Font: Name=Arial, Size=12,
        /// Units=3, ...]". A 10-character window from "Size" gives "Size=12, U", cutting at the
        /// comma gives "Size=12", and splitting on '=' gives 12. "Size=8.25," works the same way
        /// and gives 8.25. The window must contain the comma, so a size of more than four
        /// characters leaves IndexOf at -1 and Substring throws.
        /// </summary>
        private float returnCurrentFontSizeOfMyPrayersRichTextBox()
        {
            float x = 0;
            var s = rtbMyPrayers.Font.ToString();
            int indx = s.IndexOf("Size");
            //there's a comma after the number; there is at least one number 9 chars into the string...
            s = s.Substring(indx, 10);
            int commaIndx = s.IndexOf(",");
            s = s.Substring(0, commaIndx);
            char[] cArr = new char[] { '=' };
            var arrStr = s.Split(cArr);
            // Convert.ToSingle parses with the current culture.
            x = Convert.ToSingle(arrStr[1]);
            return x;
        }


        /// <summary>
        /// Both combo boxes must have text, because the size is parsed with Convert.ToInt32 and an
        /// empty string would throw while the controls are still loading.
        /// </summary>
        private void cboColorScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            //getting an index error when controls load. Implied text of zero = error...
            if (cboColorScheme.Text != string.Empty && cboFontSizes.Text != string.Empty)
            {
                setBackForeColors();
                FontStyle fs = (cboColorScheme.Text.ToLower().Contains("bold") == true ? FontStyle.Bold : FontStyle.Regular);
                // Setting Font alone does not restyle runs that carry their own font, so the same
                // font is also applied to a full selection below.
                rtbMyPrayers.Font = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text), fs);                
                //since contents of rtbMyPrayers could have different font-sizes, we have to highlight-everything and select
                //one font-size...
                rtbMyPrayers.SelectAll();
                rtbMyPrayers.SelectionFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text), fs);
                rtbMyPrayers.DeselectAll();
                // Returns the caret to the end after restyling.
                rtbMyPrayers.SelectionStart = rtbMyPrayers.TextLength;
            }
        }


        /// <summary>
        /// Makes sure every prayer file in pathToMyPrayers has a tracking file named after it
        /// without its extension. Prayer files differing only in extension therefore share one
        /// tracker, and the first one found creates it. A missing marker file first wipes the
        /// tracking folder, so every tracker is rebuilt in the current format.
        /// </summary>
        private void createTrackersForPrayerFilesForWhichTrackerDoesntExist()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(pathToMyPrayers);
            var filesInfo = dirInfo.GetFiles();
            // fileCount is the number of prayer files, with the first thumbs.db found subtracted
            // once.
            var fileCount = filesInfo.GetLength(0);
            int filterFileCount = 0;

            //Let's make sure we don't count thumbs.db file
            foreach (FileInfo f in filesInfo)
            {
                if (f.FullName.ToLower().Contains("thumbs.db") == true)
                {
                    fileCount--;
                    break;
                }
            }

            //Prayers in old versions are serialized differently for newer version, so we have to delete same named tracking files, 
            //but we don't want to change prayer files since all versions can read prayer files...
            var compatFilePath = Path.Combine(pathToTrackingDirectory, "compatWithv1036.txt");
            // The marker file is written after the wipe, so it stays in the tracking folder and is
            // counted in the tally at the end.
            if (File.Exists(compatFilePath) == false)
            {
                //Delete old tracking files...
                foreach (FileInfo f in new DirectoryInfo(pathToTrackingDirectory).GetFiles())
                    File.Delete(f.FullName);                
                using (StreamWriter sw = new StreamWriter(compatFilePath))
                    sw.WriteLine("These tracking files are compatible with the new clsPrayerInfo class.");
                log.write("Old-version tracking files were deleted and will be replaced with versions compatible with program v1.0.3.6 going forward...");
            }
            foreach (FileInfo fInfo in filesInfo)
            {
                //Skip the thumbs.db file...
                if (fInfo.FullName.ToLower().Contains("thumbs.db") == true)
                    continue;

                var tempPath = Path.Combine(pathToTrackingDirectory, Path.GetFileNameWithoutExtension(fInfo.FullName));
                if (File.Exists(tempPath) == false)
                {
                    // FileShare.None opens the prayer file exclusively. An exception while opening
                    // it is outside the inner try and leaves this method. Deserialization errors
                    // are caught inside and shown, and the using block closes the stream either
                    // way.
                    using (var fs = new FileStream(fInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        try                        
                        {
                            var serializer = new BinaryFormatter();
                            var s = (clsPrayer)serializer.Deserialize(fs);
                            var p = new clsPrayerInfo(s, fInfo.FullName);

                            // Each successful save also clears blnWorkingOnNewPrayer in
                            // saveTrackingDataToTrackerFile's finally block.
                            saveTrackingDataToTrackerFile(p, tempPath);
                            
                            log.write("Tracking file created: \"" + tempPath + "\"");
                        }                        
                        catch (Exception ex)
                        {
                            //tracker file won't create if exception is thrown, but if original stream is still
                            //open it will cause a problem when we try to write a tracker file for it. That's 
                            //why the file stream is always closed afterwards...
                            MessageBox.Show("Exception in createTrackersForPrayerFilesForWhichTrackerDoesntExist(): " + ex.Message);
                        }
                    }
                }
            }
            DirectoryInfo dirInfoT = new DirectoryInfo(pathToTrackingDirectory);
            var filesInfoT = dirInfoT.GetFiles();
            // Because the marker file is in the same folder, this count is trackers plus one once
            // the marker exists; the result is only logged.
            filterFileCount = filesInfoT.GetLength(0);
            //IMPORTANT: If function above works as expected, the actual number of tracking files should equal or exceed the number of prayer files...
            if (filterFileCount >= fileCount)
                log.write("createTrackersForPrayerFilesForWhichTrackerDoesntExist() seems to have performed its job correctly...");
            else
                log.write("There may have been a problem in method createTrackersForPrayerFilesForWhichTrackerDoesntExist().");
        }


        /// <summary>
        /// Function is used to both save new tracking file data, and update tracking file data...
        /// </summary>
        private void saveTrackingDataToTrackerFile(clsPrayerInfo prayerInfo, string pathToTrackerFile)
        {
            // FileMode.Create truncates an existing tracker, which is how the same method serves
            // both creation and update. If serialization fails after that, the file is left
            // truncated or partial and the error is only logged. An exception from opening the
            // stream is not caught here.
            using (FileStream fsTracker = new FileStream(pathToTrackerFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                try
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    serializer.Serialize(fsTracker, prayerInfo);
                    log.write("Successfully wrote data to tracker file \"" + Path.GetFileName(pathToTrackerFile) + "\"...");
                }
                catch (Exception x)
                {
                    log.write("Error creating tracking file: " + x.Message);
                }
                finally
                {
                    // Runs whether or not serialization succeeded, so a failed tracker write still
                    // ends the new-prayer state.
                    blnWorkingOnNewPrayer = false;
                }
            }
        }


        private void determineNumberTimesAppHasExecutedAndPromptForDonationIfAppropiate()
        {
            // The count is stored in timesAppHasExecuted, and tmrDonate is started so any donation
            // prompt is left to the timer's tick.
            timesAppHasExecuted = writeNumberOfTimesAppHasExecutedToFile();
            tmrDonate.Enabled = true;
            tmrDonate.Start();
        }


        private void Form1_Leave(object sender, EventArgs e)
        {            
            // Hides the whole form when focus leaves it.
            this.Visible = false;
        }


        private void askUserIfTheyWantToCheckForAnUpdate(int _daysSince, string _path)
        {
            string ans = string.Empty;
            // Day counts of 0 or 1 get the generic question; only larger counts are quoted.
            if (_daysSince > 1)
                ans = "It has been " + _daysSince.ToString() + " days since you last checked for an available program update. Check now?";
            else
                ans = "Would you like to check now for an available update?";
            if (DialogResult.Yes == MessageBox.Show(ans, "Check for update?", MessageBoxButtons.YesNo))
                checkForUpdatedVersionOfApplication();
            else
            {
                // A decline is recorded as the latest check by writing the current time to the
                // same file that checkForUpdatedVersionOfApplication updates.
                using (StreamWriter sw = new StreamWriter(_path))
                    sw.WriteLine(DateTime.Now.ToString());
            }
        }


        private void setMainFormWithRandomBackgroundImage()
        {
            this.BackgroundImageLayout = ImageLayout.Stretch;
            // Values 1 to 19 pick a specific image; any other value, including 20, falls to the
            // default case.
            int x = beltalin.returnRandomIntegerBetweenMin_And_MaxMinusOne(1, 21);
            switch (x)
            {
                case 1:
                    this.BackgroundImage = AlnoLia.Properties.Resources.diet_of_wurms_faded;
                    break;
                case 2:
                    this.BackgroundImage = AlnoLia.Properties.Resources.god_almighty;
                    break;
                case 3:
                    this.BackgroundImage = AlnoLia.Properties.Resources.GOD_in_the_Beginning800x565;
                    break;
                case 4:
                    this.BackgroundImage = AlnoLia.Properties.Resources.loveJPEG_500x401;
                    break;
                case 5:
                    this.BackgroundImage = AlnoLia.Properties.Resources.Jesus_statue800x600;
                    break;
                case 6:
                    this.BackgroundImage = AlnoLia.Properties.Resources.bmeafoy64_640x480;
                    break;
                case 7:
                    this.BackgroundImage = AlnoLia.Properties.Resources.virginBirth800x600;
                    break;
                case 8:
                    this.BackgroundImage = AlnoLia.Properties.Resources.thorns800x600;
                    break;
                case 9:
                    this.BackgroundImage = AlnoLia.Properties.Resources.wistkog64_640x480;
                    break;
                case 10:
                    this.BackgroundImage = AlnoLia.Properties.Resources.rescued_us_640x480;
                    break;
                case 11:
                    this.BackgroundImage = AlnoLia.Properties.Resources.byHisWounds_640x480;
                    break;
                case 12:
                    this.BackgroundImage = AlnoLia.Properties.Resources.lovesHisWife_640x480;
                    break;
                case 13:
                    this.BackgroundImage = AlnoLia.Properties.Resources.spiritualBattle_640x480;
                    break;
                case 14:
                    this.BackgroundImage = AlnoLia.Properties.Resources.comingOfTheSon_640x480;
                    break;
                case 15:
                    this.BackgroundImage = AlnoLia.Properties.Resources._41J6oZ6LEKL;
                    break;
                case 16:
                    this.BackgroundImage = AlnoLia.Properties.Resources.heFillsHeavenAndEarth_640x480;
                    break;
                case 17:
                    this.BackgroundImage = AlnoLia.Properties.Resources.lightOfLife_640x480;
                    break;
                case 18:
                    this.BackgroundImage = AlnoLia.Properties.Resources.mighty_creator643x450;
                    break;
                case 19:
                    this.BackgroundImage = AlnoLia.Properties.Resources.hearMyCry_640x480;
                    break;
                default:
                    this.BackgroundImage = AlnoLia.Properties.Resources.sublime_masterwork;
                    break;
            }
        }

        #endregion


        #region Event handlers
        
        private void Form1_MouseClick(object sender, MouseEventArgs e)
        {
        }


        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // The two key tests are independent; Escape only starts the exit checks, which may
            // still cancel.
            if (e.KeyCode == Keys.Escape)
                exitApplication();
            if (e.KeyCode == Keys.F1)
            {
                // The help file is expected next to the executable and is opened through the
                // shell, which starts the program associated with the CHM file type.
                var helpPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "AlnoLia.chm");
                if (File.Exists(helpPath) == true)
                    Process.Start(helpPath);
                else
                    MessageBox.Show("Ordinarily the F1 key will launch \"Help\", but it appears that the CHM help file is missing.", "Missing Help file", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }


        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled and routed through exitApplication's checks; other
            // close reasons, such as Windows shutdown or Application.Exit, pass straight through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                exitApplication();
            }
        }

        private void removePasswordFromParticularAuthorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeAuthorPassword();            
        }

        private void viewSummaryCompiledToolStripMenuItem_Click(object sender, EventArgs e)
        {    
            frmSummaryCompiledReports frm = new frmSummaryCompiledReports();
            frm.ShowDialog();
        }

        private void viewBackupDirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Process.Start on a directory path opens it in the shell's file browser.
            if (Directory.Exists(backupDirectory) == true)
                Process.Start(backupDirectory);
            else
            {
                MessageBox.Show("A backup directory has not been set.", "No backup directory");
                return;
            }
        }

        private void viewPrayerFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No existence check is made here, unlike the backup-folder handler.
            Process.Start(pathToMyPrayers);
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same lookup as the F1 key in Form1_KeyDown.
            var helpPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "AlnoLia.chm");
            if (File.Exists(helpPath) == true)
                Process.Start(helpPath);
            else
                MessageBox.Show("Ordinarily this menu item will launch \"Help\", but it appears that the CHM help file is missing.", "Missing Help file", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        private void passwordProtectFilesByAuthorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            obtainOrChangeAuthorPassword();
        }

        private void compileReporttoolStripMenuItem_Click(object sender, EventArgs e)
        {
            compilePrayersReport();
        }
        
        /// <summary>
        /// Adds the selected text as a tag in the semicolon-separated tags textbox. The duplicate
        /// test is a case-insensitive substring match on the untrimmed-punctuation selection, so
        /// "love" is refused when "beloved" is already there. For example, tags "faith;hope" with
        /// "Love." selected end up as "faith;hope;Love".
        /// </summary>
        private void addSelectionAsTagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var s = rtbMyPrayers.SelectedText.Trim();
            
            if (rtbMyPrayers.SelectedText.Trim().Length == 0)
            { MessageBox.Show("No text is selected!", "No tag was added"); return; }

            if (txtAddRemoveTag.Text.Trim().ToLower().Trim().Contains(rtbMyPrayers.SelectedText.Trim().ToLower()) == false)
            {
                //drop a trailing punctuation mark...
                if (s.EndsWith(":") == true || s.EndsWith(",") == true || s.EndsWith(".") == true || s.EndsWith(";") == true || s.EndsWith("!") == true || s.EndsWith("?") == true)
                    s = s.Substring(0, s.Length - 1);
                txtAddRemoveTag.Text = txtAddRemoveTag.Text.Trim();
                if (txtAddRemoveTag.Text.EndsWith(";") == true)
                {
                    // After a trailing ';' no separator is needed, so the free room only has to
                    // fit the tag itself.
                    if ((txtAddRemoveTag.MaxLength - txtAddRemoveTag.Text.Trim().Length) < s.Length)
                    {
                        MessageBox.Show("Insufficient room to add this tag: \"" + s + "\"", "Insufficient Space In Tags Textbox");
                        return;
                    }
                    else
                    {
                        //remove the "no_tags" test string...
                        if (txtAddRemoveTag.Text == "no_tags")
                            txtAddRemoveTag.Text = string.Empty;
                        txtAddRemoveTag.Text += s;
                    }                        
                }
                else
                {
                    if (txtAddRemoveTag.Text.Trim().Length > 0)
                    {
                        // A non-empty list without a trailing ';' needs one extra character for
                        // the separator.
                        if ((txtAddRemoveTag.MaxLength - txtAddRemoveTag.Text.Trim().Length) < (s.Length + 1))
                        {
                            MessageBox.Show("Insufficient room to add a prefixing semicolon plus this tag: \"" + s + "\"");
                            return;
                        }
                        else
                        {
                            //remove the "no_tags" test string...
                            if (txtAddRemoveTag.Text == "no_tags")
                                txtAddRemoveTag.Text = string.Empty;
                            // The duplicate test is repeated with the punctuation-stripped tag,
                            // which can match where the first test did not.
                            if (txtAddRemoveTag.Text.Trim().ToLower().Contains(s.ToLower()) == false)
                            {
                                if (txtAddRemoveTag.Text.Trim().Length > 0) 
                                    txtAddRemoveTag.Text += ";" + s;
                                else
                                    txtAddRemoveTag.Text += s;
                            }                                
                            else                            
                                MessageBox.Show("The selected text is already tagged.", "Already tagged");                                
                        }                            
                    }
                    else//text box is empty...
                    {
                        if ((txtAddRemoveTag.MaxLength - txtAddRemoveTag.Text.Trim().Length) < s.Length)
                        {
                            MessageBox.Show("Insufficient room to add this tag: \"" + s + "\"");
                            return;
                        }
                        else
                        {
                            //remove the "no_tags" test string...
                            if (txtAddRemoveTag.Text == "no_tags")
                                txtAddRemoveTag.Text = string.Empty;
                            txtAddRemoveTag.Text += s;
                        }
                    }
                }
            }
            else
                MessageBox.Show("The Tags textbox already contains the selected text as a tag.", "Already Contains Tag");

        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing true keeps the copied text on the clipboard after the application exits.
            Clipboard.SetDataObject(this.rtbMyPrayers.SelectedText, true);
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtbMyPrayers.SelectAll();
        }

        private void deletePrayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;

            // Deletion is refused while any background worker is busy.
            if (bgCompileReport.IsBusy == true || bgWorkerFileCopier.IsBusy == true || bgWorkerSearch.IsBusy == true)
            {
                msg = "It appears that one or more background threads is busy. You should not delete files while that condition persists. Please try this menu item ";
                msg += "again in a few seconds.";
                MessageBox.Show(msg, "Background thread is busy");
                return;
            }

            // Deletion is also refused while a prayer is loaded, modified or being written, so the
            // dialog never works on a file the panel is using.
            if (blnLoadedPrayerHasBeenModified == true || blnSavedPrayerHasBeenLoaded == true || blnWorkingOnNewPrayer == true)
            {
                msg = "It appears that you either loaded a saved prayer (with or without modifying it), or are working on (or about to start) a new prayer. ";
                msg += "Please use the \"Exit Prayers\" button in the Prayers Panel and then you should be able to load the ";
                msg += "\"Delete Files\" dialog.";
                MessageBox.Show(msg, "Not So Fast! :)");
                return;
            }

            // numFilesInMyPrayersFolder is kept up to date elsewhere; zero stops the dialog from
            // opening on an empty folder.
            if (numFilesInMyPrayersFolder == 0)
            {
                msg = "There are no prayer files in the \"MyPrayers\" folder!";
                MessageBox.Show(msg, "No Prayer Files Exist", MessageBoxButtons.OK);
                return;
            }

            if (Directory.Exists(pathToMyPrayers))
            {
                bool blnCopyEnabled = copyNewFilesToBackupDirectoryToolStripMenuItem.Checked;
                // The dialog receives the current backup setting, folders, font and session
                // credentials. The using block disposes it after ShowDialog returns, and an empty
                // font-size text makes Convert.ToInt32 throw before it opens.
                using (var deleteDialog = new AlnoLia.clsDeletePrayer(blnCopyEnabled, 
                    pathToMyPrayers, 
                    backupDirectory, 
                    pathToTrackingDirectory, 
                    FntFam,
                    Convert.ToInt32(cboFontSizes.Text),
                    sessionAuthor,
                    sessionPassword))
                {
                    deleteDialog.ShowDialog();
                }
            }
            else
                log.write("Error in method deletePrayerToolStripMenuItem_Click(): \"pathToMyPrayers\" string variable does not point to an existing directory!");
        }

        #endregion
    }
}
