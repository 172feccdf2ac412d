using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLia
{
    public partial class Form1 : Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Layout stays suspended until all controls are set; only tmrEvery3Secs and tmrCurrentTime
        /// start enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem1 = new ToolStripMenuItem();
            this.myPrayersInterfaceToolStripMenuItem = new ToolStripMenuItem();
            this.sessionDataToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.loadToolStripMenuItem = new ToolStripMenuItem();
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.deletePrayerToolStripMenuItem = new ToolStripMenuItem();
            this.searchToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.viewArticleToolStripMenuItem = new ToolStripMenuItem();
            this.planOfSalvationToolStripMenuItem = new ToolStripMenuItem();
            this.viewPrayerFilesToolStripMenuItem = new ToolStripMenuItem();
            this.viewBackupDirToolStripMenuItem = new ToolStripMenuItem();
            this.recommendedReadingToolStripMenuItem = new ToolStripMenuItem();
            this.showDidYouKnowDialog = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.compileReporttoolStripMenuItem = new ToolStripMenuItem();
            this.viewSummaryCompiledToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.exitToolStripMenuItem1 = new ToolStripMenuItem();
            this.optionsToolStripMenu = new ToolStripMenuItem();
            this.launchWhenSystemBootsToolStripMenuItem = new ToolStripMenuItem();
            this.showTheSplashScreenToolStripMenuItem = new ToolStripMenuItem();
            this.showDidYouKnowToolStripMenuItem = new ToolStripMenuItem();
            this.preferredFontSizeWhenEnteringPrayersToolStripMenuItem = new ToolStripMenuItem();
            this.cboFontSizes = new ToolStripComboBox();
            this.preferredFontFaceToolStripMenuItem = new ToolStripMenuItem();
            this.cboFontFaces = new ToolStripComboBox();
            this.copyNewFilesToBackupDirectoryToolStripMenuItem = new ToolStripMenuItem();
            this.passwordProtectFilesByAuthorToolStripMenuItem = new ToolStripMenuItem();
            this.removePasswordFromParticularAuthorToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.myPrayersToolStripMenuItem = new ToolStripMenuItem();
            this.beginNewPrayerToolStripMenuItem = new ToolStripMenuItem();
            this.savePrayerToFileToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.myPrayersOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.pnlMyPrayers = new Panel();
            this.lblColorScheme = new Label();
            this.cboColorScheme = new ComboBox();
            this.pnlSearch = new Panel();
            this.cboSearchType = new ComboBox();
            this.grpBoxSearchParameters = new GroupBox();
            this.grpBoxSearchDateRange = new GroupBox();
            this.radNoDateConstraints = new RadioButton();
            this.radPastYear = new RadioButton();
            this.radPastMonth = new RadioButton();
            this.radPastWeek = new RadioButton();
            this.txtSearchParameters = new TextBox();
            this.grpBoxSelectedPrayerInfo = new GroupBox();
            this.txtPrayerInfoTags = new TextBox();
            this.lblPrayerInfo = new Label();
            this.btnDismissSearch = new Button();
            this.btnBeginSearch = new Button();
            this.lblPleaseWait = new Label();
            this.lstSearchResults = new ListBox();
            this.txtAnswers = new TextBox();
            this.lblAnswers = new Label();
            this.lblLastModified = new Label();
            this.lblOrigDate = new Label();
            this.txtAddRemoveTag = new TextBox();
            this.lblTags = new Label();
            this.txtAuthor = new TextBox();
            this.lblAuthor = new Label();
            this.btnExitMyPrayers = new Button();
            this.btnSavePrayer = new Button();
            this.btnLoadPrayer = new Button();
            this.btnNewPrayer = new Button();
            this.rtbMyPrayers = new RichTextBox();
            this.cntxtMnuStripPrayer = new ContextMenuStrip(this.components);
            this.sendPrayerToPrinterToolStripMenuItem = new ToolStripMenuItem();
            this.sendSelectionToPrinterToolStripMenuItem1 = new ToolStripMenuItem();
            this.exportSelectionToFileToolStripMenuItem1 = new ToolStripMenuItem();
            this.addSelectionAsTagToolStripMenuItem = new ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.tmrDonate = new Timer(this.components);
            this.tmrDownload = new Timer(this.components);
            this.tmrPolling = new Timer(this.components);
            this.cntxtMnuStripArticle = new ContextMenuStrip(this.components);
            this.sendToPrinterToolStripMenuItem = new ToolStripMenuItem();
            this.sendSelectionToPrinterToolStripMenuItem = new ToolStripMenuItem();
            this.exportToFileToolStripMenuItem = new ToolStripMenuItem();
            this.exportSelectionToFileToolStripMenuItem = new ToolStripMenuItem();
            this.tmrEvery3Secs = new Timer(this.components);
            this.statusStrip = new StatusStrip();
            this.PrayersNumfilesCombSize = new ToolStripStatusLabel();
            this.statusLabelFiles = new ToolStripStatusLabel();
            this.synchProgressLabel = new ToolStripStatusLabel();
            this.synchProgress = new ToolStripProgressBar();
            this.searchProgressLabel = new ToolStripStatusLabel();
            this.searchProgress = new ToolStripProgressBar();
            this.downloadProgressLabel = new ToolStripStatusLabel();
            this.downloadProgress = new ToolStripProgressBar();
            this.currentTimeToolStripStatusLabel = new ToolStripStatusLabel();
            this.tmrCurrentTime = new Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.pnlMyPrayers.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.grpBoxSearchParameters.SuspendLayout();
            this.grpBoxSearchDateRange.SuspendLayout();
            this.grpBoxSelectedPrayerInfo.SuspendLayout();
            this.cntxtMnuStripPrayer.SuspendLayout();
            this.cntxtMnuStripArticle.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem1,
                this.optionsToolStripMenu,
                this.aboutToolStripMenuItem,
                this.updateToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1387, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.myPrayersInterfaceToolStripMenuItem,
                this.sessionDataToolStripMenuItem,
                this.toolStripSeparator2,
                this.loadToolStripMenuItem,
                this.newToolStripMenuItem,
                this.saveToolStripMenuItem,
                this.deletePrayerToolStripMenuItem,
                this.searchToolStripMenuItem,
                this.toolStripSeparator3,
                this.viewArticleToolStripMenuItem,
                this.planOfSalvationToolStripMenuItem,
                this.viewPrayerFilesToolStripMenuItem,
                this.viewBackupDirToolStripMenuItem,
                this.recommendedReadingToolStripMenuItem,
                this.showDidYouKnowDialog,
                this.toolStripSeparator4,
                this.compileReporttoolStripMenuItem,
                this.viewSummaryCompiledToolStripMenuItem,
                this.toolStripSeparator1,
                this.exitToolStripMenuItem1});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new Size(37, 20);
            this.fileToolStripMenuItem1.Text = "&File";
            // 
            // myPrayersInterfaceToolStripMenuItem
            // 
            this.myPrayersInterfaceToolStripMenuItem.Name = "myPrayersInterfaceToolStripMenuItem";
            this.myPrayersInterfaceToolStripMenuItem.Size = new Size(265, 22);
            this.myPrayersInterfaceToolStripMenuItem.Text = "M&yPrayers Interface toggle";
            this.myPrayersInterfaceToolStripMenuItem.Click += new EventHandler(this.myPrayersInterfaceToolStripMenuItem_Click);
            // 
            // sessionDataToolStripMenuItem
            // 
            this.sessionDataToolStripMenuItem.Name = "sessionDataToolStripMenuItem";
            this.sessionDataToolStripMenuItem.Size = new Size(265, 22);
            this.sessionDataToolStripMenuItem.Text = "S&ession Data";
            this.sessionDataToolStripMenuItem.Click += new EventHandler(this.sessionDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(262, 6);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new Size(265, 22);
            this.loadToolStripMenuItem.Text = "&Load Prayer";
            this.loadToolStripMenuItem.Click += new EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new Size(265, 22);
            this.newToolStripMenuItem.Text = "&New Prayer";
            this.newToolStripMenuItem.Click += new EventHandler(this.newToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(265, 22);
            this.saveToolStripMenuItem.Text = "&Save Prayer";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // deletePrayerToolStripMenuItem
            // 
            this.deletePrayerToolStripMenuItem.Name = "deletePrayerToolStripMenuItem";
            this.deletePrayerToolStripMenuItem.Size = new Size(265, 22);
            this.deletePrayerToolStripMenuItem.Text = "&Delete Prayer";
            this.deletePrayerToolStripMenuItem.Click += new EventHandler(this.deletePrayerToolStripMenuItem_Click);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new Size(265, 22);
            this.searchToolStripMenuItem.Text = "Sear&ch Prayers";
            this.searchToolStripMenuItem.Click += new EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(262, 6);
            // 
            // viewArticleToolStripMenuItem
            // 
            this.viewArticleToolStripMenuItem.Name = "viewArticleToolStripMenuItem";
            this.viewArticleToolStripMenuItem.Size = new Size(265, 22);
            this.viewArticleToolStripMenuItem.Text = "Vie&w Article on Prayer Topics";
            this.viewArticleToolStripMenuItem.Click += new EventHandler(this.viewArticleToolStripMenuItem_Click);
            // 
            // planOfSalvationToolStripMenuItem
            // 
            this.planOfSalvationToolStripMenuItem.Name = "planOfSalvationToolStripMenuItem";
            this.planOfSalvationToolStripMenuItem.Size = new Size(265, 22);
            this.planOfSalvationToolStripMenuItem.Text = "View the &Plan of Salvation";
            this.planOfSalvationToolStripMenuItem.Click += new EventHandler(this.planOfSalvationToolStripMenuItem_Click_1);
            // 
            // viewPrayerFilesToolStripMenuItem
            // 
            this.viewPrayerFilesToolStripMenuItem.Name = "viewPrayerFilesToolStripMenuItem";
            this.viewPrayerFilesToolStripMenuItem.Size = new Size(265, 22);
            this.viewPrayerFilesToolStripMenuItem.Text = "View Pr&ayer Files in Explorer";
            this.viewPrayerFilesToolStripMenuItem.Click += new EventHandler(this.viewPrayerFilesToolStripMenuItem_Click);
            // 
            // viewBackupDirToolStripMenuItem
            // 
            this.viewBackupDirToolStripMenuItem.Name = "viewBackupDirToolStripMenuItem";
            this.viewBackupDirToolStripMenuItem.Size = new Size(265, 22);
            this.viewBackupDirToolStripMenuItem.Text = "View &Backup Dir in Explorer";
            this.viewBackupDirToolStripMenuItem.Click += new EventHandler(this.viewBackupDirToolStripMenuItem_Click);
            // 
            // recommendedReadingToolStripMenuItem
            // 
            this.recommendedReadingToolStripMenuItem.Name = "recommendedReadingToolStripMenuItem";
            this.recommendedReadingToolStripMenuItem.Size = new Size(265, 22);
            this.recommendedReadingToolStripMenuItem.Text = "&Recommended Reading";
            this.recommendedReadingToolStripMenuItem.Click += new EventHandler(this.recommendedReadingToolStripMenuItem_Click);
            // 
            // showDidYouKnowDialog
            // 
            this.showDidYouKnowDialog.Name = "showDidYouKnowDialog";
            this.showDidYouKnowDialog.Size = new Size(265, 22);
            this.showDidYouKnowDialog.Text = "S&how \"Did You Know?\" Dialog";
            this.showDidYouKnowDialog.Click += new EventHandler(this.showDidYouKnowDialog_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(262, 6);
            // 
            // compileReporttoolStripMenuItem
            // 
            this.compileReporttoolStripMenuItem.Name = "compileReporttoolStripMenuItem";
            this.compileReporttoolStripMenuItem.Size = new Size(265, 22);
            this.compileReporttoolStripMenuItem.Text = "Compile Prayers Rep&ort";
            this.compileReporttoolStripMenuItem.Click += new EventHandler(this.compileReporttoolStripMenuItem_Click);
            // 
            // viewSummaryCompiledToolStripMenuItem
            // 
            this.viewSummaryCompiledToolStripMenuItem.Name = "viewSummaryCompiledToolStripMenuItem";
            this.viewSummaryCompiledToolStripMenuItem.Size = new Size(265, 22);
            this.viewSummaryCompiledToolStripMenuItem.Text = "View S&ummary of Compiled Reports";
            this.viewSummaryCompiledToolStripMenuItem.Click += new EventHandler(this.viewSummaryCompiledToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(262, 6);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new Size(265, 22);
            this.exitToolStripMenuItem1.Text = "E&xit";
            this.exitToolStripMenuItem1.Click += new EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // optionsToolStripMenu
            // 
            this.optionsToolStripMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.launchWhenSystemBootsToolStripMenuItem,
                this.showTheSplashScreenToolStripMenuItem,
                this.showDidYouKnowToolStripMenuItem,
                this.preferredFontSizeWhenEnteringPrayersToolStripMenuItem,
                this.preferredFontFaceToolStripMenuItem,
                this.copyNewFilesToBackupDirectoryToolStripMenuItem,
                this.passwordProtectFilesByAuthorToolStripMenuItem,
                this.removePasswordFromParticularAuthorToolStripMenuItem});
            this.optionsToolStripMenu.Name = "optionsToolStripMenu";
            this.optionsToolStripMenu.Size = new Size(61, 20);
            this.optionsToolStripMenu.Text = "&Options";
            // 
            // launchWhenSystemBootsToolStripMenuItem
            // 
            this.launchWhenSystemBootsToolStripMenuItem.Name = "launchWhenSystemBootsToolStripMenuItem";
            this.launchWhenSystemBootsToolStripMenuItem.Size = new Size(300, 22);
            this.launchWhenSystemBootsToolStripMenuItem.Text = "&Launch When System Boots";
            this.launchWhenSystemBootsToolStripMenuItem.Click += new EventHandler(this.launchWhenSystemBootsToolStripMenuItem_Click);
            // 
            // showTheSplashScreenToolStripMenuItem
            // 
            this.showTheSplashScreenToolStripMenuItem.Name = "showTheSplashScreenToolStripMenuItem";
            this.showTheSplashScreenToolStripMenuItem.Size = new Size(300, 22);
            this.showTheSplashScreenToolStripMenuItem.Text = "Show the S&plash Screen at program startup";
            this.showTheSplashScreenToolStripMenuItem.Click += new EventHandler(this.showTheSplashScreenToolStripMenuItem_Click);
            // 
            // showDidYouKnowToolStripMenuItem
            // 
            this.showDidYouKnowToolStripMenuItem.Name = "showDidYouKnowToolStripMenuItem";
            this.showDidYouKnowToolStripMenuItem.Size = new Size(300, 22);
            this.showDidYouKnowToolStripMenuItem.Text = "Show \"Did You &Know\" at program startup";
            this.showDidYouKnowToolStripMenuItem.Click += new EventHandler(this.showDidYouKnowToolStripMenuItem_Click);
            // 
            // preferredFontSizeWhenEnteringPrayersToolStripMenuItem
            // 
            this.preferredFontSizeWhenEnteringPrayersToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.cboFontSizes});
            this.preferredFontSizeWhenEnteringPrayersToolStripMenuItem.Name = "preferredFontSizeWhenEnteringPrayersToolStripMenuItem";
            this.preferredFontSizeWhenEnteringPrayersToolStripMenuItem.Size = new Size(300, 22);
            this.preferredFontSizeWhenEnteringPrayersToolStripMenuItem.Text = "P&referred Font Size When Entering Prayers";
            // 
            // cboFontSizes
            // 
            this.cboFontSizes.Items.AddRange(new object[] {
                "8",
                "10",
                "11",
                "12",
                "14",
                "16",
                "18",
                "20"});
            this.cboFontSizes.Name = "cboFontSizes";
            this.cboFontSizes.Size = new Size(121, 23);
            this.cboFontSizes.SelectedIndexChanged += new EventHandler(this.cboFontSizes_SelectedIndexChanged);
            // 
            // preferredFontFaceToolStripMenuItem
            // 
            this.preferredFontFaceToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.cboFontFaces});
            this.preferredFontFaceToolStripMenuItem.Name = "preferredFontFaceToolStripMenuItem";
            this.preferredFontFaceToolStripMenuItem.Size = new Size(300, 22);
            this.preferredFontFaceToolStripMenuItem.Text = "Preferred Font &Face When Entering Prayers";
            // 
            // cboFontFaces
            // 
            this.cboFontFaces.Name = "cboFontFaces";
            this.cboFontFaces.Size = new Size(121, 23);
            this.cboFontFaces.SelectedIndexChanged += new EventHandler(this.cboFontFaces_SelectedIndexChanged);
            // 
            // copyNewFilesToBackupDirectoryToolStripMenuItem
            // 
            this.copyNewFilesToBackupDirectoryToolStripMenuItem.Name = "copyNewFilesToBackupDirectoryToolStripMenuItem";
            this.copyNewFilesToBackupDirectoryToolStripMenuItem.Size = new Size(300, 22);
            this.copyNewFilesToBackupDirectoryToolStripMenuItem.Text = "&Copy New Files To Backup Directory";
            this.copyNewFilesToBackupDirectoryToolStripMenuItem.Click += new EventHandler(this.copyNewFilesToBackupDirectoryToolStripMenuItem_Click);
            // 
            // passwordProtectFilesByAuthorToolStripMenuItem
            // 
            this.passwordProtectFilesByAuthorToolStripMenuItem.Name = "passwordProtectFilesByAuthorToolStripMenuItem";
            this.passwordProtectFilesByAuthorToolStripMenuItem.Size = new Size(300, 22);
            this.passwordProtectFilesByAuthorToolStripMenuItem.Text = "P&assword Protect Files By Author";
            this.passwordProtectFilesByAuthorToolStripMenuItem.Click += new EventHandler(this.passwordProtectFilesByAuthorToolStripMenuItem_Click);
            // 
            // removePasswordFromParticularAuthorToolStripMenuItem
            // 
            this.removePasswordFromParticularAuthorToolStripMenuItem.Name = "removePasswordFromParticularAuthorToolStripMenuItem";
            this.removePasswordFromParticularAuthorToolStripMenuItem.Size = new Size(300, 22);
            this.removePasswordFromParticularAuthorToolStripMenuItem.Text = "R&emove Password From Particular Author";
            this.removePasswordFromParticularAuthorToolStripMenuItem.Click += new EventHandler(this.removePasswordFromParticularAuthorToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(52, 20);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click_1);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new Size(57, 20);
            this.updateToolStripMenuItem.Text = "&Update";
            this.updateToolStripMenuItem.Click += new EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "H&elp";
            this.helpToolStripMenuItem.Click += new EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(32, 19);
            // 
            // myPrayersToolStripMenuItem
            // 
            this.myPrayersToolStripMenuItem.Name = "myPrayersToolStripMenuItem";
            this.myPrayersToolStripMenuItem.Size = new Size(184, 22);
            this.myPrayersToolStripMenuItem.Text = "M&y Prayers Interface";
            this.myPrayersToolStripMenuItem.ToolTipText = "When checked, presents the \"My Prayers\" interface...";
            this.myPrayersToolStripMenuItem.Click += new EventHandler(this.myPrayersToolStripMenuItem_Click);
            // 
            // beginNewPrayerToolStripMenuItem
            // 
            this.beginNewPrayerToolStripMenuItem.Name = "beginNewPrayerToolStripMenuItem";
            this.beginNewPrayerToolStripMenuItem.Size = new Size(184, 22);
            this.beginNewPrayerToolStripMenuItem.Text = "     Begin &New Prayer";
            this.beginNewPrayerToolStripMenuItem.ToolTipText = "Begins a new prayer, which you can save to file (only enabled when in the \"My Prayers\" interface)...";
            this.beginNewPrayerToolStripMenuItem.Click += new EventHandler(this.beginNewPrayerToolStripMenuItem_Click);
            // 
            // savePrayerToFileToolStripMenuItem
            // 
            this.savePrayerToFileToolStripMenuItem.Name = "savePrayerToFileToolStripMenuItem";
            this.savePrayerToFileToolStripMenuItem.Size = new Size(184, 22);
            this.savePrayerToFileToolStripMenuItem.Text = "     &Save Prayer to File";
            this.savePrayerToFileToolStripMenuItem.ToolTipText = "Saves your prayer for later viewing, editing, meditating (only enabled when in \"My Prayers\" interface)...";
            this.savePrayerToFileToolStripMenuItem.Click += new EventHandler(this.savePrayerToFileToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(184, 22);
            // 
            // myPrayersOptionsToolStripMenuItem
            // 
            this.myPrayersOptionsToolStripMenuItem.Name = "myPrayersOptionsToolStripMenuItem";
            this.myPrayersOptionsToolStripMenuItem.Size = new Size(32, 19);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(12, 20);
            // 
            // pnlMyPrayers
            // 
            this.pnlMyPrayers.Controls.Add(this.lblColorScheme);
            this.pnlMyPrayers.Controls.Add(this.cboColorScheme);
            this.pnlMyPrayers.Controls.Add(this.pnlSearch);
            this.pnlMyPrayers.Controls.Add(this.txtAnswers);
            this.pnlMyPrayers.Controls.Add(this.lblAnswers);
            this.pnlMyPrayers.Controls.Add(this.lblLastModified);
            this.pnlMyPrayers.Controls.Add(this.lblOrigDate);
            this.pnlMyPrayers.Controls.Add(this.txtAddRemoveTag);
            this.pnlMyPrayers.Controls.Add(this.lblTags);
            this.pnlMyPrayers.Controls.Add(this.txtAuthor);
            this.pnlMyPrayers.Controls.Add(this.lblAuthor);
            this.pnlMyPrayers.Controls.Add(this.btnExitMyPrayers);
            this.pnlMyPrayers.Controls.Add(this.btnSavePrayer);
            this.pnlMyPrayers.Controls.Add(this.btnLoadPrayer);
            this.pnlMyPrayers.Controls.Add(this.btnNewPrayer);
            this.pnlMyPrayers.Controls.Add(this.rtbMyPrayers);
            this.pnlMyPrayers.Location = new Point(12, 30);
            this.pnlMyPrayers.Name = "pnlMyPrayers";
            this.pnlMyPrayers.Size = new Size(1349, 475);
            this.pnlMyPrayers.TabIndex = 1;
            this.pnlMyPrayers.Enter += new EventHandler(this.pnlMyPrayers_Enter);
            // 
            // lblColorScheme
            // 
            this.lblColorScheme.AutoSize = true;
            this.lblColorScheme.Location = new Point(535, 174);
            this.lblColorScheme.Name = "lblColorScheme";
            this.lblColorScheme.Size = new Size(73, 13);
            this.lblColorScheme.TabIndex = 21;
            this.lblColorScheme.Text = "Color Scheme";
            // 
            // cboColorScheme
            // 
            this.cboColorScheme.FormattingEnabled = true;
            this.cboColorScheme.Items.AddRange(new object[] {
                "antiquewhite",
                "black",
                "chocolate",
                "azure",
                "burlywood",
                "blanchedalmond",
                "blueviolet",
                "darkblue",
                "boldorange",
                "boldlime",
                "boldcyan",
                "boldblue"});
            this.cboColorScheme.Location = new Point(614, 171);
            this.cboColorScheme.Name = "cboColorScheme";
            this.cboColorScheme.Size = new Size(153, 21);
            this.cboColorScheme.TabIndex = 5;
            this.cboColorScheme.SelectedIndexChanged += new EventHandler(this.cboColorScheme_SelectedIndexChanged);
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.cboSearchType);
            this.pnlSearch.Controls.Add(this.grpBoxSearchParameters);
            this.pnlSearch.Controls.Add(this.grpBoxSelectedPrayerInfo);
            this.pnlSearch.Controls.Add(this.btnDismissSearch);
            this.pnlSearch.Controls.Add(this.btnBeginSearch);
            this.pnlSearch.Controls.Add(this.lblPleaseWait);
            this.pnlSearch.Controls.Add(this.lstSearchResults);
            this.pnlSearch.Location = new Point(797, 3);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new Size(521, 465);
            this.pnlSearch.TabIndex = 19;
            this.pnlSearch.Visible = false;
            // 
            // cboSearchType
            // 
            this.cboSearchType.FormattingEnabled = true;
            this.cboSearchType.Items.AddRange(new object[] {
                "Normal Search: via author and/or tags, using index files (ignores case)",
                "Exact Match: search term must exactly match a prayer file's single associated tag (ignores case)",
                "Search Within Files: searches contents of prayer files for search-phrase (ignores case)"});
            this.cboSearchType.Location = new Point(3, 124);
            this.cboSearchType.Name = "cboSearchType";
            this.cboSearchType.Size = new Size(490, 21);
            this.cboSearchType.TabIndex = 8;
            // 
            // grpBoxSearchParameters
            // 
            this.grpBoxSearchParameters.Controls.Add(this.grpBoxSearchDateRange);
            this.grpBoxSearchParameters.Controls.Add(this.txtSearchParameters);
            this.grpBoxSearchParameters.Location = new Point(15, 283);
            this.grpBoxSearchParameters.Name = "grpBoxSearchParameters";
            this.grpBoxSearchParameters.Size = new Size(503, 144);
            this.grpBoxSearchParameters.TabIndex = 4;
            this.grpBoxSearchParameters.TabStop = false;
            this.grpBoxSearchParameters.Text = "Search Parameters";
            // 
            // grpBoxSearchDateRange
            // 
            this.grpBoxSearchDateRange.Controls.Add(this.radNoDateConstraints);
            this.grpBoxSearchDateRange.Controls.Add(this.radPastYear);
            this.grpBoxSearchDateRange.Controls.Add(this.radPastMonth);
            this.grpBoxSearchDateRange.Controls.Add(this.radPastWeek);
            this.grpBoxSearchDateRange.Location = new Point(6, 85);
            this.grpBoxSearchDateRange.Name = "grpBoxSearchDateRange";
            this.grpBoxSearchDateRange.Size = new Size(440, 59);
            this.grpBoxSearchDateRange.TabIndex = 1;
            this.grpBoxSearchDateRange.TabStop = false;
            this.grpBoxSearchDateRange.Text = "Search Prayer Files in this Range of Dates";
            // 
            // radNoDateConstraints
            // 
            this.radNoDateConstraints.AutoSize = true;
            this.radNoDateConstraints.Location = new Point(291, 28);
            this.radNoDateConstraints.Name = "radNoDateConstraints";
            this.radNoDateConstraints.Size = new Size(115, 17);
            this.radNoDateConstraints.TabIndex = 4;
            this.radNoDateConstraints.TabStop = true;
            this.radNoDateConstraints.Text = "no date constraints";
            this.radNoDateConstraints.UseVisualStyleBackColor = true;
            // 
            // radPastYear
            // 
            this.radPastYear.AutoSize = true;
            this.radPastYear.Location = new Point(201, 28);
            this.radPastYear.Name = "radPastYear";
            this.radPastYear.Size = new Size(68, 17);
            this.radPastYear.TabIndex = 3;
            this.radPastYear.TabStop = true;
            this.radPastYear.Text = "past year";
            this.radPastYear.UseVisualStyleBackColor = true;
            // 
            // radPastMonth
            // 
            this.radPastMonth.AutoSize = true;
            this.radPastMonth.Location = new Point(103, 28);
            this.radPastMonth.Name = "radPastMonth";
            this.radPastMonth.Size = new Size(77, 17);
            this.radPastMonth.TabIndex = 2;
            this.radPastMonth.TabStop = true;
            this.radPastMonth.Text = "past month";
            this.radPastMonth.UseVisualStyleBackColor = true;
            // 
            // radPastWeek
            // 
            this.radPastWeek.AutoSize = true;
            this.radPastWeek.Location = new Point(11, 28);
            this.radPastWeek.Name = "radPastWeek";
            this.radPastWeek.Size = new Size(74, 17);
            this.radPastWeek.TabIndex = 1;
            this.radPastWeek.TabStop = true;
            this.radPastWeek.Text = "past week";
            this.radPastWeek.UseVisualStyleBackColor = true;
            // 
            // txtSearchParameters
            // 
            this.txtSearchParameters.BorderStyle = BorderStyle.None;
            this.txtSearchParameters.Location = new Point(6, 19);
            this.txtSearchParameters.Multiline = true;
            this.txtSearchParameters.Name = "txtSearchParameters";
            this.txtSearchParameters.ScrollBars = ScrollBars.Vertical;
            this.txtSearchParameters.Size = new Size(440, 60);
            this.txtSearchParameters.TabIndex = 0;
            this.txtSearchParameters.TabStop = false;
            // 
            // grpBoxSelectedPrayerInfo
            // 
            this.grpBoxSelectedPrayerInfo.Controls.Add(this.txtPrayerInfoTags);
            this.grpBoxSelectedPrayerInfo.Controls.Add(this.lblPrayerInfo);
            this.grpBoxSelectedPrayerInfo.Location = new Point(124, 168);
            this.grpBoxSelectedPrayerInfo.Name = "grpBoxSelectedPrayerInfo";
            this.grpBoxSelectedPrayerInfo.Size = new Size(200, 100);
            this.grpBoxSelectedPrayerInfo.TabIndex = 3;
            this.grpBoxSelectedPrayerInfo.TabStop = false;
            this.grpBoxSelectedPrayerInfo.Text = "Info on Selected Prayer";
            // 
            // txtPrayerInfoTags
            // 
            this.txtPrayerInfoTags.BorderStyle = BorderStyle.None;
            this.txtPrayerInfoTags.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtPrayerInfoTags.Location = new Point(6, 74);
            this.txtPrayerInfoTags.Name = "txtPrayerInfoTags";
            this.txtPrayerInfoTags.Size = new Size(100, 13);
            this.txtPrayerInfoTags.TabIndex = 1;
            this.txtPrayerInfoTags.TabStop = false;
            this.txtPrayerInfoTags.Visible = false;
            // 
            // lblPrayerInfo
            // 
            this.lblPrayerInfo.AutoSize = true;
            this.lblPrayerInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPrayerInfo.Location = new Point(11, 22);
            this.lblPrayerInfo.Name = "lblPrayerInfo";
            this.lblPrayerInfo.Size = new Size(0, 13);
            this.lblPrayerInfo.TabIndex = 0;
            // 
            // btnDismissSearch
            // 
            this.btnDismissSearch.Location = new Point(153, 62);
            this.btnDismissSearch.Name = "btnDismissSearch";
            this.btnDismissSearch.Size = new Size(88, 23);
            this.btnDismissSearch.TabIndex = 6;
            this.btnDismissSearch.Text = "Dismiss Search";
            this.btnDismissSearch.UseVisualStyleBackColor = true;
            this.btnDismissSearch.Click += new EventHandler(this.btnDismissSearch_Click_1);
            // 
            // btnBeginSearch
            // 
            this.btnBeginSearch.Location = new Point(150, 25);
            this.btnBeginSearch.Name = "btnBeginSearch";
            this.btnBeginSearch.Size = new Size(80, 23);
            this.btnBeginSearch.TabIndex = 5;
            this.btnBeginSearch.Text = "Begin Search";
            this.btnBeginSearch.UseVisualStyleBackColor = true;
            this.btnBeginSearch.Click += new EventHandler(this.btnBeginSearch_Click_1);
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.Location = new Point(12, 52);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new Size(80, 13);
            this.lblPleaseWait.TabIndex = 1;
            this.lblPleaseWait.Text = "lblPleaseWait...";
            // 
            // lstSearchResults
            // 
            this.lstSearchResults.FormattingEnabled = true;
            this.lstSearchResults.HorizontalScrollbar = true;
            this.lstSearchResults.Location = new Point(17, 24);
            this.lstSearchResults.Name = "lstSearchResults";
            this.lstSearchResults.Size = new Size(120, 17);
            this.lstSearchResults.TabIndex = 0;
            this.lstSearchResults.SelectedIndexChanged += new EventHandler(this.lstSearchResults_SelectedIndexChanged);
            this.lstSearchResults.DoubleClick += new EventHandler(this.lstSearchResults_DoubleClick);
            // 
            // txtAnswers
            // 
            this.txtAnswers.Location = new Point(532, 356);
            this.txtAnswers.Name = "txtAnswers";
            this.txtAnswers.Size = new Size(159, 20);
            this.txtAnswers.TabIndex = 8;
            this.txtAnswers.TextChanged += new EventHandler(this.txtAnswers_TextChanged);
            // 
            // lblAnswers
            // 
            this.lblAnswers.AutoSize = true;
            this.lblAnswers.Location = new Point(530, 329);
            this.lblAnswers.Name = "lblAnswers";
            this.lblAnswers.Size = new Size(113, 13);
            this.lblAnswers.TabIndex = 17;
            this.lblAnswers.Text = "Answers to this prayer:";
            // 
            // lblLastModified
            // 
            this.lblLastModified.AutoSize = true;
            this.lblLastModified.Location = new Point(530, 300);
            this.lblLastModified.Name = "lblLastModified";
            this.lblLastModified.Size = new Size(73, 13);
            this.lblLastModified.TabIndex = 16;
            this.lblLastModified.Text = "Last Modified:";
            // 
            // lblOrigDate
            // 
            this.lblOrigDate.AutoSize = true;
            this.lblOrigDate.Location = new Point(530, 273);
            this.lblOrigDate.Name = "lblOrigDate";
            this.lblOrigDate.Size = new Size(71, 13);
            this.lblOrigDate.TabIndex = 15;
            this.lblOrigDate.Text = "Original Date:";
            // 
            // txtAddRemoveTag
            // 
            this.txtAddRemoveTag.Location = new Point(523, 242);
            this.txtAddRemoveTag.MaxLength = 50;
            this.txtAddRemoveTag.Name = "txtAddRemoveTag";
            this.txtAddRemoveTag.Size = new Size(244, 20);
            this.txtAddRemoveTag.TabIndex = 7;
            this.txtAddRemoveTag.TextChanged += new EventHandler(this.txtAddRemoveTag_TextChanged);
            // 
            // lblTags
            // 
            this.lblTags.AutoSize = true;
            this.lblTags.Location = new Point(634, 226);
            this.lblTags.Name = "lblTags";
            this.lblTags.Size = new Size(31, 13);
            this.lblTags.TabIndex = 9;
            this.lblTags.Text = "Tags";
            // 
            // txtAuthor
            // 
            this.txtAuthor.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtAuthor.Location = new Point(571, 205);
            this.txtAuthor.MaxLength = 32;
            this.txtAuthor.Name = "txtAuthor";
            this.txtAuthor.Size = new Size(202, 21);
            this.txtAuthor.TabIndex = 6;
            this.txtAuthor.TextChanged += new EventHandler(this.txtAuthor_TextChanged);
            this.txtAuthor.Enter += new EventHandler(this.txtAuthor_Enter);
            this.txtAuthor.Leave += new EventHandler(this.txtAuthor_Leave);
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAuthor.Location = new Point(526, 205);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new Size(42, 15);
            this.lblAuthor.TabIndex = 7;
            this.lblAuthor.Text = "Author";
            // 
            // btnExitMyPrayers
            // 
            this.btnExitMyPrayers.BackgroundImage = AlnoLia.Properties.Resources.prayerHands48x48;
            this.btnExitMyPrayers.BackgroundImageLayout = ImageLayout.None;
            this.btnExitMyPrayers.Location = new Point(654, 64);
            this.btnExitMyPrayers.Name = "btnExitMyPrayers";
            this.btnExitMyPrayers.Size = new Size(120, 55);
            this.btnExitMyPrayers.TabIndex = 4;
            this.btnExitMyPrayers.Text = "Exit Prayers";
            this.btnExitMyPrayers.TextAlign = ContentAlignment.MiddleRight;
            this.btnExitMyPrayers.UseVisualStyleBackColor = true;
            this.btnExitMyPrayers.Click += new EventHandler(this.btnExitMyPrayers_Click);
            // 
            // btnSavePrayer
            // 
            this.btnSavePrayer.BackgroundImage = AlnoLia.Properties.Resources.prayerHands48x48;
            this.btnSavePrayer.BackgroundImageLayout = ImageLayout.None;
            this.btnSavePrayer.Location = new Point(532, 64);
            this.btnSavePrayer.Name = "btnSavePrayer";
            this.btnSavePrayer.Size = new Size(120, 55);
            this.btnSavePrayer.TabIndex = 2;
            this.btnSavePrayer.Text = "Save Prayer";
            this.btnSavePrayer.TextAlign = ContentAlignment.MiddleRight;
            this.btnSavePrayer.UseVisualStyleBackColor = true;
            this.btnSavePrayer.Click += new EventHandler(this.btnSavePrayer_Click);
            // 
            // btnLoadPrayer
            // 
            this.btnLoadPrayer.BackgroundImage = AlnoLia.Properties.Resources.prayerHands48x48;
            this.btnLoadPrayer.BackgroundImageLayout = ImageLayout.None;
            this.btnLoadPrayer.Location = new Point(654, 3);
            this.btnLoadPrayer.Name = "btnLoadPrayer";
            this.btnLoadPrayer.Size = new Size(120, 55);
            this.btnLoadPrayer.TabIndex = 3;
            this.btnLoadPrayer.Text = "Load Prayer";
            this.btnLoadPrayer.TextAlign = ContentAlignment.MiddleRight;
            this.btnLoadPrayer.UseVisualStyleBackColor = true;
            this.btnLoadPrayer.Click += new EventHandler(this.btnLoadPrayer_Click);
            // 
            // btnNewPrayer
            // 
            this.btnNewPrayer.BackgroundImage = AlnoLia.Properties.Resources.prayerHands48x48;
            this.btnNewPrayer.BackgroundImageLayout = ImageLayout.None;
            this.btnNewPrayer.Location = new Point(532, 3);
            this.btnNewPrayer.Name = "btnNewPrayer";
            this.btnNewPrayer.Size = new Size(120, 55);
            this.btnNewPrayer.TabIndex = 1;
            this.btnNewPrayer.Text = "New Prayer";
            this.btnNewPrayer.TextAlign = ContentAlignment.MiddleRight;
            this.btnNewPrayer.UseVisualStyleBackColor = true;
            this.btnNewPrayer.Click += new EventHandler(this.btnNewPrayer_Click);
            // 
            // rtbMyPrayers
            // 
            this.rtbMyPrayers.AutoWordSelection = true;
            this.rtbMyPrayers.ContextMenuStrip = this.cntxtMnuStripPrayer;
            this.rtbMyPrayers.Location = new Point(0, 3);
            this.rtbMyPrayers.Name = "rtbMyPrayers";
            this.rtbMyPrayers.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtbMyPrayers.Size = new Size(521, 465);
            this.rtbMyPrayers.TabIndex = 0;
            this.rtbMyPrayers.Text = "";
            this.rtbMyPrayers.Click += new EventHandler(this.rtbMyPrayers_Click);
            this.rtbMyPrayers.TextChanged += new EventHandler(this.rtbMyPrayers_TextChanged);
            this.rtbMyPrayers.Enter += new EventHandler(this.rtbMyPrayers_Enter);
            this.rtbMyPrayers.KeyDown += new KeyEventHandler(this.rtbMyPrayers_KeyDown);
            this.rtbMyPrayers.MouseUp += new MouseEventHandler(this.rtbMyPrayers_MouseUp);
            // 
            // cntxtMnuStripPrayer
            // 
            this.cntxtMnuStripPrayer.Items.AddRange(new ToolStripItem[] {
                this.sendPrayerToPrinterToolStripMenuItem,
                this.sendSelectionToPrinterToolStripMenuItem1,
                this.exportSelectionToFileToolStripMenuItem1,
                this.addSelectionAsTagToolStripMenuItem,
                this.selectAllToolStripMenuItem,
                this.copyToolStripMenuItem});
            this.cntxtMnuStripPrayer.Name = "cntxtMnuStripPrayer";
            this.cntxtMnuStripPrayer.Size = new Size(204, 136);
            // 
            // sendPrayerToPrinterToolStripMenuItem
            // 
            this.sendPrayerToPrinterToolStripMenuItem.Name = "sendPrayerToPrinterToolStripMenuItem";
            this.sendPrayerToPrinterToolStripMenuItem.Size = new Size(203, 22);
            this.sendPrayerToPrinterToolStripMenuItem.Text = "Send Prayer to Printer";
            this.sendPrayerToPrinterToolStripMenuItem.Click += new EventHandler(this.sendPrayerToPrinterToolStripMenuItem_Click);
            // 
            // sendSelectionToPrinterToolStripMenuItem1
            // 
            this.sendSelectionToPrinterToolStripMenuItem1.Name = "sendSelectionToPrinterToolStripMenuItem1";
            this.sendSelectionToPrinterToolStripMenuItem1.Size = new Size(203, 22);
            this.sendSelectionToPrinterToolStripMenuItem1.Text = "Send Selection to Printer";
            this.sendSelectionToPrinterToolStripMenuItem1.Click += new EventHandler(this.sendSelectionToPrinterToolStripMenuItem1_Click);
            // 
            // exportSelectionToFileToolStripMenuItem1
            // 
            this.exportSelectionToFileToolStripMenuItem1.Name = "exportSelectionToFileToolStripMenuItem1";
            this.exportSelectionToFileToolStripMenuItem1.Size = new Size(203, 22);
            this.exportSelectionToFileToolStripMenuItem1.Text = "Export Selection to File";
            this.exportSelectionToFileToolStripMenuItem1.Click += new EventHandler(this.exportSelectionToFileToolStripMenuItem1_Click);
            // 
            // addSelectionAsTagToolStripMenuItem
            // 
            this.addSelectionAsTagToolStripMenuItem.Name = "addSelectionAsTagToolStripMenuItem";
            this.addSelectionAsTagToolStripMenuItem.Size = new Size(203, 22);
            this.addSelectionAsTagToolStripMenuItem.Text = "Add Selection As Tag";
            this.addSelectionAsTagToolStripMenuItem.Click += new EventHandler(this.addSelectionAsTagToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new Size(203, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new Size(203, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // tmrDonate
            // 
            this.tmrDonate.Tick += new EventHandler(this.tmrDonate_Tick);
            // 
            // tmrDownload
            // 
            this.tmrDownload.Interval = 10;
            this.tmrDownload.Tick += new EventHandler(this.tmrDownload_Tick);
            // 
            // tmrPolling
            // 
            this.tmrPolling.Interval = 1000;
            this.tmrPolling.Tick += new EventHandler(this.tmrPolling_Tick);
            // 
            // cntxtMnuStripArticle
            // 
            this.cntxtMnuStripArticle.Items.AddRange(new ToolStripItem[] {
                this.sendToPrinterToolStripMenuItem,
                this.sendSelectionToPrinterToolStripMenuItem,
                this.exportToFileToolStripMenuItem,
                this.exportSelectionToFileToolStripMenuItem});
            this.cntxtMnuStripArticle.Name = "cntxtMnuStripArticle";
            this.cntxtMnuStripArticle.Size = new Size(225, 92);
            // 
            // sendToPrinterToolStripMenuItem
            // 
            this.sendToPrinterToolStripMenuItem.Name = "sendToPrinterToolStripMenuItem";
            this.sendToPrinterToolStripMenuItem.Size = new Size(224, 22);
            this.sendToPrinterToolStripMenuItem.Text = "Send Entire Article to Printer";
            this.sendToPrinterToolStripMenuItem.Click += new EventHandler(this.sendToPrinterToolStripMenuItem_Click);
            // 
            // sendSelectionToPrinterToolStripMenuItem
            // 
            this.sendSelectionToPrinterToolStripMenuItem.Name = "sendSelectionToPrinterToolStripMenuItem";
            this.sendSelectionToPrinterToolStripMenuItem.Size = new Size(224, 22);
            this.sendSelectionToPrinterToolStripMenuItem.Text = "Send Selected Text to Printer";
            this.sendSelectionToPrinterToolStripMenuItem.Click += new EventHandler(this.sendSelectionToPrinterToolStripMenuItem_Click);
            // 
            // exportToFileToolStripMenuItem
            // 
            this.exportToFileToolStripMenuItem.Name = "exportToFileToolStripMenuItem";
            this.exportToFileToolStripMenuItem.Size = new Size(224, 22);
            this.exportToFileToolStripMenuItem.Text = "Export Article to File";
            this.exportToFileToolStripMenuItem.Click += new EventHandler(this.exportToFileToolStripMenuItem_Click);
            // 
            // exportSelectionToFileToolStripMenuItem
            // 
            this.exportSelectionToFileToolStripMenuItem.Name = "exportSelectionToFileToolStripMenuItem";
            this.exportSelectionToFileToolStripMenuItem.Size = new Size(224, 22);
            this.exportSelectionToFileToolStripMenuItem.Text = "Export Selection to File";
            this.exportSelectionToFileToolStripMenuItem.Click += new EventHandler(this.exportSelectionToFileToolStripMenuItem_Click);
            // 
            // tmrEvery3Secs
            // 
            this.tmrEvery3Secs.Enabled = true;
            this.tmrEvery3Secs.Interval = 1500;
            this.tmrEvery3Secs.Tick += new EventHandler(this.tmrEvery3Secs_Tick);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.PrayersNumfilesCombSize,
                this.statusLabelFiles,
                this.synchProgressLabel,
                this.synchProgress,
                this.searchProgressLabel,
                this.searchProgress,
                this.downloadProgressLabel,
                this.downloadProgress,
                this.currentTimeToolStripStatusLabel});
            this.statusStrip.Location = new Point(0, 510);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(1387, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip1";
            // 
            // PrayersNumfilesCombSize
            // 
            this.PrayersNumfilesCombSize.Name = "PrayersNumfilesCombSize";
            this.PrayersNumfilesCombSize.Size = new Size(0, 17);
            // 
            // statusLabelFiles
            // 
            this.statusLabelFiles.ForeColor = Color.FromArgb(192, 0, 0);
            this.statusLabelFiles.Name = "statusLabelFiles";
            this.statusLabelFiles.Size = new Size(118, 17);
            this.statusLabelFiles.Text = "toolStripStatusLabel1";
            // 
            // synchProgressLabel
            // 
            this.synchProgressLabel.ForeColor = Color.Green;
            this.synchProgressLabel.Name = "synchProgressLabel";
            this.synchProgressLabel.Size = new Size(118, 17);
            this.synchProgressLabel.Text = "toolStripStatusLabel1";
            // 
            // synchProgress
            // 
            this.synchProgress.ForeColor = Color.FromArgb(0, 192, 0);
            this.synchProgress.Name = "synchProgress";
            this.synchProgress.Size = new Size(100, 16);
            // 
            // searchProgressLabel
            // 
            this.searchProgressLabel.ForeColor = Color.Purple;
            this.searchProgressLabel.Name = "searchProgressLabel";
            this.searchProgressLabel.Size = new Size(118, 17);
            this.searchProgressLabel.Text = "toolStripStatusLabel1";
            // 
            // searchProgress
            // 
            this.searchProgress.ForeColor = Color.Purple;
            this.searchProgress.Name = "searchProgress";
            this.searchProgress.Size = new Size(100, 16);
            // 
            // downloadProgressLabel
            // 
            this.downloadProgressLabel.ForeColor = Color.Blue;
            this.downloadProgressLabel.Name = "downloadProgressLabel";
            this.downloadProgressLabel.Size = new Size(118, 17);
            this.downloadProgressLabel.Text = "toolStripStatusLabel1";
            // 
            // downloadProgress
            // 
            this.downloadProgress.ForeColor = Color.FromArgb(0, 0, 192);
            this.downloadProgress.Name = "downloadProgress";
            this.downloadProgress.Size = new Size(100, 16);
            // 
            // currentTimeToolStripStatusLabel
            // 
            this.currentTimeToolStripStatusLabel.Name = "currentTimeToolStripStatusLabel";
            this.currentTimeToolStripStatusLabel.Size = new Size(77, 17);
            this.currentTimeToolStripStatusLabel.Text = "Current Time";
            // 
            // tmrCurrentTime
            // 
            this.tmrCurrentTime.Enabled = true;
            this.tmrCurrentTime.Interval = 1000;
            this.tmrCurrentTime.Tick += new EventHandler(this.tmrCurrentTime_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1387, 532);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.pnlMyPrayers);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Drarotra© Prayer Minder";
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new EventHandler(this.Form1_Load);
            this.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
            this.Leave += new EventHandler(this.Form1_Leave);
            this.MouseClick += new MouseEventHandler(this.Form1_MouseClick);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlMyPrayers.ResumeLayout(false);
            this.pnlMyPrayers.PerformLayout();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.grpBoxSearchParameters.ResumeLayout(false);
            this.grpBoxSearchParameters.PerformLayout();
            this.grpBoxSearchDateRange.ResumeLayout(false);
            this.grpBoxSearchDateRange.PerformLayout();
            this.grpBoxSelectedPrayerInfo.ResumeLayout(false);
            this.grpBoxSelectedPrayerInfo.PerformLayout();
            this.cntxtMnuStripPrayer.ResumeLayout(false);
            this.cntxtMnuStripArticle.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }
}
