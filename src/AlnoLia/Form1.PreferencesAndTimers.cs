/*
 * Sets up the main window's per-user data and drives its timers and background workers.
 * createFoldersWriteData must run first: it builds specFldrAppData and the log, which the other
 * file methods build paths from and write to. Preferences are stored as ordered "key|value" lines,
 * so writePreferences and retrievePreferences must keep the same line order. Timers then poll
 * shared state: a pending tracker flagged through Tag, download progress, files dropped into the
 * app-data folder, and the busy flags of the three workers wired by bgWorkerInit, whose progress
 * bars are reset to zero only once their work has finished.
 */
namespace AlnoLia
{
    using Drarotra;
    using Drarotra.Conversions.GetDurationDescription;
    using Drarotra.Dialogs.About;
    using Drarotra.Dialogs.DidYouKnow;
    using Drarotra.Dialogs.Logging;
    using Drarotra.OftenNeededMethods;
    using AlnoLia.Properties;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Base window caption; the download timer and the report worker put Text back to this
        /// value, sometimes with an interface suffix added.
        /// </summary>
        public string appTitle = "Drarotra© Christian Prayer Minder " + Application.ProductVersion;
        public string FntFam = "Georgia";
        /// <summary>
        /// Prefix expected at the start of the session file once it is decoded; its length also
        /// decides where the decoded marker ends and the session payload begins.
        /// </summary>
        public string MarkerText = Resources.MarkerText;
        public string pathToDesktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        public string pathToMyDocuments = string.Empty;
        public string pathToMyPrayers = string.Empty;
        public string pathToTrackingDirectory = string.Empty;
        /// <summary>
        /// Key passed to beltalin.xorString, both for the marker check and for decoding the whole
        /// session file.
        /// </summary>
        public int SecretKey = 1630;
        /// <summary>
        /// Filled from the session file by tmrEvery3Secs_Tick; stays empty until a valid file has
        /// been read.
        /// </summary>
        public string sessionAuthor = string.Empty;
        public string sessionPassword = string.Empty;
        /// <summary>
        /// Empty until createFoldersWriteData appends the app-data path, which ends with a
        /// backslash, so the URL and counter methods can add a file name by plain concatenation.
        /// </summary>
        public string specFldrAppData = string.Empty;
        /// <summary>
        /// Consumed together with _trackerInfo by tmrPolling_Tick when Tag holds
        /// "needToWriteTracker".
        /// </summary>
        public string trackerToCreate = string.Empty;

        public string versionDownloading = string.Empty;
        /// <summary>
        /// Saved to backupDirectory.txt only while the folder exists; tmrPolling_Tick copies new
        /// prayer files into it.
        /// </summary>
        public string backupDirectory = string.Empty;
        /// <summary>
        /// Installer file that tmrDownload_Tick measures and opens once progress reaches 100.
        /// </summary>
        public string downloadFullpath = string.Empty;
        public string mostRecentSearchPhrase = string.Empty;
        /// <summary>
        /// Opened in the browser when a download comes out shorter than expected, then cleared.
        /// </summary>
        public string pathToOnlineZippedInstaller = string.Empty;

        public Form1()
        {
            this.InitializeComponent();

            this.StartPosition = FormStartPosition.CenterScreen;
            this.startupLoc = this.Location;
            // Fixed start size; because maximizing is disabled below, the window never fills the
            // screen by itself.
            this.Size = new Size(800, 560);
            this.Text = this.appTitle;
            ControlBox = true;
            MinimizeBox = true;
            MaximizeBox = false;
            ShowInTaskbar = true;
        }

        /// <summary>
        /// Writes the file only when it is missing, so an existing donateURL.txt keeps its content
        /// even if the resource value changes.
        /// </summary>
        private void writeDonationURLToFileIfNotExist()
        {
            string path = this.specFldrAppData + "donateURL.txt";
            if (!File.Exists(path))
            {
                string url = Resources.donateURL;
                using (StreamWriter writer = new StreamWriter(path))
                {
                    writer.Write(url);
                }
            }
        }

