using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Episode Disability Type class contains the parameters of the Episode disability treatment.
    /// </summary>
    public class EpisodeTreatmentDisabilityTypes : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific treatment details.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds name of the disability treatment.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property that holds the description for the disability.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Property that indicates whether the disability type is active.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Disability Type list class implements the Response model.
    /// This holds the list of Superbill Episode Disability Types.
    /// </summary>
    public class DisabilityTypeList : APIResponse
    {
        /// <summary>
        /// Property that holds the superbill episode Disability treatment list.
        /// </summary>
        public List<EpisodeTreatmentDisabilityTypes> DisabilityTypes { get; set; }
    }
}
