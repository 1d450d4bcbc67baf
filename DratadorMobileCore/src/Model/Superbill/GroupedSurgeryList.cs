using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// GroupedSurgeryList class is used to store the grouped surgery list
    /// </summary>
    public class GroupedSurgeryList
    {
        /// <summary>
        /// Property to hold the group header name.
        /// </summary>
        public string HeaderName { get; set; }

        /// <summary>
        /// Property to hold the list of surgeries for the header name.
        /// </summary>
        public List<Surgery> Surgeries { get; set; }
    }
}
