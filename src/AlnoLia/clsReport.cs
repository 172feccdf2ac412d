/*
 * Carries the results of a word-frequency and creation-date analysis over a set of files, and has
 * no logic beyond sizing its storage. The constructor allocates five parallel per-file arrays of
 * the given length, so index i in each array refers to the same file. The totals across all files,
 * the earliest and latest creation dates and the statistics on gaps between files are plain
 * properties, left at their defaults until a caller sets them. Every property has a setter, so
 * replacing one array without the others would leave the shared indexes out of step.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms; // for ListBox


namespace AlnoLia
{
    public class clsReport
    {
        #region FIELDS

        /// <summary>
        /// Sets the length of each per-file array in the constructor; changing it later through the
        /// setter does not resize them.
        /// </summary>
        private int _totFilesExamined;

        /// <summary>
        /// Holds one list box of word frequencies per file. The slots start out null, so a caller
        /// must create each ListBox before using it.
        /// </summary>
        private ListBox[] _listBoxAllFilesWordFreqs;
        private float[] _avgWordLengthPerFile;
        private int[] _totWordsIncludingDuplicatesPerFile;
        private int[] _totWordsIgnoreDupesIgnoreCase;
        /// <summary>
        /// Name of the file whose word frequencies sit at the same index of the list box array.
        /// </summary>
        private string[] _filenameAssocWithListboxOfWordFreqs;

        private string _durationDesc;

        private int _totWordsAllFiles;
        private float _avgWordLengthAcrossAllFiles;
        private int _uniqueWordsAllFilesDisregardingCase;
        private ListBox _listBoxMasterNotIgnoringCase;

        /// <summary>
        /// DateTime is a value type, so this holds DateTime.MinValue until set. The matching index
        /// field starts at 0, which is also a valid file index.
        /// </summary>
        private DateTime _earliestCreated;
        private int _indexOfFileCreatedEarliest;
        private DateTime _latestCreated;
        private int _indexOfFileCreatedLatest;
        /// <summary>
        /// Null until a caller assigns a list; the constructor creates neither this list nor the
        /// list of durations below.
        /// </summary>
        private List<clsFilenameCreationDatePair> _createDateAndFilenamePairs;

        private List<clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate> _listOfDurationsBetweenSequentiallyCreatedFiles;
        /// <summary>
        /// Measured in milliseconds, like the duration property of the entries in the list above;
        /// both values are 0.0 until set.
        /// </summary>
        private double _shortestDurationBetweenTwoSequentiallyCreatedFiles;
        private double _longestDurationBetweenTwoSequentiallyCreatedFiles;

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Allocates every per-file array with exactly the given count. A count of zero gives empty
        /// arrays, and a negative count throws an OverflowException when the arrays are created.
        /// </summary>
        public clsReport(int _files_examined)
        {
            _totFilesExamined = _files_examined;

            // The ListBox and string slots start as null, and the numeric slots start as 0.
            _listBoxAllFilesWordFreqs = new ListBox[_totFilesExamined];
            _avgWordLengthPerFile = new float[_totFilesExamined];
            _totWordsIncludingDuplicatesPerFile = new int[_totFilesExamined];
            _totWordsIgnoreDupesIgnoreCase = new int[_totFilesExamined];
            _filenameAssocWithListboxOfWordFreqs = new string[_totFilesExamined];
        }// overloaded constructor

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public int totFilesExamined
        {
            get { return _totFilesExamined; }
            set { _totFilesExamined = value; }
        }// totFilesExamined

        public ListBox[] listBoxAllFilesWordFreqs
        {
            get { return _listBoxAllFilesWordFreqs; }
            set { _listBoxAllFilesWordFreqs = value; }
        }// listBoxAllFilesWordFreqs

        public float[] avgWordLengthPerFile
        {
            get { return _avgWordLengthPerFile; }
            set { _avgWordLengthPerFile = value; }
        }// avgWordLengthPerFile

        public int[] totWordsIncludingDuplicatesPerFile
        {
            get { return _totWordsIncludingDuplicatesPerFile; }
            set { _totWordsIncludingDuplicatesPerFile = value; }
        }// totWordsIncludingDuplicatesPerFile

        public int[] totWordsIgnoreDupesIgnoreCase
        {
            get { return _totWordsIgnoreDupesIgnoreCase; }
            set { _totWordsIgnoreDupesIgnoreCase = value; }
        }// totWordsIgnoreDupesIgnoreCase

        public string[] filenameAssocWithListboxOfWordFreqs
        {
            get { return _filenameAssocWithListboxOfWordFreqs; }
            set { _filenameAssocWithListboxOfWordFreqs = value; }
        }// filenameAssocWithListboxOfWordFreqs

        public string durationDesc
        {
            get { return _durationDesc; }
            set { _durationDesc = value; }
        }// durationDesc

        public int totWordsAllFiles
        {
            get { return _totWordsAllFiles; }
            set { _totWordsAllFiles = value; }
        }// totWordsAllFiles

        public float avgWordLengthAcrossAllFiles
        {
            get { return _avgWordLengthAcrossAllFiles; }
            set { _avgWordLengthAcrossAllFiles = value; }
        }// avgWordLengthAcrossAllFiles

        public int uniqueWordsAllFilesDisregardingCase
        {
            get { return _uniqueWordsAllFilesDisregardingCase; }
            set { _uniqueWordsAllFilesDisregardingCase = value; }
        }// uniqueWordsAllFilesDisregardingCase

        public ListBox listBoxMasterNotIgnoringCase
        {
            get { return _listBoxMasterNotIgnoringCase; }
            set { _listBoxMasterNotIgnoringCase = value; }
        }// listBoxMasterNotIgnoringCase

        public DateTime earliestCreated
        {
            get { return _earliestCreated; }
            set { _earliestCreated = value; }
        }// earliestCreated

        public int indexOfFileCreatedEarliest
        {
            get { return _indexOfFileCreatedEarliest; }
            set { _indexOfFileCreatedEarliest = value; }
        }// indexOfFileCreatedEarliest

        public DateTime latestCreated
        {
            get { return _latestCreated; }
            set { _latestCreated = value; }
        }// latestCreated

        public int indexOfFileCreatedLatest
        {
            get { return _indexOfFileCreatedLatest; }
            set { _indexOfFileCreatedLatest = value; }
        }// indexOfFileCreatedLatest

        public List<clsFilenameCreationDatePair> createDateAndFilenamePairs
        {
            get { return _createDateAndFilenamePairs; }
            set { _createDateAndFilenamePairs = value; }
        }// createDateAndFilenamePairs

        /// <summary>
        /// Each entry computes its own gap when it is constructed, by reading both files' creation
        /// times.
        /// </summary>
        public List<clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate> listOfDurationsBetweenSequentiallyCreatedFiles
        {
            get { return _listOfDurationsBetweenSequentiallyCreatedFiles; }
            set { _listOfDurationsBetweenSequentiallyCreatedFiles = value; }
        }// listOfDurationsBetweenSequentiallyCreatedFiles

        public double shortestDurationBetweenTwoSequentiallyCreatedFiles
        {
            get { return _shortestDurationBetweenTwoSequentiallyCreatedFiles; }
            set { _shortestDurationBetweenTwoSequentiallyCreatedFiles = value; }
        }// shortestDurationBetweenTwoSequentiallyCreatedFiles

        public double longestDurationBetweenTwoSequentiallyCreatedFiles
        {
            get { return _longestDurationBetweenTwoSequentiallyCreatedFiles; }
            set { _longestDurationBetweenTwoSequentiallyCreatedFiles = value; }
        }// longestDurationBetweenTwoSequentiallyCreatedFiles

        #endregion PROPERTIES
    }// clsReport
}
