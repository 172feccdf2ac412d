/*
 * Handles the main window's menu commands for managing prayer files. These cover saving, loading
 * and starting prayers, printing or exporting the prayer box or the article box, showing bundled
 * resource texts, toggling options, and switching between the prayer panel and a search panel.
 * Most handlers delegate to methods of the same partial class and share form state: the
 * blnWorkingOnNewPrayer and blnLoadedPrayerHasBeenModified flags, backupDirectory, FntFam and the
 * size chosen in cboFontSizes. Printing always goes through a file: text is first written under
 * specFldrAppData, and that path is then handed to PrintTextDocument. Search results live in
 * resultsList, and the full path shown in the results list box is the key used to find a result's
 * details there.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;

using System.Diagnostics;
using Microsoft.Win32;

using Drarotra;
using Drarotra.OftenNeededMethods;
using Drarotra.Conversions.GetFilesizeDescription;
using Drarotra.Dialogs.Logging;
using Drarotra.Dialogs.DidYouKnow;
using Drarotra.Dialogs.About;
using PrintTextDocumentNamespace;

namespace AlnoLia
{
    public partial class Form1 : Form
    {
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveCurrentPrayer();
        }

        private void recommendedReadingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The size is parsed from cboFontSizes with Convert.ToInt32, which throws if that text
            // is not a whole number; other handlers that read the combo box share this rule.
            showTextInDialogFormTextbox(Properties.Resources.recommended_reading,
                "Recommended Reading", Convert.ToInt32(cboFontSizes.Text), true);
        }

        /// <summary>
        /// Toggles backup copying. Checked is read before it is changed, so an unchecked item means
        /// the user is turning backup on.
        /// </summary>
        private void copyNewFilesToBackupDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // The backup folder is kept as the first line of this file in the app-data folder. Its
            // presence decides whether turning backup on prompts for a folder or just reads the
            // saved path.
            string pathFilenameOfBackupDirectoryFile = Path.Combine(specFldrAppData, "backupDirectory.txt");
            
            if (!copyNewFilesToBackupDirectoryToolStripMenuItem.Checked)
            {
                if (!File.Exists(pathFilenameOfBackupDirectoryFile))
                {
                    string msg = "You've checked the \"Copy new files to backup directory\" menu item. ";
                    msg += "You'll now be presented a Folder Browse dialog, with which you are to select "
                        + "the directory to which you'd like files backed up as they are created "
                        + "(a DropBox subfolder would be ideal)."
                        + System.Environment.NewLine + System.Environment.NewLine;
                    msg += "If you decide you don't wish to select a backup directory at this time, simply "
                        +"click the Cancel button on the Folder Browse dialog.";

                    MessageBox.Show(msg, "Select Backup Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Afterwards backupDirectory holds the chosen folder, an empty string on
                    // cancel, or its previous value if the MyPrayers folder was picked.
                    obtainPathToBackupDirectory();

                    // Directory.Exists is false for an empty string, so cancelling the folder
                    // dialog leaves the item unchecked and starts no copy.
                    if (Directory.Exists(backupDirectory))
                    {
                        copyNewFilesToBackupDirectoryToolStripMenuItem.Checked = true;
                        MessageBox.Show("You have successfully set a backup directory. Newly created prayer files, and any prayer files that were in existence prior to the backup directory being selected, will now be copied to that directory."
                            , "Backup directory successfully selected", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The copy starts only when none of the three background workers is busy;
                        // otherwise nothing is started from here.
                        if ((!bgWorkerFileCopier.IsBusy) && (!bgCompileReport.IsBusy) && (!bgWorkerSearch.IsBusy))
                        {
                            callFileCopier();
                        }
                    }

                }
                else
                {
                    // ReadLine returns only the first line of the saved file, or null if the file
                    // is empty.
                    using (StreamReader sr = new StreamReader(pathFilenameOfBackupDirectoryFile))
                    {
                        backupDirectory = sr.ReadLine();
                    }
                }
            
            }
            else
            {
                // Turning backup off unchecks the item, deletes the saved-path file so the next
                // turn-on prompts again, and clears backupDirectory.
                copyNewFilesToBackupDirectoryToolStripMenuItem.Checked = false;

                if (File.Exists(pathFilenameOfBackupDirectoryFile))
                {
                    System.IO.File.Delete(pathFilenameOfBackupDirectoryFile);

                }

                backupDirectory = string.Empty;
            }
        }

        /// <summary>
        /// Asks for a backup folder with a folder browser that can create new folders, and writes
        /// the outcome into backupDirectory for the caller to check.
        /// </summary>
        private void obtainPathToBackupDirectory()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            fbd.Description = "Select a directory to which newly created prayer files will be backed-up";

            if (DialogResult.OK == fbd.ShowDialog())
            {

                // A separator is added before comparing, so this check relies on pathToMyPrayers
                // ending in one. The comparison is exact and case-sensitive. Returning here leaves
                // backupDirectory with its previous value.
                if (fbd.SelectedPath + Path.DirectorySeparatorChar == pathToMyPrayers)
                {
                    MessageBox.Show("Sorry, but you cannot set the \"MyPrayers\" directory as your backup directory."
                        , "Please Try Again");
                    return;
                }

                backupDirectory = fbd.SelectedPath;
            }
            else
            {
                // Cancelling clears backupDirectory; the caller reads an empty value as no folder
                // chosen.
                backupDirectory = string.Empty;
            }
        }

        /// <summary>
        /// Prints the whole prayer box. Its content is written to prayerToPrint.txt under the
        /// app-data folder, and that file is what gets printed.
        /// </summary>
        private void sendPrayerToPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {

            //  First save the contents of the rich text box to a file named "prayerToPrint.txt".

            string selPath = specFldrAppData + "prayerToPrint.txt";
            // PlainText drops the rich formatting; PrintFont below decides how the printed text
            // looks.
            rtbMyPrayers.SaveFile(selPath, RichTextBoxStreamType.PlainText);


            // PrintTextDocument is given a path rather than the text, so the file must be written
            // before this point.
            PrintTextDocument printDoc = new PrintTextDocument(selPath);
            printDoc.PrintFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text),
                System.Drawing.FontStyle.Regular);
            printDoc.PrintLineNumbers = false;
            printDoc.PrintMode = PrintTextMode.WrapText;

            printDoc.Print();
        }

        /// <summary>
        /// Prints only the selected prayer text. An empty selection is refused with a message
        /// before any file is written.
        /// </summary>
        private void sendSelectionToPrinterToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (rtbMyPrayers.SelectedText.Length == 0)
            {
                MessageBox.Show("No text is selected!", "Huh?");
                return;
            }

            // Stages the selection in the same prayerToPrint.txt name that the whole-prayer print
            // uses.
            string selPath = Path.Combine(specFldrAppData, "prayerToPrint.txt");

            Drarotra.OftenNeededMethods.beltalin.saveStringToFile(rtbMyPrayers.SelectedText, selPath);


            PrintTextDocument printDoc = new PrintTextDocument(selPath);
            printDoc.PrintFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text),
                FontStyle.Regular);
            printDoc.PrintLineNumbers = false;
            printDoc.PrintMode = PrintTextMode.WrapText;

            printDoc.Print();
        }

        /// <summary>
        /// Exports the selected prayer text to a file the user names; an empty selection stops
        /// here.
        /// </summary>
        private void exportSelectionToFileToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (rtbMyPrayers.SelectedText.Length == 0)
            {
                MessageBox.Show("No text is selected!", "Huh?");
                return;
            }


            SaveFileDialog saveFile = new SaveFileDialog();
            // The dialog opens in the user's Personal folder, and RestoreDirectory puts the
            // process's current directory back once it closes.
            saveFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFile.OverwritePrompt = true;
            saveFile.RestoreDirectory = true;
            saveFile.Title = "Please select a folder in which to save the selected prayer-file text, and the desired filename";
            saveFile.ValidateNames = true;
            saveFile.SupportMultiDottedExtensions = true;

            if (DialogResult.OK == saveFile.ShowDialog())
            {

                // .txt is appended unless the name already ends with it, compared
                // case-sensitively. For example, "notes.TXT" becomes "notes.TXT.txt" and "a.md"
                // becomes "a.md.txt".
                if (!saveFile.FileName.EndsWith(".txt"))
                {
                    saveFile.FileName = saveFile.FileName + ".txt";
                }

                Drarotra.OftenNeededMethods.beltalin.saveStringToFile(rtbMyPrayers.SelectedText, saveFile.FileName);
            }
        }

        /// <summary>
        /// Shows the modal tip dialog with its background image taken from the project resources.
        /// </summary>
        private void showDidYouKnowDialog_Click(object sender, EventArgs e)
        {
            clsDidYouKnow dyk = new clsDidYouKnow();
            dyk.BackgroundImage = Properties.Resources.didYouKnow;
            dyk.ShowDialog();
        }

        private void planOfSalvationToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Uses the size currently chosen in cboFontSizes, unlike the other Plan of Salvation
            // handler, which uses a fixed 14.
            showTextInDialogFormTextbox(
            Properties.Resources.plan_of_salvation, "Plan of Salvation",
            Convert.ToInt32(cboFontSizes.Text), true);
        }

        /// <summary>
        /// Reapplies the font to every character in the prayer box: select all, set SelectionFont,
        /// then collapse the selection at the end.
        /// </summary>
        private void cboFontSizes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // first select all text in the text box

            rtbMyPrayers.SelectAll();


            // Bold is used when the colour-scheme name contains "bold" in any letter case, e.g.
            // "Dark Bold" gives Bold and "Classic" gives Regular.
            FontStyle fStyle = cboColorScheme.Text.ToLower().Contains("bold") ? FontStyle.Bold : FontStyle.Regular;

            // SelectionFont affects only the current selection, so the SelectAll above is what
            // makes this cover the whole text.
            rtbMyPrayers.SelectionFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text), fStyle);
            rtbMyPrayers.DeselectAll();

            // Collapsing the selection at TextLength leaves the caret after the last character, so
            // new typing is appended instead of replacing the text.
            rtbMyPrayers.SelectionStart = rtbMyPrayers.TextLength;
            rtbMyPrayers.SelectionLength = 0;
        }

        private void sendToPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Prints article.txt from the app-data folder as it stands. Nothing in this handler
            // writes that file, so it has to exist there already.
            string selPath = Path.Combine(specFldrAppData, "article.txt");
            
            PrintTextDocument printDoc = new PrintTextDocument(selPath);
            printDoc.PrintFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text),
                System.Drawing.FontStyle.Regular);
            printDoc.PrintLineNumbers = false;
            printDoc.PrintMode = PrintTextMode.WrapText;

            printDoc.Print();
        }

        /// <summary>
        /// Prints only the selection in the article box, staged in its own selectedTextToPrint.txt
        /// so it stays apart from the prayer print file.
        /// </summary>
        private void sendSelectionToPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (txtArticle.SelectedText.Length == 0)
            {
                MessageBox.Show("No text is selected!", "Huh?");
                return;
            }

            string selPath = Path.Combine(specFldrAppData, "selectedTextToPrint.txt");

            Drarotra.OftenNeededMethods.beltalin.saveStringToFile(txtArticle.SelectedText, selPath);


            PrintTextDocument printDoc = new PrintTextDocument(selPath);
            printDoc.PrintFont = new Font(FntFam, Convert.ToInt32(cboFontSizes.Text),
                FontStyle.Regular);
            printDoc.PrintLineNumbers = false;
            printDoc.PrintMode = PrintTextMode.WrapText;

            printDoc.Print();
        }

        /// <summary>
        /// Exports the whole article box text, with the same dialog setup and .txt rule as the
        /// selection exports.
        /// </summary>
        private void exportToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFile.OverwritePrompt = true;
            saveFile.RestoreDirectory = true;
            saveFile.Title = "Please select a folder in which to save the file, and the desired filename";
            saveFile.ValidateNames = true;
            saveFile.SupportMultiDottedExtensions = true;

            if (DialogResult.OK == saveFile.ShowDialog())
            {

                if (!saveFile.FileName.EndsWith(".txt"))
                {
                    saveFile.FileName = saveFile.FileName + ".txt";
                }

                Drarotra.OftenNeededMethods.beltalin.saveStringToFile(txtArticle.Text, saveFile.FileName);
            }
        }

        /// <summary>
        /// Exports only the selected article text; an empty selection is refused before the dialog
        /// opens.
        /// </summary>
        private void exportSelectionToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (txtArticle.SelectedText.Length == 0)
            {
                MessageBox.Show("No text is selected!", "Huh?");
                return;
            }

            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFile.OverwritePrompt = true;
            saveFile.RestoreDirectory = true;
            saveFile.Title = "Please select a folder in which to save the file, and the desired filename";
            saveFile.ValidateNames = true;
            saveFile.SupportMultiDottedExtensions = true;

            if (DialogResult.OK == saveFile.ShowDialog())
            {

                if (!saveFile.FileName.EndsWith(".txt"))
                {
                    saveFile.FileName = saveFile.FileName + ".txt";
                }

                Drarotra.OftenNeededMethods.beltalin.saveStringToFile(txtArticle.SelectedText, saveFile.FileName);
            }
        }

        private void viewArticleToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Joins thirteen resource sections in a fixed order, each followed by a blank line
            // except the last.
            string theTexts = Properties.Resources.purpose + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.what_is_prayer + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.when_to_pray + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.reasons_for_prayer + System.Environment.NewLine 
                + System.Environment.NewLine;
            theTexts += Properties.Resources.power_of_prayer + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.content_of_prayer + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.obstacles_to_prayer + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.when_prayer_falls_flat + System.Environment.NewLine
                + System.Environment.NewLine;
            theTexts += Properties.Resources.surrendering + System.Environment.NewLine + System.Environment.NewLine;
            theTexts += Properties.Resources.unanswered_prayer + System.Environment.NewLine + System.Environment.NewLine;
            theTexts += Properties.Resources.pray_as_a_family + System.Environment.NewLine + System.Environment.NewLine;
            theTexts += Properties.Resources.group_prayer + System.Environment.NewLine + System.Environment.NewLine;
            theTexts += Properties.Resources.fasting_and_prayer;

            // The contents entries are plain strings kept in the same order as the sections above.
            // Nothing links them, so adding or moving a section means editing both lists.
            string toc = "TABLE OF CONTENTS" + System.Environment.NewLine + System.Environment.NewLine;
            toc += "Purpose" + System.Environment.NewLine;
            toc += "What Is Prayer" + System.Environment.NewLine;
            toc += "When To Pray?" + System.Environment.NewLine;
            toc += "Reasons For Prayer" + System.Environment.NewLine;
            toc += "Power Of Prayer" + System.Environment.NewLine;
            toc += "Content Of Prayer" + System.Environment.NewLine;
            toc += "Obstacles To Prayer" + System.Environment.NewLine;
            toc += "When Prayer Falls Falt" + System.Environment.NewLine;
            toc += "Surrendering" + System.Environment.NewLine;
            toc += "Unanswered Prayer" + System.Environment.NewLine;
            toc += "Pray As A Family" + System.Environment.NewLine;
            toc += "Group Prayer" + System.Environment.NewLine;
            toc += "Fasting And Prayer" + System.Environment.NewLine + System.Environment.NewLine;

            // The length is a character count of sections plus contents, not a byte count. For
            // example, 40,000 characters of sections and 300 of contents give 40,300, which
            // getFilesizeDesc turns into the wording of the size line.
            long tcSize = theTexts.Length + toc.Length;
            string sizeDesc = "This article is "
                + clsGetFilesizeDescription.getFilesizeDesc(tcSize).ToString() + " in length." + System.Environment.NewLine
                + System.Environment.NewLine;

            tcSize += sizeDesc.Length;


            // Final order: a line break, the size line, the contents, two more line breaks, then
            // the sections.
            theTexts = System.Environment.NewLine + sizeDesc + toc + System.Environment.NewLine 
                + System.Environment.NewLine + theTexts;

            // The article is shown at a fixed size of 11, whatever cboFontSizes holds.
            showTextInDialogFormTextbox(theTexts, "Article on Prayer Topics",
            11, true);            
        }

        /// <summary>
        /// Only the Checked state is flipped here; no other action is taken.
        /// </summary>
        private void showDidYouKnowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showDidYouKnowToolStripMenuItem.Checked)
            {
                showDidYouKnowToolStripMenuItem.Checked = true;
                return;
            }
            else
            {
                showDidYouKnowToolStripMenuItem.Checked = false;
            }

        }

        /// <summary>
        /// Shows or hides the prayer interface. Turning it off clears the prayer fields, hides both
        /// panels and the status strip, and resets the title to appTitle. The reset also drops a
        /// trailing "*", which the exit handler reads as an unsaved change.
        /// </summary>
        private void myPrayersInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!myPrayersInterfaceToolStripMenuItem.Checked)
            {
                myPrayersInterfaceToolStripMenuItem.Checked = true;
                presentMyPrayersPanel();
            }
            else
            {
                myPrayersInterfaceToolStripMenuItem.Checked = false;

                // Clear all prayer boxes.

                clearMyPrayerFields();

                pnlMyPrayers.Visible = false;
                pnlSearch.Visible = false;
                statusStrip.Visible = false;
                this.Text = appTitle;
            }
        }

        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            exitApplication();
        }

        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loadSavedPrayerFile();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Records whether the prayer interface was off before this call. Only in that case is
            // the caret moved to the end once beginNewPrayer has run.
            bool blnSelectAll = false;

            if (!myPrayersInterfaceToolStripMenuItem.Checked)
            {
                blnSelectAll = true;
            }

            myPrayersInterfaceToolStripMenuItem.Checked = true;
            presentMyPrayersPanel();

            beginNewPrayer();

            if (blnSelectAll == true)
            {
                rtbMyPrayers.SelectionStart = rtbMyPrayers.TextLength;
            }
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkForUpdatedVersionOfApplication();
        }

        private void aboutToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            aboutForThisApplication();
        }

        /// <summary>
        /// Before switching, asks about a new prayer and then about a modified loaded prayer. No is
        /// the default button, so pressing Enter keeps the work, and answering No to either
        /// question leaves everything unchanged.
        /// </summary>
        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;

            // Check if anything is dirty, prior to switching to Search panel:

            if (blnWorkingOnNewPrayer == true)
            {
                msg = "Dismiss the new prayer you're working on and enter the Search panel?";

                if (DialogResult.No == MessageBox.Show(msg, "Dismiss new prayer?", MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return;
                }
            }


            if (blnLoadedPrayerHasBeenModified == true)
            {
                msg = "Dismiss changes to the currently loaded prayer and enter the Search panel?";

                if (DialogResult.No == MessageBox.Show(msg, "Dismiss modified prayer", MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return;
                }
            }


            // The prayer panel is shown and cleared before the search panel is laid out, because
            // displaySearchPanel sizes and places pnlSearch from rtbMyPrayers.
            myPrayersInterfaceToolStripMenuItem.Checked = true;

            presentMyPrayersPanel();        
            
            clearMyPrayerFields();
            displaySearchPanel();

            txtAddRemoveTag.Focus();

            // Refreshes the info area for any item already selected in the results; nothing is
            // shown when none is selected.
            showPrayerInfoInPrayerInfoTextbox();
        }

        /// <summary>
        /// Adds or removes a startup-folder shortcut; removal is matched on this executable's path.
        /// </summary>
        private void launchWhenSystemBootsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!launchWhenSystemBootsToolStripMenuItem.Checked)
            {
                launchWhenSystemBootsToolStripMenuItem.Checked = true;

                beltalin.CreateStartupFolderShortcut();
                return;
            }
            else
            {
                launchWhenSystemBootsToolStripMenuItem.Checked = false;
                beltalin.DeleteStartupFolderShortcuts(Application.ExecutablePath);
                return;
            }
        }


        /// <summary>
        /// The splash option is stored only as sleep_delay: 3000 when checked and 0 when unchecked.
        /// </summary>
        private void showTheSplashScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showTheSplashScreenToolStripMenuItem.Checked)
            {
                showTheSplashScreenToolStripMenuItem.Checked = true;
                sleep_delay = 3000;
                return;
            }
            else
            {
                showTheSplashScreenToolStripMenuItem.Checked = false;
                sleep_delay = 0;
                return;
            }
                  

        }

        private void searchPrayersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            respondToMenuRequestToSearchPrayers();
        }

        private void savePrayerToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveCurrentPrayer();
        }

        private void loadPrayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loadSavedPrayerFile();
        }

        private void beginNewPrayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // beginNewPrayer runs first so that clickedRtbMyPrayers acts on the fresh prayer.
            beginNewPrayer();
            clickedRtbMyPrayers();
        }

        /// <summary>
        /// Opens the about box 375 wide and 110 less than the form's height, so a 700-high form
        /// gives 590.
        /// </summary>
        private void aboutForThisApplication()
        {

            clsAbout ab = new clsAbout(375, this.Height - 110);
            ab.AboutBackColor = Color.White;

            string picture = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\me.jpg";

            ab.aboutLink = "http://prayerminder.example";
            ab.emailLink = "prayerminder@mail.example";

            // The caption's version comes from Application.ProductVersion, which is read from the
            // assembly.
            string str = "About \"Christian Prayer Minder\" v" + Application.ProductVersion;
            ab.caption = str;

            ab.showAbout();
        }


        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            aboutForThisApplication();
        }


        private void planOfSalvationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses a fixed size of 14, unlike the handler that reads cboFontSizes.
            showTextInDialogFormTextbox(
           Properties.Resources.plan_of_salvation, "Plan of Salvation",
           14, true);
        }


        /// <summary>
        /// Exits after up to three confirmations, any of which can cancel. A new prayer is detected
        /// by the disabled-field text in txtAnswers, a modified loaded prayer by a trailing "*" on
        /// the title, and open search by pnlSearch being visible.
        /// </summary>
        private void exitAlnoLiaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (txtAnswers.Text.Contains("This field is disabled"))
            {
                string mbTitle = "You're working on a New Prayer. Are you certain you wish to discard ";
                mbTitle += "this prayer and exit the application?";
                if (DialogResult.No == MessageBox.Show(mbTitle, "Discard New Prayer?", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }

            if (this.Text.EndsWith("*"))
            {
                DialogResult dr = areYouSureYouWantToLeaveWithoutSavingTheLoadedPrayer();

                // Only a No result stops the exit; any other result from the question continues to
                // the next check.
                if (dr == DialogResult.No)
                {
                    return;
                }

            }


            if (pnlSearch.Visible)
            {
                string msg = "You haven't dismissed Search results.  Exit application anyway?";

                if (DialogResult.No == MessageBox.Show(msg, "Exit Without Dismissing Search Results?"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question
                    , MessageBoxDefaultButton.Button2))
                {
                    return;
                }
            }

            // Reached only when no question was answered No.
            Application.Exit();
        }

        /// <summary>
        /// Counts the files in the MyPrayers folder and adds their sizes into
        /// totSizeOfCombinedPrayerFiles. It stores the count in numFilesInMyPrayersFolder and shows
        /// both values in statusLabelFiles.
        /// </summary>
        private void determineNumFilesInMyPrayersFolderAndTheirCombinedSize()
        {
            // Get a count of all prayer files in the "MyPrayers" directory so the bubble can show that.

            DirectoryInfo dir = new DirectoryInfo(pathToMyPrayers);
            // GetFiles throws DirectoryNotFoundException if pathToMyPrayers does not exist.
            FileInfo[] info = dir.GetFiles();

            // The total is a field, so it is reset here; without this, each call would add to the
            // previous total.
            totSizeOfCombinedPrayerFiles = 0.0;
            int intLocalNumFilesInMyPrayers = 0;

            foreach (FileInfo file in info)
            {
                // thumbs.db is left out of the count and of the combined size, compared
                // case-insensitively. GetFiles lists only the top level of the folder.
                if (Path.GetFileName(file.FullName).ToLower() != "thumbs.db")
                {
                    intLocalNumFilesInMyPrayers++;
                    totSizeOfCombinedPrayerFiles = totSizeOfCombinedPrayerFiles + file.Length;
                }
            }

            this.numFilesInMyPrayersFolder = intLocalNumFilesInMyPrayers;

            // Logging happens only while a debugger is attached.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                this.log.write("We've determined the number of prayer files in the \""
                    + "MyPrayers\" directory: " + this.numFilesInMyPrayersFolder.ToString());
            }

            string sizeOfCombinedPrayerFiles = clsGetFilesizeDescription.getFilesizeDesc(totSizeOfCombinedPrayerFiles).Trim();


            if (System.Diagnostics.Debugger.IsAttached)
                this.log.write("We've determined the combined size of all prayers files in the \""
                    + "MyPrayers\" directory: " + sizeOfCombinedPrayerFiles + "...");


            string tempCount = this.numFilesInMyPrayersFolder.ToString();
            // For example, 1 file gives "1 file " plus the size text and 3 files give "3 files "
            // plus the size text; an empty folder uses the fixed "0 files (0 bytes)".
            if (this.numFilesInMyPrayersFolder > 0)
            {
                tempCount += (this.numFilesInMyPrayersFolder > 1) ? " files " : " file ";
                tempCount += sizeOfCombinedPrayerFiles;
            }
            else
            {
                    tempCount = "0 files (0 bytes)";
            }

            // The trailing spaces pad the label away from the edge of the status strip.
            this.statusLabelFiles.Text = tempCount + "    ";
        }

        private void respondToMenuRequestToSearchPrayers()
        {
            displaySearchPanel();
        }

        /// <summary>
        /// Lays out the search panel over the prayer box and shows it. It first confirms discarding
        /// a new or modified prayer, with No as the default and as a full cancel; answering Yes
        /// clears the matching flag.
        /// </summary>
        private void displaySearchPanel()
        {
            string msg = string.Empty;

            if (blnWorkingOnNewPrayer == true)
            {
                msg = "Discard the New Prayer you're working on and switch to Search panel?";
                if (DialogResult.No == MessageBox.Show(msg, "Discard New Prayer?", MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return;
                }

                blnWorkingOnNewPrayer = false;
            }


            if (blnLoadedPrayerHasBeenModified == true)
            {
                msg = "A loaded prayer has been modified. Switch to Search panel without first saving the modified prayer?";
                if (DialogResult.No == MessageBox.Show(msg, "Discard Modified Prayer?", MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                
                blnLoadedPrayerHasBeenModified = false;
            }

            // Clear the prayer panels:

            clearMyPrayerFields();

            blnWorkingOnNewPrayer = false;
            lblPrayerInfo.Text = string.Empty;
            txtPrayerInfoTags.Visible = false;
            // The panel takes the prayer box's position and size plus 20 in height. Each control
            // below is placed relative to the one set before it, so the order of these assignments
            // matters.
            pnlSearch.Size = new Size(rtbMyPrayers.Width, rtbMyPrayers.Height + 20);
            pnlSearch.Location = new Point(rtbMyPrayers.Location.X, rtbMyPrayers.Location.Y);

            btnDismissSearch.Text = "Cancel Search or Dismiss Results";
            btnDismissSearch.AutoSize = true;

            btnBeginSearch.Text = "Begin Search";
            btnBeginSearch.AutoSize = true;

            lblPleaseWait.Text = "Click a ListBox item to see more details in the \"Info on Selected Prayer\" ";
            lblPleaseWait.Text += System.Environment.NewLine;
            lblPleaseWait.Text += "group-box. Or, double-click a ListBox item to Load a prayer.";
            lblPleaseWait.Text += System.Environment.NewLine;
            lblPleaseWait.AutoSize = true;
            lblPleaseWait.Font = new Font(FntFam, 9, FontStyle.Regular);
            // AutoSize is set before the label is placed, so its Height already fits the text when
            // the list is positioned under it.
            lblPleaseWait.AutoSize = true;

            lblPleaseWait.Location = new Point(lstSearchResults.Left, 0);
            lblPleaseWait.Visible = true;
            

            lstSearchResults.Width = pnlSearch.Width - 50;
            // The list gets the panel height minus 380, which leaves room for the info box (110),
            // the parameters box (150), the buttons and the combo below. A 600-high panel gives a
            // 220-high list.
            lstSearchResults.Height = pnlSearch.Height - 380;
            lstSearchResults.Location = new Point(20, lblPleaseWait.Top + lblPleaseWait.Height + 10);


            grpBoxSelectedPrayerInfo.Size = new Size(lstSearchResults.Width, 110);
            grpBoxSelectedPrayerInfo.Location = new Point(lstSearchResults.Left, lstSearchResults.Top + lstSearchResults.Height + 1);
            

            grpBoxSearchParameters.Size = new Size(grpBoxSelectedPrayerInfo.Width, 150);
            grpBoxSearchParameters.Location = new Point(grpBoxSelectedPrayerInfo.Left,
                grpBoxSelectedPrayerInfo.Top + grpBoxSelectedPrayerInfo.Height + 2);


            txtPrayerInfoTags.Location = new Point(45, 61);
            txtPrayerInfoTags.Multiline = true;
            txtPrayerInfoTags.ReadOnly = true;
            txtPrayerInfoTags.Size = new Size(380, 47);
            

            // Both buttons auto-size to their text and are centred as a pair with a 5-pixel gap.
            // Panel 500 with Begin 100 and Dismiss 200 gives Begin at (500-200-100-5)/2 = 97 and
            // Dismiss at 97+100+5 = 202.
            btnBeginSearch.Location = new Point((pnlSearch.Width - btnDismissSearch.Width - btnBeginSearch.Width - 5) / 2
                 ,grpBoxSearchParameters.Top + grpBoxSearchParameters.Height + 1);
            btnDismissSearch.Location = new Point(btnBeginSearch.Left + btnBeginSearch.Width + 5, btnBeginSearch.Top);


            cboSearchType.Location = new Point(10, btnBeginSearch.Top + btnBeginSearch.Height+5);



            // Each time the panel opens, the date option goes back to no constraints.
            radNoDateConstraints.Checked = true;

            pnlSearch.Visible = true;
            btnBeginSearch.Enabled = true;
            btnDismissSearch.Enabled = true;

            // BringToFront puts the panel over the prayer box it now covers.
            pnlSearch.BringToFront();

        }

        /// <summary>
        /// Loads the double-clicked result and swaps panels. The item text is the file's full path,
        /// used both to load the file and to look up its search data.
        /// </summary>
        private void lstSearchResults_DoubleClick(object sender, EventArgs e)
        {
            // Load the prayer.

            if (lstSearchResults.SelectedIndex > -1)
            {
                pnlMyPrayers.Visible = true;
                pnlSearch.Visible = false;

                loadSavedPrayerFile(lstSearchResults.SelectedItem.ToString());

                searchToolStripMenuItem.Enabled = true;

                // Position cursor in the RTB at the beginning of the first found instance of the search phrase.

                string fullpathSelectedInListBox = lstSearchResults.SelectedItem.ToString();

                clsPrayerInfo result;
                // Matches on fullpath by exact, case-sensitive string equality, and takes the
                // first match.
                result = resultsList.Find(o => o.fullpath == fullpathSelectedInListBox);


                // A StartOfSelection of -1 means no position was recorded, so the caret stays
                // where loading left it. Otherwise the first hit is selected for the length of
                // mostRecentSearchPhrase.
                if (result.StartOfSelection > -1)
                {                    
                    rtbMyPrayers.SelectionStart = result.StartOfSelection;
                    rtbMyPrayers.SelectionLength = mostRecentSearchPhrase.Length;
                }
            }
        }

        private void lstSearchResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            showPrayerInfoInPrayerInfoTextbox();
        }

        private void showPrayerInfoInPrayerInfoTextbox()
        {
            // With no selection the info label and tag box are left as they are.
            if (lstSearchResults.SelectedIndex > -1)
            {
                string fullpathSelectedInListBox = lstSearchResults.SelectedItem.ToString();

                clsPrayerInfo result;
                result = resultsList.Find(o => o.fullpath == fullpathSelectedInListBox);

                // The label ends with "Tags:"; the tag text goes in the separate read-only
                // multiline box that displaySearchPanel places and sizes.
                lblPrayerInfo.Text = "Path: " + result.pathMinusFilename + System.Environment.NewLine;
                lblPrayerInfo.Text += "Filename: \"" + result.filename + "\"     ";
                lblPrayerInfo.Text += "Last Modified: " + result.lastModified.ToString() + System.Environment.NewLine;
                lblPrayerInfo.Text += "Author: " + result.author + System.Environment.NewLine;
                lblPrayerInfo.Text += "Tags:";

                txtPrayerInfoTags.Text = result.tags;
                txtPrayerInfoTags.Visible = true;
            }
        }        

    }
		
}
