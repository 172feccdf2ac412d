/*
 * Pairs a file name with a creation date that the caller supplies, so neither value is read from
 * disk here. It also carries a millisecond gap to the next file, which starts at zero and is left
 * for the caller to fill in.
 */
using System;

namespace AlnoLia
{
    public class clsFilenameCreationDatePair
    {
        #region FIELDS

        private string _filename;
        private DateTime _creationDate;

        private double _msBetweenThisFileAndTheVeryNextFileCreated;

        #endregion FIELDS

        #region CONSTRUCTORS

        public clsFilenameCreationDatePair(DateTime _theCreationDate, string _theFilename)
        {
            _filename = _theFilename;
            _creationDate = _theCreationDate;

            // Stays zero until a caller sets it, so an unfilled pair cannot be told apart from two
            // files created in the same millisecond.
            _msBetweenThisFileAndTheVeryNextFileCreated = 0.0;
        }// overloaded constructor

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public string filename
        {
            get { return _filename; }
            set { _filename = value; }
        }// filename

        public DateTime creationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }// creationDate

        public double msBetweenThisFileAndTheVeryNextFileCreated
        {
            get { return _msBetweenThisFileAndTheVeryNextFileCreated; }
            set { _msBetweenThisFileAndTheVeryNextFileCreated = value; }
        }// msBetweenThisFileAndTheVeryNextFileCreated

        #endregion PROPERTIES
    }// clsFilenameCreationDatePair class
}
