/*
 * At construction, reads the creation times of two files from the file system and stores the gap
 * between them in milliseconds, together with both file names. The gap is the next file's creation
 * time minus this file's, so it is negative when the file passed second was created earlier.
 */
using System;

namespace AlnoLia
{
    public class clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate
    {
        #region FIELDS

        private string _thisFile;
        private string _nextCreatedFile;
        private double _duration;

        #endregion FIELDS

        #region CONSTRUCTORS

        public clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate(string filenameThisFile,
            string filenameNextFile)
        {
            DateTime dtThisFilesDate = System.IO.File.GetCreationTime(filenameThisFile);
            DateTime dtNextCreatedFilesDate = System.IO.File.GetCreationTime(filenameNextFile);

            TimeSpan tsDurationBetweenThisFileAndMostRecentlyCreatedFile = dtNextCreatedFilesDate.Subtract(dtThisFilesDate);
            
            _thisFile = filenameThisFile;
            _nextCreatedFile = filenameNextFile;
            // TotalMilliseconds keeps fractions, so files created 1.5 seconds apart give 1500.0.
            _duration = tsDurationBetweenThisFileAndMostRecentlyCreatedFile.TotalMilliseconds;
        }// overloaded constructor
        #endregion CONSTRUCTORS

        #region PROPERTIES

        public string thisFile
        {
            get { return _thisFile; }
            set { _thisFile = value; }
        }// thisFile

        public string nextCreatedFile
        {
            get { return _nextCreatedFile; }
            set { _nextCreatedFile = value; }
        }// nextCreatedFile

        /// <summary>
        /// Setting this replaces the measured gap without reading either file again.
        /// </summary>
        public double duration
        {
            get { return _duration; }
            set { _duration = value; }
        }// duration
        
        #endregion PROPERTIES
    }// clsDurationBetweenThisFilesCreationDateAndNextCreatedFilesCreationDate
}
