using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// One entry on the pain level scale, kept separate from the pain type.
    /// </summary>
    public class ChiefComplaintBodyPartPainLevels : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific pain level.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds name of the pain level.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property that holds the painlevel description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Property that indicates whether the pain level is active.
        /// </summary>
        public bool IsActive { get; set; }

    }
    /// <summary>
    /// Wrapper for the pain level list in a response.
    /// </summary>
    public class ChiefComplaintBodyPartPainLevelList : APIResponse
    {
        /// <summary>
        /// Property that holds the pain level list
        /// </summary>
        public List<ChiefComplaintBodyPartPainLevels> ChiefComplaintBodyPartPainLevelsList { get; set; }
    }
}
