/*
 * Records what the program tracks about one prayer file: its full path split into folder and file
 * name, the prayer's author and tags, the file's times and size, and two flags. Instances can be
 * serialized because the class is marked Serializable.
 */
using System;

namespace AlnoLia
{
    [Serializable]
    public class clsPrayerInfo
    {
        public string fullpath;
        public string pathMinusFilename;
        public string filename;
        public string author;
        public string tags;
        public DateTime creation;
        public DateTime lastModified;
        public long filesize;
        public bool contentsCorrupt = false;
        public int StartOfSelection = -1;

                
        public clsPrayerInfo()
        {

        }

        /// <summary>
        /// Every string argument must be non-null, because each one is trimmed; creation and
        /// filesize keep their defaults here.
        /// </summary>
        public clsPrayerInfo(string fullpathIn, string pathMinusFilenameIn, string filenameIn, DateTime lastModedIn,
            string authorIn, string tagsin, bool contentsCorruptIn)
        {
            fullpath = fullpathIn.Trim();
            pathMinusFilename = pathMinusFilenameIn.Trim();
            filename = filenameIn.Trim();
            author = authorIn.Trim();
            tags = tagsin.Trim();
            lastModified = lastModedIn;
            contentsCorrupt = contentsCorruptIn;
        }

        /// <summary>
        /// Tracking data for a prayer and the file it is saved in, filled as
        /// bgWorkerFileCopier_DoWork fills it.
        /// </summary>
        public clsPrayerInfo(clsPrayer prayer, string fullpathIn)
        {
            fullpath = fullpathIn;
            author = prayer.author;
            tags = prayer.tags;
            creation = System.IO.File.GetCreationTime(fullpathIn);
            lastModified = System.IO.File.GetLastWriteTime(fullpathIn);
            // Keeps the folder with its trailing separator: for "/p/MyPrayers/a.prayer" the name
            // "a.prayer" has length 8, leaving "/p/MyPrayers/".
            pathMinusFilename = fullpathIn.Substring(0, fullpathIn.Length - System.IO.Path.GetFileName(fullpathIn).Length);
            filename = System.IO.Path.GetFileName(fullpathIn);
            // The file must exist here, because FileInfo.Length throws FileNotFoundException for a
            // missing file.
            filesize = new System.IO.FileInfo(fullpathIn).Length;
        }
    }
}
