/*
 * Declares the main window's state as one part of a partial Form1 class. It holds the menus,
 * panels, text boxes, timers and status-bar items of the window, the counters, sizes and flags
 * that describe the current prayer and the prayer files, and the background workers, file watcher
 * and result list used for copying, searching and reporting. The only behaviour here is the
 * Dispose override, which releases the components container before handing off to the base Form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;
using System.Media;
using Microsoft.Win32;              // for access to System registry
using Drarotra.Dialogs.Logging;

using AlnoLia.Properties;


namespace AlnoLia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// As a const, 35 is fixed at compile time and copied into every expression that reads it,
        /// so changing it needs a rebuild of all code that uses it.
        /// </summary>
        private const int MAX_TITLE_LENGTH = 35;

        /// <summary>
        /// Container whose contents are released together by Dispose below. It may stay null, which
        /// is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Menu bar and its drop-down items. ToolStripMenuItem fields only become visible once they
        /// are added to a strip's Items collection.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem myPrayersToolStripMenuItem;
        /// <summary>
        /// Panel grouping the prayer editor: the rich text box, the author, tag and answers fields,
        /// the date labels and the new, load, save and exit buttons.
        /// </summary>
        private System.Windows.Forms.Panel pnlMyPrayers;
        private System.Windows.Forms.RichTextBox rtbMyPrayers;
        private System.Windows.Forms.Button btnNewPrayer;
        private System.Windows.Forms.Button btnLoadPrayer;
        private System.Windows.Forms.Button btnSavePrayer;
        private System.Windows.Forms.Button btnExitMyPrayers;
        private System.Windows.Forms.TextBox txtAuthor;
        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.Label lblTags;
        private System.Windows.Forms.TextBox txtAddRemoveTag;
        private System.Windows.Forms.TextBox txtAnswers;
        private System.Windows.Forms.Label lblAnswers;
        private System.Windows.Forms.Label lblLastModified;
        private System.Windows.Forms.Label lblOrigDate;
        private System.Windows.Forms.ToolStripMenuItem myPrayersOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem savePrayerToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem beginNewPrayerToolStripMenuItem;
        /// <summary>
        /// Panel grouping the search view: parameters, date-range radio buttons, the results list
        /// and details of the selected result.
        /// </summary>
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.ListBox lstSearchResults;
        private System.Windows.Forms.Label lblPleaseWait;
        private System.Windows.Forms.Button btnBeginSearch;
        private System.Windows.Forms.Button btnDismissSearch;
        /// <summary>
        /// WinForms timers raise Tick on the UI thread, so their handlers can touch controls
        /// directly but block the window while they run.
        /// </summary>
        private System.Windows.Forms.Timer tmrDonate;
        private System.Windows.Forms.GroupBox grpBoxSelectedPrayerInfo;
        private System.Windows.Forms.Label lblPrayerInfo;
        private System.Windows.Forms.TextBox txtPrayerInfoTags;
        private System.Windows.Forms.GroupBox grpBoxSearchParameters;
        private System.Windows.Forms.TextBox txtSearchParameters;
        private System.Windows.Forms.GroupBox grpBoxSearchDateRange;
        private System.Windows.Forms.RadioButton radNoDateConstraints;
        private System.Windows.Forms.RadioButton radPastYear;
        private System.Windows.Forms.RadioButton radPastMonth;
        private System.Windows.Forms.RadioButton radPastWeek;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Timer tmrDownload;
        private System.Windows.Forms.Timer tmrPolling;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem myPrayersInterfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenu;
        private System.Windows.Forms.ToolStripMenuItem launchWhenSystemBootsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showTheSplashScreenToolStripMenuItem;
        private System.Windows.Forms.ComboBox cboColorScheme;
        private System.Windows.Forms.Label lblColorScheme;
        private System.Windows.Forms.ToolStripMenuItem showDidYouKnowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewArticleToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cntxtMnuStripArticle;
        private System.Windows.Forms.ToolStripMenuItem sendToPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendSelectionToPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportSelectionToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferredFontSizeWhenEnteringPrayersToolStripMenuItem;
        /// <summary>
        /// Combo box hosted inside a menu item rather than on the form surface, so it appears only
        /// when that menu is open.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox cboFontSizes;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ComboBox cboSearchType;
        private System.Windows.Forms.ToolStripMenuItem copyNewFilesToBackupDirectoryToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cntxtMnuStripPrayer;
        private System.Windows.Forms.ToolStripMenuItem sendPrayerToPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendSelectionToPrinterToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportSelectionToFileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem showDidYouKnowDialog;
        private System.Windows.Forms.ToolStripMenuItem planOfSalvationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recommendedReadingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletePrayerToolStripMenuItem;
        private System.Windows.Forms.Timer tmrEvery3Secs;
        private System.Windows.Forms.ToolStripMenuItem preferredFontFaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox cboFontFaces;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSelectionAsTagToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem compileReporttoolStripMenuItem;
        /// <summary>
        /// Status bar where each ToolStripProgressBar is paired with a label for the same task
        /// (synch, search and download).
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel PrayersNumfilesCombSize;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelFiles;
        private System.Windows.Forms.ToolStripStatusLabel synchProgressLabel;
        private System.Windows.Forms.ToolStripProgressBar synchProgress;
        private System.Windows.Forms.ToolStripStatusLabel searchProgressLabel;
        private System.Windows.Forms.ToolStripProgressBar searchProgress;
        private System.Windows.Forms.ToolStripStatusLabel downloadProgressLabel;
        private System.Windows.Forms.ToolStripProgressBar downloadProgress;
        private System.Windows.Forms.ToolStripStatusLabel currentTimeToolStripStatusLabel;
        private System.Windows.Forms.Timer tmrCurrentTime;
        private System.Windows.Forms.ToolStripMenuItem viewBackupDirToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewPrayerFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem passwordProtectFilesByAuthorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sessionDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removePasswordFromParticularAuthorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewSummaryCompiledToolStripMenuItem;

        public int timesAppHasExecuted;             // number of times prayer_minder has been executed for this user

        /// <summary>
        /// Plain int with no unit given here; it starts at 0 until assigned.
        /// </summary>
        public int sleep_delay;
        public int numFilesInMyPrayersFolder;
        /// <summary>
        /// Together with the length below this describes a character span; a start of 10 with a
        /// length of 4 covers characters 10 to 13.
        /// </summary>
        public int tagPrayerSelectionStart;     // character that starts a tag selection (i.e. by double-clicking on a tag within the prayer)
        public int tagPrayerSelectionLength;    // length of the tag in a prayer that user has double clicked on

        /// <summary>
        /// Two separate double totals; as unassigned fields both start at 0.0.
        /// </summary>
        public double totSizeOfCombinedPrayerFiles;
        public double totalSizePrayerFiles;

        /// <summary>
        /// These flags start false, so a new form instance begins with no prayer loaded, nothing
        /// modified, no new prayer in progress and no installer download.
        /// </summary>
        public bool blnSavedPrayerHasBeenLoaded;
        public bool blnLoadedPrayerHasBeenModified;
        public bool blnWorkingOnNewPrayer;
        public bool blnDownloadingUpdateInstaller;

        /// <summary>
        /// Unassigned DateTime fields hold DateTime.MinValue. The elapsed download time is the
        /// completion value minus the start value, for example 10:00:05 minus 10:00:00 gives 5
        /// seconds.
        /// </summary>
        private DateTime _downloadUpdateBegins;
        private DateTime _downloadUpdateCompletes;

        /// <summary>
        /// Created when the form is constructed, so it is non-null until something replaces it.
        /// </summary>
        public clsPrayerInfo _trackerInfo = new clsPrayerInfo();
        /// <summary>
        /// Starts null, unlike the tracker above.
        /// </summary>
        public clsLogging log = null;

        /// <summary>
        /// A long holds sizes past the 2,147,483,647 limit of an int.
        /// </summary>
        public long expectedDownloadSize;

        /// <summary>
        /// Created during construction as a separate TextBox instance.
        /// </summary>
        public System.Windows.Forms.TextBox txtArticle = new TextBox();
        /// <summary>
        /// A new Point() is (0, 0).
        /// </summary>
        public Point startupLoc = new Point();

        /// <summary>
        /// Starts null. A FileSystemWatcher raises no change events until it is given a path and
        /// EnableRaisingEvents is set to true.
        /// </summary>
        public System.IO.FileSystemWatcher fsw;
        /// <summary>
        /// Each worker starts null. A BackgroundWorker runs DoWork on a thread-pool thread. When it
        /// is started from the UI thread, ProgressChanged and RunWorkerCompleted come back on that
        /// thread, so only those handlers may update controls such as the status-bar progress bars.
        /// </summary>
        public BackgroundWorker bgWorkerFileCopier = null;
        public BackgroundWorker bgWorkerSearch = null;
        public BackgroundWorker bgCompileReport = null;
        /// <summary>
        /// Starts null rather than empty, so it holds no list until one is assigned.
        /// </summary>
        public List<clsPrayerInfo> resultsList;

        /// <summary>
        /// Defaults to TimeSpan.Zero.
        /// </summary>
        public TimeSpan tsFormLoad;

        #region dispose

        /// <summary>
        /// disposing is true when called through Dispose() and false when called from finalization.
        /// Managed objects such as the components container are released only in the true case,
        /// because during finalization they may already have been collected.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both conditions are needed: the first skips managed cleanup during finalization, and
            // the second avoids a NullReferenceException when no container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both paths so the base Form can release its window handle and child
            // controls. It comes after the components cleanup so the base type is torn down last.
            base.Dispose(disposing);
        }
        #endregion
    }
}
