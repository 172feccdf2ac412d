/*
 * Holds the inputs for one search: a phrase or tags, a numeric search type, a numeric time
 * constraint and an author. All four are set only through the constructor and exposed through
 * read-only properties. The enum below lists the punctuation marks that can be reported as removed
 * from a word, with None meaning that nothing was removed.
 */
using System.Windows.Forms;

namespace AlnoLia
{
    public class clsSearcherArgument
    {
        #region FIELDS

        private string _searchPhraseOrTags;
        private string _searchedForAuthor;
        private int _timeConstraint;
        
        private int _searchType;

        
        #endregion FIELDS
        
        #region CONSTRUCTORS

        /// <summary>
        /// Leaves every field at its default, so the properties return null for both strings and
        /// zero for both numbers.
        /// </summary>
        public clsSearcherArgument()
        {
            
        }// default constructor

        public clsSearcherArgument(string _phrase_Or_Tags, 
            int _search_type, int _time_constraint, string _theAuthor)
        {
            _searchPhraseOrTags = _phrase_Or_Tags;
            _searchType = _search_type;
            _searchedForAuthor = _theAuthor;
            _timeConstraint = _time_constraint;
        }// overloaded constructor

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public string searchPhraseOrTags
        {
            get { return _searchPhraseOrTags; }
        }// searchPhraseOrTags
        
        public string searchedForAuthor
        {
            get { return _searchedForAuthor; }
        }// searchedForAuthor

        public int timeConstraint
        {
            get { return _timeConstraint; }
        }// timeConstraint

        public int SearchType
        {
            get { return _searchType; }
        }// SearchType

        #endregion PROPERTIES
    }// clsSearcherArgument

    /// <summary>
    /// None comes first, so it is the value a field of this type holds until it is assigned.
    /// </summary>
    public enum RemovedCharacter { None, Period, Comma, ExclamationPoint, QuestionMark, Semicolon, Colon };
}
