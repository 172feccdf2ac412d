using System;
using System.IO;

namespace Drarotra.Dialogs.Logging
{
    public class clsLogging
    {
        #region FIELDS

        private string _pathToLogFile;
        private bool _appendToLogFile;

        #endregion FIELDS

        #region CONSTRUCTORS

        public clsLogging(string pathToLogFile, bool appendToLogFile)
        {
            _pathToLogFile = pathToLogFile;
            _appendToLogFile = appendToLogFile;
        }// overloaded constructor

        #endregion CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// Appends one time-stamped line to the log file. The background workers write here too,
        /// so the file is opened and closed under a lock on each call.
        /// </summary>
        public void write(string text)
        {
            lock (this)
            {
                using (StreamWriter sw = new StreamWriter(_pathToLogFile, _appendToLogFile))
                {
                    sw.WriteLine(DateTime.Now.ToString() + "  " + text);
                }
            }
        }// write

        #endregion METHODS
    }// clsLogging
}
