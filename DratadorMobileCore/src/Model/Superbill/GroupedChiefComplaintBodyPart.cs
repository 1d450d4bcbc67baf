using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Body parts grouped under a header name for a sectioned list.
    /// </summary>
    public class GroupedChiefComplaintBodyPart
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        public GroupedChiefComplaintBodyPart()
        {
            // Starts empty so a group can be filled one item at a time.
            ChiefComplaintBodyPartsList = new List<ChiefComplaintBodyPart>();
        }

        /// <summary>
        /// Property that holds Header Name for grouped Chief complaint Body Parts.
        /// </summary>
        public string HeaderName { get; set; }

        /// <summary>
        /// Property that holds ChiefComplaintBodyPart List for Grouped Chief Complaint List.
        /// </summary>
        public List<ChiefComplaintBodyPart> ChiefComplaintBodyPartsList { get; set; }
    }
}
