/*
 * Shows a fixed-size report window of word and file statistics for the prayer files in the
 * MyPrayers folder, and appends a short summary of each new result to a cumulative text file when
 * the window closes. The constructor first counts the files on disk and prepares the header text.
 * Load then copies the precomputed figures from the supplied clsReport into labels and list boxes.
 * Selecting a file shows its word list, and double-clicking a word reopens that prayer file and
 * shows its text with the word marked. The summary strings built in the constructor and in Load
 * are the ones FormClosing writes out.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Drarotra.Conversions.GetFilesizeDescription;
using Drarotra.Conversions.GetDurationDescription;
using Drarotra.OftenNeededMethods;

namespace AlnoLia
{
    public class clsReportForm : Form
    {
        public int currentIndex = -1;
        /// <summary>
        /// Points to the same folder that numFilesAndCombinedSize scans; the double-click handler
        /// joins it with a file name taken from the prayer-file list.
        /// </summary>
        public string MyPrayersFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\MyPrayers\\";
        /// <summary>
        /// Stays empty until Load appends the per-user ApplicationData path, so the cumulative
        /// report path used on closing depends on Load having run.
        /// </summary>
        public string specFldrAppData = string.Empty;
        public string _numSize = string.Empty;//i.e. --"Prayer Files Examined: " + e;
        /// <summary>
        /// Holds one line of the cumulative record, filled in Load along with _duped, _totWords and
        /// _totUndupedWords.
        /// </summary>
        public string _unduped = string.Empty;
        public string _duped = string.Empty;
        public string _totWords = string.Empty;//i.e. --"Total words across all files: " + _totWordsAllFiles;
        public string _totUndupedWords = string.Empty;
        public string _msAvgBetween = string.Empty;//"Average time between prayers: " + clsGetDurationDesc.getDurationDesc(msOverallAvg);

        /// <summary>
        /// Set by numFilesAndCombinedSize; the total is divided as whole numbers before it is
        /// stored here, so no fractional bytes remain.
        /// </summary>
        public double avgPrayerFileSize; 
        /// <summary>
        /// Number of files on disk, leaving out thumbs.db; compared with the count in the latest
        /// cumulative record to decide whether to append.
        /// </summary>
        public int _totFiles;

        private clsReport _report;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;

        private void InitializeComponent()
        {
            this.lblFilesExamined = new System.Windows.Forms.Label();
            this.lstBoxPrayerFiles = new System.Windows.Forms.ListBox();
            this.lblTotWordsSelectedFile = new System.Windows.Forms.Label();
            this.lblPrayerFilesListBox = new System.Windows.Forms.Label();
            this.lstBoxTotWordsInFile = new System.Windows.Forms.ListBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.lblTotalWordsAllFiles = new System.Windows.Forms.Label();
            this.lstBoxMaster = new System.Windows.Forms.ListBox();
            this.lblMasterCnt = new System.Windows.Forms.Label();
            this.lblMasterHeading = new System.Windows.Forms.Label();
            this.lblAvgWordLenSelectedFile = new System.Windows.Forms.Label();
            this.lblOverallAvgLength = new System.Windows.Forms.Label();
            this.lblEarliestCreated = new System.Windows.Forms.Label();
            this.lblLatestCreated = new System.Windows.Forms.Label();
            this.lblDurationsBetweenCreations = new System.Windows.Forms.Label();
            this.lstSequentiallyCreated = new System.Windows.Forms.ListBox();
            this.lblShortestBetweenCreations = new System.Windows.Forms.Label();
            this.lblLongestBetweenCreations = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFilesExamined
            // 
            this.lblFilesExamined.AutoSize = true;
            this.lblFilesExamined.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilesExamined.Location = new System.Drawing.Point(12, 9);
            this.lblFilesExamined.Name = "lblFilesExamined";
            this.lblFilesExamined.Size = new System.Drawing.Size(168, 15);
            this.lblFilesExamined.TabIndex = 0;
            this.lblFilesExamined.Text = "Prayer files examined: ";
            // 
            // lstBoxPrayerFiles
            // 
            this.lstBoxPrayerFiles.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBoxPrayerFiles.FormattingEnabled = true;
            this.lstBoxPrayerFiles.ItemHeight = 17;
            this.lstBoxPrayerFiles.Location = new System.Drawing.Point(12, 85);
            this.lstBoxPrayerFiles.Name = "lstBoxPrayerFiles";
            this.lstBoxPrayerFiles.Size = new System.Drawing.Size(170, 89);
            this.lstBoxPrayerFiles.TabIndex = 1;
            this.lstBoxPrayerFiles.SelectedIndexChanged += new System.EventHandler(this.lstBoxPrayerFiles_SelectedIndexChanged);
            // 
            // lblTotWordsSelectedFile
            // 
            this.lblTotWordsSelectedFile.AutoSize = true;
            this.lblTotWordsSelectedFile.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotWordsSelectedFile.Location = new System.Drawing.Point(12, 239);
            this.lblTotWordsSelectedFile.Name = "lblTotWordsSelectedFile";
            this.lblTotWordsSelectedFile.Size = new System.Drawing.Size(217, 14);
            this.lblTotWordsSelectedFile.TabIndex = 2;
            this.lblTotWordsSelectedFile.Text = "Words in selected prayer file:";
            // 
            // lblPrayerFilesListBox
            // 
            this.lblPrayerFilesListBox.AutoSize = true;
            this.lblPrayerFilesListBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrayerFilesListBox.Location = new System.Drawing.Point(12, 58);
            this.lblPrayerFilesListBox.Name = "lblPrayerFilesListBox";
            this.lblPrayerFilesListBox.Size = new System.Drawing.Size(154, 14);
            this.lblPrayerFilesListBox.TabIndex = 3;
            this.lblPrayerFilesListBox.Text = "Prayer Files ListBox:";
            // 
            // lstBoxTotWordsInFile
            // 
            this.lstBoxTotWordsInFile.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBoxTotWordsInFile.FormattingEnabled = true;
            this.lstBoxTotWordsInFile.ItemHeight = 16;
            this.lstBoxTotWordsInFile.Location = new System.Drawing.Point(188, 85);
            this.lstBoxTotWordsInFile.Name = "lstBoxTotWordsInFile";
            this.lstBoxTotWordsInFile.Size = new System.Drawing.Size(219, 84);
            this.lstBoxTotWordsInFile.TabIndex = 4;
            this.lstBoxTotWordsInFile.DoubleClick += new System.EventHandler(this.lstBoxTotWordsInFile_DoubleClick);
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKey.Location = new System.Drawing.Point(9, 450);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(49, 15);
            this.lblKey.TabIndex = 5;
            this.lblKey.Text = "label1";
            // 
            // lblTotalWordsAllFiles
            // 
            this.lblTotalWordsAllFiles.AutoSize = true;
            this.lblTotalWordsAllFiles.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalWordsAllFiles.Location = new System.Drawing.Point(12, 183);
            this.lblTotalWordsAllFiles.Name = "lblTotalWordsAllFiles";
            this.lblTotalWordsAllFiles.Size = new System.Drawing.Size(49, 14);
            this.lblTotalWordsAllFiles.TabIndex = 6;
            this.lblTotalWordsAllFiles.Text = "label1";
            // 
            // lstBoxMaster
            // 
            this.lstBoxMaster.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBoxMaster.FormattingEnabled = true;
            this.lstBoxMaster.ItemHeight = 16;
            this.lstBoxMaster.Location = new System.Drawing.Point(413, 82);
            this.lstBoxMaster.Name = "lstBoxMaster";
            this.lstBoxMaster.Size = new System.Drawing.Size(209, 116);
            this.lstBoxMaster.TabIndex = 7;
            // 
            // lblMasterCnt
            // 
            this.lblMasterCnt.AutoSize = true;
            this.lblMasterCnt.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterCnt.Location = new System.Drawing.Point(410, 257);
            this.lblMasterCnt.Name = "lblMasterCnt";
            this.lblMasterCnt.Size = new System.Drawing.Size(63, 14);
            this.lblMasterCnt.TabIndex = 8;
            this.lblMasterCnt.Text = "Count = ";
            // 
            // lblMasterHeading
            // 
            this.lblMasterHeading.AutoSize = true;
            this.lblMasterHeading.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterHeading.Location = new System.Drawing.Point(445, 60);
            this.lblMasterHeading.Name = "lblMasterHeading";
            this.lblMasterHeading.Size = new System.Drawing.Size(168, 14);
            this.lblMasterHeading.TabIndex = 9;
            this.lblMasterHeading.Text = "Words across all files:";
            // 
            // lblAvgWordLenSelectedFile
            // 
            this.lblAvgWordLenSelectedFile.AutoSize = true;
            this.lblAvgWordLenSelectedFile.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAvgWordLenSelectedFile.Location = new System.Drawing.Point(12, 212);
            this.lblAvgWordLenSelectedFile.Name = "lblAvgWordLenSelectedFile";
            this.lblAvgWordLenSelectedFile.Size = new System.Drawing.Size(273, 14);
            this.lblAvgWordLenSelectedFile.TabIndex = 10;
            this.lblAvgWordLenSelectedFile.Text = "Average word-length in selected file: ";
            // 
            // lblOverallAvgLength
            // 
            this.lblOverallAvgLength.AutoSize = true;
            this.lblOverallAvgLength.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverallAvgLength.Location = new System.Drawing.Point(410, 202);
            this.lblOverallAvgLength.Name = "lblOverallAvgLength";
            this.lblOverallAvgLength.Size = new System.Drawing.Size(77, 14);
            this.lblOverallAvgLength.TabIndex = 11;
            this.lblOverallAvgLength.Text = "Avg Len = ";
            // 
            // lblEarliestCreated
            // 
            this.lblEarliestCreated.AutoSize = true;
            this.lblEarliestCreated.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEarliestCreated.Location = new System.Drawing.Point(12, 276);
            this.lblEarliestCreated.Name = "lblEarliestCreated";
            this.lblEarliestCreated.Size = new System.Drawing.Size(161, 14);
            this.lblEarliestCreated.TabIndex = 12;
            this.lblEarliestCreated.Text = "Earliest created file:";
            // 
            // lblLatestCreated
            // 
            this.lblLatestCreated.AutoSize = true;
            this.lblLatestCreated.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLatestCreated.Location = new System.Drawing.Point(12, 305);
            this.lblLatestCreated.Name = "lblLatestCreated";
            this.lblLatestCreated.Size = new System.Drawing.Size(147, 14);
            this.lblLatestCreated.TabIndex = 13;
            this.lblLatestCreated.Text = "Latest created file:";
            // 
            // lblDurationsBetweenCreations
            // 
            this.lblDurationsBetweenCreations.AutoSize = true;
            this.lblDurationsBetweenCreations.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDurationsBetweenCreations.Location = new System.Drawing.Point(102, 338);
            this.lblDurationsBetweenCreations.Name = "lblDurationsBetweenCreations";
            this.lblDurationsBetweenCreations.Size = new System.Drawing.Size(455, 14);
            this.lblDurationsBetweenCreations.TabIndex = 14;
            this.lblDurationsBetweenCreations.Text = "Time-span between creation of sequentially created prayer files:";
            // 
            // lstSequentiallyCreated
            // 
            this.lstSequentiallyCreated.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstSequentiallyCreated.FormattingEnabled = true;
            this.lstSequentiallyCreated.ItemHeight = 14;
            this.lstSequentiallyCreated.Location = new System.Drawing.Point(15, 356);
            this.lstSequentiallyCreated.Name = "lstSequentiallyCreated";
            this.lstSequentiallyCreated.Size = new System.Drawing.Size(607, 46);
            this.lstSequentiallyCreated.TabIndex = 15;
            // 
            // lblShortestBetweenCreations
            // 
            this.lblShortestBetweenCreations.AutoSize = true;
            this.lblShortestBetweenCreations.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShortestBetweenCreations.Location = new System.Drawing.Point(12, 412);
            this.lblShortestBetweenCreations.Name = "lblShortestBetweenCreations";
            this.lblShortestBetweenCreations.Size = new System.Drawing.Size(140, 14);
            this.lblShortestBetweenCreations.TabIndex = 16;
            this.lblShortestBetweenCreations.Text = "Shortest interval: ";
            // 
            // lblLongestBetweenCreations
            // 
            this.lblLongestBetweenCreations.AutoSize = true;
            this.lblLongestBetweenCreations.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLongestBetweenCreations.Location = new System.Drawing.Point(12, 430);
            this.lblLongestBetweenCreations.Name = "lblLongestBetweenCreations";
            this.lblLongestBetweenCreations.Size = new System.Drawing.Size(126, 14);
            this.lblLongestBetweenCreations.TabIndex = 17;
            this.lblLongestBetweenCreations.Text = "Longest interval:";
            // 
            // clsReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 497);
            this.Controls.Add(this.lblLongestBetweenCreations);
            this.Controls.Add(this.lblShortestBetweenCreations);
            this.Controls.Add(this.lstSequentiallyCreated);
            this.Controls.Add(this.lblDurationsBetweenCreations);
            this.Controls.Add(this.lblLatestCreated);
            this.Controls.Add(this.lblEarliestCreated);
            this.Controls.Add(this.lblOverallAvgLength);
            this.Controls.Add(this.lblAvgWordLenSelectedFile);
            this.Controls.Add(this.lblMasterHeading);
            this.Controls.Add(this.lblMasterCnt);
            this.Controls.Add(this.lstBoxMaster);
            this.Controls.Add(this.lblTotalWordsAllFiles);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.lstBoxTotWordsInFile);
            this.Controls.Add(this.lblPrayerFilesListBox);
            this.Controls.Add(this.lblTotWordsSelectedFile);
            this.Controls.Add(this.lstBoxPrayerFiles);
            this.Controls.Add(this.lblFilesExamined);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "clsReportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Prayer Files Report";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.clsReportForm_FormClosing);
            this.Load += new System.EventHandler(this.clsReportForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clsReportForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblFilesExamined;
        private ListBox lstBoxPrayerFiles;
        private Label lblTotWordsSelectedFile;
        private Label lblPrayerFilesListBox;
        private ListBox lstBoxTotWordsInFile;
        private Label lblKey;
        private Label lblTotalWordsAllFiles;
        private ListBox lstBoxMaster;
        private Label lblMasterCnt;
        private Label lblMasterHeading;
        private Label lblAvgWordLenSelectedFile;
        private Label lblOverallAvgLength;
        private Label lblEarliestCreated;
        private Label lblLatestCreated;
        private Label lblDurationsBetweenCreations;
        private ListBox lstSequentiallyCreated;
        private Label lblShortestBetweenCreations;
        private Label lblLongestBetweenCreations;
        #endregion

        /// <summary>
        /// Exposes the report object that the constructor received; Load and the event handlers
        /// read _report directly.
        /// </summary>
        public clsReport oReport
        {
            set { _report = value; }
            get { return _report; }
        }

        /// <summary>
        /// numFilesAndCombinedSize runs before _report is assigned and before InitializeComponent,
        /// which works because it only reads the disk and sets fields, not controls.
        /// </summary>
        public clsReportForm(clsReport _reportObject)
        {
            string fileCnt_collSize = numFilesAndCombinedSize();//sets avgPrayerFileSize as side-effect
            _report = _reportObject;

            //Must call this first, before setting widths, etc.
            InitializeComponent();

            // Replaces the designer's 634 by 497 client area with a 640 by 525 outer size; the
            // next three settings repeat what the designer already set.
            this.Size = new Size(640, 525);

            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Text = "Prayer Files Report";

            // The header begins with the report's durationDesc, then the file count and the
            // combined size.
            lblFilesExamined.Text = _report.durationDesc + Environment.NewLine + "Prayer Files Examined: " + fileCnt_collSize;
            _numSize = "Prayer Files Examined: " + fileCnt_collSize + " (avg size " +
                        clsGetFilesizeDescription.getFilesizeDesc(avgPrayerFileSize) + ")";
            lblFilesExamined.Text += " (avg size " + clsGetFilesizeDescription.getFilesizeDesc(avgPrayerFileSize) + ")" + Environment.NewLine;
            // Ends with a caption only; Load appends the average interval, so this text is
            // complete only after Load runs.
            lblFilesExamined.Text += "Average time between prayers: ";

            lblKey.Text = "Key:    [number] is number of words, including multiples of the same word." + Environment.NewLine;
            lblKey.Text += "{number} is number of distinct words (irrespective of multiple occurrences" + Environment.NewLine;
            lblKey.Text += "of same word)";
        }//constructor

        /// <summary>
        /// Scans only the top level of the MyPrayers folder and returns a count plus combined size
        /// text, setting _totFiles and avgPrayerFileSize along the way.
        /// </summary>
        private string numFilesAndCombinedSize()
        {
            string retStr = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            retStr += "\\MyPrayers\\";
            DirectoryInfo dirInfo = new DirectoryInfo(retStr);
            FileInfo[] fileInfos = dirInfo.GetFiles();

            long totBytesAllPrayerFiles = 0;
            int totalNumPrayerFiles = 0;
            foreach (FileInfo fi in fileInfos)
            {
                // Lowercasing the name skips Thumbs.db in any letter case; every other file counts
                // as a prayer file.
                if (System.IO.Path.GetFileName(fi.FullName).ToLower() != "thumbs.db")
                {
                    totalNumPrayerFiles++;
                    totBytesAllPrayerFiles += fi.Length;
                }
            }

            _totFiles = totalNumPrayerFiles;

            string combinedFileSizeDesc = clsGetFilesizeDescription.getFilesizeDesc(totBytesAllPrayerFiles).Trim();

            // Division is done on whole numbers before conversion: three files totalling 1000
            // bytes give 333, and an empty folder gives 0.
            avgPrayerFileSize = totalNumPrayerFiles > 0 ? totBytesAllPrayerFiles / totalNumPrayerFiles : 0;

            string totPrayFilesAndCombSizeDesc = totalNumPrayerFiles.ToString();
            if (totalNumPrayerFiles > 0)
            {
                // For two files this yields "2" + " files " + the size text; one file uses the
                // singular word.
                totPrayFilesAndCombSizeDesc += (totalNumPrayerFiles > 1 ? " files " : " file ") + combinedFileSizeDesc;
            }
            else
            {
                // An empty folder gets a fixed text instead of the combined size description.
                totPrayFilesAndCombSizeDesc = "0 files (0 bytes)";
            }

            return totPrayFilesAndCombSizeDesc;
        }//numFilesAndCombinedSize()
        private void clsReportForm_Load(object sender, EventArgs e)
        {
            // Builds the per-user folder for the cumulative report by appending to the field's
            // current value.
            specFldrAppData = specFldrAppData + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                    + "\\Drarotra\\AlnoLia\\";

            int k;
            // Files are listed in the order of the report's file-name array, and the selection
            // handler depends on that order to index the report's other per-file arrays.
            for (k = 0; k < _report.filenameAssocWithListboxOfWordFreqs.GetLength(0); k++)
            {
                lstBoxPrayerFiles.Items.Add(_report.filenameAssocWithListboxOfWordFreqs[k]);
            }

            lblTotalWordsAllFiles.Text = "Total words ";
            // Uses plural wording with the count for any number other than one, and "for the
            // single file" when exactly one was examined.
            lblTotalWordsAllFiles.Text += (_report.totFilesExamined != 1 ? "across " + _report.totFilesExamined.ToString() + " files " : "for the single file ");
            lblTotalWordsAllFiles.Text += "examined: [" + _report.totWordsAllFiles.ToString() + "]";

            _totWords = "Total words across all files: " + _report.totWordsAllFiles.ToString();

            // Square brackets hold the total count including repeats, curly braces the distinct
            // count, as the key label explains.
            lblTotalWordsAllFiles.Text += " {" + _report.uniqueWordsAllFilesDisregardingCase.ToString() + "}";

            _totUndupedWords = "Total unduplicated words across all files: " + _report.uniqueWordsAllFilesDisregardingCase.ToString();

            lblMasterHeading.Text = "Words across all files" + ":";
            for (k = 0; k < _report.listBoxMasterNotIgnoringCase.Items.Count; k++)
            {
                // Copies each entry of the report's master list box as text, so this form does not
                // share item objects with that list.
                lstBoxMaster.Items.Add(_report.listBoxMasterNotIgnoringCase.Items[k].ToString());
            }
            lblMasterCnt.Text = "Word-count all files = {" + lstBoxMaster.Items.Count.ToString() + "}";
            lblOverallAvgLength.Text = "Avg word-length all files: " + _report.avgWordLengthAcrossAllFiles.ToString("N1") + Environment.NewLine;
            // Whole-number division truncates: 250 words over 3 files shows 83.
            lblOverallAvgLength.Text += "Avg # words per file: " + (_report.totWordsAllFiles / _report.totFilesExamined).ToString() + Environment.NewLine;


            _duped = "Avg # words (including duplicates) per file: " + (_report.totWordsAllFiles / _report.totFilesExamined).ToString();

            lblOverallAvgLength.Text += "Avg # unduplicated words" + Environment.NewLine;
            lblOverallAvgLength.Text += "per file: ";
            // Divides the number of entries in the master list, not the word total, by the file
            // count, again truncating.
            lblOverallAvgLength.Text += (lstBoxMaster.Items.Count / _report.totFilesExamined).ToString();

            _unduped = "Avg # unduplicated words per file: " + (lstBoxMaster.Items.Count / _report.totFilesExamined).ToString();

            // indexOfFileCreatedEarliest indexes the same file-name array that filled the
            // prayer-file list box.
            lblEarliestCreated.Text = "Earliest created prayer file: \"" + _report.filenameAssocWithListboxOfWordFreqs[_report.indexOfFileCreatedEarliest];
            lblEarliestCreated.Text += "\" " + _report.earliestCreated.ToString();
            // Measures from the current clock time, so the "ago" text reflects the moment the form
            // loads.
            TimeSpan sinceEarliest = DateTime.Now.Subtract(_report.earliestCreated);
            lblEarliestCreated.Text += Environment.NewLine + "(" + clsGetDurationDesc.getDurationDesc(sinceEarliest.TotalMilliseconds) + ", or ";
            lblEarliestCreated.Text += clsGetDurationDesc.getDurationDescMultipleUnits(sinceEarliest.TotalMilliseconds) + " ago)";

            lblLatestCreated.Text = "Most recently created prayer file: \"" + _report.filenameAssocWithListboxOfWordFreqs[_report.indexOfFileCreatedLatest];
            lblLatestCreated.Text += "\" " + _report.latestCreated.ToString();
            TimeSpan sinceLatest = DateTime.Now.Subtract(_report.latestCreated);
            lblLatestCreated.Text += Environment.NewLine + "(" + clsGetDurationDesc.getDurationDesc(sinceLatest.TotalMilliseconds) + ", or ";
            lblLatestCreated.Text += clsGetDurationDesc.getDurationDescMultipleUnits(sinceLatest.TotalMilliseconds) + " ago)";

            TimeSpan overallDelta = _report.latestCreated.Subtract(_report.earliestCreated);
            // Divides the span from the earliest to the latest creation by the number of intervals,
            // one fewer than the files. For example, 3 files spread over 9 days gives 4.5 days.
            double msOverallAvg = overallDelta.TotalMilliseconds / Math.Max(_report.totFilesExamined - 1, 1);
            // Saved with the single-unit description for the cumulative record; the label below
            // shows both the multi-unit and single-unit forms.
            _msAvgBetween = "Average time between prayers: " + clsGetDurationDesc.getDurationDesc(msOverallAvg);

            lblFilesExamined.Text += clsGetDurationDesc.getDurationDescMultipleUnits(msOverallAvg);
            lblFilesExamined.Text += " (" + clsGetDurationDesc.getDurationDesc(msOverallAvg) + ")";

            string s1 = string.Empty;
            // Adds one line per interval between consecutively created files, naming both files by
            // file name only.
            foreach (clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate duration in _report.listOfDurationsBetweenSequentiallyCreatedFiles)
            {
                s1 = "Duration between creation of \"" + Path.GetFileName(duration.thisFile) + "\" and \"" + Path.GetFileName(duration.nextCreatedFile);
                s1 += "\" is " + clsGetDurationDesc.getDurationDesc(duration.duration);
                lstSequentiallyCreated.Items.Add(s1);
            }
            lblShortestBetweenCreations.Text = "Shortest interval from listbox above: " + clsGetDurationDesc.getDurationDesc(_report.shortestDurationBetweenTwoSequentiallyCreatedFiles);
            lblShortestBetweenCreations.Text += " (" + clsGetDurationDesc.getDurationDescMultipleUnits(_report.shortestDurationBetweenTwoSequentiallyCreatedFiles) + ")";

            lblLongestBetweenCreations.Text = "Longest interval from listbox above: " + clsGetDurationDesc.getDurationDesc(_report.longestDurationBetweenTwoSequentiallyCreatedFiles);
            lblLongestBetweenCreations.Text += " (" + clsGetDurationDesc.getDurationDescMultipleUnits(_report.longestDurationBetweenTwoSequentiallyCreatedFiles) + ")";
            // Selecting the last item scrolls the list to its end; resetting to -1 then removes
            // the highlight while keeping that scroll position. With an empty list both
            // assignments are -1.
            lstSequentiallyCreated.SelectedIndex = lstSequentiallyCreated.Items.Count - 1;
            lstSequentiallyCreated.SelectedIndex = -1;

        }//clsReportForm_Load()

        /// <summary>
        /// Refreshes the word list and per-file labels from the report arrays, all indexed by the
        /// selected position in the prayer-file list.
        /// </summary>
        private void lstBoxPrayerFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstBoxPrayerFiles.SelectedIndex > -1)
            {
                // The report keeps one list box of word frequencies per file, parallel to the
                // file-name array.
                ListBox lstBxTempWholeListbox = _report.listBoxAllFilesWordFreqs[lstBoxPrayerFiles.SelectedIndex];

                // Cleared first so the previous file's words do not stay listed.
                lstBoxTotWordsInFile.Items.Clear();
                for (int i = 0; i < lstBxTempWholeListbox.Items.Count; i++)
                {
                    lstBoxTotWordsInFile.Items.Add(lstBxTempWholeListbox.Items[i]);
                }

                lblTotWordsSelectedFile.Text = "Words in selected prayer file: [" +
                    _report.totWordsIncludingDuplicatesPerFile[lstBoxPrayerFiles.SelectedIndex].ToString() + "]";
                lblTotWordsSelectedFile.Text += " {" + _report.totWordsIgnoreDupesIgnoreCase[lstBoxPrayerFiles.SelectedIndex].ToString() + "}";
                lblAvgWordLenSelectedFile.Text = "Average word-length in selected file: " +
                    _report.avgWordLengthPerFile[lstBoxPrayerFiles.SelectedIndex].ToString("N1");
            }//if ListBox SelectedIndex > -1
        }//lstBoxPrayerFiles_SelectedIndexChanged()

        private void lstBoxTotWordsInFile_DoubleClick(Object sender, EventArgs e)
        {
            // Ignores double-clicks that land where no word is selected.
            if (lstBoxTotWordsInFile.SelectedIndex > -1)
            {
                string word = lstBoxTotWordsInFile.Items[lstBoxTotWordsInFile.SelectedIndex].ToString();
                // Only the first element of the split is kept, so just the leading token of the
                // list entry is matched against the prayer text.
                string[] splitWordsArray = beltalin.returnTwoElementStringArrayFromStringSplitByDelimiter(word, new char[] { ' ' }, true);
                word = splitWordsArray[0].Trim();

                clsPrayer prayer;
                // The prayer file is found again by joining the folder with the name shown in the
                // prayer-file list.
                string pathCandidate = System.IO.Path.Combine(MyPrayersFolder, lstBoxPrayerFiles.Items[lstBoxPrayerFiles.SelectedIndex].ToString());

                try
                {
                    // A failure opening the file (deleted, or open elsewhere) reaches the handler
                    // below too.
                    using (var stream = new FileStream(pathCandidate, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        // Setting the binder before Deserialize routes every type named in the
                        // stream through PrayerFileBinder, which stops on any type it does not
                        // allow.
                        BinaryFormatter binFormatter = new BinaryFormatter();
                        binFormatter.Binder = new PrayerFileBinder();
                        prayer = (clsPrayer)binFormatter.Deserialize(stream);

                        // Words are split on single spaces, so punctuation stays attached to a
                        // word and is handled below.
                        string[] wordsInPrayerArray = beltalin.parseWordsViaSinglespaceDelimeter(prayer.content);

                        string s = string.Empty;
                        foreach (string rawWord in wordsInPrayerArray)
                        {
                            string bareWord = rawWord;
                            RemovedCharacter punct = RemovedCharacter.None;
                            // A word ends in at most one character, so at most one of these checks
                            // matches and records which mark to restore.
                            if (bareWord.EndsWith(".")) { punct = RemovedCharacter.Period; }
                            if (bareWord.EndsWith(";")) { punct = RemovedCharacter.Semicolon; }
                            if (bareWord.EndsWith("!")) { punct = RemovedCharacter.ExclamationPoint; }
                            if (bareWord.EndsWith("?")) { punct = RemovedCharacter.QuestionMark; }
                            if (bareWord.EndsWith(",")) { punct = RemovedCharacter.Comma; }

                            // Drops exactly one trailing mark; "amen." becomes "amen" and "amen.."
                            // keeps its first period.
                            if (punct != RemovedCharacter.None) { bareWord = rawWord.Substring(0, rawWord.Length - 1); }
                            // Case-insensitive comparison; a match is wrapped and uppercased, so
                            // selecting "lord" turns "Lord," into "_LORD_, ".
                            if (bareWord.ToLower() == word.Trim().ToLower())
                                s += "_" + bareWord.ToUpper() + "_ ";
                            else
                                s += bareWord + " ";

                            if (punct != RemovedCharacter.None)
                            {
                                // Removes the space just added after the word so the restored mark
                                // sits directly against it.
                                s = s.TrimEnd();
                                switch (punct)
                                {
                                    case RemovedCharacter.Period:
                                        s += ". ";
                                        break;
                                    case RemovedCharacter.Semicolon:
                                        s += "; ";
                                        break;
                                    case RemovedCharacter.ExclamationPoint:
                                        s += "! ";
                                        break;
                                    case RemovedCharacter.QuestionMark:
                                        s += "? ";
                                        break;
                                    // Also covers the comma.
                                    default:
                                        s += ", ";
                                        break;
                                }//switch
                            }//if punct != None
                        }
                        // Trims the trailing space left after the last word.
                        s = s.Trim();
                        using (Form shwPrayer = new Form())
                        {
                            var textBox = new TextBox();
                            shwPrayer.Controls.Add(textBox);
                            textBox.Text = s;
                            textBox.Multiline = true;
                            textBox.ReadOnly = true;
                            textBox.ScrollBars = ScrollBars.Vertical;
                            // Places the caret at the end of the text rather than leaving the
                            // whole text selected.
                            textBox.SelectionStart = textBox.Text.Length;
                            shwPrayer.Size = new Size(400, 400);
                            textBox.Size = new Size(370, 350);
                            textBox.Location = new Point(10, 10);
                            textBox.Font = new Font("Courier New", 11, FontStyle.Regular);
                            shwPrayer.StartPosition = FormStartPosition.CenterScreen;
                            shwPrayer.TopMost = true;
                            shwPrayer.Text = "Look for _SELECTED_ word...";
                            // Shown modally; the using block disposes the window and its text box
                            // once it is closed.
                            shwPrayer.ShowDialog();
                        }//ShowPrayer form
                    }//using
                }//try
                catch (Exception ex)
                {
                    // Any failure, including a file that will not open, a rejected type from the
                    // binder or a failed cast, is reported here instead of reaching the caller.
                    MessageBox.Show(ex.Message, "Error in clsReportForm::lstBoxTotWordsInFile_DoubleClick()");
                }

            }//if Selectedindex > -1
        }//lstBoxTotWordsInFile_DoubleClick()

        //restricts the types a prayer file may contain when it is deserialized
        internal sealed class PrayerFileBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the type without throwing when it cannot be found, then rejects both
            /// unresolved and disallowed types with a SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && isAllowed(type))
                    return type;
                throw new SerializationException("Unexpected type in prayer file: " + typeName);
            }

            /// <summary>
            /// Allows arrays and List&lt;T&gt; only when their element type is allowed, any type
            /// from clsPrayer's assembly, and a fixed set of primitive-like types: primitives,
            /// enums, string, DateTime, TimeSpan and decimal.
            /// </summary>
            private static bool isAllowed(Type type)
            {
                if (type.IsArray)
                    return isAllowed(type.GetElementType());
                if (type.Assembly == typeof(clsPrayer).Assembly)
                    return true;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    return isAllowed(type.GetGenericArguments()[0]);
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(decimal);
            }
        }

        /*used in clsReportForm_FormClosing (calls this) to determine
         * if report needs to be duplicated in the cumulative_report txt file.
         * In other words, if you run a  report at say 2 pm, close the report,
         * then run another one, if no files have been added in the interim, then
         * there is no point in putting the results of the second report to file, because those
         * results are already in the cumulative report.txt file. 
         * If the number of files examined in this latest report is a number that already exists 
         * in the cumulative text file, then we know that this report already exists
         * in some manner in the file.
         */
        private bool cumReportAlreadyContainsThisData(string _theData)
        {
            // Stays false when the file does not exist or holds no record heading, so the caller
            // appends.
            bool retval = false;
            string pathString = System.IO.Path.Combine(specFldrAppData, "cumulativeReport.txt");
            if (File.Exists(pathString))
            {
                using (StreamReader sr = new StreamReader(pathString))
                {
                    string alldata = sr.ReadToEnd();
                    string compareString = string.Empty;
                    // Walks 35-character windows from the end of the file backwards, so the first
                    // heading it finds belongs to the most recently appended record. A file
                    // shorter than 35 characters is never searched.
                    for (int start = alldata.Length - 35; start >= 0; start--)
                    {
                        compareString = alldata.Substring(start, 35);
                        if (compareString.StartsWith("Prayer Files Examined:"))
                        {
                            // Splitting "Prayer Files Examined: 12 files ..." on spaces puts the
                            // count at index 3, after the three heading words.
                            string[] dataSplit = compareString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            int maxFileCnt = Convert.ToInt32(dataSplit[3]);
                            // With 12 files on record and 12 on disk this gives true and nothing
                            // is appended; one more file on disk gives false.
                            retval = maxFileCnt >= _totFiles;
                            break;//so that we need look no further in the cumulative records
                        }
                    }//for
                }//using StreamReader
            }//if File.Exists
            return retval;
        }//cumReportAlreadyContainsThisData


        private void clsReportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Relies on specFldrAppData having been filled in Load; otherwise the name is combined
            // with an empty folder path.
            string pathString = System.IO.Path.Combine(specFldrAppData, "cumulativeReport.txt");
            string sb = string.Empty;
            long fileLength = 0;
            if (File.Exists(pathString))
            {
                fileLength = new FileInfo(pathString).Length;
                if (fileLength > 0)
                {
                    // A leading newline keeps a blank line between records when the file already
                    // holds text.
                    sb += Environment.NewLine;
                }
            }
            // Six lines make up each record, in a fixed order; the first must keep the "Prayer
            // Files Examined:" heading because the duplicate check searches for it.
            sb += _numSize + Environment.NewLine;
            sb += _unduped + Environment.NewLine;
            sb += _duped + Environment.NewLine;
            sb += _totWords + Environment.NewLine;
            sb += _totUndupedWords + Environment.NewLine;
            sb += _msAvgBetween + Environment.NewLine;
            if (!cumReportAlreadyContainsThisData(sb))
            {
                // Opens in append mode, creating the file if it does not exist.
                using (StreamWriter sw = new StreamWriter(pathString, true))
                {
                    sw.Write(sb);
                }
            }
        }//clsReportForm_FormClosing

        /// <summary>
        /// The designer turns on KeyPreview, so Escape closes the form even while a list box has
        /// focus.
        /// </summary>
        private void clsReportForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
    }//class
}//Namespace
