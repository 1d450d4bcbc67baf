using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Pain levels and pain types sent together, so one response can fill both pickers.
    /// </summary>
    public class BodyPartPainTypeAndPainLevelLists : APIResponse
    {

        /// <summary>
        /// Property that holds the List of the pain levels
        /// </summary>
        public List<ChiefComplaintBodyPartPainLevels> ChiefComplaintBodyPartPainLevels { get; set; }

        /// <summary>
        /// Property that holds the list of pain types
        /// </summary>
        public List<ChiefComplaintBodyPartPain> ChiefComplaintBodyPartPainsList { get; set; }

    }
}
