/*
 * Bundles the outcome of a search for its caller: the list of found items, a text description of
 * the total search time, and counts of files examined and hits returned. Every value can be
 * replaced afterwards through the properties.
 */
using System.Collections.Generic;


namespace AlnoLia
{
    public class clsSearcherResults
    {
        #region FIELDS

        List<clsPrayerInfo> _info;
        
        string totSearchTimeDescriptor;
        int totFilesExamined;
        int totHitsReturned;
        
        #endregion FIELDS
        
        #region CONSTRUCTORS

        /// <summary>
        /// Leaves the list and the time text null and both counts at zero.
        /// </summary>
        public clsSearcherResults()
        {}// default constructor

        public clsSearcherResults(List<clsPrayerInfo> _the_info,
            string _searchTime, int _examined, int _hits)
        {
            // Stores the caller's list reference itself, so later changes to that list show
            // through the information property.
            _info = _the_info;
           
            totSearchTimeDescriptor = _searchTime;
            totFilesExamined = _examined;
            totHitsReturned = _hits;
        }// overloaded constructor

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public List<clsPrayerInfo> information
        {
            get { return _info; }
            set { _info = value; }
        }// information
        
        public string totalSearchTime
        {
            get { return totSearchTimeDescriptor; }
            set { totSearchTimeDescriptor = value; }
        }// totalSearchTime

        public int filesExamined
        {
            get { return totFilesExamined; }
            set { totFilesExamined = value; }
        }// filesExamined

        public int hitsReturned
        {
            get { return totHitsReturned; }
            set { totHitsReturned = value; }
        }// hitsReturned
        
        #endregion PROPERTIES
    }// clsSearcherResults
}
