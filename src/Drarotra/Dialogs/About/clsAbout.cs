/*
 * Builds and shows an About dialog entirely in code: a fixed-size form with five action buttons, a
 * hidden progress bar, a clickable picture and a link label. Callers set the size in the
 * constructor, and the appearance, caption, link, e-mail address and picture path through
 * properties, before calling showAbout. showAbout also makes sure the per-user application-data
 * folder exists and records its path in specFldrAppData. The donate and update-check handlers
 * later use that path to find small text files that name their URLs. The button handlers show the
 * read-me, credits and version history from resources, open a donate page, or start a mail
 * message.
 */
using System;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Drarotra.Dialogs.About
{
    class clsAbout
    {
        #region FIELDS
        
        /// <summary>
        /// The address must start with a letter, and the part before the @ must end with a letter
        /// or digit. The domain needs a dot followed by a part of at least two letters. Both the
        /// part before the @ and the domain before that dot need at least two characters, so a
        /// one-letter name before the @ fails.
        /// </summary>
        public const string MatchEmailPattern = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"; 
        /// <summary>
        /// Width in pixels given to each of the five buttons that showAbout creates.
        /// </summary>
        public const int ButtonWidth = 90;

        /// <summary>
        /// The property setter keeps this at 150 or more; the version-history window is sized 25
        /// pixels smaller than this value.
        /// </summary>
        private int _aboutDlgWidth;
        private int _aboutDlgHeight;
        private string _email;
        private string _link;
        private string _devPicPath;
        private string _caption;
        private Color _frmBackCol;
        private Color _picBoxBackCol;
        private BorderStyle _picBorderStyle;
        
        /// <summary>
        /// Filled by showAbout. Until then it is empty, so the file names that donate and the
        /// update check append to it become paths relative to the working directory.
        /// </summary>
        public string specFldrAppData = string.Empty;
        /// <summary>
        /// Full path chosen for the downloaded installer, kept so the completion handler can report
        /// where the file went.
        /// </summary>
        public string selectedDownloadLoc = string.Empty;

        #endregion FIELDS
        
        #region CONSTRUCTORS
        
        /// <summary>
        /// Assigns through the properties so that their minimums apply; for example, clsAbout(100,
        /// 50) gives a dialog of 150 by 100.
        /// </summary>
        public clsAbout(int width, int height)
        {
            this.AboutDlgWidth = width;
            this.AboutDlgHeight = height;
        }// constructor

        #endregion CONSTRUCTORS
        
        #region PROPERTIES
       
        public int AboutDlgWidth
        {
            get { return _aboutDlgWidth; }
            set
            {
                _aboutDlgWidth = value;

                // The value is clamped after it is stored: 120 becomes 150, while 400 stays 400.
                if (_aboutDlgWidth < 150)
                {
                    _aboutDlgWidth = 150;
                }
            }
        }// AboutDlgWidth

        public int AboutDlgHeight
        {
            get { return _aboutDlgHeight; }
            set
            {
                _aboutDlgHeight = value;

                if (_aboutDlgHeight < 100)
                {
                    _aboutDlgHeight = 100;
                }
            }
        }// AboutDlgHeight

        public string emailLink
        {
            get { return _email; }
            set { _email = value; }
        }// emailLink

        public string aboutLink
        {
            get { return _link; }
            set { _link = value; }
        }// aboutLink

        public string devPicPath
        {
            get { return _devPicPath; }
            set { _devPicPath = value; }
        }// devPicPath

        public string caption
        {
            get { return _caption;}
            set { _caption = value;}
        }// caption

        public Color AboutBackColor
        {
            get { return _frmBackCol; }
            set { _frmBackCol = value; }
        }// AboutBackColor

        public Color PicBoxBackColor
        {
            get { return _picBoxBackCol; }
            set { _picBoxBackCol = value; }
        }// PicBoxBackColor

        public BorderStyle PicBorderStyle
        {
            get { return _picBorderStyle; }
            set { _picBorderStyle = value; }
        }// PicBorderStyle

        #endregion PROPERTIES

        #region METHODS

        public void showAbout()
        {
            // Rebuilt on every call. The trailing separator lets later code append bare file names
            // such as donateURL.txt.
            specFldrAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                "\\Drarotra\\AlnoLia\\";

            // If creating the folder throws, showAbout exits before any form is built.
            if (!Directory.Exists(specFldrAppData))
            {
                // Try to create the directory.
                Directory.CreateDirectory(specFldrAppData);
            }

            Form aboutForm = new Form();
            aboutForm.Size = new Size(AboutDlgWidth, AboutDlgHeight);
            aboutForm.StartPosition = FormStartPosition.CenterScreen;
            aboutForm.BackColor = AboutBackColor;
            aboutForm.Text = caption;
            aboutForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            aboutForm.MaximizeBox = false;
            aboutForm.MinimizeBox = false;
            // The icon and background image come from compiled resources, so they do not depend on
            // files on disk.
            aboutForm.Icon = AlnoLia.Properties.Resources.praying_hands;

            // Set the form's background image to a slightly dimmed image of the main program
            aboutForm.BackgroundImage = AlnoLia.Properties.Resources.prayingHands_80percent;
            aboutForm.BackgroundImageLayout = ImageLayout.Center;

            Button btnDonate = new Button();
            btnDonate.Text = "&Donate";
            // The buttons share x = 170 and step down 35 pixels, from y = 95 to y = 235. These
            // positions are fixed and do not follow the dialog size.
            btnDonate.Location = new Point(170, 95);
            btnDonate.Width = ButtonWidth;

            Button btnCredits = new Button();
            btnCredits.Text = "&Credits";
            btnCredits.Location = new Point(170, 130);
            btnCredits.Width = ButtonWidth;

            Button btnEmail = new Button();
            btnEmail.Text = "&Email";
            btnEmail.Location = new Point(170, 165);
            btnEmail.Width = ButtonWidth;

            Button btnVersionHx = new Button();
            btnVersionHx.Text = "&Version History";
            btnVersionHx.Location = new Point(170, 200);
            btnVersionHx.Width = ButtonWidth;

            Button btnReadMe = new Button();
            btnReadMe.Text = "&Read Me";
            btnReadMe.Location = new Point(170, 235);
            btnReadMe.Width = ButtonWidth;

            ProgressBar pb = new ProgressBar();
            // The bar is 100 pixels narrower than the dialog and centred on it; at a width of 400
            // it is 300 wide and starts at x = 50.
            pb.Width = AboutDlgWidth - 100;
            pb.Location = new Point((AboutDlgWidth - pb.Width) / 2, 350);
            pb.Visible = false;

            // Add the buttons to the Controls collection of the About dialog.
            aboutForm.Controls.Add(btnDonate);
            // Each handler is an instance method, so it reads this object's current properties at
            // the moment of the click.
            btnDonate.Click += new EventHandler(btnDonate_Click);
            
            aboutForm.Controls.Add(btnCredits);
            btnCredits.Click += new EventHandler(btnCredits_Click);
            
            aboutForm.Controls.Add(btnEmail);
            btnEmail.Click += new EventHandler(btnEmail_Click);

            aboutForm.Controls.Add(btnVersionHx);
            btnVersionHx.Click += new EventHandler(btnVersionHx_Click);

            aboutForm.Controls.Add(btnReadMe);
            btnReadMe.Click += new EventHandler(btnReadMe_Click);

            aboutForm.Controls.Add(pb);

            // Use a picturebox to display you photo
            PictureBox _picture = new PictureBox();
            _picture.Cursor = Cursors.Hand; // within the box, the cursor becomes a hand
            _picture.SizeMode = PictureBoxSizeMode.AutoSize;
            _picture.BorderStyle = PicBorderStyle;
            aboutForm.Controls.Add(_picture);
            _picture.Size = new Size(100, 100);
            // The last SizeMode set, Zoom, is the one that applies, so the image is scaled to fit
            // the 100 by 100 box with its aspect ratio kept.
            _picture.SizeMode = PictureBoxSizeMode.Zoom;

            _picture.BackColor = PicBoxBackColor;

            // try to get the image from the resources; if that fails, fall back to
            // the image file at devPicPath.
            try
            {
                // If the resource load fails, the catch reads devPicPath, but only if that file
                // exists; otherwise the box is left without an image.
                _picture.Image = AlnoLia.Properties.Resources.me;
            }
            catch (Exception)
            {
                if (File.Exists(devPicPath))
                {
                    // The image is copied, since an image read from a stream needs that stream
                    // for as long as it is drawn.
                    using (FileStream fs = new FileStream(devPicPath,
                        FileMode.Open, FileAccess.Read))
                    using (Image fromFile = Image.FromStream(fs))
                    {
                        _picture.Image = new Bitmap(fromFile);
                    }
                }
            }

            // Use a link label to display your website
            LinkLabel _linkLabel = new LinkLabel();
            _linkLabel.AutoSize = true;
            // This is measured while the label still has its default text, before aboutLink is
            // assigned below, so the x position does not depend on the length of the link.
            int _txtLen = _linkLabel.Text.Length;
            int _loc = (aboutForm.Width - _txtLen) / 2 - 70;
            _linkLabel.Location = new Point(_loc, aboutForm.Bottom - 60);
            
            aboutForm.Controls.Add(_linkLabel);
            
            // If aboutLink is empty, the label keeps its default text, but the click handler still
            // tries to open aboutLink.
            if (aboutLink != string.Empty)
            {
                _linkLabel.Text = aboutLink;
            }
            
            _linkLabel.Click += new EventHandler(lnkAbout_Click);
            
            _picture.Click += new EventHandler(picAbout_Click);
            aboutForm.Closed += new EventHandler(frmAbout_Closed);
            // ShowDialog blocks until the dialog closes. Dispose then releases the form and the
            // controls it owns, because a form shown modally is not disposed when it closes.
            aboutForm.ShowDialog();
            aboutForm.Dispose();
        }// showAbout

        private void btnReadMe_Click(object sender, EventArgs e)
        {
            viewReadMe();
        }// btnReadMe_Click

        private void btnVersionHx_Click(object sender, EventArgs e)
        {
            // The window is 25 pixels smaller than the About dialog, and the text box fills it
            // minus fixed margins; with a 400 by 300 dialog, the window is 375 by 275 and the box
            // is 340 by 220.
            Form f = new Form();
            f.Height = _aboutDlgHeight - 25;
            f.Width = _aboutDlgWidth - 25;
            f.StartPosition = FormStartPosition.CenterParent;
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.FormBorderStyle = FormBorderStyle.FixedSingle;

            TextBox txt = new TextBox();
            f.Text = "Version History";
            txt.ReadOnly = true;
            txt.Height = f.Height - 55;
            txt.Width = f.Width - 35;
            txt.ScrollBars = ScrollBars.Vertical;
            txt.Multiline = true;
            f.Controls.Add(txt);
            txt.Location = new Point(10, 10);
            txt.Text = AlnoLia.Properties.Resources.versionHISTORY;
            // Places the caret at the end of the text with a selection length of zero, so the text
            // does not start out selected.
            txt.SelectionStart = txt.Text.Length;
            txt.SelectionLength = 0;
            f.Icon = AlnoLia.Properties.Resources.praying_hands;
            f.ShowDialog();
        }// btnVersionHx

        private void btnEmail_Click(object sender, EventArgs e)
        {
            emailTheDev();
        }// btnEmail_Click

        private void btnCredits_Click(object sender, EventArgs e)
        {
            string str = "At this time, only the developer has been involved in this program's creation. ";
            str += "However, the following sources/persons were helpful in supplying material included with this program:" 
                + Environment.NewLine + Environment.NewLine;

            string creds = AlnoLia.Properties.Resources.credits;

            // The split drops every '!' and the pieces are joined with nothing between them, so
            // 'A!B!!C' becomes 'ABC'.
            char[] delimiter = { '!' };
            string[] pieces = creds.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            
            for (int i = 0; i < pieces.Length; i++)
            {
                str += pieces[i];
            }

            MessageBox.Show(str, "\"Solleno's Prayer Minder\" Credits");
        }// btnCredits_Click

        private void btnCheckUpdate_Click(object sender, EventArgs e)
        {
            // The update source is read from updateURL.txt in the application-data folder; if that
            // file is absent, the user only sees a message.
            if (File.Exists(this.specFldrAppData + "updateURL.txt"))
            {
                try
                {
                    // fetch the URL
                    string sURL = string.Empty;
                    using (StreamReader _srUpdateURL = new StreamReader(this.specFldrAppData +
                        "updateURL.txt"))
                    {
                        sURL = _srUpdateURL.ReadLine();
                    }

                    // get the update_info.txt from that url and place in the AppData 
                    // folder as temp.txt
                    WebClient client = new WebClient();
                    // This download is synchronous, so the dialog waits until temp.txt is written
                    // or an exception reaches the catch below.
                    client.DownloadFile(sURL, this.specFldrAppData + "temp.txt");

                    // load the temp.txt into memory and read its content.
                    string sInetPrgmDownloadURI = string.Empty;

                    using (StreamReader sr = new StreamReader(this.specFldrAppData + "temp.txt"))
                    {
                        // store the version number and download URL
                        string[] _temp = sr.ReadLine().Split(new char[] { '|' });
                        string latestVersionOnWeb = _temp[1].Trim();

                        _temp = sr.ReadLine().Split(new char[] { '|' });
                        sInetPrgmDownloadURI = _temp[1].Trim();

                        // get the current version number of this program
                        Version currentVersion, webVersion;
                        // When both strings parse as System.Version, 1.10 counts as newer than
                        // 1.9. If either string fails to parse, a culture-sensitive string
                        // comparison is used instead, and there '1.10' sorts before '1.9'.
                        bool isNewer = (Version.TryParse(Application.ProductVersion, out currentVersion) &&
                            Version.TryParse(latestVersionOnWeb, out webVersion))
                            ? currentVersion < webVersion
                            : string.Compare(Application.ProductVersion, latestVersionOnWeb) < 0;
                        if (isNewer)
                        {
                            // notify the user and request whether to download the new program?
                            string s = "There is an update available for this program: version " +
                                latestVersionOnWeb + ". Would you like to download it?";
                            if (DialogResult.Yes == MessageBox.Show(s, "Update Available",
                                MessageBoxButtons.YesNo))
                            {
                                // determine the user's download directory choice for the update.
                                FolderBrowserDialog _fbd = new FolderBrowserDialog();
                                _fbd.ShowNewFolderButton = true;
                                // Cancelling the folder picker ends the handler without
                                // downloading anything.
                                if (_fbd.ShowDialog() != DialogResult.OK)
                                    return;

                                // add the filename to the complete path
                                string _selectedDownloadLocInclFile = _fbd.SelectedPath;
                                // The last path segment of the download address becomes the local
                                // file name.
                                _selectedDownloadLocInclFile += "\\" + Path.GetFileName(sInetPrgmDownloadURI);

                                s = "\"Solleno's Christian Prayer Minder\" is ready to download the newer program's " +
                                    "installer to '";
                                s += _selectedDownloadLocInclFile + "'" + Environment.NewLine + Environment.NewLine; 
                                s += "Proceed with download?";
                                // This is stored before the user confirms, so it holds the chosen
                                // path even if the download is then declined.
                                selectedDownloadLoc = _selectedDownloadLocInclFile;

                                if (DialogResult.Yes == MessageBox.Show(s, "Download Now?", MessageBoxButtons.YesNo))
                                {
                                    s = "Your download will begin when you click \"Ok\". It should take about 5-30 seconds, depending ";
                                    s += "upon the speed of your connection. Feel free to click the other buttons of this About dialog while you ";
                                    s += "are waiting, such as the \"ReadMe\" and \"Donate\" buttons.";
                                    MessageBox.Show(s, "Click \"Ok\" to begin the download");

                                    // The handler is attached before the asynchronous download
                                    // starts, so its completion is not missed. This method then
                                    // returns while the download continues, and the dialog stays
                                    // usable.
                                    client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
                                    client.DownloadFileAsync(new Uri(sInetPrgmDownloadURI),
                                        _selectedDownloadLocInclFile);
                                }// DoDownload Yes
                            }// Yes
                        }// currVersion < latestVersion
                        else
                        {
                            MessageBox.Show("You are using the most recent version of the program: " +
                                Application.ProductVersion, "No update is currently available");
                        }// currVersion == latestVersion
                    }// using Streamreader
                }// try
                catch (Exception ex)
                {
                    // A failure in reading, downloading, parsing or prompting ends here as one
                    // message box. An error during the asynchronous download reaches the
                    // completion handler instead.
                    MessageBox.Show(ex.Message, "Failed to Retrieve Update; Try Again Later");
                }// catch
            }// File exists
            else
            {
                string sTemp = "\"Solleno's Prayer Minder\" is currently missing the file that tells it where to ";
                sTemp += "look for updates.";
                
                MessageBox.Show(sTemp, "Failed to retrieve update info");
            }// File doesn't exist
        }// btnCheckUpdate_Click

        public void viewReadMe()
        {
            MessageBox.Show(AlnoLia.Properties.Resources.README, "ReadMe.txt");
        }// viewReadMe

        public void donate()
        {
            string url = string.Empty;

            try
            {
                // ensure we open the official donate URL.
                if (File.Exists(specFldrAppData + "donateURL.txt"))
                {
                    using (StreamReader sr = new StreamReader(specFldrAppData + "donateURL.txt"))
                    {
                        // Only the first line is used, trimmed. In an empty file, ReadLine returns
                        // null and the Trim call throws, which the catch below reports.
                        url = sr.ReadLine().Trim();
                    }
                }
                else
                {
                    // fall back to the default donate URL.
                    url = "http://donations.example/donate.htm";
                }

                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                // Failures to read the file or start the URL are shown to the user rather than
                // thrown to the caller.
                MessageBox.Show(ex.Message, "Error in clsAbout.donate()");
            }
        }// donate

        public void btnDonate_Click(object sender, EventArgs e)
        {
            donate();
        }// btnDonate_Click

        private void lnkAbout_Click(object sender, EventArgs e)
        {
            try
            {
                // Start up the default web browser w/ the linklabel's url
                System.Diagnostics.Process.Start(aboutLink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in clsAbout.lnkAbout_Click()");
            }
        }// lnkAbout_Click

        private void picAbout_Click(object sender, EventArgs e)
        {
            emailTheDev();
        }// picAbout_Click

        private void frmAbout_Closed(object sender, EventArgs e)
        {}// frmAbout_Closed

        /// <summary>
        /// Raised by the WebClient when DownloadFileAsync ends; it reports the saved path when
        /// e.Error is null and the error text otherwise.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // tell the user how the installer's download ended
            if (e.Error == null)
                MessageBox.Show("The installer was downloaded to '" + selectedDownloadLoc + "'.", "Download Finished");
            else
                MessageBox.Show(e.Error.Message, "Download Finished");
        }// client_DownloadFileCompleted

        private void emailTheDev()
        {
            // Send an email to the developer's address using the machine's
            // default email client program
            try
            {
                ProcessStartInfo sInfo = new ProcessStartInfo();
                sInfo.RedirectStandardOutput = false;
                sInfo.UseShellExecute = true;

                // The mail client is opened only when the address matches MatchEmailPattern;
                // otherwise a message box explains the problem.
                if (isEmail(emailLink))
                {
                    // Builds a mailto URI with a subject. UseShellExecute, set above, lets the
                    // shell pass it to the default mail program.
                    sInfo.FileName = "mailto:" + emailLink + "?subject=Regarding " +
                        "Drarotra's 'Christian Prayer Minder' program";
                
                    System.Diagnostics.Process.Start(sInfo);
                }
                else
                {
                    string s = "Clicking the picture is intended to email the developer.  However, " +
                        "the assigned email address, ";
                    s += "\"" + emailLink + "\", ";
                    s += "doesn't appear to be valid.";

                    MessageBox.Show(s, "Invalid Email Address");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in clsAbout.picAbout_Click()");
            }
        }// emailTheDev

        private bool isEmail(string sEmail)
        {
            // A null input returns false before it reaches Regex.IsMatch, which throws on null
            // input.
            if (sEmail != null)
                return Regex.IsMatch(sEmail, MatchEmailPattern);

            return false;
        }// isEmail

        #endregion METHODS
    }// clsAbout
}// Drarotra.Dialogs.About namespace
