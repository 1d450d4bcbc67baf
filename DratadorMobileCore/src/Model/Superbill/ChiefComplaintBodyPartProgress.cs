using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Chief Complaint Body Part Progress class contains the parameters of the BodyPart Progress.
    /// </summary>
    public class ChiefComplaintBodyPartProgress : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific progress details.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds name of the progress.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property that indicates whether the progress is active for a Body Part.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Chief complaint body parts class contains the parameters of the BodyPartProgress section of the SuperBill.
    /// </summary>
    public class ChiefComplaintBodyPartProgressList : APIResponse
    {
        /// <summary>
        /// Property that holds the BodyPart Progress list
        /// </summary>
        public List<ChiefComplaintBodyPartProgress> ChiefComplaintBodyPartProgList { get; set; }
    }
}
