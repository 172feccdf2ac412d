/*
 * Lets the user pick prayer files to delete, listing only files whose author has no password file
 * or is the session author. The constructor builds the list box, button and label in code, reading
 * each file's author by deserializing it and checking for a matching .dat file under the passwords
 * folder in application data. The Delete handler confirms, removes each chosen name from the
 * prayer, backup and tracking directories, refreshes the label, and writes the remaining file
 * count and total size to a text file in application data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Drarotra.Conversions.GetFilesizeDescription;

namespace AlnoLia
{
	// For deleting prayers.

	public partial class clsDeletePrayer : Form
	{
		#region Constructor
		/// <summary>
		/// Application data root ending in a separator; the passwords folder and the size summary
		/// file both sit beneath it.
		/// </summary>
		public String specFldrAppData = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Drarotra\\AlnoLia\\");
		private string prayerPath;
		private string backupPath;
		private string trackPath;
		private bool backupDirExists;
		private ListBox box = null;
		/// <summary>
		/// Scratch list the Delete handler uses to hold confirmed names, and later the surviving
		/// names.
		/// </summary>
		private ListBox listing;
		private Label lblInstruct;
		/// <summary>
		/// Must be set before blnAuthorIsPassworded runs, because that method builds its lookup
		/// path from it.
		/// </summary>
		public string passwordDir = String.Empty;

		public clsDeletePrayer(
			bool _backupDirExists,
			string dirPath,
			string backupDir,
			string _trackPath,
			string _fam,
			int _fontSize,
			string _sessionAuth,
			string _sessionPass
		) {
			InitializeComponent();
			this.ShowIcon = true;

			this.Icon = Properties.Resources.white_hands;
			this.backupDirExists = _backupDirExists;
			this.trackPath = _trackPath;
			// prayerPath stays null when the directory is missing; the Delete handler combines
			// file names with it.
			if (Directory.Exists(dirPath)) {
				this.prayerPath = dirPath;
			}
			this.Size = new Size(300, 300);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Text = "Delete file(s)";
			this.ShowInTaskbar = false;
			box = new ListBox();
			box.SelectionMode = SelectionMode.MultiExtended;
			box.Size = new Size(260, 135);
			box.Font = new System.Drawing.Font("Verdana", 10.0F, FontStyle.Bold);

			box.Location = new Point(12, 105);
			box.Sorted = true;
			// This assignment replaces the Verdana font set just above, so the list shows the
			// caller's family and size.
			box.Font = new System.Drawing.Font(_fam, _fontSize, FontStyle.Regular);
			Button btn = new Button();
			btn.Text = "Delete";
			// Centers the button in the 300-pixel-wide form; with the default button width of 75
			// this gives x = 112.
			btn.Location = new Point((this.Width - btn.Width)/2, 235);
			btn.Click += new EventHandler(btnDelete_Click);
			this.Controls.Add(box);
			#region basic directory ops
			DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
			FileInfo[] filesInDir = dirInfo.GetFiles();

			/*
			Place the names of files whose author is not passworded, or is the
			session's author, in a ListBox appropriately named "box".
			*/

			this.passwordDir = Path.Combine(this.specFldrAppData, "passwords");
			// Starts as the raw file count and drops by one for thumbs.db, so 5 files including
			// thumbs.db gives 4.
			int numPrayerFilesInPrayerPath = filesInDir.GetLength(0);
			foreach (FileInfo fi in filesInDir) {
				if (Path.GetFileName(fi.FullName).ToLower() != "thumbs.db") {
					string currAuthorFoundInPrayerFile = this.obtainAuthorNameFromPrayerFile(fi.FullName);
					if (this.blnAuthorIsPassworded(currAuthorFoundInPrayerFile)) {
						// The author read from the file is trimmed and lowercased, so this matches
						// only when _sessionAuth is already in that form.
						if (currAuthorFoundInPrayerFile == _sessionAuth) {
							// The author-password match shall be available presuming signed on to this session prayer's author.
							box.Items.Add(Path.GetFileName(fi.FullName));
						}
					} else {
						box.Items.Add(Path.GetFileName(fi.FullName));
					}
				} else {
					numPrayerFilesInPrayerPath--;
				}
			}
			#endregion
			lblInstruct = new Label();
			lblInstruct.AutoSize = true;
			// With zero items and zero real files the label stays at the bare "No prayer files are
			// shown, " text.
			if (box.Items.Count == 1) {
				lblInstruct.Text = "Select the prayer file shown in the ListBox below." + Environment.NewLine;
				lblInstruct.Text += "Click the Delete button to delete the file." + Environment.NewLine;
			}
			else if (box.Items.Count > 1) {
				lblInstruct.Text = "Select one or more of the " + box.Items.Count.ToString();
				lblInstruct.Text += " prayer files shown in the" + Environment.NewLine;
				lblInstruct.Text += "ListBox below. Click \"Delete\" to delete the selected file(s)." + Environment.NewLine;
			}
			else {
				lblInstruct.Text = "No prayer files are shown, ";
				if (numPrayerFilesInPrayerPath > 0) {
					lblInstruct.Text += "even though there are " + numPrayerFilesInPrayerPath.ToString() + Environment.NewLine;
					lblInstruct.Text += "prayer files. This is because all of the existing files are by" + Environment.NewLine;
					lblInstruct.Text += "Authors that are passworded. Please use the Session Data" + Environment.NewLine;
					lblInstruct.Text += "menu item under the File menu, to enter an Author Name" + Environment.NewLine;
					lblInstruct.Text += "paired with the correct password. Then again bring up this" + Environment.NewLine;
					lblInstruct.Text += "\"Delete Files\" dialog.";
				}
			}
			// backupPath is set only here; the Delete handler skips backup deletion when it is
			// null.
			if (_backupDirExists && backupDir.Length > 0) {
				backupPath = backupDir;
				if (box.Items.Count > 0) {
					lblInstruct.Text += "The selected file(s) will be deleted from your backup" + Environment.NewLine;
					lblInstruct.Text += "directory as well.";
				}
			}
			lblInstruct.Location = new Point(2, 20);
			this.Controls.Add(btn);
			this.Controls.Add(lblInstruct);
			this.FormClosed += new FormClosedEventHandler(this.clsDeletePrayer_FormClosed);
		}
		private bool blnAuthorIsPassworded(String _author)
		{
			bool blnFoundPasswordedAuthorForGivenPrayerFile = false;

			// An author "foo" is passworded exactly when passwords\foo.dat exists under
			// application data; the file's contents are not read.
			string authorDatFileNM = _author + ".dat";
			authorDatFileNM = Path.Combine(this.passwordDir, authorDatFileNM);

			if (File.Exists(authorDatFileNM)) {
				blnFoundPasswordedAuthorForGivenPrayerFile = true;
			}
			return blnFoundPasswordedAuthorForGivenPrayerFile;
		}
		private String obtainAuthorNameFromPrayerFile(String _pathToPrayerFileInQuestion)
		{
			String author = String.Empty;

			// The file is opened for read with no sharing while it is deserialized.
			FileStream fs = new FileStream(_pathToPrayerFileInQuestion, FileMode.Open, FileAccess.Read, FileShare.None);
			try {
				BinaryFormatter f = new BinaryFormatter();
				// Deserialization goes through clsReportForm.PrayerFileBinder, and the result is
				// cast to clsPrayer.
				f.Binder = new clsReportForm.PrayerFileBinder();
				clsPrayer prayerToSet = (clsPrayer)f.Deserialize(fs);
				author = prayerToSet.author.Trim().ToLower();
			}
			catch (Exception ex) {
				string strMsg = ex.Message.ToLower();
				if (strMsg.Contains("stream")) {
					strMsg = "It appears that you attempted to load a file that was not created by \"Prayer Minder\"";
					MessageBox.Show(strMsg, "Attempted to load invalid file-type");
				}
				else {
					MessageBox.Show(ex.Message);
				}
			}
			finally {
				if (fs != null) {
					fs.Close();
				}
			}
			return author;
		}
		void clsDeletePrayer_FormClosed(object sender, FormClosedEventArgs e)
		{
		}
		#endregion
		void btnDelete_Click(object sender, EventArgs e) {
			if (box.SelectedItems.Count > 0) {
				string strConfirm = "Delete the selected ";
				strConfirm += box.SelectedItems.Count == 1 ? "file?" : "files?";
				this.listing = new ListBox();
				// listing is filled only on Yes; on No the loop below runs over an empty list and
				// deletes nothing.
				if (DialogResult.Yes == MessageBox.Show(strConfirm, "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
					foreach (object item in box.SelectedItems) {
						this.listing.Items.Add(item);
					}
				}
				foreach (object co in this.listing.Items) {
					string selDelPrayerFileFullPath = Path.Combine(prayerPath, co.ToString());
					if (File.Exists(selDelPrayerFileFullPath)) {
						File.Delete(selDelPrayerFileFullPath);
						// The name leaves the list box only when the file existed in the prayer
						// directory.
						box.Items.Remove(co);
					}
					// With no backup directory configured backupPath is null, Directory.Exists
					// returns false, and this step is skipped.
					if (Directory.Exists(backupPath)) {
						String file2Delete = Path.Combine(backupPath, co.ToString());
						if (File.Exists(file2Delete)) {
							File.Delete(file2Delete);
						}
					}

					// A tracking file with the same name as the prayer file is removed as well,
					// whether or not a backup exists.
					string file2TrackPath = Path.Combine(this.trackPath, co.ToString());
					if (File.Exists(file2TrackPath)) {
						File.Delete(file2TrackPath);
					}
				}
				#region basic user instructions
				if (box.Items.Count == 1) {
					this.lblInstruct.Text = "Select the prayer file shown in the ListBox below." + Environment.NewLine;
					this.lblInstruct.Text += "Click the Delete button to delete the file." + Environment.NewLine;
				}
				else {
					this.lblInstruct.Text = "Select one or more of the " + box.Items.Count.ToString();
					this.lblInstruct.Text += " prayer files shown in the" + Environment.NewLine;
					this.lblInstruct.Text += "ListBox below. Click \"Delete\" to delete the selected file(s)." + Environment.NewLine;
				}
				#endregion
				if (this.backupDirExists && !string.IsNullOrEmpty(backupPath)) {
					this.lblInstruct.Text += "The selected file(s) will be deleted from your backup" + Environment.NewLine;
					this.lblInstruct.Text += "directory as well.";
				}
				// Recounts the prayer directory after deletion, again leaving out thumbs.db, to
				// total the remaining files and bytes.
				DirectoryInfo dirInf = new DirectoryInfo(prayerPath);
				FileInfo[] filesInDir = dirInf.GetFiles();
				long lngTotalFileSize = 0;
				int filesLessThumbDB = 0;
				foreach (FileInfo fi in filesInDir) {
					if (Path.GetFileName(fi.FullName).ToLower() != "thumbs.db") {
						filesLessThumbDB += 1;
						lngTotalFileSize += fi.Length;
					}
				}
				string filesizeDesc = clsGetFilesizeDescription.getFilesizeDesc(lngTotalFileSize);
				String strNewNumFiles = filesLessThumbDB.ToString();
				// Only counts above one get the plural, so 0 remaining files reads "0 file"
				// followed by the size text.
				strNewNumFiles += filesLessThumbDB > 1 ? " files " : " file ";
				strNewNumFiles += filesizeDesc;
				/*
				Store the new number of files and their total size in a txt file,
				so that it can be read once this dialog has been closed.
				*/
				string path2NewNumNewSizeTxtFile = Path.Combine(this.specFldrAppData, "newNumFilesAndSizeAfterDeletion.txt");
				// The StreamWriter overwrites any earlier summary, so the file holds only the
				// latest count.
				using (StreamWriter tw = new StreamWriter(path2NewNumNewSizeTxtFile))
					tw.WriteLine(strNewNumFiles);
				this.listing.Items.Clear();
				// Every index yields a non-empty string, so every remaining item is copied before
				// the list box is cleared and refilled in the same order.
				for (int i = 0; i < box.Items.Count; i++) {
					string itemString = i.ToString();
					if (itemString.Length > 0) {
						this.listing.Items.Add(box.Items[i]);
					}
				}
				box.Items.Clear();
				for (int i = 0; i < this.listing.Items.Count; i++) {
					box.Items.Add(this.listing.Items[i]);
				}
				return;
			}
			// Reached only when nothing is selected, since the branch above always returns.
			MessageBox.Show("There are no files selected for deletion!", "No selection");
		}

		private void clsDeletePrayer_Load(object sender, EventArgs e)
		{
		}
	}
}
