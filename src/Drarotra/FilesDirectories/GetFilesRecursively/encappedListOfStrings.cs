/*
 * Holds a list of strings behind a getter-only property.
 */
using System.Collections.Generic;

namespace Drarotra.FilesDirectories.GetFilesRecursively
{
    public class encappedListOfStrings
    {
        #region InstanceVariables

        private List<string> _listOfStrings;

        public List<string> ListOfStrings
        {
            get
            {
                return _listOfStrings;
            }
        }
        
        #endregion InstanceVariables

        #region Constructors

        /// <summary>
        /// Leaves the field null, and with no setter ListOfStrings stays null for this object.
        /// </summary>
        public encappedListOfStrings()
        {

        }

        public encappedListOfStrings(List<string> the_list)
        {
            // Keeps the caller's list, not a copy, so changes on either side are shared.
            _listOfStrings = the_list;
        }

        #endregion Constructors

      

        
    }
}
