/*
 * Runs the form's background jobs over the MyPrayers folder: a statistics report, a search, and a
 * sync between prayer files, a backup folder and a tracking folder. Each DoWork handler runs on
 * its worker thread, reads serialized prayer or tracking files with BinaryFormatter, reports a
 * 0–100 value through its worker's ReportProgress, and puts its outcome in e.Result for the
 * matching RunWorkerCompleted handler. A tracking file is a serialized clsPrayerInfo with the same
 * file name as its prayer file, stored in pathToTrackingDirectory. The search reads these tracking
 * files, the copier creates or deletes them, and the FileSystemWatcher handlers rename or delete
 * them to follow changes in the prayer folder. compilePrayersReport starts the report only while
 * none of the three workers is busy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Drarotra;
using Drarotra.Conversions.GetDurationDescription;
using Drarotra.Dialogs.Logging;
using Drarotra.OftenNeededMethods;
using Microsoft.Win32;

namespace AlnoLia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds a clsReport in two phases. First, each prayer file other than thumbs.db is
        /// deserialized, and its creation date, word frequencies and word lengths go into per-file
        /// slots of theReport indexed by counter. Second, the creation-date pairs are put in
        /// ascending order, the gaps between neighbours are measured, and the master word lists are
        /// built. The finished report goes to e.Result.
        /// </summary>
        private void bgCompileReport_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Start time for the elapsed-time text in durationDesc near the end.
            DateTime reportStarted = DateTime.Now;
            // Seeded with the extreme values so the first file read replaces both earliest and
            // latest.
            DateTime earliest = DateTime.MaxValue;
            DateTime latest = DateTime.MinValue;
            // Stays -1 when no file is deserialized successfully.
            int indexOfEarliest = -1;
            int indexOfLatest = -1;
            // Stays 0 unless at least two files are read, because the gap loop below only runs for
            // two or more pairs.
            double smallestTimeSpan = 0;
            double largestTimeSpan = 0;
            // Filled in directory order during the first pass, then cleared and refilled in
            // creation-date order.
            List<clsFilenameCreationDatePair> pairs = new List<clsFilenameCreationDatePair>();
            List<clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate> listOfDurationsBetweenTwoConsecutivelyCreatedFiles = new List<clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate>();
            DirectoryInfo dirInfoPrayersFolder = new DirectoryInfo(this.pathToMyPrayers);
            FileInfo[] filesInMyPrayersDir = dirInfoPrayersFolder.GetFiles();
            // Gets each distinct word of a file once. A word used in three files therefore appears
            // three times, however often each file repeats it.
            ArrayList allWords = new ArrayList();

            //Determine the number of files to analyze
            int numFilesInDirToExamine = filesInMyPrayersDir.GetLength(0);

            // Lowers the expected count by one when the folder holds a thumbs.db, so the size
            // passed to clsReport matches the files actually analysed.
            foreach (FileInfo fi in filesInMyPrayersDir)
            {
                if (Path.GetFileName(fi.FullName.ToLower()) == "thumbs.db")
                {
                    numFilesInDirToExamine -= 1;
                    break;
                }
            }

            //Begin compiling the report
            clsReport theReport = new clsReport(numFilesInDirToExamine);
            // Advances once for each non-thumbs.db file, including files that fail to deserialize,
            // so it numbers the per-file slots 0 to numFilesInDirToExamine - 1.
            int counter = 0;

            //Progress reporting
            decimal progPercent = new decimal(0);
            int progInt = 0;

            //Average word length variables
            int allwordlengths = 0;
            int allwords = 0;

            foreach (FileInfo fi in filesInMyPrayersDir)
            {
                // thumbs.db is skipped without touching counter or reporting progress.
                if (Path.GetFileName(fi.FullName.ToLower()) == "thumbs.db")
                {
                }
                else
                {
                    // Opened with FileShare.None, so no other open of the file is allowed during
                    // the read. The stream is created outside the try, so an open failure such as
                    // a locked file leaves DoWork, and BackgroundWorker passes that exception to
                    // RunWorkerCompleted in e.Error.
                    FileStream fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.None);
                    try
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder must be set before Deserialize so that type resolution for
                        // the stream goes through PrayerFileBinder.
                        bf.Binder = new clsReportForm.PrayerFileBinder();
                        clsPrayer prayer = (clsPrayer)bf.Deserialize(fs);

                        // The date comes from the file system, not from the deserialized prayer.
                        DateTime creationDate = System.IO.File.GetCreationTime(fi.FullName);
                        clsFilenameCreationDatePair pair = new clsFilenameCreationDatePair(creationDate, fi.FullName);
                        pairs.Add(pair);

                        // Strict comparisons mean that on equal timestamps the first file seen
                        // keeps the title. The index is the counter position, not a position in
                        // filesInMyPrayersDir.
                        if (earliest > creationDate)
                        {
                            earliest = creationDate;
                            indexOfEarliest = counter;
                        }

                        if (latest < creationDate)
                        {
                            latest = creationDate;
                            indexOfLatest = counter;
                        }

                        //Take a look at word frequency data ...
                        //First need to convert the string of prayer file content into an ArrayList ...
                        //This ArrayList of all words will be saved in a larger ArrayList containing all words for the Master Word List
                        ArrayList allWordsInFile = new ArrayList(beltalin.parseWordsViaSinglespaceDelimeter(beltalin.returnStringAfterRemovingExcessWhitespace(prayer.content)));
                        // Collects one "word | count" string per distinct word, with case kept.
                        ArrayList uniqueWordsInFile = new ArrayList();

                        //Now, need to strip the punctuation (at this time, I'm thinking of preceding or ending punctuation) 
                        for (int i = 0; i < allWordsInFile.Count; i++)
                        {
                            string tempWord = beltalin.removePrecedingOrEndingPunctuationInString(allWordsInFile[i].ToString());
                            allWordsInFile[i] = tempWord;
                        }

                        //We now have an ArrayList of all words in an individual prayer file. Let's parse this ArrayList ...
                        int arrayListSize = allWordsInFile.Count;
                        int totalWords = 0;
                        // Each round takes the first remaining word, counts its exact,
                        // case-sensitive matches, and removes all of them, so the list shrinks
                        // until it is empty. Example: ["Lord","lord","Lord"] gives "Lord | 2" in
                        // the first round, leaving ["lord"], and then "lord | 1".
                        while (arrayListSize > 0)
                        {
                            //Save the first word in the ArrayList to a string ...
                            string firstWord = allWordsInFile[0].ToString();

                            //Reset the word counter back to zero ...
                            int wordFrequency = 0;

                            //Scan the ArrayList and count ONLY those words with the same case as the wordToFind (this string) ...
                            foreach (string s in allWordsInFile)
                            {
                                if (s == firstWord)
                                {
                                    wordFrequency += 1;
                                    totalWords += 1;
                                }
                            }

                            //If we found one or more of the wordToFind, then delete ALL such words from the ArrayList ...
                            if (wordFrequency > 0)
                            {
                                //Save the master list of all words in the program ...
                                allWords.Add(firstWord);

                                // Stored as text, so the frequency travels inside the entry
                                // string.
                                uniqueWordsInFile.Add(firstWord + " | " + wordFrequency.ToString());

                                //Handle the deletion(s)
                                ArrayList deepCopy = new ArrayList(allWordsInFile.Count - 1);
                                for (int i = 0; i < allWordsInFile.Count; i++)
                                {
                                    // Case-sensitive, matching the counting loop above, so only
                                    // exact copies of firstWord are dropped.
                                    if (allWordsInFile[i].ToString() != firstWord)
                                    {
                                        deepCopy.Add(allWordsInFile[i].ToString());
                                    }
                                }

                                //Clear the old word list ...
                                allWordsInFile.Clear();

                                //Put the remaining words into the existing allWordsInFile ArrayList ...
                                foreach (string s in deepCopy)
                                {
                                    allWordsInFile.Add(s);
                                }

                                //Reset this variable so the count goes down by the number of words deleted ...
                                arrayListSize = allWordsInFile.Count;
                            }
                        }

                        //Save this information about the frequency of words to the ListBox object in theReport ...
                        ListBox lstWordFreqs = new ListBox();
                        // Sorting compares the whole "word | count" string, which in practice
                        // orders the entries by word.
                        lstWordFreqs.Sorted = true;
                        foreach (string s in uniqueWordsInFile)
                        {
                            lstWordFreqs.Items.Add(s);
                        }

                        //Calculate average (single) word length within file
                        string[] words = beltalin.parseWordsViaSinglespaceDelimeter(prayer.content);
                        int sizeOfAllWords = 0;
                        int countWords = 0;
                        foreach (string s in words)
                        {
                            // Trimming keeps surrounding whitespace out of each word's length.
                            string word = s.Trim();
                            sizeOfAllWords += word.Length;
                            countWords += 1;
                            allwordlengths += word.Length;
                            allwords += 1;
                        }

                        //Save the data about the average (single) word length
                        theReport.avgWordLengthPerFile[counter] = ((float)sizeOfAllWords / countWords);

                        //Save the data about average (single) word length across all files
                        theReport.avgWordLengthAcrossAllFiles = ((float)allwordlengths / allwords);

                        //Save the ListBox of this file's word frequencies ...
                        theReport.listBoxAllFilesWordFreqs[counter] = lstWordFreqs;

                        //Save the number of words to the object theReport ...
                        theReport.totWordsIncludingDuplicatesPerFile[counter] = countWords;

                        //Save the filename of this file to object theReport, since the ListBox of sorted words does not facilitate 
                        //associating the Listbox to its file on the main hard drive ...
                        theReport.filenameAssocWithListboxOfWordFreqs[counter] = Path.GetFileName(fi.FullName);

                        //Determine the number of unique words in the file ...
                        theReport.totWordsIgnoreDupesIgnoreCase[counter] = beltalin.returnNumberDistinctEntries(uniqueWordsInFile);
                    }
                    catch (Exception ex)
                    {
                        // A failed file leaves its slots in theReport unset, but counter still
                        // advances below, so later files keep their own slots.
                        MessageBox.Show(ex.Message, "Exception thrown in bgCompileReport_DoWork()");
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Close();
                        }
                    }

                    // Uses counter + 1 because counter is incremented only afterwards. For
                    // example, the second of four files gives (1 + 1) / 4 = 0.5, reported as 50.
                    progPercent = ((decimal)counter + 1) / (decimal)numFilesInDirToExamine;
                    progInt = Convert.ToInt32(progPercent * 100);
                    this.bgCompileReport.ReportProgress(progInt);

                    counter += 1;
                }
            }

            //Calculate the durations between "creation-adjacent" files ...
            List<clsFilenameCreationDatePair> createdEarliestToLatestSortedList = new List<clsFilenameCreationDatePair>(pairs);
            pairs.Clear();

            int cnt = createdEarliestToLatestSortedList.Count;
            while (cnt > 0)
            {
                DateTime earliestDate = createdEarliestToLatestSortedList[0].creationDate;

                // Linear scan for the minimum date among the pairs not yet moved.
                for (int i = 0; i < createdEarliestToLatestSortedList.Count; i++)
                {
                    if (createdEarliestToLatestSortedList[i].creationDate < earliestDate)
                    {
                        earliestDate = createdEarliestToLatestSortedList[i].creationDate;
                    }
                }

                // FindIndex returns the first pair with that date, so pairs with equal timestamps
                // keep their directory order.
                int index = createdEarliestToLatestSortedList.FindIndex(o => o.creationDate == earliestDate);
                pairs.Add(createdEarliestToLatestSortedList[index]);
                createdEarliestToLatestSortedList.RemoveAt(index);

                cnt = createdEarliestToLatestSortedList.Count;
            }

            // n sorted files give n - 1 gaps. With zero or one file no durations are added and
            // both extremes stay 0.
            for (int i = 0; i < pairs.Count - 1; i++)
            {
                // Each duration links a file to the one created right after it, in the order just
                // sorted.
                clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate theDuration = new clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate(pairs[i].filename, pairs[i + 1].filename);
                listOfDurationsBetweenTwoConsecutivelyCreatedFiles.Add(theDuration);
                // The first gap seeds both the minimum and the maximum; later gaps only widen the
                // range.
                if (i == 0)
                {
                    smallestTimeSpan = theDuration.duration;
                    largestTimeSpan = theDuration.duration;
                }
                else
                {
                    if (theDuration.duration < smallestTimeSpan)
                    {
                        smallestTimeSpan = theDuration.duration;
                    }
                    if (theDuration.duration > largestTimeSpan)
                    {
                        largestTimeSpan = theDuration.duration;
                    }
                }
            }

            theReport.listOfDurationsBetweenSequentiallyCreatedFiles = listOfDurationsBetweenTwoConsecutivelyCreatedFiles;

            // Measured from reportStarted, so it covers file reading, word counting and sorting,
            // but not the list building after this line.
            theReport.durationDesc = "The report compilation took " + clsGetDurationDesc.getDurationDesc(DateTime.Now.Subtract(reportStarted).TotalMilliseconds) + ".";

            //Make a ListBox of unique words with their frequency counts
            ListBox lstWordsByFreq = beltalin.convertArrayListIntoListboxOfUniqueEntriesWithFrequencyCount(allWords);
            lstWordsByFreq.Sorted = true;

            //Make a second ListBox of unique words with their frequency counts
            ListBox lstIgnoringCase = beltalin.convertArrayListIntoListboxOfUniqueEntriesWithFreqCntDisregardingCase(allWords);
            lstIgnoringCase.Sorted = true;

            string simpleConcatOfAllWords = String.Empty;
            foreach (string s in allWords)
            {
                simpleConcatOfAllWords += s + " ";
            }

            //Set report variables ...
            theReport.uniqueWordsAllFilesDisregardingCase = lstIgnoringCase.Items.Count;
            theReport.listBoxMasterNotIgnoringCase = lstWordsByFreq;
            // Total words from the raw splits of all files read, the same total that feeds the
            // overall average.
            theReport.totWordsAllFiles = allwords;
            theReport.earliestCreated = earliest;
            theReport.indexOfFileCreatedEarliest = indexOfEarliest;
            theReport.latestCreated = latest;
            theReport.indexOfFileCreatedLatest = indexOfLatest;
            theReport.createDateAndFilenamePairs = pairs;
            theReport.shortestDurationBetweenTwoSequentiallyCreatedFiles = smallestTimeSpan;
            theReport.longestDurationBetweenTwoSequentiallyCreatedFiles = largestTimeSpan;

            //Done ...
            e.Result = theReport;
        }

        /// <summary>
        /// Runs on the UI thread after the search. It restores the caption and the buttons,
        /// replaces resultsList with the new matches, and lists their full paths, so index i of
        /// lstSearchResults matches resultsList[i].
        /// </summary>
        private void bgWorkerSearch_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Text = appTitle;
            this.btnBeginSearch.Enabled = true;
            this.btnDismissSearch.Enabled = true;
            clsSearcherResults results = (clsSearcherResults)e.Result;
            resultsList = results.information;

            lstSearchResults.Items.Clear();
            foreach (clsPrayerInfo entry in resultsList)
            {
                lstSearchResults.Items.Add(entry.fullpath);
            }

            // An empty duration text is shown as "1 ms".
            if (results.totalSearchTime.Length == 0)
            {
                results.totalSearchTime = "1 ms";
            }
            string msg = "Search completed in " + results.totalSearchTime + ",  examining ";
            // Singular or plural wording: 1 gives " 1 file ", 3 gives "3 files ".
            msg += results.filesExamined == 1 ? " 1 file " : results.filesExamined.ToString() + " files ";
            msg += "and returning ";
            msg += results.hitsReturned == 1 ? " 1 result." : results.hitsReturned.ToString() + " results.";

            MessageBox.Show(msg, "Search Results");
        }

        private void bgWorkerSearch_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The percentage from ReportProgress is shown in the caption and in the progress bar.
            this.Text = appTitle + " [Search progress: " + e.ProgressPercentage + " %]";
            this.searchProgress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Searches in one of two modes. SearchWithinFiles deserializes every prayer file and
        /// matches the phrase in its lower-cased content; the author box is not used in this mode.
        /// Any other mode reads each file's tracking file instead, matching on author and on tags.
        /// Both modes filter by last-modified age, and the result goes back as clsSearcherResults.
        /// </summary>
        private void bgWorkerSearch_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DateTime started = System.DateTime.Now;
            clsSearcherArgument incoming = (clsSearcherArgument)e.Argument;
            DirectoryInfo mprayersdir = new DirectoryInfo(this.pathToMyPrayers);
            FileInfo[] prayers = mprayersdir.GetFiles();
            List<clsPrayerInfo> myResult = new List<clsPrayerInfo>();

            // Divisor for progress, reduced once for each file whose path contains "thumbs.db".
            int allFilesInDir = prayers.GetLength(0);

            // Both terms are trimmed and lower-cased, so matching ignores case. An empty phrase is
            // contained in every string, so in SearchWithinFiles it matches every file.
            string lookForAuthor = incoming.searchedForAuthor.Trim().ToLower();
            string lookForThisWord = incoming.searchPhraseOrTags.Trim().ToLower();

            int filesExamined = 0;
            int hitsReturned = 0;

            // The constraint arrives as an int and is compared against TimeConstraint values cast
            // to int.
            int restraint = incoming.timeConstraint;
            double difference = 0;

            bool evaluation = false;
            bool results = false;
            bool matchFound = false;

            decimal progPercent = new decimal(0);
            int progInt = 0;

            for (int i = 0; i < allFilesInDir; i++)
            {
                if (prayers[i].FullName.ToLower().Contains("thumbs.db"))
                {
                    allFilesInDir -= 1;
                }
            }

            if (incoming.SearchType == (int)SearchType.SearchWithinFiles)
            {
                foreach (FileInfo fi in prayers)
                {
                    // Flags are reset for each file so one file's outcome cannot carry over to the
                    // next.
                    evaluation = false;
                    results = false;
                    matchFound = false;

                    if (!fi.FullName.ToLower().Contains("thumbs.db"))
                    {
                        // Set true for every file here. Only the tracking mode makes this flag
                        // depend on the author.
                        results = true;

                        // Opened outside the try, so an open failure ends the whole search and
                        // reaches RunWorkerCompleted as e.Error.
                        FileStream fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.None);

                        // Placeholder that is replaced only when the content matches.
                        clsPrayerInfo theResult = new clsPrayerInfo();

                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Binder = new clsReportForm.PrayerFileBinder();
                            clsPrayer kp = (clsPrayer)bf.Deserialize(fs);
                            string formattedPrayerContent = kp.content.ToLower();
                            if (formattedPrayerContent.Contains(lookForThisWord))
                            {
                                matchFound = true;
                                theResult = new clsPrayerInfo(kp, fi.FullName);
                                // Offset of the first occurrence in the lower-cased content. For
                                // example, the phrase "us" in "give us this day" gives 5.
                                int indexOfStartOfSelection = formattedPrayerContent.IndexOf(lookForThisWord);
                                theResult.StartOfSelection = indexOfStartOfSelection;

                                //How old is this file ...
                                if (restraint == (int)TimeConstraint.NoConstraint)
                                {
                                    //Get entire list of matching files regardless of age ...
                                    evaluation = true;
                                }
                                else
                                {
                                    DateTime rightNow = DateTime.Now;
                                    // Age in seconds since theResult.lastModified.
                                    TimeSpan elapsedTime = rightNow.Subtract(theResult.lastModified);
                                    difference = elapsedTime.TotalSeconds;

                                    switch (restraint)
                                    {
                                        case (int)TimeConstraint.PastWeek:
                                            // 604800 s = 7 × 86400, that is 7 days. A file
                                            // modified 10 days ago (864000 s) fails this check but
                                            // passes the month check.
                                            if (difference <= 604800)
                                            {
                                                evaluation = true;
                                            }
                                            break;

                                        case (int)TimeConstraint.PastMonth:
                                            // 2.592E6 s = 30 × 86400, that is 30 days.
                                            if (difference <= 2.592E6)
                                            {
                                                evaluation = true;
                                            }
                                            break;

                                        case (int)TimeConstraint.PastYear:
                                            // 3.1536E7 s = 365 × 86400, that is 365 days.
                                            if (difference <= 3.1536E7)
                                            {
                                                evaluation = true;
                                            }
                                            break;

                                        // An unrecognised constraint leaves evaluation false, so
                                        // the file is not returned.
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                matchFound = false;
                            }

                            // Counts only files that deserialized, because an exception skips this
                            // line. Failed files therefore do not advance progress either.
                            filesExamined += 1;
                            if ((evaluation == true))
                            {
                                if (matchFound == true)
                                {
                                    if (results == true)
                                    {
                                        // theResult.author is read only on this path, where
                                        // theResult was built from the deserialized prayer.
                                        string theFilesAuthor = theResult.author.Trim().ToLower();

                                        //Determine that the author has a password first ...
                                        //We will always want to ensure that no matching files came from passworded
                                        //authors other than he being the username logged in ...
                                        string passwordFldr = System.IO.Path.Combine(specFldrAppData, "passwords");
                                        string expectedFile = theFilesAuthor + ".dat";
                                        expectedFile = System.IO.Path.Combine(passwordFldr, expectedFile);
                                        log.write("Looking for: " + expectedFile);

                                        //Does this associated password file exist?
                                        if (File.Exists(expectedFile))
                                        {
                                            //Is the author of this given file the same as this Session's logged-in user?
                                            if (!(sessionAuthor != Path.GetFileNameWithoutExtension(expectedFile)))
                                            {
                                                //We found a match to include in the list ...
                                                myResult.Add(theResult);
                                                hitsReturned += 1;
                                            }
                                        }
                                        else
                                        {
                                            //We found a match to include in the list ...
                                            myResult.Add(theResult);
                                            hitsReturned += 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error is logged and shown, and the loop goes on to the next
                            // file.
                            string msg = "Error in SearchWithinFiles portion of code in method bgWorkerSearch_DoWork(): " + ex.Message;
                            log.write(msg);
                            MessageBox.Show(msg, "Error Opening Prayer File During Search");
                        }
                        finally
                        {
                            if (fs != null)
                            {
                                fs.Close();
                            }
                        }

                        // Example: 4 files examined out of 10 gives 0.4, reported as 40.
                        progPercent = ((decimal)filesExamined / (decimal)allFilesInDir);
                        progInt = Convert.ToInt32(progPercent * 100);
                        this.bgWorkerSearch.ReportProgress(progInt);
                    }
                }
            }
            else
            {
                foreach (FileInfo fi in prayers)
                {
                    evaluation = false;
                    results = false;
                    matchFound = false;

                    if (!fi.FullName.ToLower().Contains("thumbs.db"))
                    {
                        clsPrayerInfo theResult = new clsPrayerInfo();
                        // The tracking file has the same name as the prayer file. A prayer file
                        // with no tracking file is skipped and does not count toward progress.
                        string pathForMatchingTrackingFile = System.IO.Path.Combine(pathToTrackingDirectory, Path.GetFileName(fi.FullName));

                        //Determine that a tracking file exists
                        if (File.Exists(pathForMatchingTrackingFile))
                        {
                            //It does exist, so we can proceed ...
                            FileStream fs = new FileStream(pathForMatchingTrackingFile, FileMode.Open, FileAccess.Read, FileShare.None);
                            try
                            {
                                BinaryFormatter bf = new BinaryFormatter();
                                // No binder is set here; the tracking file deserializes straight
                                // to clsPrayerInfo.
                                theResult = (clsPrayerInfo)bf.Deserialize(fs);
                                // -1 marks a result that has no content match position.
                                theResult.StartOfSelection = -1;

                                //See if this is a file that needs to be considered as to age/modified date ...

                                DateTime rightNow = DateTime.Now;
                                // The age is computed for every file, even when no constraint
                                // applies.
                                TimeSpan elapsedTime = rightNow.Subtract(theResult.lastModified);
                                difference = elapsedTime.TotalSeconds;

                                if (restraint == (int)TimeConstraint.NoConstraint)
                                {
                                    //Get entire list of matching files regardless of age ...
                                    evaluation = true;
                                }
                                else
                                {
                                    // Any other constraint value leaves evaluation false, so
                                    // nothing is returned.
                                    switch (restraint)
                                    {
                                        case (int)TimeConstraint.PastWeek:
                                            if (difference <= 604800)
                                            {
                                                evaluation = true;
                                            }
                                            break;

                                        case (int)TimeConstraint.PastMonth:
                                            if (difference <= 2.592E6)
                                            {
                                                evaluation = true;
                                            }
                                            break;

                                        case (int)TimeConstraint.PastYear:
                                            if (difference <= 3.1536E7)
                                            {
                                                evaluation = true;
                                            }
                                            break;
                                    }
                                }
                                //End of age check ...

                                //Start evaluation of matching data between the search terms and the file data ...
                                if (evaluation == true)
                                {
                                    //Check the author's name ...
                                    if (lookForAuthor.Length == 0)
                                    {
                                        //They didn't search for any particular author, 
                                        //so we'll just return everything else that meets their criteria
                                        results = true;
                                    }
                                    else
                                    {
                                        //They've searched for a particular author so let's see if this tracking file
                                        //has a matching author name
                                        if (lookForAuthor == theResult.author.Trim().ToLower())
                                        {
                                            //They have searched for a particular author and it's a match ...
                                            results = true;
                                        }
                                    }

                                    //Check the tags ...
                                    if (results == true)
                                    {
                                        //They didn't search for any particular tags ...
                                        if (lookForThisWord.Length == 0)
                                        {
                                            //We've already examined the age of the file,
                                            //so we just need to accept that and show the return
                                            if (incoming.SearchType == (int)SearchType.Normal)
                                            {
                                                matchFound = true;
                                            }
                                            else
                                            {
                                                matchFound = false;
                                            }
                                        }
                                        else
                                        {
                                            // ExactMatch compares the whole tags string. Other
                                            // types use a substring test, so tags "hope, family"
                                            // match "hope" here but not in ExactMatch.
                                            if (incoming.SearchType == (int)SearchType.ExactMatch)
                                            {
                                                if (lookForThisWord == theResult.tags.Trim().ToLower())
                                                {
                                                    matchFound = true;
                                                }
                                                else
                                                {
                                                    matchFound = false;
                                                }
                                            }
                                            else
                                            {
                                                if (theResult.tags.Trim().ToLower().Contains(lookForThisWord))
                                                {
                                                    matchFound = true;
                                                }
                                                else
                                                {
                                                    matchFound = false;
                                                }
                                            }
                                        }
                                    }
                                }

                                //Now add to the search list ...
                                if (matchFound == true)
                                {
                                    if (results == true)
                                    {
                                        if (evaluation == true)
                                        {
                                            myResult.Add(theResult);
                                            hitsReturned = hitsReturned + 1;
                                        }
                                    }
                                }

                                // Counts tracking files read without an exception.
                                filesExamined = filesExamined + 1;
                            }
                            catch (Exception ex)
                            {
                                this.log.write("Exception caught while trying to load clsPrayerInfo data from this tracking file in bgWorkerSearch_DoWork(): " + Path.GetFileName(pathForMatchingTrackingFile));
                                this.log.write(ex.Message);
                            }
                            finally
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                }
                            }

                            // Progress after each tracking file found, whether or not it was read.
                            progPercent = ((decimal)filesExamined / (decimal)allFilesInDir);
                            progInt = Convert.ToInt32(progPercent * 100);
                            this.bgWorkerSearch.ReportProgress(progInt);
                        }
                    }
                }
            }

            DateTime ended = System.DateTime.Now;
            TimeSpan howlong = ended.Subtract(started);
            string formattedDuration = clsGetDurationDesc.getDurationDesc(howlong.TotalMilliseconds);

            // Bundles the matches, the elapsed-time text and both counters for
            // bgWorkerSearch_RunWorkerCompleted.
            clsSearcherResults res = new clsSearcherResults(myResult, formattedDuration, filesExamined, hitsReturned);

            e.Result = res;
        }

        /// <summary>
        /// Restores the caption and recounts the prayer folder, which the sync may have changed.
        /// </summary>
        private void bgWorkerFileCopier_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Text = appTitle;
            determineNumFilesInMyPrayersFolderAndTheirCombinedSize();
        }

        private void bgWorkerFileCopier_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The percentage goes to the caption and to synchProgress.
            this.Text = "Synching prayer files, tracking files, backups: " + e.ProgressPercentage.ToString() + "%";
            this.synchProgress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Does nothing, leaving e.Result null, unless the backup folder exists and the
        /// copy-to-backup menu item is checked. It first makes sure the tracking folder holds the
        /// compatWithv1036AndLater marker, deleting every tracking file when the marker is missing.
        /// For each prayer file it then restores files missing from the prayer folder, backs up new
        /// files, creates missing tracking files, removes orphaned ones and re-copies backups whose
        /// length differs. A summary string of the counts goes to e.Result.
        /// </summary>
        private void bgWorkerFileCopier_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (Directory.Exists(this.backupDirectory))
            {
                if (copyNewFilesToBackupDirectoryToolStripMenuItem.Checked)
                {
                    this.log.write("BackgroundWorker bgWorkerFileCopier_DoWork() has begin its work...");

                    DateTime started = System.DateTime.Now;
                    DirectoryInfo prayersdir = new DirectoryInfo(this.pathToMyPrayers);
                    FileInfo[] prayers = prayersdir.GetFiles();
                    DirectoryInfo backupdir = new DirectoryInfo(this.backupDirectory);
                    // Listed once, before the loop, so this snapshot is what the restore step
                    // below copies from.
                    FileInfo[] backups = backupdir.GetFiles();
                    string fullBackupPathForPossibleCreation = String.Empty;
                    string fullPrayerPathForPossibleCreation = String.Empty;

                    // Name of the marker file in the tracking folder. Only its presence is
                    // checked; its text is never read.
                    string compatWithv1036AndLater = "compatWithv1036AndLater";

                    // Starts at 1, so the last file reports 100 %.
                    int filenumber = 1;

                    //To tell them how many files had to be copied after this copying process
                    //is finished ...
                    int countOfFilesCopiedToRestore = 0;
                    int countOfFilesCrucialToRestoreFromBackup = 0;
                    int countOfTrackerFilesCreated = 0;
                    int countTrackerFilesDeletedDueToNoMatchingPrayerFileInDir = 0;

                    DirectoryInfo trackingdir = new DirectoryInfo(this.pathToTrackingDirectory);
                    FileInfo[] trackingfiles = trackingdir.GetFiles();

                    bool foundFileIndicatingTrackerFilesUpToDate = false;

                    // Compared without extension; the marker is written at 728 with no extension.
                    foreach (FileInfo fi in trackingfiles)
                    {
                        if (Path.GetFileNameWithoutExtension(fi.FullName) == compatWithv1036AndLater)
                        {
                            foundFileIndicatingTrackerFilesUpToDate = true;
                            break;
                        }
                    }

                    // Without the marker, every tracking file is deleted. The loop below then
                    // finds each one missing and recreates it. Writing the marker makes this a
                    // one-time rebuild.
                    if (foundFileIndicatingTrackerFilesUpToDate == false)
                    {
                        //Delete all the tracking files, since you can only be certain that you should delete them ...
                        foreach (FileInfo fi in trackingfiles)
                        {
                            File.Delete(fi.FullName);
                        }

                        string pathToCompatFile = System.IO.Path.Combine(pathToTrackingDirectory, compatWithv1036AndLater);

                        StreamWriter sw = new StreamWriter(pathToCompatFile);
                        try
                        {
                            sw.WriteLine("These tracking files were either created by the program at or after version 1.0.3.6, or ");
                            sw.WriteLine("else, they were re-created to replace tracking files created by a version 1.0.3.5 or earlier ");
                            sw.WriteLine("version of the program.");
                        }
                        finally
                        {
                            if (sw != null)
                            {
                                // Disposing the writer flushes the lines and releases the file.
                                sw.Dispose();
                            }
                        }
                    }

                    foreach (FileInfo prayer in prayers)
                    {
                        this.log.write("Entering loop in bgWorkerFileCopier_DoWork()...");

                        // thumbs.db is skipped, but it still counts toward progress because
                        // filenumber advances outside this block.
                        if (Path.GetFileName(prayer.FullName).ToLower() != "thumbs.db")
                        {
                            //Restore any deleted files in the backup directory ...
                            if (Directory.Exists(backupDirectory))
                            {
                                // Runs for every prayer file, but after the first pass every
                                // backup has a prayer copy, so later passes copy nothing.
                                foreach (FileInfo fi in backups)
                                {
                                    fullPrayerPathForPossibleCreation = System.IO.Path.Combine(this.pathToMyPrayers, System.IO.Path.GetFileName(fi.FullName));
                                    if (!File.Exists(fullPrayerPathForPossibleCreation))
                                    {
                                        // Copies without overwrite, since the target was just
                                        // found missing.
                                        File.Copy(fi.FullName, fullPrayerPathForPossibleCreation);
                                        countOfFilesCrucialToRestoreFromBackup += 1;
                                    }
                                }
                            }

                            //Synch the current file to the backup directory ...
                            if (Directory.Exists(backupDirectory))
                            {
                                // Also kept for the length comparison at 854.
                                fullBackupPathForPossibleCreation = System.IO.Path.Combine(this.backupDirectory, System.IO.Path.GetFileName(prayer.FullName));
                                if (!File.Exists(fullBackupPathForPossibleCreation))
                                {
                                    File.Copy(prayer.FullName, fullBackupPathForPossibleCreation, true);
                                    countOfFilesCopiedToRestore += 1;
                                }
                            }

                            //Move this prayer file's tracking data into its tracker file

                            //Determine that the tracker file does not exist
                            string expectedPathToThisPrayersTrackingData = System.IO.Path.Combine(this.pathToTrackingDirectory, System.IO.Path.GetFileName(prayer.FullName));
                            // Only missing tracking files are created; existing ones are left
                            // unchanged here.
                            if (!File.Exists(expectedPathToThisPrayersTrackingData))
                            {
                                //Create tracker file by deserializing data and reassigning it to a tracking 
                                //subset of the clsPrayer class ...
                                FileStream fs = new FileStream(System.IO.Path.Combine(this.pathToMyPrayers, System.IO.Path.GetFileName(prayer.FullName)), FileMode.Open, FileAccess.Read, FileShare.None);
                                try
                                {
                                    BinaryFormatter bf = new BinaryFormatter();
                                    bf.Binder = new clsReportForm.PrayerFileBinder();
                                    clsPrayer kp = (clsPrayer)bf.Deserialize(fs);
                                    clsPrayerInfo info = new clsPrayerInfo();

                                    //Load the tracker data first ...
                                    info.fullpath = prayer.FullName;
                                    // Author and tags come from the prayer's contents. Dates and
                                    // size come from the file system.
                                    info.author = kp.author;
                                    info.tags = kp.tags;
                                    info.creation = System.IO.File.GetCreationTime(prayer.FullName);
                                    info.lastModified = System.IO.File.GetLastWriteTime(prayer.FullName);
                                    // Full path minus the file name, keeping the trailing
                                    // separator. For example, C:\P\x gives C:\P\.
                                    info.pathMinusFilename = prayer.FullName.Substring(0, prayer.FullName.Length - System.IO.Path.GetFileName(prayer.FullName).Length);
                                    info.filename = System.IO.Path.GetFileName(prayer.FullName);
                                    info.filesize = new FileInfo(prayer.FullName).Length;

                                    //Now serialize it ...
                                    FileStream fs2 = new FileStream(expectedPathToThisPrayersTrackingData, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                                    try
                                    {
                                        BinaryFormatter bf2 = new BinaryFormatter();
                                        bf2.Serialize(fs2, info);
                                        countOfTrackerFilesCreated += 1;
                                    }
                                    catch (Exception ex)
                                    {
                                        this.log.write("Error in bgWorkerFileCopier_DoWork() while attempting to create tracker file:");
                                        this.log.write(ex.Message);
                                    }
                                    finally
                                    {
                                        // Cleared whether or not the tracking data was written.
                                        this.blnWorkingOnNewPrayer = false;

                                        if (fs2 != null)
                                        {
                                            fs2.Close();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Read errors are shown, and the loop continues with the next
                                    // prayer file.
                                    MessageBox.Show("Error reading in prayer file in method bgWorkerFileCopier_DoWork(): " + ex.Message);
                                }
                                finally
                                {
                                    if (fs != null)
                                    {
                                        fs.Close();
                                    }
                                }
                            }

                            // Re-lists the tracking folder on every iteration and deletes any
                            // tracking file with no matching prayer file, except the marker.
                            DirectoryInfo trackingInfo = new DirectoryInfo(this.pathToTrackingDirectory);
                            FileInfo[] tFiles = trackingInfo.GetFiles();
                            string expectedFile = String.Empty;

                            foreach (FileInfo fi in tFiles)
                            {
                                expectedFile = System.IO.Path.Combine(this.pathToMyPrayers, System.IO.Path.GetFileName(fi.FullName));
                                if (!System.IO.File.Exists(expectedFile) && Path.GetFileNameWithoutExtension(fi.FullName) != compatWithv1036AndLater)
                                {
                                    //Delete the file ...
                                    System.IO.File.Delete(fi.FullName);
                                    countTrackerFilesDeletedDueToNoMatchingPrayerFileInDir += 1;
                                }
                            }

                            // Only a difference in length triggers the overwrite. Those copies are
                            // added to the same counter as new backups.
                            if (beltalin.returnFileLength(prayer.FullName) != beltalin.returnFileLength(fullBackupPathForPossibleCreation))
                            {
                                File.Copy(prayer.FullName, fullBackupPathForPossibleCreation, true);
                                countOfFilesCopiedToRestore += 1;
                            }
                        }

                        //Let the Progress Manager know where we are ...
                        this.bgWorkerFileCopier.ReportProgress(System.Convert.ToInt32(((decimal)filenumber / (decimal)prayers.GetLength(0)) * 100));
                        filenumber = filenumber + 1;
                    }

                    DateTime ended = System.DateTime.Now;
                    TimeSpan howlong = ended.Subtract(started);
                    string formattedDuration = clsGetDurationDesc.getDurationDesc(howlong.TotalMilliseconds);

                    // Summary text with each counter and the elapsed time.
                    e.Result = "Original prayer files copied to backup: " + countOfFilesCopiedToRestore.ToString() + Environment.NewLine;
                    e.Result += "Files restored from backup: " + countOfFilesCrucialToRestoreFromBackup.ToString() + Environment.NewLine;
                    e.Result += "Tracker files that had to be created: " + countOfTrackerFilesCreated.ToString() + Environment.NewLine;
                    e.Result += "Tracker files deleted due to no associated prayer files: " + countTrackerFilesDeletedDueToNoMatchingPrayerFileInDir.ToString() + Environment.NewLine;
                    e.Result += "Time to complete synchronization between original prayer files, backups, and tracking files: " + formattedDuration;
                }
            }
        }

        private void callFileCopier()
        {
            // RunWorkerAsync throws InvalidOperationException if the copier is already running.
            bgWorkerFileCopier.RunWorkerAsync();
        }

        /// <summary>
        /// Moves a renamed prayer file's tracking data to a tracking file named after the new name.
        /// Directories, and paths that no longer exist, are ignored.
        /// </summary>
        private void fsw_Renamed(System.Object sender, System.IO.RenamedEventArgs e)
        {
            bool dirCheck = Directory.Exists(e.FullPath);
            if (dirCheck)
            {
                return;
            }
            else
            {
                if (!File.Exists(e.FullPath))
                {
                    return;
                }

                this.log.write("FileSystemWatcher object just detected the renaming of a file in the MyPrayers directory.");

                clsPrayerInfo thePrayerInfo = new clsPrayerInfo();
                bool blnFlagPrayerFileHasATrackingFile = false;

                // The tracking file still has the old name, because the prayer file was renamed on
                // disk.
                string pathToExpectedMatchingTrackingFile = System.IO.Path.Combine(pathToTrackingDirectory, Path.GetFileName(e.OldFullPath));

                if (System.IO.File.Exists(pathToExpectedMatchingTrackingFile))
                {
                    blnFlagPrayerFileHasATrackingFile = true;

                    thePrayerInfo = loadPrayerInfoFromTrackingFile(pathToExpectedMatchingTrackingFile);
                    thePrayerInfo.filename = Path.GetFileName(e.FullPath);
                    thePrayerInfo.fullpath = e.FullPath;

                    // Saving under the new name comes before deleting the old file, so if the save
                    // throws, the old tracking file is still there.
                    saveTrackingDataToTrackerFile(thePrayerInfo, System.IO.Path.Combine(pathToTrackingDirectory, thePrayerInfo.filename));
                    File.Delete(pathToExpectedMatchingTrackingFile);
                }

                if (blnFlagPrayerFileHasATrackingFile)
                {
                    this.log.write("There IS an associated tracking file for the prayer file that just got renamed...");
                    this.log.write("The renamed prayer file is named \"" + thePrayerInfo.filename + "\"");
                }
            }
        }

        /// <summary>
        /// Deletes the tracking file that has the deleted file's name, if there is one, then
        /// refreshes the folder's file count and size.
        /// </summary>
        private void fsw_Deleted(System.Object sender, System.IO.FileSystemEventArgs e)
        {
            bool dirCheck = Directory.Exists(e.FullPath);
            bool fileCheck = false;
            if (dirCheck)
            {
                return;
            }
            else
            {
                log.write("FileSystemWatcher object just detected file deletion(s).");
                //Delete the associated tracker file if there is one ...
                string expectedTrackingFilename = System.IO.Path.Combine(this.pathToTrackingDirectory, System.IO.Path.GetFileName(e.FullPath));
                fileCheck = File.Exists(expectedTrackingFilename);
                if (fileCheck)
                {
                    System.IO.File.Delete(expectedTrackingFilename);
                }

                //Fix the number of files/MyPrayers folder file size label as needed ...
                determineNumFilesInMyPrayersFolderAndTheirCombinedSize();
            }
        }

        private void fsw_Created(System.Object sender, System.IO.FileSystemEventArgs e)
        {
            // Directories return at once.
            bool dirCheck = Directory.Exists(e.FullPath);
            if (dirCheck)
            {
                return;
            }
            else
            {
                bool fileCheck = File.Exists(e.FullPath);
            }
        }

        private void txtAuthor_Leave(System.Object sender, EventArgs e)
        {
            // Names of one character or less are left as typed.
            if (txtAuthor.Text.Length > 1)
            {
                txtAuthor.Text = beltalin.authorNamePresentedWithCorrectCase(txtAuthor.Text);
            }
        }

        private void obtainOrChangeAuthorPassword()
        {
            frmPassword obtainPassword = new frmPassword();
            // ShowDialog is modal, so this returns only after the password dialog closes.
            obtainPassword.ShowDialog();
        }

        private void sessionDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            obtainSessionData();
        }

        private void obtainSessionData()
        {
            frmSessionData fSessionData = new frmSessionData();
            // Modal; returns when the session dialog closes.
            fSessionData.ShowDialog();
        }

        private void removeAuthorPassword()
        {
            frmRemovePassword removePass = new frmRemovePassword();
            // Modal; returns when the remove-password dialog closes.
            removePass.ShowDialog();
        }

        /// <summary>
        /// Starts the report only when neither the report, the file sync nor a search is running,
        /// showing a message and returning otherwise. It then shows the MyPrayers panel before
        /// starting the worker.
        /// </summary>
        private void compilePrayersReport()
        {
            string msg = String.Empty;

            //Can't run this if it's already running ...
            if (this.bgCompileReport.IsBusy)
            {
                msg = "A report is already being compiled. Please observe the form's caption for the progress of this report-build.";
                MessageBox.Show(msg, "Report is already being built");
                return;
            }

            //Can't run this if a file synch is busy ...
            if (this.bgWorkerFileCopier.IsBusy)
            {
                msg = "File synching is currently in progress. Please try compiling a report when synching completes.";
                MessageBox.Show(msg, "Synching in progress...");
                return;
            }

            //Can't run this if a Search is in progress ...
            if (this.bgWorkerSearch.IsBusy)
            {
                msg = "A Search is currently being run. Please allow it to complete before compiling a report.";
                MessageBox.Show(msg, "Search in progress...");
                return;
            }

            // Checking the menu item and presenting the panel are done before the worker starts.
            this.myPrayersInterfaceToolStripMenuItem.Checked = true;
            this.presentMyPrayersPanel();

            //Do the deed ...
            this.bgCompileReport.RunWorkerAsync();
        }

        private void client_DownloadProgressChanged(System.Object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            this.downloadProgress.Value = e.ProgressPercentage;
            // The caption shows the version being downloaded and the same percentage as the
            // progress bar.
            this.Text = "Downloading " + this.versionDownloading + " ... " + downloadProgress.Value.ToString() + " % ";
        }
    }
}