        /// <summary>
        /// Same write-once rule as the donation file: an existing updateURL.txt is never
        /// overwritten.
        /// </summary>
        private void writeUpdateURLToFileIfNotExist()
        {
            string path = this.specFldrAppData + "updateURL.txt";
            if (!File.Exists(path))
            {
                string url = Resources.updateURL;
                using (StreamWriter writer = new StreamWriter(path))
                {
                    writer.Write(url);
                }
            }
        }

        /// <summary>
        /// Reads the counter from the first line, adds one and writes it back. A missing file gives
        /// 1, and an empty file also gives 1 because Convert.ToInt32 of a null string returns 0.
        /// Example: a file holding "9" is rewritten as "10" and 10 is returned, the count at which
        /// tmrDonate_Tick asks for a donation. Text that is not a number throws here, since nothing
        /// catches it.
        /// </summary>
        private int writeNumberOfTimesAppHasExecutedToFile()
        {
            int timesAppHasExecuted = 0;
            string path = this.specFldrAppData + "timesExecuted.txt";
            if (File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    timesAppHasExecuted = Convert.ToInt32(reader.ReadLine());
                    timesAppHasExecuted++;
                }
            }
            else
            {
                timesAppHasExecuted = 1;
            }
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(timesAppHasExecuted.ToString());
            }
            return timesAppHasExecuted;
        }

        /// <summary>
        /// Writes seven lines in a fixed order. retrievePreferences reads them by position and
        /// ignores the key before '|', so adding, removing or reordering a line here requires the
        /// same change there.
        /// </summary>
        private void writePreferences()
        {
            string path = Path.Combine(this.specFldrAppData, "preferences.txt");
            string backupDirectoryFile = Path.Combine(this.specFldrAppData, "backupDirectory.txt");
            // If the folder no longer exists, the earlier backupDirectory.txt is left as it was
            // instead of being cleared.
            if (Directory.Exists(this.backupDirectory))
            {
                using (StreamWriter backupWriter = new StreamWriter(backupDirectoryFile))
                {
                    backupWriter.WriteLine(this.backupDirectory);
                }
            }
            using (StreamWriter writer = new StreamWriter(path))
            {
                int i = this.launchWhenSystemBootsToolStripMenuItem.Checked ? 1 : 0;
                writer.WriteLine("startWithWindows|" + i.ToString());
                // An enabled splash is stored as 3000 and a disabled one as 0; the value also goes
                // into sleep_delay, so the running session uses it too.
                i = this.showTheSplashScreenToolStripMenuItem.Checked ? 3000 : 0;
                this.sleep_delay = i;
                writer.WriteLine("splashDuration|" + this.sleep_delay.ToString());
                // Turns the selected index into a name. On read the name goes back through
                // FindString, a case-insensitive prefix match, so each name must match the start
                // of its combo item. Index 0 and -1 (nothing selected) both fall to the default.
                i = this.cboColorScheme.SelectedIndex;
                string colorScheme = string.Empty;
                switch (i)
                {
                    case 1:
                        colorScheme = "black";
                        break;

                    case 2:
                        colorScheme = "chocolate";
                        break;

                    case 3:
                        colorScheme = "azure";
                        break;

                    case 4:
                        colorScheme = "burlywood";
                        break;

                    case 5:
                        colorScheme = "blanchedalmond";
                        break;

                    case 6:
                        colorScheme = "blueviolet";
                        break;

                    case 7:
                        colorScheme = "darkblue";
                        break;

                    case 8:
                        colorScheme = "boldorange";
                        break;

                    case 9:
                        colorScheme = "boldlime";
                        break;

                    case 10:
                        colorScheme = "boldcyan";
                        break;

                    case 11:
                        colorScheme = "boldblue";
                        break;

                    default:
                        colorScheme = "antiquewhite";
                        break;
                }
                writer.WriteLine("colorScheme|" + colorScheme);
                i = this.showDidYouKnowToolStripMenuItem.Checked ? 1 : 0;
                writer.WriteLine("showDidYouKnow|" + i.ToString());
                // Selects the first size when the box is empty, so the line is never blank; a
                // blank value would make Convert.ToInt32 fail when the file is read.
                if (this.cboFontSizes.Text.Length < 1)
                {
                    this.cboFontSizes.SelectedIndex = 0;
                }
                writer.WriteLine("preferredFontSize|" + this.cboFontSizes.Text);
                // Stops -1 from being written when nothing is selected.
                if (this.cboSearchType.SelectedIndex < 0)
                {
                    this.cboSearchType.SelectedIndex = 0;
                }
                writer.WriteLine("searchType|" + this.cboSearchType.SelectedIndex.ToString());
                if (this.cboFontFaces.SelectedIndex < 0)
                {
                    this.cboFontFaces.SelectedIndex = 0;
                }
                writer.WriteLine("preferredFontFace|" + this.cboFontFaces.Text);
            }
        }

        /// <summary>
        /// Restores the backup folder, then either writes a first-run default file or applies the
        /// saved lines to the menu items and combo boxes.
        /// </summary>
        private void retrievePreferences()
        {
            string path = Path.Combine(this.specFldrAppData, "preferences.txt");
            string s = Path.Combine(this.specFldrAppData, "backupDirectory.txt");
            // The backup menu item is checked only when the recorded folder still exists;
            // otherwise it is left as it already was.
            if (!File.Exists(s))
            {
                this.copyNewFilesToBackupDirectoryToolStripMenuItem.Checked = false;
            }
            else
            {
                using (StreamReader reader = new StreamReader(s))
                {
                    this.backupDirectory = reader.ReadLine();
                    if (Directory.Exists(this.backupDirectory))
                    {
                        this.copyNewFilesToBackupDirectoryToolStripMenuItem.Checked = true;
                    }
                }
            }

            // First run: writes the default lines in the same order writePreferences uses, and
            // sets each control to match its line.
            if (!File.Exists(path))
            {
                using (StreamWriter writer = new StreamWriter(path))
                {
                    writer.WriteLine("startWithWindows|0");
                    this.launchWhenSystemBootsToolStripMenuItem.Checked = false;
                    this.sleep_delay = 3000;
                    writer.WriteLine("splashDuration|" + this.sleep_delay.ToString());
                    this.showTheSplashScreenToolStripMenuItem.Checked = true;
                    writer.WriteLine("colorScheme|antiqueWhite");
                    this.cboColorScheme.SelectedIndex = 0;
                    writer.WriteLine("showDidYouKnow|1");
                    this.showDidYouKnowToolStripMenuItem.Checked = true;
                    writer.WriteLine("preferredFontSize|11");
                    this.cboFontSizes.SelectedIndex = this.cboFontSizes.FindString("11");
                    writer.WriteLine("searchType|0");
                    this.cboSearchType.SelectedIndex = 0;
                    writer.WriteLine("preferredFontFace|Tahoma");
                    this.cboFontFaces.SelectedText = "Tahoma";
                }
            }
            else
            {
                // Reads the lines by position. Each line is split on '|' and only the part after
                // it is used.
                using (StreamReader reader = new StreamReader(path))
                {
                    int value = 0;
                    // A missing line (ReadLine returns null), a bad number or an index out of
                    // range ends the reading here. Settings applied before the failing line stay
                    // applied, later ones keep their current values, and the exception is only
                    // logged.
                    try
                    {
                        char[] separator = new char[] { '|' };
                        string[] strArray = reader.ReadLine().Split(separator);
                        value = Convert.ToInt32(strArray[1]);
                        this.launchWhenSystemBootsToolStripMenuItem.Checked = value != 0;
                        strArray = reader.ReadLine().Split(separator);
                        value = Convert.ToInt32(strArray[1]);
                        this.sleep_delay = value;
                        this.showTheSplashScreenToolStripMenuItem.Checked = this.sleep_delay > 0;
                        strArray = reader.ReadLine().Split(separator);
                        // FindString returns -1 when no item starts with the saved name, which
                        // leaves the combo with no selection.
                        this.cboColorScheme.SelectedIndex = this.cboColorScheme.FindString(strArray[1]);
                        strArray = reader.ReadLine().Split(separator);
                        value = Convert.ToInt32(strArray[1]);
                        this.showDidYouKnowToolStripMenuItem.Checked = value != 0;
                        strArray = reader.ReadLine().Split(separator);
                        value = Convert.ToInt32(strArray[1]);
                        // The size is parsed as a number and searched again as text; for example
                        // "11" selects the first item that begins with "11".
                        this.cboFontSizes.SelectedIndex = this.cboFontSizes.FindString(value.ToString());
                        strArray = reader.ReadLine().Split(separator);
                        value = Convert.ToInt32(strArray[1]);
                        // Negative values are raised to 0. A value beyond the item count makes
                        // SelectedIndex throw, and the catch below handles it.
                        if (value < 0)
                        {
                            value = 0;
                        }
                        this.cboSearchType.SelectedIndex = value;
                        strArray = reader.ReadLine().Split(separator);
                        string fontFamily = strArray[1];
                        this.cboFontFaces.SelectedIndex = this.cboFontFaces.FindString(fontFamily);
                    }
                    catch (Exception exception)
                    {
                        this.log.write("Exception while reading preferences: " + exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Runs the start-up folder setup in dependency order: app-data folder, then the log inside
        /// it, then MyPrayers with its watcher, tracking, the URL files and passwords.
        /// </summary>
        private void createFoldersWriteData()
        {
            this.specFldrAppData += Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Drarotra\AlnoLia\";
            if (!Directory.Exists(this.specFldrAppData))
            {
                Directory.CreateDirectory(this.specFldrAppData);
            }
            // Created only after the folder exists, because the log file lives inside it.
            this.log = new clsLogging(Path.Combine(this.specFldrAppData, "pminderLog.txt"), true);
            this.log.write("We've created Prayer Minder's app data folder, if it didn't previously exist...");
            this.pathToMyDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.writePathToMyDocumentsMyPrayersSubdirectory();
            this.log.write("We've created the \"MyPrayers\" subdirectory in \"My Documents\", if it didn't previously exist...");
            this.writePathToTrackingSubdirectory();
            this.log.write("We've created the tracking subdirectory in AppData, if it didn't previously exist...");
            this.writeDonationURLToFileIfNotExist();
            this.writeUpdateURLToFileIfNotExist();
            this.log.write("We've written files so that the app can determine where to direct user for donations and app updates...");
            this.createPasswordsDirectory();
        }

        private void writePathToTrackingSubdirectory()
        {
            // Subfolder of app data, created when missing; tracking files for prayer files are
            // stored here.
            this.pathToTrackingDirectory = Path.Combine(this.specFldrAppData, "Tracking");
            if (!Directory.Exists(this.pathToTrackingDirectory))
            {
                Directory.CreateDirectory(this.pathToTrackingDirectory);
            }
        }

        private void writePathToMyDocumentsMyPrayersSubdirectory()
        {
            // Built with the platform's separator: Mono's FileSystemWatcher sees nothing in a
            // folder named with backslashes.
            this.pathToMyPrayers = Path.Combine(this.pathToMyDocuments, "MyPrayers") + Path.DirectorySeparatorChar;
            if (!Directory.Exists(this.pathToMyPrayers))
            {
                Directory.CreateDirectory(this.pathToMyPrayers);
            }
            // SynchronizingObject makes the Created, Deleted and Renamed handlers run on the
            // form's UI thread, so they can update controls directly.
            this.fsw = new FileSystemWatcher(this.pathToMyPrayers);
            this.fsw.EnableRaisingEvents = true;
            this.fsw.SynchronizingObject = this;
            this.fsw.Created += new FileSystemEventHandler(this.fsw_Created);
            this.fsw.Deleted += new FileSystemEventHandler(this.fsw_Deleted);
            this.fsw.Renamed += new RenamedEventHandler(this.fsw_Renamed);
        }

        private void createPasswordsDirectory()
        {
            // Only the first creation is logged; when the folder already exists, nothing happens.
            string pathToPasswordsFolder = Path.Combine(this.specFldrAppData, "passwords");
            if (!Directory.Exists(pathToPasswordsFolder))
            {
                Directory.CreateDirectory(pathToPasswordsFolder);
                this.log.write("Passwords directory created...");
            }
        }

        private void tmrCurrentTime_Tick(object sender, EventArgs e)
        {
            // Two leading spaces keep the time apart from the status label next to it.
            this.currentTimeToolStripStatusLabel.Text = "  " + DateTime.Now.ToLongTimeString();
        }

        /// <summary>
        /// One-shot handler: the timer is stopped first so it cannot fire again while the work or a
        /// message box is still running. Some other code starts it after it sets Tag.
        /// </summary>
        private void tmrPolling_Tick(object sender, EventArgs e)
        {
            this.tmrPolling.Stop();
            this.tmrPolling.Enabled = false;
            if (this.Tag.ToString() == "needToWriteTracker")
            {
                // Tag is cleared before the work, so one request writes at most one tracker.
                this.Tag = string.Empty;
                if (this._trackerInfo == null)
                {
                    MessageBox.Show("Problem: publicly scoped _trackerInfo is null", "Please contact the programmer with a screenshot of this error");
                }
                else
                {
                    this.createTrackingFileForAssocPrayerFile(this.trackerToCreate, this._trackerInfo);
                    // The copy replaces any file of the same name in the backup folder and is
                    // skipped when that folder is missing.
                    string backupPath = Path.Combine(this.backupDirectory, this._trackerInfo.filename);
                    if (Directory.Exists(this.backupDirectory))
                    {
                        File.Copy(this._trackerInfo.fullpath, backupPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Polls until the download progress bar reaches 100, then stops itself and either throws
        /// away a short file or reports the rate and offers to install.
        /// </summary>
        private void tmrDownload_Tick(object sender, EventArgs e)
        {
            if (this.downloadProgress.Value == 100)
            {
                this.blnDownloadingUpdateInstaller = false;
                this.tmrDownload.Stop();
                this.tmrDownload.Enabled = false;
                this.Text = this.appTitle;
                if (this.myPrayersInterfaceToolStripMenuItem.Checked)
                {
                    this.Text += " (\"My Prayers\" interface) ";
                }
                string message = string.Empty;
                this._downloadUpdateCompletes = DateTime.Now;
                TimeSpan span = this._downloadUpdateCompletes - this._downloadUpdateBegins;
                double totalMilliseconds = span.TotalMilliseconds;
                FileInfo info = new FileInfo(this.downloadFullpath);
                // Average rate in KB/s: bytes per millisecond, times 1000, divided by 1024.
                // Example: 2,048,000 bytes in 4000 ms gives 512 bytes/ms, 512,000 B/s, 500 KB/s.
                decimal kbPerSecond = (decimal)((Math.Abs(info.Length / totalMilliseconds) * 1000.0) / 1024.0);
                // A file shorter than expectedDownloadSize counts as corrupt. It is deleted, the
                // expected size is reset, and the online installer is opened instead.
                if (beltalin.returnFileLength(this.downloadFullpath) < this.expectedDownloadSize)
                {
                    message = "It appears that the download is corrupted. Therefore the program will delete it and will launch the ";
                    message = message + "download in your default browser.";
                    MessageBox.Show(message, "Corrupted Download Detected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.expectedDownloadSize = 0L;
                    if (File.Exists(this.downloadFullpath))
                    {
                        File.Delete(this.downloadFullpath);
                    }
                    Process.Start("explorer.exe", this.pathToOnlineZippedInstaller);
                    this.pathToOnlineZippedInstaller = string.Empty;
                }
                else
                {
                    // The last-update-check time is recorded only after a successful download;
                    // tmrDonate_Tick reads it to decide when to ask again.
                    string lastUpdateCheckPath = Path.Combine(this.specFldrAppData, "lastUpdateCheck.txt");
                    message = string.Empty;
                    using (StreamWriter sw = new StreamWriter(lastUpdateCheckPath))
                    {
                        sw.WriteLine(DateTime.Now.ToString());
                    }


                    string s = string.Empty;
                    string rateText = kbPerSecond.ToString();
                    // Copies characters up to, but not including, the first '.', which drops the
                    // fractional part. Example: "512.34" gives an index of 3, so s becomes "512".
                    // With no '.' (for example under a comma decimal separator), IndexOf returns
                    // -1, charCount never equals it, and the whole string is kept.
                    int length = rateText.IndexOf(".");
                    int charCount = 0;
                    foreach (char ch in rateText)
                    {
                        s = s + ch;
                        charCount++;
                        if (charCount == length)
                        {
                            break;
                        }
                    }
                    message = "Download succeeded! ";
                    message = message + "You downloaded the updated program's installer to your Desktop, at an average rate of approximately " + s + " Kb/sec. ";
                    message = message + "It is strongly recommended that you exit the program now, find the installer on your Desktop, and install the updated version ";
                    message = message + "of the program. Do so?";

                    // Yes opens the installer and exits the program; No leaves the file on the
                    // Desktop and the program running.
                    if (DialogResult.Yes == MessageBox.Show(message, "Download Completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        Process.Start("explorer.exe", this.downloadFullpath);
                        this.exitApplication();
                    }
                }
                // Recounts the MyPrayers files, whether or not the download succeeded.
                this.determineNumFilesInMyPrayersFolderAndTheirCombinedSize();
            }
        }

        /// <summary>
        /// Housekeeping every three seconds: fills in the author box, picks up files that other
        /// code drops into app data, and resets progress bars that have finished.
        /// </summary>
        private void tmrEvery3Secs_Tick(object sender, EventArgs e)
        {
            // Replaces the placeholder text only once a session author is known.
            if ((this.sessionAuthor != string.Empty) && (this.txtAuthor.Text.Trim().ToLower() == "your name goes here..."))
            {
                this.txtAuthor.Text = beltalin.authorNamePresentedWithCorrectCase(this.sessionAuthor);
            }
            // One-shot file holding the new status text after a deletion; it is read and then
            // deleted so the text is applied once. A failure is only logged, and the file stays
            // for the next tick.
            string path = Path.Combine(this.specFldrAppData, "newNumFilesAndSizeAfterDeletion.txt");
            if (File.Exists(path))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(path))
                    {
                        this.statusLabelFiles.Text = reader.ReadLine() + "    ";
                    }
                    File.Delete(path);
                }
                catch (Exception exception)
                {
                    this.log.write("Caught error in tmrEvery3Secs_Tick(): " + exception.Message);
                }
            }

            string sessionDataPath = Path.Combine(this.specFldrAppData, "sessionAuthorPassword.dat");
            if (File.Exists(sessionDataPath))
            {
                long length = new FileInfo(sessionDataPath).Length;
                // Only a file longer than the marker can hold both the marker and a payload.
                if (length > MarkerText.Length)
                {
                    try
                    {
                        string text;
                        using (StreamReader r = new StreamReader(sessionDataPath))
                        {
                            text = r.ReadToEnd();
                        }
                        // Only the first marker-length characters are decoded and compared; the
                        // whole text is decoded only when they match. A file that fails the check
                        // is still deleted in the finally block.
                        string decodedMarker = beltalin.xorString(text.Substring(0, MarkerText.Length), SecretKey);
                        if (decodedMarker == MarkerText)
                        {
                            text = beltalin.xorString(text, SecretKey);
                            text = text.Substring(MarkerText.Length, text.Length - MarkerText.Length).Trim();
                            // After the marker is removed, the payload has the form
                            // "<author>|<password>". RemoveEmptyEntries drops empty parts, so
                            // fewer than two parts makes the indexing throw; the catch logs it and
                            // both session fields keep their old values.
                            string[] strArray = text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            this.sessionAuthor = strArray[0];
                            this.sessionPassword = strArray[1];
                        }
                    }
                    catch (Exception exception)
                    {
                        this.log.write("Exception accessing session data from file: " + exception.Message);
                    }
                    finally
                    {
                        // Deleted even when it could not be read, so it is not read again at every tick.
                        File.Delete(sessionDataPath);
                    }
                }
            }

            // A bar is reset only when its worker has finished, so a bar at 100 stays visible
            // until the next tick after completion.
            if ((this.synchProgress.Value == 100) && !this.bgWorkerFileCopier.IsBusy)
            {
                this.synchProgress.Value = 0;
            }
            // The search bar also shows report progress, but only the search worker's busy state
            // is checked here.
            if ((this.searchProgress.Value == 100) && !this.bgWorkerSearch.IsBusy)
            {
                this.searchProgress.Value = 0;
            }
            if ((this.downloadProgress.Value == 100) && !this.blnDownloadingUpdateInstaller)
            {
                this.downloadProgress.Value = 0;
            }
        }

        /// <summary>
        /// One-shot start-up handler, stopped first so the dialogs it shows cannot make it fire
        /// again.
        /// </summary>
        private void tmrDonate_Tick(object sender, EventArgs e)
        {
            this.tmrDonate.Stop();
            this.tmrDonate.Enabled = false;
            if (this.cboFontFaces.Text == string.Empty)
            {
                this.cboFontFaces.SelectedIndex = 0;
            }
            // Keeps the Startup-folder shortcut matching the menu item: it is created when checked
            // and missing, and removed when unchecked and present.
            string strShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), Application.ProductName + ".lnk");
            if (this.launchWhenSystemBootsToolStripMenuItem.Checked)
            {
                if (!File.Exists(strShortcutPath))
                {
                    beltalin.CreateStartupFolderShortcut();
                }
            }
            else if (File.Exists(strShortcutPath))
            {
                beltalin.DeleteStartupFolderShortcuts(Application.ExecutablePath);
            }
            this.log.write("Form1_Load() took " + clsGetDurationDesc.getDurationDesc(this.tsFormLoad.TotalMilliseconds));
            this.offerToDeleteInstallerFilesFromDesktop();
            string lastupdatecheckPath = Path.Combine(this.specFldrAppData, "lastUpdateCheck.txt");
            int diffInDays = 0;
            // The count comes from writeNumberOfTimesAppHasExecutedToFile: run 1 shows the note
            // about where to save prayer files, and run 10 shows the single donation prompt.
            if (this.timesAppHasExecuted == 1)
            {
                this.log.write("Warn new user only to save prayer files in My Documents\\MyPrayers subfolder...");
                string message = "Welcome to \"Drarotra Christian Prayer Minder\"! Please be advised that you should only save Prayer files in the \"MyPrayers\" ";
                message = message + "subfolder of your \"My Documents\" folder. Otherwise, they won't be taken into consideration in any Searches you execute." + Environment.NewLine + Environment.NewLine;
                message = message + "Enjoy the program!";
                MessageBox.Show(message, "A Note About Where Prayer Files Should Be Saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            if (this.timesAppHasExecuted == 10)
            {
                this.log.write("Prompting for donation...");
                string msg = "This is the 10th execution of this program. Per the license agreement, are you ready to donate now (if so, click \"Yes\"), or ";
                msg = msg + "do you prefer to either send a postcard or email the developer (if so, click \"No\")? This is the only time the program will prompt for ";
                msg = msg + "a donation.";
                if (DialogResult.Yes == MessageBox.Show(msg, "Make Donation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    new clsAbout(1, 1).donate();
                }
            }
            if (this.showDidYouKnowToolStripMenuItem.Checked)
            {
                new clsDidYouKnow { BackgroundImage = Resources.didYouKnow }.ShowDialog();
            }
            // The file copier starts only when none of the three workers is busy, so they never
            // run at the same time from here.
            if (!this.bgWorkerFileCopier.IsBusy && !this.bgCompileReport.IsBusy && !this.bgWorkerSearch.IsBusy)
            {
                this.callFileCopier();
            }
            // With a recorded check, the user is asked only after at least 14 whole days; the cast
            // truncates, so 13.9 days gives 13 and no prompt. The return skips the fallback below,
            // including when an unreadable date is only logged.
            if (File.Exists(lastupdatecheckPath))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(lastupdatecheckPath))
                    {
                        DateTime oldDate = Convert.ToDateTime(reader.ReadLine());
                        TimeSpan span = DateTime.Now.Subtract(oldDate);
                        diffInDays = (int)span.TotalDays;
                    }
                    // Asked once the file is closed, since the answer rewrites it.
                    if (diffInDays >= 14)
                    {
                        this.askUserIfTheyWantToCheckForAnUpdate(diffInDays, lastupdatecheckPath);
                    }
                    return;
                }
                catch (Exception exception)
                {
                    this.log.write("Exception in tmrDonate_Tick()'s last conditional, which attempts to determine whether or not to prompt user to check for an available program update");
                    this.log.write(exception.Message);
                    return;
                }
            }
            // Without any recorded check, every run after the 10th asks, passing a day count of 0.
            if (this.timesAppHasExecuted > 10)
            {
                this.askUserIfTheyWantToCheckForAnUpdate(diffInDays, lastupdatecheckPath);
            }
        }

        /// <summary>
        /// Creates the three workers and attaches their handlers; this must happen before any
        /// IsBusy check or RunWorkerAsync call on them.
        /// </summary>
        private void bgWorkerInit()
        {
            this.bgWorkerFileCopier = new BackgroundWorker();
            this.bgWorkerFileCopier.WorkerReportsProgress = true;
            this.bgWorkerFileCopier.WorkerSupportsCancellation = true;
            this.bgWorkerFileCopier.DoWork += new DoWorkEventHandler(this.bgWorkerFileCopier_DoWork);
            this.bgWorkerFileCopier.ProgressChanged += new ProgressChangedEventHandler(this.bgWorkerFileCopier_ProgressChanged);
            this.bgWorkerFileCopier.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorkerFileCopier_RunWorkerCompleted);
            this.bgWorkerSearch = new BackgroundWorker();
            this.bgWorkerSearch.WorkerReportsProgress = true;
            this.bgWorkerSearch.WorkerSupportsCancellation = true;
            this.bgWorkerSearch.DoWork += new DoWorkEventHandler(this.bgWorkerSearch_DoWork);
            this.bgWorkerSearch.ProgressChanged += new ProgressChangedEventHandler(this.bgWorkerSearch_ProgressChanged);
            this.bgWorkerSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorkerSearch_RunWorkerCompleted);
            this.bgCompileReport = new BackgroundWorker();
            this.bgCompileReport.WorkerReportsProgress = true;
            // The report worker cannot be cancelled; the other two can.
            this.bgCompileReport.WorkerSupportsCancellation = false;
            this.bgCompileReport.DoWork += new DoWorkEventHandler(this.bgCompileReport_DoWork);
            this.bgCompileReport.ProgressChanged += new ProgressChangedEventHandler(this.bgCompileReport_ProgressChanged);
            this.bgCompileReport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgCompileReport_RunWorkerCompleted);
        }

        /// <summary>
        /// e.Result must hold a clsReport; the title is set back to the "My Prayers" caption and
        /// the report is shown as a modal dialog.
        /// </summary>
        private void bgCompileReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Text = this.appTitle + " (\"My Prayers\" interface)";
            clsReport report = (clsReport)e.Result;
            clsReportForm form = new clsReportForm(report);
            form.ShowDialog();
        }

        private void bgCompileReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Report progress shares searchProgress with the search worker, and the window title
            // shows the percentage until the worker completes.
            this.searchProgress.Value = e.ProgressPercentage;
            this.Text = "Compiling report ... " + e.ProgressPercentage.ToString() + " %";
        }
    }
}
